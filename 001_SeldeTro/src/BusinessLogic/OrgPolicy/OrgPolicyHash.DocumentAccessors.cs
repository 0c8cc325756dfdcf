/*
 * Wraps LINQ filtering, projection, ordinal ordering, joining and list building, plus JSON
 * serialization, SHA-256 creation and direct field reads from an OrgPolicyDocument, each in a
 * private static one-expression method of the partial OrgPolicyHash class. The Where, Select and
 * OrderBy wrappers are deferred: a predicate, selector or key selector runs only when the result
 * is enumerated by ToStringList, JoinStrings or another consumer. The document readers return the
 * field value as stored, with no copying, trimming or null substitution. Serialization reads
 * options through GetJsonOptions, and every CreateSha256 call yields a new hash object.
 */
namespace SeldeTro.BusinessLogic.OrgPolicy;

public static partial class OrgPolicyHash
{
    /// <summary>
    /// Returns a deferred filter: the predicate runs once per element only when the result is
    /// enumerated, so enumerating it twice runs the predicate twice. Example: source ["b", "", "a"]
    /// with s =&gt; s.Length &gt; 0 yields "b" then "a", in source order. A null source or
    /// predicate throws ArgumentNullException at call time, not at enumeration.
    /// </summary>
    private static System.Collections.Generic.IEnumerable<string> WhereStrings(System.Collections.Generic.IEnumerable<string> source, System.Func<string, bool> predicate)
        => System.Linq.Enumerable.Where(source, predicate);

    /// <summary>
    /// Same body as WhereStrings, with the same deferred filtering and the same null checks on
    /// source and predicate.
    /// </summary>
    private static System.Collections.Generic.IEnumerable<string> WhereStrings2(System.Collections.Generic.IEnumerable<string> source, System.Func<string, bool> predicate)
        => System.Linq.Enumerable.Where(source, predicate);

    /// <summary>
    /// Same body as WhereStrings; the source order of the kept elements is preserved.
    /// </summary>
    private static System.Collections.Generic.IEnumerable<string> WhereStrings3(System.Collections.Generic.IEnumerable<string> source, System.Func<string, bool> predicate)
        => System.Linq.Enumerable.Where(source, predicate);

    /// <summary>
    /// Hands back the shared ordinal comparer, which compares UTF-16 code units with no culture or
    /// case folding. Example: "Z" (0x5A) sorts before "a" (0x61), and "a" and "A" never compare
    /// equal, so the order does not vary with machine locale.
    /// </summary>
    private static System.StringComparer OrdinalComparer()
        => System.StringComparer.Ordinal;

    /// <summary>
    /// Sorts by the key that keySelector returns, compared with the comparer passed in; with s
    /// =&gt; s and an ordinal comparer, ["b", "B", "a"] becomes ["B", "a", "b"]. The sort is
    /// stable, so equal keys keep their source order, and like Where it runs only when enumerated.
    /// A null key is allowed and sorts before any non-null string under StringComparer.Ordinal.
    /// </summary>
    private static System.Linq.IOrderedEnumerable<string> OrderStrings(System.Collections.Generic.IEnumerable<string> source, System.Func<string, string> keySelector, System.Collections.Generic.IComparer<string> comparer)
        => System.Linq.Enumerable.OrderBy(source, keySelector, comparer);

    /// <summary>
    /// Concatenates the values with the separator between them and none at either end: (",", ["a",
    /// "b"]) gives "a,b", a single element gives that element alone, and an empty sequence gives
    /// the empty string. Null elements are written as empty text, so ["a", null] gives "a,".
    /// Enumerating values here is what triggers any deferred Where, Select or OrderBy upstream.
    /// </summary>
    private static string JoinStrings(string separator, System.Collections.Generic.IEnumerable<string> values)
        => string.Join(separator, values);

    /// <summary>
    /// Returns the same StringComparer.Ordinal instance as OrdinalComparer; ordinal comparison
    /// holds no state, so sharing it across threads is fine.
    /// </summary>
    private static System.StringComparer OrdinalComparer2()
        => System.StringComparer.Ordinal;

    /// <summary>
    /// Same body as OrderStrings: a stable, deferred sort by the selected key under the given
    /// comparer.
    /// </summary>
    private static System.Linq.IOrderedEnumerable<string> OrderStrings2(System.Collections.Generic.IEnumerable<string> source, System.Func<string, string> keySelector, System.Collections.Generic.IComparer<string> comparer)
        => System.Linq.Enumerable.OrderBy(source, keySelector, comparer);

    /// <summary>
    /// Same body as JoinStrings; an empty sequence joins to the empty string, and null elements add
    /// nothing between the separators.
    /// </summary>
    private static string JoinStrings2(string separator, System.Collections.Generic.IEnumerable<string> values)
        => string.Join(separator, values);

    /// <summary>
    /// Reads the screenshotSyncEnabled flag straight from the document; a null doc throws
    /// NullReferenceException because nothing here checks it.
    /// </summary>
    private static bool GetScreenshotSyncEnabled(OrgPolicyDocument doc)
        => doc.screenshotSyncEnabled;

    /// <summary>
    /// Same read of screenshotSyncEnabled as GetScreenshotSyncEnabled.
    /// </summary>
    private static bool GetScreenshotSyncEnabled2(OrgPolicyDocument doc)
        => doc.screenshotSyncEnabled;

    /// <summary>
    /// Reads adminViewOtpEnforced as stored on the document; a bool cannot be null, so the only
    /// failure here is a null doc.
    /// </summary>
    private static bool GetAdminViewOtpEnforced(OrgPolicyDocument doc)
        => doc.adminViewOtpEnforced;

    private static bool GetAdminViewOtpEnforced2(OrgPolicyDocument doc)
        => doc.adminViewOtpEnforced;

    /// <summary>
    /// Returns lockScreenImageHash exactly as stored, so null, empty and whitespace values reach
    /// the caller unchanged.
    /// </summary>
    private static string GetLockScreenImageHash(OrgPolicyDocument doc)
        => doc.lockScreenImageHash;

    private static string GetLockScreenImageHash2(OrgPolicyDocument doc)
        => doc.lockScreenImageHash;

    /// <summary>
    /// Returns companyName exactly as stored; no trimming or case change happens here, so "Acme"
    /// and "acme " stay distinct strings under ordinal comparison.
    /// </summary>
    private static string GetCompanyName(OrgPolicyDocument doc)
        => doc.companyName;

    private static string GetCompanyName2(OrgPolicyDocument doc)
        => doc.companyName;

    private static string GetCompanyName3(OrgPolicyDocument doc)
        => doc.companyName;

    private static string GetCompanyName4(OrgPolicyDocument doc)
        => doc.companyName;

    /// <summary>
    /// Returns companyLogoHash as stored, including null or empty; the numbered variants that
    /// follow share this body.
    /// </summary>
    private static string GetCompanyLogoHash(OrgPolicyDocument doc)
        => doc.companyLogoHash;

    private static string GetCompanyLogoHash2(OrgPolicyDocument doc)
        => doc.companyLogoHash;

    private static string GetCompanyLogoHash3(OrgPolicyDocument doc)
        => doc.companyLogoHash;

    private static string GetCompanyLogoHash4(OrgPolicyDocument doc)
        => doc.companyLogoHash;

    private static string GetCompanyLogoHash5(OrgPolicyDocument doc)
        => doc.companyLogoHash;

    private static string GetCompanyLogoHash6(OrgPolicyDocument doc)
        => doc.companyLogoHash;

    private static string GetCompanyLogoHash7(OrgPolicyDocument doc)
        => doc.companyLogoHash;

    private static string GetCompanyLogoHash8(OrgPolicyDocument doc)
        => doc.companyLogoHash;

    /// <summary>
    /// Returns the document's own pendingUserWipes list, not a copy, so adding, removing or sorting
    /// through the result changes the document too. The list may be null if the document holds
    /// null.
    /// </summary>
    private static System.Collections.Generic.List<OrgWipeDirectiveDto> GetPendingUserWipes(OrgPolicyDocument doc)
        => doc.pendingUserWipes;

    private static System.Collections.Generic.List<OrgWipeDirectiveDto> GetPendingUserWipes2(OrgPolicyDocument doc)
        => doc.pendingUserWipes;

    private static System.Collections.Generic.List<OrgWipeDirectiveDto> GetPendingUserWipes3(OrgPolicyDocument doc)
        => doc.pendingUserWipes;

    private static System.Collections.Generic.List<OrgWipeDirectiveDto> GetPendingUserWipes4(OrgPolicyDocument doc)
        => doc.pendingUserWipes;

    private static System.Collections.Generic.List<OrgWipeDirectiveDto> GetPendingUserWipes5(OrgPolicyDocument doc)
        => doc.pendingUserWipes;

    private static System.Collections.Generic.List<OrgWipeDirectiveDto> GetPendingUserWipes6(OrgPolicyDocument doc)
        => doc.pendingUserWipes;

    private static System.Collections.Generic.List<OrgWipeDirectiveDto> GetPendingUserWipes7(OrgPolicyDocument doc)
        => doc.pendingUserWipes;

    private static System.Collections.Generic.List<OrgWipeDirectiveDto> GetPendingUserWipes8(OrgPolicyDocument doc)
        => doc.pendingUserWipes;

    private static System.Collections.Generic.List<OrgWipeDirectiveDto> GetPendingUserWipes9(OrgPolicyDocument doc)
        => doc.pendingUserWipes;

    private static System.Collections.Generic.List<OrgWipeDirectiveDto> GetPendingUserWipes10(OrgPolicyDocument doc)
        => doc.pendingUserWipes;

    private static System.Collections.Generic.List<OrgWipeDirectiveDto> GetPendingUserWipes11(OrgPolicyDocument doc)
        => doc.pendingUserWipes;

    private static System.Collections.Generic.List<OrgWipeDirectiveDto> GetPendingUserWipes12(OrgPolicyDocument doc)
        => doc.pendingUserWipes;

    private static System.Collections.Generic.List<OrgWipeDirectiveDto> GetPendingUserWipes13(OrgPolicyDocument doc)
        => doc.pendingUserWipes;

    private static System.Collections.Generic.List<OrgWipeDirectiveDto> GetPendingUserWipes14(OrgPolicyDocument doc)
        => doc.pendingUserWipes;

    private static System.Collections.Generic.List<OrgWipeDirectiveDto> GetPendingUserWipes15(OrgPolicyDocument doc)
        => doc.pendingUserWipes;

    private static System.Collections.Generic.List<OrgWipeDirectiveDto> GetPendingUserWipes16(OrgPolicyDocument doc)
        => doc.pendingUserWipes;

    /// <summary>
    /// Creates a new, empty list on each call, so callers never share one instance and changes to
    /// one result do not show up in another; the numbered variants that follow share this body.
    /// </summary>
    private static System.Collections.Generic.List<OrgWipeDirectiveDto> NewWipeList()
        => new System.Collections.Generic.List<OrgWipeDirectiveDto>();

    private static System.Collections.Generic.List<OrgWipeDirectiveDto> NewWipeList2()
        => new System.Collections.Generic.List<OrgWipeDirectiveDto>();

    private static System.Collections.Generic.List<OrgWipeDirectiveDto> NewWipeList3()
        => new System.Collections.Generic.List<OrgWipeDirectiveDto>();

    private static System.Collections.Generic.List<OrgWipeDirectiveDto> NewWipeList4()
        => new System.Collections.Generic.List<OrgWipeDirectiveDto>();

    private static System.Collections.Generic.List<OrgWipeDirectiveDto> NewWipeList5()
        => new System.Collections.Generic.List<OrgWipeDirectiveDto>();

    private static System.Collections.Generic.List<OrgWipeDirectiveDto> NewWipeList6()
        => new System.Collections.Generic.List<OrgWipeDirectiveDto>();

    private static System.Collections.Generic.List<OrgWipeDirectiveDto> NewWipeList7()
        => new System.Collections.Generic.List<OrgWipeDirectiveDto>();

    private static System.Collections.Generic.List<OrgWipeDirectiveDto> NewWipeList8()
        => new System.Collections.Generic.List<OrgWipeDirectiveDto>();

    private static System.Collections.Generic.List<OrgWipeDirectiveDto> NewWipeList9()
        => new System.Collections.Generic.List<OrgWipeDirectiveDto>();

    private static System.Collections.Generic.List<OrgWipeDirectiveDto> NewWipeList10()
        => new System.Collections.Generic.List<OrgWipeDirectiveDto>();

    private static System.Collections.Generic.List<OrgWipeDirectiveDto> NewWipeList11()
        => new System.Collections.Generic.List<OrgWipeDirectiveDto>();

    private static System.Collections.Generic.List<OrgWipeDirectiveDto> NewWipeList12()
        => new System.Collections.Generic.List<OrgWipeDirectiveDto>();

    private static System.Collections.Generic.List<OrgWipeDirectiveDto> NewWipeList13()
        => new System.Collections.Generic.List<OrgWipeDirectiveDto>();

    private static System.Collections.Generic.List<OrgWipeDirectiveDto> NewWipeList14()
        => new System.Collections.Generic.List<OrgWipeDirectiveDto>();

    private static System.Collections.Generic.List<OrgWipeDirectiveDto> NewWipeList15()
        => new System.Collections.Generic.List<OrgWipeDirectiveDto>();

    private static System.Collections.Generic.List<OrgWipeDirectiveDto> NewWipeList16()
        => new System.Collections.Generic.List<OrgWipeDirectiveDto>();

    /// <summary>
    /// Projects each wipe directive to a string key through selector, one output per input in input
    /// order, so duplicate keys are kept. Like Where, the selector runs only on enumeration, and a
    /// null directive in the source reaches the selector as null. The numbered variants that follow
    /// share this body.
    /// </summary>
    private static System.Collections.Generic.IEnumerable<string> SelectWipeKeys(System.Collections.Generic.IEnumerable<OrgWipeDirectiveDto> source, System.Func<OrgWipeDirectiveDto, string> selector)
        => System.Linq.Enumerable.Select(source, selector);

    private static System.Collections.Generic.IEnumerable<string> SelectWipeKeys2(System.Collections.Generic.IEnumerable<OrgWipeDirectiveDto> source, System.Func<OrgWipeDirectiveDto, string> selector)
        => System.Linq.Enumerable.Select(source, selector);

    private static System.Collections.Generic.IEnumerable<string> SelectWipeKeys3(System.Collections.Generic.IEnumerable<OrgWipeDirectiveDto> source, System.Func<OrgWipeDirectiveDto, string> selector)
        => System.Linq.Enumerable.Select(source, selector);

    private static System.Collections.Generic.IEnumerable<string> SelectWipeKeys4(System.Collections.Generic.IEnumerable<OrgWipeDirectiveDto> source, System.Func<OrgWipeDirectiveDto, string> selector)
        => System.Linq.Enumerable.Select(source, selector);

    private static System.Collections.Generic.IEnumerable<string> SelectWipeKeys5(System.Collections.Generic.IEnumerable<OrgWipeDirectiveDto> source, System.Func<OrgWipeDirectiveDto, string> selector)
        => System.Linq.Enumerable.Select(source, selector);

    private static System.Collections.Generic.IEnumerable<string> SelectWipeKeys6(System.Collections.Generic.IEnumerable<OrgWipeDirectiveDto> source, System.Func<OrgWipeDirectiveDto, string> selector)
        => System.Linq.Enumerable.Select(source, selector);

    private static System.Collections.Generic.IEnumerable<string> SelectWipeKeys7(System.Collections.Generic.IEnumerable<OrgWipeDirectiveDto> source, System.Func<OrgWipeDirectiveDto, string> selector)
        => System.Linq.Enumerable.Select(source, selector);

    private static System.Collections.Generic.IEnumerable<string> SelectWipeKeys8(System.Collections.Generic.IEnumerable<OrgWipeDirectiveDto> source, System.Func<OrgWipeDirectiveDto, string> selector)
        => System.Linq.Enumerable.Select(source, selector);

    private static System.Collections.Generic.IEnumerable<string> SelectWipeKeys9(System.Collections.Generic.IEnumerable<OrgWipeDirectiveDto> source, System.Func<OrgWipeDirectiveDto, string> selector)
        => System.Linq.Enumerable.Select(source, selector);

    private static System.Collections.Generic.IEnumerable<string> SelectWipeKeys10(System.Collections.Generic.IEnumerable<OrgWipeDirectiveDto> source, System.Func<OrgWipeDirectiveDto, string> selector)
        => System.Linq.Enumerable.Select(source, selector);

    private static System.Collections.Generic.IEnumerable<string> SelectWipeKeys11(System.Collections.Generic.IEnumerable<OrgWipeDirectiveDto> source, System.Func<OrgWipeDirectiveDto, string> selector)
        => System.Linq.Enumerable.Select(source, selector);

    private static System.Collections.Generic.IEnumerable<string> SelectWipeKeys12(System.Collections.Generic.IEnumerable<OrgWipeDirectiveDto> source, System.Func<OrgWipeDirectiveDto, string> selector)
        => System.Linq.Enumerable.Select(source, selector);

    private static System.Collections.Generic.IEnumerable<string> SelectWipeKeys13(System.Collections.Generic.IEnumerable<OrgWipeDirectiveDto> source, System.Func<OrgWipeDirectiveDto, string> selector)
        => System.Linq.Enumerable.Select(source, selector);

    private static System.Collections.Generic.IEnumerable<string> SelectWipeKeys14(System.Collections.Generic.IEnumerable<OrgWipeDirectiveDto> source, System.Func<OrgWipeDirectiveDto, string> selector)
        => System.Linq.Enumerable.Select(source, selector);

    private static System.Collections.Generic.IEnumerable<string> SelectWipeKeys15(System.Collections.Generic.IEnumerable<OrgWipeDirectiveDto> source, System.Func<OrgWipeDirectiveDto, string> selector)
        => System.Linq.Enumerable.Select(source, selector);

    private static System.Collections.Generic.IEnumerable<string> SelectWipeKeys16(System.Collections.Generic.IEnumerable<OrgWipeDirectiveDto> source, System.Func<OrgWipeDirectiveDto, string> selector)
        => System.Linq.Enumerable.Select(source, selector);

    private static System.Collections.Generic.IEnumerable<string> SelectWipeKeys17(System.Collections.Generic.IEnumerable<OrgWipeDirectiveDto> source, System.Func<OrgWipeDirectiveDto, string> selector)
        => System.Linq.Enumerable.Select(source, selector);

    private static System.Collections.Generic.IEnumerable<string> SelectWipeKeys18(System.Collections.Generic.IEnumerable<OrgWipeDirectiveDto> source, System.Func<OrgWipeDirectiveDto, string> selector)
        => System.Linq.Enumerable.Select(source, selector);

    private static System.Collections.Generic.IEnumerable<string> SelectWipeKeys19(System.Collections.Generic.IEnumerable<OrgWipeDirectiveDto> source, System.Func<OrgWipeDirectiveDto, string> selector)
        => System.Linq.Enumerable.Select(source, selector);

    private static System.Collections.Generic.IEnumerable<string> SelectWipeKeys20(System.Collections.Generic.IEnumerable<OrgWipeDirectiveDto> source, System.Func<OrgWipeDirectiveDto, string> selector)
        => System.Linq.Enumerable.Select(source, selector);

    private static System.Collections.Generic.IEnumerable<string> SelectWipeKeys21(System.Collections.Generic.IEnumerable<OrgWipeDirectiveDto> source, System.Func<OrgWipeDirectiveDto, string> selector)
        => System.Linq.Enumerable.Select(source, selector);

    private static System.Collections.Generic.IEnumerable<string> SelectWipeKeys22(System.Collections.Generic.IEnumerable<OrgWipeDirectiveDto> source, System.Func<OrgWipeDirectiveDto, string> selector)
        => System.Linq.Enumerable.Select(source, selector);

    private static System.Collections.Generic.IEnumerable<string> SelectWipeKeys23(System.Collections.Generic.IEnumerable<OrgWipeDirectiveDto> source, System.Func<OrgWipeDirectiveDto, string> selector)
        => System.Linq.Enumerable.Select(source, selector);

    private static System.Collections.Generic.IEnumerable<string> SelectWipeKeys24(System.Collections.Generic.IEnumerable<OrgWipeDirectiveDto> source, System.Func<OrgWipeDirectiveDto, string> selector)
        => System.Linq.Enumerable.Select(source, selector);

    private static System.Collections.Generic.IEnumerable<string> SelectWipeKeys25(System.Collections.Generic.IEnumerable<OrgWipeDirectiveDto> source, System.Func<OrgWipeDirectiveDto, string> selector)
        => System.Linq.Enumerable.Select(source, selector);

    private static System.Collections.Generic.IEnumerable<string> SelectWipeKeys26(System.Collections.Generic.IEnumerable<OrgWipeDirectiveDto> source, System.Func<OrgWipeDirectiveDto, string> selector)
        => System.Linq.Enumerable.Select(source, selector);

    private static System.Collections.Generic.IEnumerable<string> SelectWipeKeys27(System.Collections.Generic.IEnumerable<OrgWipeDirectiveDto> source, System.Func<OrgWipeDirectiveDto, string> selector)
        => System.Linq.Enumerable.Select(source, selector);

    private static System.Collections.Generic.IEnumerable<string> SelectWipeKeys28(System.Collections.Generic.IEnumerable<OrgWipeDirectiveDto> source, System.Func<OrgWipeDirectiveDto, string> selector)
        => System.Linq.Enumerable.Select(source, selector);

    private static System.Collections.Generic.IEnumerable<string> SelectWipeKeys29(System.Collections.Generic.IEnumerable<OrgWipeDirectiveDto> source, System.Func<OrgWipeDirectiveDto, string> selector)
        => System.Linq.Enumerable.Select(source, selector);

    private static System.Collections.Generic.IEnumerable<string> SelectWipeKeys30(System.Collections.Generic.IEnumerable<OrgWipeDirectiveDto> source, System.Func<OrgWipeDirectiveDto, string> selector)
        => System.Linq.Enumerable.Select(source, selector);

    private static System.Collections.Generic.IEnumerable<string> SelectWipeKeys31(System.Collections.Generic.IEnumerable<OrgWipeDirectiveDto> source, System.Func<OrgWipeDirectiveDto, string> selector)
        => System.Linq.Enumerable.Select(source, selector);

    private static System.Collections.Generic.IEnumerable<string> SelectWipeKeys32(System.Collections.Generic.IEnumerable<OrgWipeDirectiveDto> source, System.Func<OrgWipeDirectiveDto, string> selector)
        => System.Linq.Enumerable.Select(source, selector);

    /// <summary>
    /// Same shared StringComparer.Ordinal instance as OrdinalComparer, comparing code units without
    /// culture rules.
    /// </summary>
    private static System.StringComparer OrdinalComparer3()
        => System.StringComparer.Ordinal;

    /// <summary>
    /// Same stable, deferred key sort as OrderStrings; nothing is compared until the result is
    /// enumerated, for example by ToStringList.
    /// </summary>
    private static System.Linq.IOrderedEnumerable<string> OrderStrings3(System.Collections.Generic.IEnumerable<string> source, System.Func<string, string> keySelector, System.Collections.Generic.IComparer<string> comparer)
        => System.Linq.Enumerable.OrderBy(source, keySelector, comparer);

    /// <summary>
    /// Enumerates source once and copies the results into a new list, which forces any pending
    /// Where, Select or OrderBy to run at this point. Later changes to the source collection do not
    /// reach the returned list, though the strings in it are the same instances.
    /// </summary>
    private static System.Collections.Generic.List<string> ToStringList(System.Collections.Generic.IEnumerable<string> source)
        => System.Linq.Enumerable.ToList(source);

    /// <summary>
    /// Returns the class's JsonOpts field, the same instance on every call. Once a
    /// JsonSerializerOptions instance has been used to serialize, System.Text.Json rejects later
    /// changes to it with InvalidOperationException.
    /// </summary>
    private static System.Text.Json.JsonSerializerOptions GetJsonOptions()
        => JsonOpts;

    /// <summary>
    /// Serializes hashPayload to a JSON string with the given options; property naming, escaping
    /// and indentation all come from opts. The generic T fixes the serialized shape to the declared
    /// type rather than the runtime type when T is a concrete class.
    /// </summary>
    private static string SerializeHashPayload<T>(T hashPayload, System.Text.Json.JsonSerializerOptions opts)
        => System.Text.Json.JsonSerializer.Serialize(hashPayload, opts);

    /// <summary>
    /// Creates a new SHA256 instance per call; it holds internal hashing state, is IDisposable and
    /// should not be shared between threads, so each caller disposes its own. Its digest is always
    /// 32 bytes.
    /// </summary>
    private static System.Security.Cryptography.SHA256 CreateSha256()
        => System.Security.Cryptography.SHA256.Create();

    /// <summary>
    /// Same StringComparer.Ordinal instance again; ordinal order matches a byte-wise sort of the
    /// UTF-16 code units.
    /// </summary>
    private static System.StringComparer OrdinalComparer4()
        => System.StringComparer.Ordinal;

    /// <summary>
    /// Same body as OrderStrings: a stable, deferred sort by the selected key under the given
    /// comparer.
    /// </summary>
    private static System.Linq.IOrderedEnumerable<string> OrderStrings4(System.Collections.Generic.IEnumerable<string> source, System.Func<string, string> keySelector, System.Collections.Generic.IComparer<string> comparer)
        => System.Linq.Enumerable.OrderBy(source, keySelector, comparer);

    /// <summary>
    /// Same body as ToStringList: it enumerates source once into a new, independent list.
    /// </summary>
    private static System.Collections.Generic.List<string> ToStringList2(System.Collections.Generic.IEnumerable<string> source)
        => System.Linq.Enumerable.ToList(source);
}
