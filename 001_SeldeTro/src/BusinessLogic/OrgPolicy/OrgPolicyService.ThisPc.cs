using System;
using System.Threading.Tasks;

namespace SeldeTro.BusinessLogic.OrgPolicy
{
    // Used by Dashboard/Team/OfficeConnectView.xaml.cs (make this PC the master; the sync details box)
    public static partial class OrgPolicyService
    {
        /// <summary>Asks the office to make this PC its master (the service's MakeMasterAsync with this PC's office code).</summary>
        public static Task<MakeMasterOutcome> MakeThisPcMasterAsync() => MakeMasterAsync(OrgPolicyState.OrgCode);

        /// <summary>The office state this PC holds, one line a fact, for the "Sync details" box.</summary>
        public static Task<string> BuildSyncDiagnosticsAsync() => Task.FromResult(string.Join(Environment.NewLine,
            "Office: " + (OrgPolicyState.IsInOffice ? FormatCodeForDisplay(OrgPolicyState.OrgCode) : "none"),
            "This PC: " + (OrgPolicyState.IsMaster ? "master" : OrgPolicyState.IsMember ? "member" : "not joined") + " (" + OrgPolicyHttp.MachineId() + ")",
            "Last sync: " + (OrgPolicyState.LastSyncUtc?.ToLocalTime().ToString("g") ?? "never"),
            "Last policy import: " + (OrgPolicyState.LastImportUtc?.ToLocalTime().ToString("g") ?? "never"),
            "Last profile push: " + (OrgPolicyState.LastProfilePushUtc?.ToLocalTime().ToString("g") ?? "never"),
            "Note: " + OrgPolicyState.LastStatusNote));
    }
}
