namespace SeldeTro
{
    // gap: needed by ucKidHome.8.cs (and Main.19.cs, the premium views): records one operation's
    // success/fail/pending counts in the shared list.
    public static partial class ActivityStat
    {
        public static void AddData(string operationType, int success, int fail = 0, int pending = 0)
        {
            operationStats.Add(new OperationStat(operationType, success, fail, pending));
        }
    }
}
