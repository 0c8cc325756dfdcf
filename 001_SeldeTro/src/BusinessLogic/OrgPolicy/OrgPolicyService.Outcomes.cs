
/*
 * Declares the result enums for create, join and make-master operations, each listing success and
 * its failure cases.
 */
namespace SeldeTro.BusinessLogic.OrgPolicy
{
public static partial class OrgPolicyService
{
	public enum CreateOutcome
	{
		Success,
		BadCode,
		NotLicensed,
		CodeNotYours,
		Network,
		ServerError,
		AlreadyInOffice
	}
	public enum JoinOutcome
	{
		Success,
		BadCode,
		NotLicensed,
		OfficeNotFound,
		EmptyOffice,
		Network,
		ServerError,
		AlreadyInOffice,
		/// <summary>
		/// Only JoinOutcome carries the three Otp cases.
		/// </summary>
		OtpRequired,
		OtpInvalid,
		OtpExpired
	}
	public enum MakeMasterOutcome
	{
		Success,
		NotMember,
		OfficeNotFound,
		NotLicensed,
		Network,
		ServerError
	}
}
}
