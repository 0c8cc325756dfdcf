using System.Linq;

namespace SeldeTro
{
    // gap: needed by Dashboard/GoPremium/gopremiumwindow.xaml.cs, Dashboard/Premium/PremiumActivationView.xaml.cs, ucKidHome.8.cs
    public static partial class ActivityStat
    {
        /// <summary>Adds the counts to the operation's running totals (a new operation starts at zero).</summary>
        public static void AddData(string operationType, int success, int fail = 0, int pending = 0)
        {
            var stat = operationStats.FirstOrDefault(s => s.OperationType == operationType);
            if (stat == null)
            {
                operationStats.Add(new OperationStat(operationType, success, fail, pending));
                return;
            }
            stat.Success += success;
            stat.Fail += fail;
            stat.Pending += pending;
        }
    }
}
