/*
 * Holds plain mutable data for an unproductive-usage report: single spans of named time, flagged
 * as website or not, and a window summary with seconds, a percentage and a threshold.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text.Json;
using System.Transactions;
using KaizenModel;
using Microsoft.EntityFrameworkCore;
using Microsoft.Win32;

namespace SeldeTro.BusinessLogic.OrgPolicy;

public static partial class OrgUsageExporter
{
}

public sealed class UnprodItem
{
	public string Name;

	public int Seconds;

	public DateTime Start;

	public DateTime End;

	public bool IsWebsite;
}

public sealed partial class UnprodWindowReport
{
	public int ActiveSec;

	public int UnprodSec;

	public int Pct;

	public int WindowMin;

	public int ThresholdPct;

	/// <summary>
	/// Starts as an empty list rather than null, so items can be added or iterated without a null
	/// check.
	/// </summary>
	public List<UnprodItem> Items = new List<UnprodItem>();
}
