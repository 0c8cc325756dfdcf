using System;

namespace SeldeTro.BusinessLogic
{
public class RunningAppData
    {
        int Id;
        int SystemProperty;
        string AppName;
        int Total;
        /// <summary>
        /// Not nullable, so an unset scan time holds DateTime.MinValue rather than null.
        /// </summary>
        DateTime LastScanTime;
            // Members the program reads and writes on this table.
            public int UserId { get; set; }
            public string exename { get; set; }
        }

}
