/*
 * Declares interop shapes inside UtilityCl: a callback delegate that takes a window handle and a
 * caller value, a rectangle, and a record of window position, size and visibility.
 */
using KaizenModel;
using NLog.Layouts;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;
using KaizenModel;
using SeldeTro;
using Application = System.Windows.Forms.Application;


namespace SeldeTro.Utility
{
    public static partial class UtilityCl
    {    
        private delegate bool EnumWindowsProc(IntPtr hWnd, IntPtr lParam);

        /// <summary>
        /// Holds edges, not size: Left 100 and Right 400 mean a width of 300.
        /// </summary>
        public struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        public struct WindowInfo
        {
            public int X;
            public int Y;
            public int Width;
            public int Height;
            public bool IsVisible;
        }
    }
}
