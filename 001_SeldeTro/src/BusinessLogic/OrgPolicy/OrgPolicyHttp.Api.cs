using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace SeldeTro.BusinessLogic.OrgPolicy
{
	// The office web functions ({OpBaseUrl}/{fn}?code={key}), written from their callers
	// (OrgPolicyService, the admin settings and team views, frmOfficeOtp, OfficeSeatsWindow).
	public static partial class OrgPolicyHttp
	{
		/// <summary>This PC's id in an office: the licence utility's id of this machine and account.</summary>
		public static string MachineId() => LicenseUniqueId();

		private static string MachineIdentifier() => HostMachineName();
		private static string LicenseKey() => UserLicenseKey(LoggedUserForLicenseKey() ?? new loggedUser()) ?? UtilityLicenseKey() ?? "";
		private static string LicenseEmail() => SubmittedEmail(LoggedUserForEmail() ?? new loggedUser()) ?? "";
		private static string UserNameOnDevice() => CurrentUserName();

		/// <summary>The office admin's address: the licence e-mail, else the first known user's e-mail.</summary>
		private static string AdminEmail()
		{
			string e = LicenseEmail();
			if (!string.IsNullOrWhiteSpace(e)) return e;
			var users = KnownUsers() ?? new List<User>();
			var u = FirstMatchingUser(users, x => !string.IsNullOrWhiteSpace(UserEmail(x)));
			return u == null ? "" : UserEmail(u);
		}

		private static HttpClientHandler NewHandler()
		{
			var h = CreateHandler();
			SetDecompression(h, DecompressionMethods.GZip | DecompressionMethods.Deflate);
			return h;
		}

		/// <summary>Every call carries the office code and who this PC is.</summary>
		private static Dictionary<string, object> Identity(string officeCode)
		{
			var b = NewIdentityBody();
			SetIdentityField(b, "officeCode", OrgPolicyService.NormalizeCode(officeCode ?? ""));
			SetIdentityField(b, "machineId", IdentityMachineId());
			SetIdentityField(b, "machineName", PolicyPcName());
			SetIdentityField(b, "machineIdentifier", IdentityMachineIdentifier());
			SetIdentityField(b, "userName", IdentityUserName());
			SetIdentityField(b, "licenseKey", IdentityLicenseKey());
			SetIdentityField(b, "email", IdentityLicenseEmail());
			SetIdentityField(b, "version", IdentityProductVersion());
			return b;
		}

		/// <summary>POSTs the body as JSON; HttpStatus 0 means the server was not reached.</summary>
		private static async Task<T> PostAsync<T>(string fn, string key, Dictionary<string, object> body, bool longRunning) where T : BaseResult, new()
		{
			try
			{
				var client = longRunning ? LongRunningClient() : DefaultClient();
				string url = BaseUrl + "/" + fn + "?code=" + Uri.EscapeDataString(key ?? "");
				using var content = new StringContent(JsonSerializer.Serialize(body), Encoding.UTF8, "application/json");
				using var resp = await client.PostAsync(url, content).ConfigureAwait(false);
				string text = await resp.Content.ReadAsStringAsync().ConfigureAwait(false);
				T r = null;
				try { if (!string.IsNullOrWhiteSpace(text)) r = JsonSerializer.Deserialize<T>(text, _jsonOptions); } catch (JsonException) { }
				r ??= new T { status = ((int)resp.StatusCode).ToString() };
				r.HttpStatus = (int)resp.StatusCode;
				if (!resp.IsSuccessStatusCode) r.ok = false;
				return r;
			}
			catch (Exception ex) when (ex is HttpRequestException || ex is TaskCanceledException || ex is WebException)
			{
				return new T { ok = false, status = "network", HttpStatus = 0 };
			}
		}

		public static Task<CodeResult> GetMyOfficeCodeAsync() => PostGetMyCode("azFnGetMyOfficeCode", KeyGetMyCode, NewMyCodeBody(""), false);

		public static Task<CreateResult> CreateAsync(string officeCode, string pcName)
		{
			var b = NewCreateBody(officeCode);
			if (!string.IsNullOrWhiteSpace(pcName)) SetCreateField(b, "machineName", pcName);
			SetCreateField(b, "adminEmail", CreateAdminEmail());
			return PostCreate("azFnOfficeCreate", KeyCreate, b, false);
		}

		/// <summary>Creates the office under this PC's own code with this PC as master.</summary>
		public static Task<CreateResult> AssignAsync(string officeCode) => PostOrgSetup("azFnOfficeCreate", KeyCreate, WithAdmin(NewOrgSetupBody(officeCode)), false);
		private static Dictionary<string, object> WithAdmin(Dictionary<string, object> b) { SetOrgSetupField(b, "adminEmail", CreateAdminEmail()); return b; }

		public static Task<JoinResult> JoinAsync(string officeCode, string pcName, string otpGuid = null, string otp = null)
		{
			var b = NewJoinBody(officeCode);
			if (!IsJoinValueEmpty(pcName)) SetJoinField(b, "machineName", pcName);
			if (!IsJoinValueEmpty(otpGuid)) SetJoinField(b, "otpGuid", otpGuid);
			if (!IsJoinValueEmpty(otp)) SetJoinField(b, "otp", otp);
			return PostJoin("azFnOfficeJoin", KeyJoin, b, true);
		}

		/// <summary>Sends this PC's changed user rules and asks for what changed since <paramref name="sinceUtc"/>.</summary>
		public static Task<SyncResult> SyncAsync(string officeCode, string snapshotJson, DateTime sinceUtc, List<OrgUserRulesPush> rulePushes)
		{
			var b = NewRequestBody(officeCode);
			if (!string.IsNullOrEmpty(snapshotJson)) SetRequestField(b, "snapshotJson", snapshotJson);
			SetRequestField(b, "sinceUtc", sinceUtc == DateTime.MinValue ? "" : sinceUtc.ToUniversalTime().ToString("o"));
			SetRequestField(b, "lastSnapshotVersion", OrgPolicyState.LastSnapshotVersion);
			SetRequestEntry(b, "userRules", ListItems((rulePushes ?? new List<OrgUserRulesPush>()).Cast<object>()));
			return PostSync("azFnOfficeSync", KeySync, b, true);
		}

		public static Task<PushResult> PushAsync(string officeCode, string snapshotJson)
		{
			var b = NewRulesPushBody(officeCode);
			SetRulesPushField(b, "snapshotJson", snapshotJson ?? "");
			return PostRulesPush("azFnOfficePush", KeyPush, b, true);
		}

		public static Task<ProfilePushResult> ProfilePushAsync(string officeCode, List<OrgProfileOverride> profiles)
		{
			var b = NewProfilePushBody(officeCode);
			SetProfilePushField(b, "profiles", ListProfilePushItems(CastUsagePushItems(profiles ?? NewProfileOverrides())));
			return PostProfilePush("azFnOfficeProfilePush", KeyProfilePush, b, false);
		}

		public static Task<BaseResult> UsagePushAsync(string officeCode, List<OrgUsageDayDto> days)
		{
			var b = NewUsagePushBody(officeCode);
			SetUsagePushField(b, "machineName", UsagePushPcName());
			SetUsagePushEntry(b, "usageDays", ListUsagePushItems(CastUsagePushItems(days ?? NewUsageDays())));
			return PostUsagePush("azFnOfficeUsagePush", KeyUsagePush, b, true);
		}

		public static Task<UsageQueryResult> UsageQueryAsync(string officeCode, string fromDate, string toDate, string view = null, List<string> syncIds = null)
		{
			var b = NewUsageQueryBody(officeCode);
			SetUsageQueryField(b, "fromDate", fromDate ?? "");
			SetUsageQueryField(b, "toDate", toDate ?? "");
			if (!IsUsageQueryValueEmpty(view)) SetUsageQueryField(b, "fields", view);
			if (syncIds != null && CountUsageQueryIds(syncIds) > 0) SetUsageQueryEntry(b, "requestedSyncIds", ListUsageQueryItems(CastUsageQueryItems(syncIds)));
			return PostUsageQuery("azFnOfficeUsageQuery", KeyUsageQuery, b, true);
		}

		/// <summary>The usage a viewer was granted: their own and that of the listed users.</summary>
		public static Task<UsageQueryResult> UsageQueryGrantedAsync(string officeCode, string fromDate, string toDate, string viewerSyncId, List<string> subjectSyncIds, string view = null)
		{
			var b = NewMemberUsageBody(officeCode);
			SetMemberUsageField(b, "fromDate", fromDate ?? "");
			SetMemberUsageField(b, "toDate", toDate ?? "");
			SetMemberUsageField(b, "viewerSyncId", viewerSyncId ?? "");
			if (!IsMemberUsageValueEmpty(view)) SetMemberUsageField(b, "fields", view);
			SetMemberUsageEntry(b, "requestedSyncIds", ListMemberUsageItems(CastMemberUsageItems(subjectSyncIds ?? NewMemberIdList())));
			return PostMemberUsageQuery("azFnOfficeUsageQueryMember", KeyUsageQueryMember, b, true);
		}

		public static Task<BaseResult> LeaveAsync(string officeCode, string otpGuid)
		{
			var b = NewSimpleActionBody(officeCode);
			if (!string.IsNullOrEmpty(otpGuid)) SetSimpleActionField(b, "otpGuid", otpGuid);
			return PostSimpleAction("azFnOfficeLeave", KeyLeave, b, false);
		}

		public static Task<BaseResult> MakeMasterAsync(string officeCode) => PostOrgAction("azFnOfficeMakeMaster", KeyMakeMaster, NewOrgActionBody(officeCode), false);

		public static async Task<OtpRequestResult> OfficeOtpRequestAsync(string officeCode, string purpose, string pcName)
		{
			var b = NewAdminActionBody(officeCode);
			SetAdminActionField(b, "purpose", purpose ?? "");
			SetAdminActionField(b, "pcName", pcName ?? "");
			return await PostAsync<OtpRequestResult>("azFnOfficeOtpRequest", KeyOtpRequest, b, false);
		}

		public static Task<BaseResult> OfficeOtpVerifyAsync(string officeCode, string otpGuid, string otp, string purpose)
		{
			var b = NewCheckedActionBody(officeCode);
			SetCheckedActionField(b, "otpGuid", otpGuid ?? "");
			SetCheckedActionField(b, "otp", otp ?? "");
			if (!IsCheckedActionValueEmpty(purpose)) SetCheckedActionField(b, "purpose", purpose);
			return PostCheckedAction("azFnOfficeOtpVerify", KeyOtpVerify, b, false);
		}

		public static Task<BaseResult> RemoveMemberAsync(string officeCode, string targetMachineId, string otpGuid)
		{
			var b = NewMemberActionBody(officeCode);
			SetMemberActionField(b, "targetMachineId", targetMachineId ?? "");
			SetMemberActionField(b, "otpGuid", otpGuid ?? "");
			return PostMemberAction("azFnOfficeRemoveMember", KeyRemoveMember, b, false);
		}

		public static Task<BaseResult> ClearOnlineDataAsync(string officeCode, string otpGuid)
		{
			var b = NewAdminActionBody(officeCode);
			SetAdminActionField(b, "otpGuid", otpGuid ?? "");
			return PostAdminAction("azFnOfficeClearData", KeyClearData, b, true);
		}
	}
}
