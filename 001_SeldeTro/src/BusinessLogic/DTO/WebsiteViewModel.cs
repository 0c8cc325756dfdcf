/*
 * Carries one website visit record; DtTimestampDisplay and DurationInSecDisplay are derived from
 * DtTimestamp and DurationInSec through UtilityCl on every read, so they are never stored or set.
 */
using System;
using SeldeTro.Utility;

namespace SeldeTro.BusinessLogic.DTO
{
	public partial class WebsiteViewModel
	{
			public int Id { get; set; }
			public DateTime DtTimestamp { get; set; }
			public string Url { get; set; }
			public string Title { get; set; }
			public string BrowserName { get; set; }
			public string DtTimestampDisplay => UtilityCl.GetTimeAgo(DtTimestamp);
			public int LineId { get; set; }
			public int DurationInSec { get; set; }
		/// <summary>
		/// Derived at each read, so changing DurationInSec updates this text with no extra step.
		/// </summary>
		public string DurationInSecDisplay => UtilityCl.ConvertSecondsToHMS(DurationInSec);
		public int RecordId { get; set; }
		public int UserId { get; set; }
		public string CategoryWebsite { get; set; }
		public string FavIcon { get; set; }
	}
}
