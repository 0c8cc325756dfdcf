namespace SeldeTro
{
    // Used by Dashboard/GoPremium/gopremiumwindow.xaml.cs (opened by UtilityCl.ProFeature),
    // ucKidHome.LockStatus.cs, Main.PollCycles.cs, PremiumActivationView: counts an operation's outcomes.
    public static partial class ActivityStat
    {
        public static void AddData(string operationType, int success, int fail = 0, int pending = 0)
        {
            lock (operationStats)
            {
                var stat = operationStats.Find(s => s.OperationType == operationType);
                if (stat == null) operationStats.Add(new OperationStat(operationType, success, fail, pending));
                else { stat.Success += success; stat.Fail += fail; stat.Pending += pending; }
            }
        }
    }
}
