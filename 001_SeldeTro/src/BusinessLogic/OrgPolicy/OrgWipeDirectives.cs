/*
 * Keeps the shared settings for wipe directives: a registry key, two value names under it, a
 * retention period in days and JSON options.
 */
using System.Text.Json;
using Microsoft.Win32;

namespace SeldeTro.BusinessLogic.OrgPolicy;

public static partial class OrgWipeDirectives
{
	private static readonly string RegPath = "SOFTWARE\\BrimeRex\\OrgPolicy";

	private static readonly string QueueValue = "WipeQueue";

	private static readonly string AppliedValue = "WipeApplied";

	private const int RetentionDays = 7;

	/// <summary>
	/// Property names in the JSON bind to members whatever their letter case.
	/// </summary>
	private static readonly JsonSerializerOptions Opts = new JsonSerializerOptions
	{
		PropertyNameCaseInsensitive = true
	};
}
