using System.Text.Json;

namespace SeldeTro.BusinessLogic.OrgPolicy
{
	public static partial class OrgPolicyService {
		/// <summary>
		/// Master login under the policy gate: refreshes this device's own user
		/// row first, asks the server to make this login the master and, on
		/// success, force-pushes the policy.
		/// </summary>
		static async System.Threading.Tasks.Task<MakeMasterOutcome> MakeMasterAsync(string baseUrl) {
			await _gate.WaitAsync();
			try {
				// The membership refresh is best effort: any exception is swallowed so a stale row
				// never blocks the master request.
				try { await MemberSyncAsync(); } catch (System.Exception) { }

				var result = await OrgPolicyHttp.MakeMasterAsync(baseUrl);
				// Status 0 means no HTTP response arrived, so it reports a network failure.
				if (result.HttpStatus == 0) return MakeMasterOutcome.Network;

				if (result.ok) {
					try { await MasterSyncAsync(true); } catch (System.Exception) { }
					return MakeMasterOutcome.Success;
				}

				// Any status other than 402 or 404 reports a membership failure.
				return result.HttpStatus switch {
					402 => MakeMasterOutcome.NotLicensed,
					404 => MakeMasterOutcome.OfficeNotFound,
					_ => MakeMasterOutcome.NotMember,
				};
			}
			finally {
				// Released in finally so a throw never leaves the gate held.
				_gate.Release();
			}
		}
	}
}
