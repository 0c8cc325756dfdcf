/*
 * Orders WebsiteViewModel objects by the raw DtTimestamp, earliest first, not by its display text;
 * any other argument type throws ArgumentException.
 */
using System;
using System.Collections.Generic;

namespace SeldeTro.BusinessLogic.DTO
{
	public class WebsiteViewModel_DtTimestampDisplay : IComparer<object>
	{
		public int Compare(object x, object y)
		{
			if (x is not WebsiteViewModel xx)
				throw new ArgumentException(nameof(x));

			if (y is not WebsiteViewModel yy)
				throw new ArgumentException(nameof(y));

			return DateTime.Compare(xx.DtTimestamp, yy.DtTimestamp);
		}
	}
}
