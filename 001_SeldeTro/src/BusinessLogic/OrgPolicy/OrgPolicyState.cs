/*
 * Keeps this PC's office membership and sync bookkeeping as string values under one subkey of the
 * current user's registry hive, and all reads and writes go through Get and Set. Typed properties
 * sit on top of those two: flags are stored as "1"/"0", timestamps as round-trip text in UTC, and
 * the snapshot version as an invariant-culture integer. Missing text reads back as "". IsMaster
 * and IsMember both depend on IsInOffice, so a blank OrgCode makes both false whatever the role
 * says. The static constructor fills RegPath and the role strings before any accessor runs, and
 * Clear removes the whole subkey. Many nint tables hold raw function pointers to thin wrappers
 * around these accessors, and each table is filled by its own Init method.
 */
using Microsoft.Win32;
using NLog;
using System.Globalization;
using KaizenModel;
using System;

namespace SeldeTro.BusinessLogic.OrgPolicy
{
 
public static partial class OrgPolicyState
{
        /// <summary>
        /// Subkey path relative to HKEY_CURRENT_USER. Get, Set and Clear all open this same path,
        /// so changing it moves every stored value at once.
        /// </summary>
        private static string RegPath;
           /// <summary>
           /// RoleMaster and RoleMember are public and writable. IsMaster and IsMember compare
           /// OrgRole against whatever these hold at the moment of the call, ignoring case.
           /// </summary>
           public static string RoleMaster;
    public static string RoleMember;
    /// <summary>
    /// Array of registry value names. StartValuesLoopStep hands it to the loop as g, and
    /// LoadValueNameStep and DeleteValueStep then take names from it one at a time.
    /// </summary>
    private static readonly string[] AllValues;
       /// <summary>
       /// Each nint[] field holds function pointers cast to nint. Before invoking an entry, a
       /// caller must cast it back to the exact delegate* signature its Init method stored it with.
       /// </summary>
       private static nint[] GetTable1;
    private static nint[] SetTable1;
    private static nint[] GetTable2;
    private static nint[] SetTable2;
    private static nint[] GetTable3;
    private static nint[] SetTable3;
    private static nint[] OrgCheckTable1;
    private static nint[] OrgCheckTable2;
    private static nint[] RoleCheckTable;
    private static nint[] MemberCheckTable;
    private static nint[] UserCheckTable;
    private static nint[] GetCompareTable1;
    private static nint[] SetTable4;
    private static nint[] GetCompareTable2;
    private static nint[] SetTable5;
    private static nint[] GetTable4;
    private static nint[] SetTable6;
    private static nint[] GetTable5;
    private static nint[] SetTable7;
    private static nint[] CallTable1;
    private static nint[] CallTable2;
    private static nint[] GetUtcTable1;
    private static global::System.DateTime DateValue1;
    private static nint[] CallTable3;
    private static nint[] GetUtcTable2;
    private static global::System.DateTime DateValue2;
    private static nint[] CallTable4;
    private static nint[] GetUtcTable3;
    private static global::System.DateTime DateValue3;
    private static nint[] CallTable5;
    private static nint[] GetUtcTable4;
    private static global::System.DateTime DateValue4;
    private static nint[] CallTable6;
    private static nint[] GetTable6;
    private static nint[] SetTable8;
    private static nint[] GetCompareTable3;
    private static nint[] SetTable9;
    private static nint[] GetUtcTable5;
    private static global::System.DateTime DateValue5;
    private static nint[] CallTable7;
    private static nint[] GetTable7;
    private static nint[] SetTable10;
    private static nint[] GetUtcTable6;
    private static global::System.DateTime DateValue6;
    private static nint[] CallTable8;
    private static nint[] GetCompareTable4;
    private static nint[] GetEmptyCheckTable;
    private static nint[] CallTable9;
    private static nint[] RegistryReadTable;
    private static nint[] RegistryWriteTable;
    private static global::System.DateTime DateValue7;
    private static global::System.DateTime? NullableDateValue;
    private static nint[] CallTable10;
    private static nint[] CallTable11;
    /// <summary>
    /// Returns the held DateTime, or default(DateTime) with zero ticks when the nullable is empty.
    /// The ref parameter reads the caller's own variable.
    /// </summary>
    private static global::System.DateTime ValueOrDefault1(ref global::System.DateTime? a) => a.GetValueOrDefault();
    /// <summary>
    /// Each CallSet wrapper forwards both arguments to Set unchanged, so passing null as the value
    /// deletes that registry value instead of writing it.
    /// </summary>
    private static void CallSet1(string a, string b) => Set(a, b);
    private static void CallSet2(string a, string b) => Set(a, b);
    private static global::System.DateTime ValueOrDefault2(ref global::System.DateTime? a) => a.GetValueOrDefault();
    /// <summary>
    /// Uses IsNullOrEmpty, so whitespace-only text such as "  " counts as not empty here, while
    /// IsInOffice uses IsNullOrWhiteSpace and treats it as blank.
    /// </summary>
    private static bool IsEmpty1(string a) => string.IsNullOrEmpty(a);
    private static void CallSet3(string a, string b) => Set(a, b);
    /// <summary>
    /// One-slot table whose slot 0 is CallGetUtc3, typed string to DateTime?. Calling the Init
    /// again replaces the field with a fresh array.
    /// </summary>
    private static unsafe void InitGetUtcTable4()
    {
        GetUtcTable4 = new nint[1];
           GetUtcTable4[0] = (nint)(delegate*<string, global::System.DateTime?>)(&CallGetUtc3);
    }
    /// <summary>
    /// Forwards to Get and so can return null for a missing value, unlike the OrgCode property,
    /// which turns null into "".
    /// </summary>
    private static string CallGet1(string a) => Get(a);
    private static void CallSet4(string a, string b) => Set(a, b);
    private static global::System.DateTime ValueOrDefault3(ref global::System.DateTime? a) => a.GetValueOrDefault();
    private static unsafe void InitSetTable7()
    {
        SetTable7 = new nint[1];
           SetTable7[0] = (nint)(delegate*<string, string, void>)(&CallSet18);
    }
    private static string CallGet2(string a) => Get(a);
    private static void CallSet5(string a, string b) => Set(a, b);
    private static unsafe void InitSetTable9()
    {
        SetTable9 = new nint[1];
           SetTable9[0] = (nint)(delegate*<string, string, void>)(&CallSet21);
    }
    private static void CallSet6(string a, string b) => Set(a, b);
    private static unsafe void InitSetTable4()
    {
        SetTable4 = new nint[1];
           SetTable4[0] = (nint)(delegate*<string, string, void>)(&CallSet12);
    }
    private static string CallGet3(string a) => Get(a);
    /// <summary>
    /// Three slots in order: the in-office flag, the signed-in user, and the kid check. Slot 2
    /// takes a User, such as the one slot 1 returns, and throws if handed null.
    /// </summary>
    private static unsafe void InitUserCheckTable()
    {
        UserCheckTable = new nint[3];
           UserCheckTable[0] = (nint)(delegate*<bool>)(&GetIsInOffice);
           UserCheckTable[1] = (nint)(delegate*<User>)(&GetCurrentUser);
           UserCheckTable[2] = (nint)(delegate*<User, bool>)(&IsKidUser);
    }
    /// <summary>
    /// Writes 22 into b and 3 into c and touches nothing else. All step methods share this
    /// eleven-parameter signature, so they all receive the same set of locals by reference.
    /// </summary>
    private static void StateStep1(ref int a, ref int b, ref int c, global::System.Exception d, ref global::System.Runtime.CompilerServices.DefaultInterpolatedStringHandler e, ref object f, ref string[] g, ref int h, ref string i, ref RegistryKey k, ref global::System.Exception l)
    {
        b = 22;
    c = 3;
    }
    /// <summary>
    /// C# string == compares ordinally and is case-sensitive, so "Master" against "master" is false
    /// here, whereas IsMaster ignores case.
    /// </summary>
    private static bool AreEqual1(string a, string b) => a == b;
    private static unsafe void InitGetTable5()
    {
        GetTable5 = new nint[1];
           GetTable5[0] = (nint)(delegate*<string, string>)(&CallGet10);
    }
    /// <summary>
    /// Reads IsKid from the given user; a null user throws NullReferenceException.
    /// </summary>
    private static bool IsKidUser(User a) => a.IsKid;
    private static unsafe void InitSetTable8()
    {
        SetTable8 = new nint[1];
           SetTable8[0] = (nint)(delegate*<string, string, void>)(&CallSet19);
    }
    private static unsafe void InitGetTable1()
        {
        GetTable1 = new nint[1];
           GetTable1[0] = (nint)(delegate*<string, string>)(&CallGet3);
    }
    /// <summary>
    /// Slot 0 reads a stored value by name, and slot 1 compares two strings with ==, for example
    /// the value read against an expected string.
    /// </summary>
    private static unsafe void InitGetCompareTable4()
        {
        GetCompareTable4 = new nint[2];
           GetCompareTable4[0] = (nint)(delegate*<string, string>)(&CallGet9);
           GetCompareTable4[1] = (nint)(delegate*<string, string, bool>)(&AreEqual2);
    }
    /// <summary>
    /// True only when the nullable holds a date; GetUtc yields an empty one for a missing or
    /// unparsable value.
    /// </summary>
    private static bool HasDate1(ref global::System.DateTime? a) => a.HasValue;
    private static void CallSet7(string a, string b) => Set(a, b);
    private static void CallSet8(string a, string b) => Set(a, b);
    /// <summary>
    /// Formats with the supplied provider. With InvariantCulture, 1234 becomes "1234" with no group
    /// separators, which matches the LastSnapshotVersion setter.
    /// </summary>
    private static string FormatNumber(ref int a, global::System.IFormatProvider b) => a.ToString(b);
    private static bool AreEqual2(string a, string b) => a == b;
    private static unsafe void InitSetTable1()
    {
        SetTable1 = new nint[1];
           SetTable1[0] = (nint)(delegate*<string, string, void>)(&CallSet11);
    }
    /// <summary>
    /// Forwards to GetUtc, so the result is already UTC or null. The other CallGetUtc wrappers
    /// behave the same way.
    /// </summary>
    private static global::System.DateTime? CallGetUtc1(string a) => GetUtc(a);
    private static void CallSet9(string a, string b) => Set(a, b);
    /// <summary>
    /// Writes 22 into b and 15 into c, the same pair StateStep5 writes.
    /// </summary>
    private static void StateStep2(ref int a, ref int b, ref int c, global::System.Exception d, ref global::System.Runtime.CompilerServices.DefaultInterpolatedStringHandler e, ref object f, ref string[] g, ref int h, ref string i, ref RegistryKey k, ref global::System.Exception l)
    {
        b = 22;
        c = 15;
    }
    private static void CallSet10(string a, string b) => Set(a, b);
    private static void CallSet11(string a, string b) => Set(a, b);
    private static void StateStep3(ref int a, ref int b, ref int c, global::System.Exception d, ref global::System.Runtime.CompilerServices.DefaultInterpolatedStringHandler e, ref object f, ref string[] g, ref int h, ref string i, ref RegistryKey k, ref global::System.Exception l)
    {
        // Picks a from whether a key is open: k not null gives 0*1+10 = 10, and k null gives
        // 1*1+10 = 11.
        a = (k != null ? 0 : 1) * 1 + 10;
    }
    private static string CallGet4(string a) => Get(a);
    private static string CallGet5(string a) => Get(a);
    private static string CallGet6(string a) => Get(a);
    private static void CallSet12(string a, string b) => Set(a, b);
    private static string CallGet7(string a) => Get(a);
    private static bool AreEqual3(string a, string b) => a == b;
    /// <summary>
    /// Only b changes, to 18; a and c keep their values.
    /// </summary>
    private static void StateStep4(ref int a, ref int b, ref int c, global::System.Exception d, ref global::System.Runtime.CompilerServices.DefaultInterpolatedStringHandler e, ref object f, ref string[] g, ref int h, ref string i, ref RegistryKey k, ref global::System.Exception l)
    {
        b = 18;
    }
    private static void CallSet13(string a, string b) => Set(a, b);
    private static unsafe void InitGetTable7()
    {
        GetTable7 = new nint[1];
           GetTable7[0] = (nint)(delegate*<string, string>)(&CallGet11);
    }
    private static unsafe void InitGetUtcTable3()
        {
        GetUtcTable3 = new nint[1];
           GetUtcTable3[0] = (nint)(delegate*<string, global::System.DateTime?>)(&CallGetUtc4);
    }
    /// <summary>
    /// Reads IsMember, which in turn needs a non-blank OrgCode and a role equal to RoleMember
    /// ignoring case.
    /// </summary>
    private static bool GetIsMember1() => IsMember;
    private static bool AreEqual4(string a, string b) => a == b;
    private static unsafe void InitGetTable2()
    {
        GetTable2 = new nint[1];
           GetTable2[0] = (nint)(delegate*<string, string>)(&CallGet4);
    }
    /// <summary>
    /// Returns staticClassApplication.CurrentLoggedInUser as it stands at the moment of the call.
    /// </summary>
    private static User GetCurrentUser() => staticClassApplication.CurrentLoggedInUser;
    /// <summary>
    /// Formats with format string b under the current culture. With "o" the result is round-trip
    /// text that does not depend on culture.
    /// </summary>
    private static string FormatDate1(ref global::System.DateTime a, string b) => a.ToString(b);
    /// <summary>
    /// Deletes the value named i from key k; false means a value that is already missing raises no
    /// error. Then writes 22 into b and 12 into c. A null k throws here.
    /// </summary>
    private static void DeleteValueStep(ref int a, ref int b, ref int c, global::System.Exception d, ref global::System.Runtime.CompilerServices.DefaultInterpolatedStringHandler e, ref object f, ref string[] g, ref int h, ref string i, ref RegistryKey k, ref global::System.Exception l)
    {
        k.DeleteValue(i, false);
    b = 22;
    c = 12;
    }
    private static void CallSet14(string a, string b) => Set(a, b);
    private static string FormatDate2(ref global::System.DateTime a, string b) => a.ToString(b);
    /// <summary>
    /// Reads IsMaster, so a PC with a blank OrgCode is never master, whatever OrgRole holds.
    /// </summary>
    private static bool GetIsMaster() => IsMaster;
    private static void CallSet15(string a, string b) => Set(a, b);
    private static string CallGet8(string a) => Get(a);
    private static unsafe void InitGetUtcTable2()
        {
        GetUtcTable2 = new nint[1];
           GetUtcTable2[0] = (nint)(delegate*<string, global::System.DateTime?>)(&CallGetUtc5);
    }
    private static bool IsEmpty3(string a) => string.IsNullOrEmpty(a);
    /// <summary>
    /// Returns the invariant culture, the one that GetUtc, SetUtc and LastSnapshotVersion use for
    /// parsing and formatting.
    /// </summary>
    private static CultureInfo GetInvariantCulture1() => CultureInfo.InvariantCulture;
    private static void StateStep5(ref int a, ref int b, ref int c, global::System.Exception d, ref global::System.Runtime.CompilerServices.DefaultInterpolatedStringHandler e, ref object f, ref string[] g, ref int h, ref string i, ref RegistryKey k, ref global::System.Exception l)
    {
        b = 22;
        c = 15;
    }
    private static unsafe void InitSetTable6()
    {
        SetTable6 = new nint[1];
           SetTable6[0] = (nint)(delegate*<string, string, void>)(&CallSet20);
    }
    private static void StateStep6(ref int a, ref int b, ref int c, global::System.Exception d, ref global::System.Runtime.CompilerServices.DefaultInterpolatedStringHandler e, ref object f, ref string[] g, ref int h, ref string i, ref RegistryKey k, ref global::System.Exception l)
    {
        // Same test as StateStep3 with a different base: k not null gives 7, and k null gives
        // 1*1+7 = 8.
        a = (k != null ? 0 : 1) * 1 + 7;
    }
    private static bool IsEmpty2(string a) => string.IsNullOrEmpty(a);
    private static global::System.DateTime? CallGetUtc2(string a) => GetUtc(a);
    private static void CallSet16(string a, string b) => Set(a, b);
    private static unsafe void InitGetUtcTable5()
        {
        GetUtcTable5 = new nint[1];
           GetUtcTable5[0] = (nint)(delegate*<string, global::System.DateTime?>)(&CallGetUtc6);
    }
    private static bool HasDate2(ref global::System.DateTime? a) => a.HasValue;
    private static bool AreEqual5(string a, string b) => a == b;
    private static string CallGet9(string a) => Get(a);
    private static string CallGet10(string a) => Get(a);
    private static global::System.DateTime ValueOrDefault4(ref global::System.DateTime? a) => a.GetValueOrDefault();
    /// <summary>
    /// Copies the current name g[h] into i and sets a to 5. h must be below g.Length, which
    /// StateStep7 or NextValueStep checks first; otherwise this throws IndexOutOfRangeException.
    /// </summary>
    private static void LoadValueNameStep(ref int a, ref int b, ref int c, global::System.Exception d, ref global::System.Runtime.CompilerServices.DefaultInterpolatedStringHandler e, ref object f, ref string[] g, ref int h, ref string i, ref RegistryKey k, ref global::System.Exception l)
    {
        i = g[h];
        a = 5;
    }
    private static global::System.DateTime? CallGetUtc3(string a) => GetUtc(a);
    private static bool HasDate3(ref global::System.DateTime? a) => a.HasValue;
    /// <summary>
    /// Slot 0 reads a value by name and slot 1 tests it with IsNullOrEmpty, so a missing value and
    /// "" both count as empty.
    /// </summary>
    private static unsafe void InitGetEmptyCheckTable()
        {
        GetEmptyCheckTable = new nint[2];
           GetEmptyCheckTable[0] = (nint)(delegate*<string, string>)(&CallGet2);
           GetEmptyCheckTable[1] = (nint)(delegate*<string, bool>)(&IsEmpty2);
    }
    private static unsafe void InitSetTable3()
    {
        SetTable3 = new nint[1];
           SetTable3[0] = (nint)(delegate*<string, string, void>)(&CallSet15);
    }
    private static unsafe void InitGetUtcTable1()
    {
        GetUtcTable1 = new nint[1];
           GetUtcTable1[0] = (nint)(delegate*<string, global::System.DateTime?>)(&CallGetUtc2);
    }
    private static bool HasDate4(ref global::System.DateTime? a) => a.HasValue;
    private static bool AreEqual6(string a, string b) => a == b;
    /// <summary>
    /// Parses with the current culture and default integer styles, unlike the LastSnapshotVersion
    /// getter, which is invariant. On failure b is set to 0.
    /// </summary>
    private static bool TryParseNumber(string a, ref int b) => global::System.Int32.TryParse(a, out b);
    private static unsafe void InitSetTable5()
    {
        SetTable5 = new nint[1];
           SetTable5[0] = (nint)(delegate*<string, string, void>)(&CallSet10);
    }
    private static void StateStep7(ref int a, ref int b, ref int c, global::System.Exception d, ref global::System.Runtime.CompilerServices.DefaultInterpolatedStringHandler e, ref object f, ref string[] g, ref int h, ref string i, ref RegistryKey k, ref global::System.Exception l)
    {
        // Sets a to 4 while h is within g, since 1*-13+17 = 4, and to 17 once h reaches g.Length,
        // since 0*-13+17 = 17. For three names and h = 3 the result is 17.
        a = ((h < g.Length ? 1 : 0)) * -13 + 17;
    }
    private static bool HasDate5(ref global::System.DateTime? a) => a.HasValue;
    private static global::System.DateTime ValueOrDefault5(ref global::System.DateTime? a) => a.GetValueOrDefault();
    private static string GetOrgRole1() => OrgRole;
    /// <summary>
    /// Releases the open registry key k and writes 21 into b. A null k throws.
    /// </summary>
    private static void DisposeKeyStep(ref int a, ref int b, ref int c, global::System.Exception d, ref global::System.Runtime.CompilerServices.DefaultInterpolatedStringHandler e, ref object f, ref string[] g, ref int h, ref string i, ref RegistryKey k, ref global::System.Exception l)
    {
        k.Dispose();
    b = 21;
    }
    private static string CallGet11(string a) => Get(a);
    private static unsafe void InitSetTable2()
    {
        SetTable2 = new nint[1];
           SetTable2[0] = (nint)(delegate*<string, string, void>)(&CallSet6);
    }
    private static global::System.DateTime? CallGetUtc4(string a) => GetUtc(a);
    private static void CallSet17(string a, string b) => Set(a, b);
    private static string GetOrgCode1() => OrgCode;
    private static bool HasDate6(ref global::System.DateTime? a) => a.HasValue;
    private static void CallSet18(string a, string b) => Set(a, b);
    private static unsafe void InitGetCompareTable2()
        {
        GetCompareTable2 = new nint[2];
           GetCompareTable2[0] = (nint)(delegate*<string, string>)(&CallGet1);
           GetCompareTable2[1] = (nint)(delegate*<string, string, bool>)(&AreEqual4);
    }
    private static void CallSet19(string a, string b) => Set(a, b);
    private static bool GetIsMember2() => IsMember;
    private static unsafe void InitGetTable3()
        {
        GetTable3 = new nint[1];
           GetTable3[0] = (nint)(delegate*<string, string>)(&CallGet7);
    }
    private static unsafe void InitGetCompareTable3()
        {
        GetCompareTable3 = new nint[2];
           GetCompareTable3[0] = (nint)(delegate*<string, string>)(&CallGet13);
           GetCompareTable3[1] = (nint)(delegate*<string, string, bool>)(&AreEqual1);
    }
    private static global::System.DateTime ValueOrDefault6(ref global::System.DateTime? a) => a.GetValueOrDefault();
    /// <summary>
    /// Starts a walk over AllValues by placing it in g, resetting the index h to 0 and setting a to
    /// 16.
    /// </summary>
    private static void StartValuesLoopStep(ref int a, ref int b, ref int c, global::System.Exception d, ref global::System.Runtime.CompilerServices.DefaultInterpolatedStringHandler e, ref object f, ref string[] g, ref int h, ref string i, ref RegistryKey k, ref global::System.Exception l)
    {
        g = AllValues;
        h = 0;
    a = 16;
    }
    private static unsafe void InitGetCompareTable1()
        {
        GetCompareTable1 = new nint[2];
           GetCompareTable1[0] = (nint)(delegate*<string, string>)(&CallGet5);
           GetCompareTable1[1] = (nint)(delegate*<string, string, bool>)(&AreEqual5);
    }
    private static string CallGet12(string a) => Get(a);
    private static unsafe void InitGetTable4()
        {
        GetTable4 = new nint[1];
           GetTable4[0] = (nint)(delegate*<string, string>)(&CallGet12);
    }
    /// <summary>
    /// Advances h and then chooses a exactly as StateStep7 does. For three names, h goes 1, 2, 3
    /// and a goes 4, 4, 17, so the walk ends after the third name.
    /// </summary>
    private static void NextValueStep(ref int a, ref int b, ref int c, global::System.Exception d, ref global::System.Runtime.CompilerServices.DefaultInterpolatedStringHandler e, ref object f, ref string[] g, ref int h, ref string i, ref RegistryKey k, ref global::System.Exception l)
    {
        h = h + 1;
        a = ((h < g.Length ? 1 : 0)) * -13 + 17;
    }
    private static unsafe void InitSetTable10()
        {
        SetTable10 = new nint[1];
           SetTable10[0] = (nint)(delegate*<string, string, void>)(&CallSet14);
    }
    /// <summary>
    /// Two slots, the master check and then the member check, each taking no arguments and
    /// returning bool.
    /// </summary>
    private static unsafe void InitRoleCheckTable()
        {
        RoleCheckTable = new nint[2];
           RoleCheckTable[0] = (nint)(delegate*<bool>)(&GetIsMaster);
           RoleCheckTable[1] = (nint)(delegate*<bool>)(&GetIsMember2);
    }
    private static void CallSet20(string a, string b) => Set(a, b);
    private static void CallSet21(string a, string b) => Set(a, b);
    private static global::System.DateTime? CallGetUtc5(string a) => GetUtc(a);
    /// <summary>
    /// Four slots: read OrgRole, compare two strings, read OrgCode, and test a string for null or
    /// empty. OrgCheckTable1 has the same layout and differs only in which wrapper copies it points
    /// to.
    /// </summary>
    private static unsafe void InitOrgCheckTable2()
        {
        OrgCheckTable2 = new nint[4];
           OrgCheckTable2[0] = (nint)(delegate*<string>)(&GetOrgRole1);
           OrgCheckTable2[1] = (nint)(delegate*<string, string, bool>)(&AreEqual6);
           OrgCheckTable2[2] = (nint)(delegate*<string>)(&GetOrgCode1);
           OrgCheckTable2[3] = (nint)(delegate*<string, bool>)(&IsEmpty3);
    }
    private static string FormatDate3(ref global::System.DateTime a, string b) => a.ToString(b);
    private static string FormatDate4(ref global::System.DateTime a, string b) => a.ToString(b);
    private static unsafe void InitGetTable6()
        {
        GetTable6 = new nint[1];
           GetTable6[0] = (nint)(delegate*<string, string>)(&CallGet6);
    }
    private static unsafe void InitOrgCheckTable1()
        {
        OrgCheckTable1 = new nint[4];
           OrgCheckTable1[0] = (nint)(delegate*<string>)(&GetOrgRole2);
           OrgCheckTable1[1] = (nint)(delegate*<string, string, bool>)(&AreEqual3);
           OrgCheckTable1[2] = (nint)(delegate*<string>)(&GetOrgCode2);
           OrgCheckTable1[3] = (nint)(delegate*<string, bool>)(&IsEmpty1);
    }
    private static void CallSet22(string a, string b) => Set(a, b);
    private static string GetOrgRole2() => OrgRole;
    private static bool GetIsInOffice() => IsInOffice;
    private static string FormatDate5(ref global::System.DateTime a, string b) => a.ToString(b);
    private static void StateStep8(ref int a, ref int b, ref int c, global::System.Exception d, ref global::System.Runtime.CompilerServices.DefaultInterpolatedStringHandler e, ref object f, ref string[] g, ref int h, ref string i, ref RegistryKey k, ref global::System.Exception l)
    {
        b = 22;
    c = 3;
    }
    private static string CallGet13(string a) => Get(a);
    private static global::System.DateTime? CallGetUtc6(string a) => GetUtc(a);
    /// <summary>
    /// Only b changes, to 21, the same value DisposeKeyStep writes after releasing the key.
    /// </summary>
    private static void StateStep9(ref int a, ref int b, ref int c, global::System.Exception d, ref global::System.Runtime.CompilerServices.DefaultInterpolatedStringHandler e, ref object f, ref string[] g, ref int h, ref string i, ref RegistryKey k, ref global::System.Exception l)
    {
        b = 21;
    }
    /// <summary>
    /// Writes the same pair as DeleteValueStep, 22 into b and 12 into c, but deletes nothing.
    /// </summary>
    private static void StateStep10(ref int a, ref int b, ref int c, global::System.Exception d, ref global::System.Runtime.CompilerServices.DefaultInterpolatedStringHandler e, ref object f, ref string[] g, ref int h, ref string i, ref RegistryKey k, ref global::System.Exception l)
    {
        b = 22;
        c = 12;
    }
    private static string FormatDate6(ref global::System.DateTime a, string b) => a.ToString(b);
    private static void CallSet23(string a, string b) => Set(a, b);
    /// <summary>
    /// One slot holding the member check.
    /// </summary>
    private static unsafe void InitMemberCheckTable()
        {
        MemberCheckTable = new nint[1];
           MemberCheckTable[0] = (nint)(delegate*<bool>)(&GetIsMember1);
    }
    private static unsafe void InitGetUtcTable6()
        {
        GetUtcTable6 = new nint[1];
           GetUtcTable6[0] = (nint)(delegate*<string, global::System.DateTime?>)(&CallGetUtc1);
    }
    private static string GetOrgCode2() => OrgCode;
    /// <summary>
    /// Each read wrapper makes one call; together they cover the steps Get takes, plus NLog warning
    /// support.
    /// </summary>
    private static RegistryKey GetCurrentUserKey1() => Registry.CurrentUser;
    /// <summary>
    /// OpenSubKey with only a name opens the key read-only and returns null when the subkey does
    /// not exist.
    /// </summary>
    private static RegistryKey OpenKey(RegistryKey a, string b) => a.OpenSubKey(b);
    private static object ReadValue(RegistryKey a, string b) => a.GetValue(b);
    private static void DisposeReadKey(global::System.IDisposable a) => a.Dispose();
    private static global::NLog.Logger GetReadLogger() => staticClassApplication.logger;
    private static string GetReadErrorMessage(global::System.Exception a) => a.Message;
    /// <summary>
    /// Joins four strings in order. A null part adds nothing, because string concatenation treats
    /// null as "".
    /// </summary>
    private static string ConcatReadMessage(string a, string b, string c, string d) => a + b + c + d;
    private static void WarnRead(global::NLog.Logger a, string b) => a.Warn(b);
    /// <summary>
    /// Eight slots in order: the HKCU root, open subkey, read value, dispose, get logger, exception
    /// message, four-part concatenation, and NLog Warn. The order matches the indexes a caller
    /// uses.
    /// </summary>
    private static unsafe void InitRegistryReadTable()
        {
        RegistryReadTable = new nint[8];
           RegistryReadTable[0] = (nint)(delegate*<RegistryKey>)(&GetCurrentUserKey1);
           RegistryReadTable[1] = (nint)(delegate*<RegistryKey, string, RegistryKey>)(&OpenKey);
           RegistryReadTable[2] = (nint)(delegate*<RegistryKey, string, object>)(&ReadValue);
           RegistryReadTable[3] = (nint)(delegate*<global::System.IDisposable, void>)(&DisposeReadKey);
           RegistryReadTable[4] = (nint)(delegate*<global::NLog.Logger>)(&GetReadLogger);
           RegistryReadTable[5] = (nint)(delegate*<global::System.Exception, string>)(&GetReadErrorMessage);
           RegistryReadTable[6] = (nint)(delegate*<string, string, string, string, string>)(&ConcatReadMessage);
           RegistryReadTable[7] = (nint)(delegate*<global::NLog.Logger, string, void>)(&WarnRead);
    }
    private static RegistryKey GetCurrentUserKey2() => Registry.CurrentUser;
    /// <summary>
    /// CreateSubKey opens the key for writing and creates any missing keys along the path, as Set
    /// relies on.
    /// </summary>
    private static RegistryKey CreateKey(RegistryKey a, string b) => a.CreateSubKey(b);
    private static void WriteValue(RegistryKey a, string b, object c) => a.SetValue(b, c);
    private static void DisposeWriteKey(global::System.IDisposable a) => a.Dispose();
    private static global::NLog.Logger GetWriteLogger() => staticClassApplication.logger;
    private static string GetWriteErrorMessage(global::System.Exception a) => a.Message;
    private static string ConcatWriteMessage(string a, string b, string c, string d) => a + b + c + d;
    private static void WarnWrite(global::NLog.Logger a, string b) => a.Warn(b);
    /// <summary>
    /// Same eight-slot layout as RegistryReadTable, except slot 1 creates or opens the key for
    /// writing and slot 2 stores an object value.
    /// </summary>
    private static unsafe void InitRegistryWriteTable()
        {
        RegistryWriteTable = new nint[8];
           RegistryWriteTable[0] = (nint)(delegate*<RegistryKey>)(&GetCurrentUserKey2);
           RegistryWriteTable[1] = (nint)(delegate*<RegistryKey, string, RegistryKey>)(&CreateKey);
           RegistryWriteTable[2] = (nint)(delegate*<RegistryKey, string, object, void>)(&WriteValue);
           RegistryWriteTable[3] = (nint)(delegate*<global::System.IDisposable, void>)(&DisposeWriteKey);
           RegistryWriteTable[4] = (nint)(delegate*<global::NLog.Logger>)(&GetWriteLogger);
           RegistryWriteTable[5] = (nint)(delegate*<global::System.Exception, string>)(&GetWriteErrorMessage);
           RegistryWriteTable[6] = (nint)(delegate*<string, string, string, string, string>)(&ConcatWriteMessage);
           RegistryWriteTable[7] = (nint)(delegate*<global::NLog.Logger, string, void>)(&WarnWrite);
    }
    private static string CallGet14(string a) => Get(a);
    private static bool IsEmpty4(string a) => string.IsNullOrEmpty(a);
    private static CultureInfo GetInvariantCulture2() => CultureInfo.InvariantCulture;
    /// <summary>
    /// Forwards all four arguments to DateTime.TryParse; on failure d is set to default(DateTime)
    /// and the result is false.
    /// </summary>
    private static bool TryParseDate(string a, global::System.IFormatProvider b, global::System.Globalization.DateTimeStyles c, ref global::System.DateTime d) => global::System.DateTime.TryParse(a, b, c, out d);
    /// <summary>
    /// Returns a one-element DateTime?[] holding the given date, boxed as object.
    /// </summary>
    private static object WrapDate(global::System.DateTime a) => new global::System.DateTime?[]{new global::System.DateTime?(a)};
    /// <summary>
    /// Each Prepare method only calls its matching Init method or one of the empty methods at the
    /// end of the class. Calling a Prepare method again rebuilds its table as a new array.
    /// </summary>
    private static void PrepareTableI() => IIDENTITYAUTHORITYDOESDEFINITIONMATCHREFERENCEFLAGEXACTMATCHREQUIREDVTCLSID();
    private static void PrepareRegistryWriteTable() => InitRegistryWriteTable();
    private static void PrepareRegistryReadTable() => InitRegistryReadTable();
    private static void PrepareGetEmptyCheckTable() => InitGetEmptyCheckTable();
    private static void PrepareGetCompareTable4() => InitGetCompareTable4();
    private static void PrepareTableA() => DescriptionMetadataSuiteNameWellKnownGroup();
    private static void PrepareGetUtcTable6() => InitGetUtcTable6();
    private static void PrepareSetTable10() => InitSetTable10();
    private static void PrepareGetTable7() => InitGetTable7();
    private static void PrepareTableB() => UtilsLdelemU();
    private static void PrepareGetUtcTable5() => InitGetUtcTable5();
    private static void PrepareSetTable9() => InitSetTable9();
    private static void PrepareGetCompareTable3() => InitGetCompareTable3();
    private static void PrepareSetTable8() => InitSetTable8();
    private static void PrepareGetTable6() => InitGetTable6();
    private static void PrepareTableC() => setExtraInfoSystemAclAutoInheritRequired();
    private static void PrepareGetUtcTable4() => InitGetUtcTable4();
    private static void PrepareTableD() => SystemThreadingTasksFutureDebugViewsetAssemblyEvidence();
    private static void PrepareGetUtcTable3() => InitGetUtcTable3();
    private static void PrepareTableE() => PropertyTypegetPersistKeyInCsp();
    private static void PrepareGetUtcTable2() => InitGetUtcTable2();
    private static void PrepareTableF() => ObjectMapgetDeclaredMembers();
    private static void PrepareGetUtcTable1() => InitGetUtcTable1();
    private static void PrepareTableG() => getHostExecutionContextManagergetNamedArguments();
    private static void PrepareTableH() => BindDefinitionsThreadPoolGlobals();
    private static void PrepareSetTable7() => InitSetTable7();
    private static void PrepareGetTable5() => InitGetTable5();
    private static void PrepareSetTable6() => InitSetTable6();
    private static void PrepareGetTable4() => InitGetTable4();
    private static void PrepareSetTable5() => InitSetTable5();
    private static void PrepareGetCompareTable2() => InitGetCompareTable2();
    private static void PrepareSetTable4() => InitSetTable4();
    private static void PrepareGetCompareTable1() => InitGetCompareTable1();
    private static void PrepareUserCheckTable() => InitUserCheckTable();
    private static void PrepareMemberCheckTable() => InitMemberCheckTable();
    private static void PrepareRoleCheckTable() => InitRoleCheckTable();
    private static void PrepareOrgCheckTable2() => InitOrgCheckTable2();
    private static void PrepareOrgCheckTable1() => InitOrgCheckTable1();
    private static void PrepareSetTable3() => InitSetTable3();
    private static void PrepareGetTable3() => InitGetTable3();
    private static void PrepareSetTable2() => InitSetTable2();
    private static void PrepareGetTable2() => InitGetTable2();
    private static void PrepareSetTable1() => InitSetTable1();
    private static void PrepareGetTable1() => InitGetTable1();
    /// <summary>
    /// Returns a reference to the RegPath field itself, so assigning to the call's result writes
    /// RegPath. All three parameters are ignored.
    /// </summary>
    private static ref string GetRegPathRef(object a, nint b, object[] c)
    {
        return ref RegPath;
    }
    /// <summary>
    /// Builds a new string from the given characters.
    /// </summary>
    private static string CreateString(char[] a) => new string(a);
    private static ref string GetRoleMasterRef(object a, nint b, object[] c)
    {
        return ref RoleMaster;
    }
    private static ref string GetRoleMemberRef(object a, nint b, object[] c)
    {
        return ref RoleMember;
    }

    // The office membership of this PC, kept in the current user's registry hive. The role values
    // are the ones the office service and OrgPolicyMock use.
    static OrgPolicyState()
    {
        // A static constructor runs before any static member of the class is used, so Get, Set and
        // Clear always see RegPath and both role strings already set.
        GetRegPathRef(null, 0, null) = @"Software\BrimeRex\Office";
        GetRoleMasterRef(null, 0, null) = "master";
        GetRoleMemberRef(null, 0, null) = "member";
    }

    /// <summary>
    /// A missing value or a failed read yields "", never null. Assigning null removes the stored
    /// value through Set.
    /// </summary>
    public static string OrgCode { get => Get(nameof(OrgCode)) ?? ""; set => Set(nameof(OrgCode), value); }

    /// <summary>
    /// Holds the raw role text. The IsMaster and IsMember properties compare it to RoleMaster and
    /// RoleMember ignoring case, so "Master" counts as master.
    /// </summary>
    public static string OrgRole { get => Get(nameof(OrgRole)) ?? ""; set => Set(nameof(OrgRole), value); }

    /// <summary>The name this PC shows in the office; the machine name until one is set.</summary>
    public static string PcName
    {
        // A stored name that is only whitespace also falls back to the machine name. Assigning
        // null removes the value, which restores the fallback.
        get { string v = Get(nameof(PcName)); return string.IsNullOrWhiteSpace(v) ? Environment.MachineName : v; }
        set => Set(nameof(PcName), value);
    }

    /// <summary>
    /// An OrgCode of only spaces counts as out of office, and so do a missing value and "".
    /// </summary>
    public static bool IsInOffice => !string.IsNullOrWhiteSpace(OrgCode);

    /// <summary>
    /// For example, OrgCode "X1" with OrgRole "MASTER" gives true, while OrgCode "" gives false
    /// whatever the role.
    /// </summary>
    public static bool IsMaster => IsInOffice && string.Equals(OrgRole, RoleMaster, StringComparison.OrdinalIgnoreCase);

    public static bool IsMember => IsInOffice && string.Equals(OrgRole, RoleMember, StringComparison.OrdinalIgnoreCase);

    /// <summary>The signed-in admin is one of the office's admins, though this PC is not the master.</summary>
    public static bool ViewerIsOfficeAdmin { get => GetBool(nameof(ViewerIsOfficeAdmin)); set => SetBool(nameof(ViewerIsOfficeAdmin), value); }

    /// <summary>
    /// Reads true only when the stored text is exactly "1"; "true", "0" and a missing value all
    /// read false. The other flag properties work the same way.
    /// </summary>
    public static bool AdminViewOtpEnforced { get => GetBool(nameof(AdminViewOtpEnforced)); set => SetBool(nameof(AdminViewOtpEnforced), value); }

    public static bool ScreenshotSyncEnabled { get => GetBool(nameof(ScreenshotSyncEnabled)); set => SetBool(nameof(ScreenshotSyncEnabled), value); }

    public static bool WebEnabled { get => GetBool(nameof(WebEnabled)); set => SetBool(nameof(WebEnabled), value); }

    /// <summary>
    /// Returns a UTC time, or null when the value is missing or does not parse; assigning null
    /// deletes the value. The other timestamp properties work the same way.
    /// </summary>
    public static DateTime? LastSyncUtc { get => GetUtc(nameof(LastSyncUtc)); set => SetUtc(nameof(LastSyncUtc), value); }

    public static DateTime? LastImportUtc { get => GetUtc(nameof(LastImportUtc)); set => SetUtc(nameof(LastImportUtc), value); }

    public static DateTime? LastOverridePullUtc { get => GetUtc(nameof(LastOverridePullUtc)); set => SetUtc(nameof(LastOverridePullUtc), value); }

    public static DateTime? LastProfilePushUtc { get => GetUtc(nameof(LastProfilePushUtc)); set => SetUtc(nameof(LastProfilePushUtc), value); }

    /// <summary>
    /// Free text kept as is; a missing value reads back as "".
    /// </summary>
    public static string LastStatusNote { get => Get(nameof(LastStatusNote)) ?? ""; set => Set(nameof(LastStatusNote), value); }

    /// <summary>
    /// Compared and stored as plain text; a missing value reads back as "".
    /// </summary>
    public static string LastPushedHash { get => Get(nameof(LastPushedHash)) ?? ""; set => Set(nameof(LastPushedHash), value); }

    public static int LastSnapshotVersion
    {
        // "42" reads as 42. A missing value, blank text, "4.2" and any number outside Int32 range
        // all read as 0.
        get => int.TryParse(Get(nameof(LastSnapshotVersion)), NumberStyles.Integer, CultureInfo.InvariantCulture, out int v) ? v : 0;
        // Writes invariant digits, so -5 is stored as "-5" and can be read back on any culture.
        set => Set(nameof(LastSnapshotVersion), value.ToString(CultureInfo.InvariantCulture));
    }

    /// <summary>Forgets the office: every stored value goes.</summary>
    public static void Clear()
    {
        // Passing false means a missing subkey is not an error, and any other failure is
        // swallowed, so Clear never throws. Afterwards each getter returns its fallback: "",
        // false, null, 0 or the machine name.
        try { Registry.CurrentUser.DeleteSubKeyTree(RegPath, false); } catch { }
    }

    private static string Get(string name)
    {
        // Opens the key read-only on every call and disposes it through using. A missing key makes
        // key null and a missing value gives null; any exception also gives null. Non-string
        // values are turned into text by ToString.
        try
        {
            using RegistryKey key = Registry.CurrentUser.OpenSubKey(RegPath);
            return key?.GetValue(name)?.ToString();
        }
        catch { return null; }
    }

    private static void Set(string name, string value)
    {
        // CreateSubKey builds the path if it is missing. A null value deletes the named value
        // without error when it is absent. Every failure is swallowed, so callers cannot tell
        // whether a write took effect.
        try
        {
            using RegistryKey key = Registry.CurrentUser.CreateSubKey(RegPath);
            if (value == null) key.DeleteValue(name, false);
            else key.SetValue(name, value);
        }
        catch { }
    }

    /// <summary>
    /// Compared with ordinal ==, so only "1" gives true.
    /// </summary>
    private static bool GetBool(string name) => Get(name) == "1";

    /// <summary>
    /// false is stored as "0" rather than deleted; both values read back correctly through GetBool.
    /// </summary>
    private static void SetBool(string name, bool value) => Set(name, value ? "1" : "0");

    /// <summary>
    /// RoundtripKind keeps the kind the text states. Text ending in Z stays UTC, and text with an
    /// offset is moved to UTC. Text with no zone is Unspecified, and ToUniversalTime treats it as
    /// local time. A null from Get fails to parse and gives null.
    /// </summary>
    private static DateTime? GetUtc(string name) =>
        DateTime.TryParse(Get(name), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out DateTime v) ? v.ToUniversalTime() : null;

    /// <summary>
    /// Format "o" after conversion writes text ending in Z, which GetUtc parses back to the same
    /// instant. An Unspecified input is treated as local time. A null value deletes the stored
    /// text.
    /// </summary>
    private static void SetUtc(string name, DateTime? value) =>
        Set(name, value?.ToUniversalTime().ToString("o", CultureInfo.InvariantCulture));

    // Startup hooks the obfuscator named in the table set-up; there is nothing for them to do here.
    private static void IIDENTITYAUTHORITYDOESDEFINITIONMATCHREFERENCEFLAGEXACTMATCHREQUIREDVTCLSID() { }
    private static void DescriptionMetadataSuiteNameWellKnownGroup() { }
    private static void UtilsLdelemU() { }
    private static void setExtraInfoSystemAclAutoInheritRequired() { }
    private static void SystemThreadingTasksFutureDebugViewsetAssemblyEvidence() { }
    private static void PropertyTypegetPersistKeyInCsp() { }
    private static void ObjectMapgetDeclaredMembers() { }
    private static void getHostExecutionContextManagergetNamedArguments() { }
    private static void BindDefinitionsThreadPoolGlobals() { }
}
}
