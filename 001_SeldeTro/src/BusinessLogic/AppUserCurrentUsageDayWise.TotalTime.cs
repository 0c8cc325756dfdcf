namespace SeldeTro.BusinessLogic
{
    public partial class AppUserCurrentUsageDayWise
    {
        /// <summary>The day's total seconds of a usage record (LockForm.Lifecycle.cs reads it).</summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public int? TotalTime => DurationInSecUsage;
    }
}
