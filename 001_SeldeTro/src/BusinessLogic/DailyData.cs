/*
 * Holds five private string fields and one private long field, with no behavior of its own.
 */
namespace SeldeTro.BusinessLogic
{
    public class DailyData
    {
        private string _stringValue1; private string _stringValue2; private string _stringValue3; private string _stringValue4;
        private string _stringValue5;
        private long _longValue;
    }
}
