/*
 * Keeps an eight-day trial period in the current user's registry. GetRemainingTrialDays opens the
 * key at RegistryPath and, on a first run, writes the install date, a last-check date and a
 * checksum over both. On later runs it decrypts both dates and returns 0 if the checksum differs
 * or the clock is earlier than either date; otherwise it advances the last-check date and counts
 * whole days elapsed. Dates are stored as AES-CBC-encrypted, Base64-encoded tick strings, and the
 * checksum is a Base64 SHA-256 over the two tick counts. The Prepare methods rebuild arrays of
 * static helper addresses at the start of each check.
 */
using Microsoft.Win32;
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;

namespace SeldeTro.UtilityFolder
{
    public static partial class TrialManager
    {
        /// <summary>
        /// Used as the AES key for both encryption and decryption, so changing it makes every
        /// stored record undecryptable and the next check return 0. The Aes.Key setter throws if
        /// the UTF-8 byte length is not a valid AES key size, and that exception also ends in the
        /// catch.
        /// </summary>
        private static readonly byte[] EncryptionKey = Encoding.UTF8.GetBytes("PLACEHOLDER_KEY_32_BYTES_CHANGE!");
        /// <summary>
        /// The Aes.IV setter needs exactly 16 bytes, the AES block size. Decryption succeeds only
        /// with the same IV that encrypted the value.
        /// </summary>
        private static readonly byte[] IV = Encoding.UTF8.GetBytes("1234567890123456");

        /// <summary>
        /// Registry subkey under HKEY_CURRENT_USER and the three value names used for the record;
        /// the ref getters below return these same fields by reference.
        /// </summary>
        private static string RegistryPath;
        private static string InstallDateKey;
        private static string LastCheckKey;
        private static string ChecksumKey;
        /// <summary>
        /// Length of the trial in whole days; the first run returns this value directly.
        /// </summary>
        private const int TrialDays = 8;
        /// <summary>
        /// Each nint array holds the addresses of static helpers taken through function pointers;
        /// its contents are rebuilt by the matching Initialize or Prepare method.
        /// </summary>
        private static nint[] DateHandlers;
        private static nint[] RegistryReadHandlers;
        /// <summary>
        /// Set to the instant of the last successful check, both on a first run and on a normal
        /// run.
        /// </summary>
        private static DateTime CachedCheckDate;
        private static nint[] CryptoHandlers;
        private static nint[] EncryptionHandlers;
        private static nint[] ChecksumHandlers;
        /// <summary>
        /// Decrypted install date from the latest check, shared between GetRemainingTrialDays and
        /// the checksum comparison.
        /// </summary>
        private static DateTime InstallDate;
        /// <summary>
        /// Kept as a field because GetTotalDays takes the span by ref.
        /// </summary>
        private static TimeSpan ElapsedTime;
        private static nint[] EncodingHandlers;
        private static nint[] RegistryCleanupHandlers;
        private static nint[] TimeHandlers;

        /// <summary>
        /// Only fills RegistryCleanupHandlers; GetRemainingTrialDays does not call it.
        /// </summary>
        private static void PrepareRegistryCleanup()
        {
            InitializeRegistryCleanupHandlers();
        }
        private static void PrepareRegistryRead()
        {
            MemberAddMemoryPressure();
        }

        private static void PrepareChecksum()
        {
            InitializeChecksumHandlers();
        }

        private static void PrepareCrypto()
        {
            InitializeCryptoHandlers();
        }

        private static void PrepareEncoding()
        {
            CRMkeysNoFaultCltUn();
        }
        private static void PrepareDateHandlers()
        {
            InitializeDateHandlers();
        }
        /// <summary>
        /// Lists GetUtcNow, EncryptDateValue, ComputeChecksum and SetRegistryValue, the helpers
        /// used when a record is written.
        /// </summary>
        private static unsafe void InitializeDateHandlers()
        {
            DateHandlers = new nint[]
            {
                (nint)(delegate*<DateTime>)(&GetUtcNow),
                (nint)(delegate*<DateTime, string>)(&EncryptDateValue),
                (nint)(delegate*<DateTime, DateTime, string>)(&ComputeChecksum),
                (nint)(delegate*<RegistryKey, string, object, RegistryValueKind, void>)(&SetRegistryValue)
            };
        }
        private static string ToBase64(byte[] data) => Convert.ToBase64String(data);
        private static void SetPadding(SymmetricAlgorithm algorithm, PaddingMode padding) => algorithm.Padding = padding;
        private static DateTime GetUtcNow() => DateTime.UtcNow;
        private static void SetKey(SymmetricAlgorithm algorithm, byte[] key) => algorithm.Key = key;
        /// <summary>
        /// Calls Dispose on hasher, so hasher must be non-null here; SelectHasherStep distinguishes
        /// the two cases.
        /// </summary>
        private static string DisposeHasherStep(ref int state, ref int nextStep, ref int stage, Exception error, ref DefaultInterpolatedStringHandler builder, ref object value, ref string input, ref SHA256 hasher, ref string hash, ref DateTime first, ref DateTime second)
        {
            hasher.Dispose();
            nextStep = 8;
            return default;
        }
        private static string DecodeString(Encoding encoding, byte[] data) => encoding.GetString(data);
        private static string SelectHasherStep(ref int state, ref int nextStep, ref int stage, Exception error, ref DefaultInterpolatedStringHandler builder, ref object value, ref string input, ref SHA256 hasher, ref string hash, ref DateTime first, ref DateTime second)
        {
            // Yields 3 when hasher is non-null (0 * 1 + 3) and 4 when it is null (1 * 1 + 3).
            int result = (hasher != null ? 0 : 1) * 1 + 3;
            state = result;
            return default;
        }
        private static byte[] GetEncryptionKey() => EncryptionKey;
        private static byte[] GetKeyBytes() => EncryptionKey;
        private static void SetIV(SymmetricAlgorithm algorithm, byte[] iv) => algorithm.IV = iv;
        private static void AssignIV(SymmetricAlgorithm algorithm, byte[] iv) => algorithm.IV = iv;
        private static void AssignPadding(SymmetricAlgorithm algorithm, PaddingMode padding) => algorithm.Padding = padding;
        private static byte[] EncodeString(Encoding encoding, string text) => encoding.GetBytes(text);
        private static void AssignMode(SymmetricAlgorithm algorithm, CipherMode mode) => algorithm.Mode = mode;
        private static Encoding GetUtf8Encoding() => Encoding.UTF8;
        private static Encoding GetTextEncoding() => Encoding.UTF8;
        private static void SetRegistryValue(RegistryKey key, string name, object value, RegistryValueKind kind) => key.SetValue(name, value, kind);
        /// <summary>
        /// Hands back the hash stored earlier by ComputeHashStep.
        /// </summary>
        private static string ReturnHashStep(ref int state, ref int nextStep, ref int stage, Exception error, ref DefaultInterpolatedStringHandler builder, ref object value, ref string input, ref SHA256 hasher, ref string hash, ref DateTime first, ref DateTime second)
        {
            string result = hash;
            nextStep = 6;
            return result;
        }
        private static void DisposeObject(IDisposable disposable) => disposable.Dispose();
        private static byte[] GetIV() => IV;
        private static void ReleaseObject(IDisposable disposable) => disposable.Dispose();
        /// <summary>
        /// Returns the DateTime boxed as object, so DecryptDate unboxes it. The Kind is
        /// Unspecified, yet comparisons with the UTC now still work, because DateTime operators
        /// compare only ticks. Tick counts outside the DateTime range throw.
        /// </summary>
        private static object CreateDateFromTicks(long ticks) => new DateTime(ticks);
        private static string EncryptDateValue(DateTime date) => EncryptDate(date);
        private static byte[] GetIVBytes() => IV;
        private static string TicksToString(ref long ticks) => ticks.ToString();
        private static void DisposeResource(IDisposable disposable) => disposable.Dispose();
        private static byte[] FromBase64(string text) => Convert.FromBase64String(text);
        private static Aes CreateAes() => Aes.Create();
        /// <summary>
        /// Moves on to step 8 like DisposeHasherStep, but without disposing anything.
        /// </summary>
        private static string JumpToDisposeStep(ref int state, ref int nextStep, ref int stage, Exception error, ref DefaultInterpolatedStringHandler builder, ref object value, ref string input, ref SHA256 hasher, ref string hash, ref DateTime first, ref DateTime second)
        {
            nextStep = 8;
            return default;
        }
        private static void AssignKey(SymmetricAlgorithm algorithm, byte[] key) => algorithm.Key = key;
        private static void SetMode(SymmetricAlgorithm algorithm, CipherMode mode) => algorithm.Mode = mode;
        private static long GetTicks(ref DateTime date) => date.Ticks;
        private static string ComputeChecksum(DateTime installDate, DateTime lastCheck) => GenerateChecksum(installDate, lastCheck);
        /// <summary>
        /// Throws FormatException when the decrypted text is not a number, which the trial check
        /// turns into 0 days.
        /// </summary>
        private static long ParseTicks(string text) => long.Parse(text);
        /// <summary>
        /// Both this and TransformFinalBlock process the whole buffer in one call, so encryption
        /// adds the PKCS7 padding and decryption strips it.
        /// </summary>
        private static byte[] TransformBlock(ICryptoTransform transform, byte[] data, int offset, int count) => transform.TransformFinalBlock(data, offset, count);
        private static Aes CreateAesInstance() => Aes.Create();
        private static ICryptoTransform CreateDecryptor(SymmetricAlgorithm algorithm) => algorithm.CreateDecryptor();
        private static void DisposeInstance(IDisposable disposable) => disposable.Dispose();
        private static ICryptoTransform CreateEncryptor(SymmetricAlgorithm algorithm) => algorithm.CreateEncryptor();
        private static byte[] TransformFinalBlock(ICryptoTransform transform, byte[] data, int offset, int count) => transform.TransformFinalBlock(data, offset, count);
        /// <summary>
        /// Produces the same value as GenerateChecksum when input is the "installTicks|lastTicks"
        /// string. It stores the result in hash for ReturnHashStep and moves nextStep to 10.
        /// </summary>
        private static string ComputeHashStep(ref int state, ref int nextStep, ref int stage, Exception error, ref DefaultInterpolatedStringHandler builder, ref object value, ref string input, ref SHA256 hasher, ref string hash, ref DateTime first, ref DateTime second)
        {
            string result = Convert.ToBase64String(hasher.ComputeHash(Encoding.UTF8.GetBytes(input)));
            hash = result;
            nextStep = 10;
            stage = 5;
            return default;
        }
        private static unsafe void InitializeCryptoHandlers()
        {
            CryptoHandlers = new nint[]
            {
                (nint)(delegate*<Aes>)(&CreateAes),
                (nint)(delegate*<byte[]>)(&GetEncryptionKey),
                (nint)(delegate*<SymmetricAlgorithm, byte[], void>)(&AssignKey),
                (nint)(delegate*<byte[]>)(&GetIV),
                (nint)(delegate*<SymmetricAlgorithm, byte[], void>)(&SetIV),
                (nint)(delegate*<SymmetricAlgorithm, CipherMode, void>)(&SetMode),
                (nint)(delegate*<SymmetricAlgorithm, PaddingMode, void>)(&SetPadding),
                (nint)(delegate*<SymmetricAlgorithm, ICryptoTransform>)(&CreateDecryptor),
                (nint)(delegate*<string, byte[]>)(&FromBase64),
                (nint)(delegate*<ICryptoTransform, byte[], int, int, byte[]>)(&TransformFinalBlock),
                (nint)(delegate*<Encoding>)(&GetUtf8Encoding),
                (nint)(delegate*<Encoding, byte[], string>)(&DecodeString),
                (nint)(delegate*<string, long>)(&ParseTicks),
                (nint)(delegate*<long, object>)(&CreateDateFromTicks),
                (nint)(delegate*<IDisposable, void>)(&DisposeResource),
                (nint)(delegate*<IDisposable, void>)(&DisposeObject)
            };
        }
        /// <summary>
        /// Null and empty both count as missing, so an absent checksum value fails the comparison
        /// in GetRemainingTrialDays.
        /// </summary>
        private static bool IsMissing(string text) => string.IsNullOrEmpty(text);
        private static string BuildChecksum(DateTime installDate, DateTime lastCheck) => GenerateChecksum(installDate, lastCheck);
        /// <summary>
        /// Ordinal, case-sensitive string equality, which Base64 checksums need.
        /// </summary>
        private static bool AreEqual(string left, string right) => left == right;
        private static unsafe void InitializeChecksumHandlers()
        {
            ChecksumHandlers = new nint[]
            {
                (nint)(delegate*<string, bool>)(&IsMissing),
                (nint)(delegate*<DateTime, DateTime, string>)(&BuildChecksum),
                (nint)(delegate*<string, string, bool>)(&AreEqual)
            };
        }
        private static RegistryKey GetCurrentUserKey() => Registry.CurrentUser;
        /// <summary>
        /// Opens the subkey read-only and yields null when it does not exist.
        /// </summary>
        private static RegistryKey OpenSubKey(RegistryKey key, string path) => key.OpenSubKey(path);
        private static object GetRegistryValue(RegistryKey key, string name) => key.GetValue(name);
        private static bool IsEmpty(string text) => string.IsNullOrEmpty(text);
        private static DateTime DecryptDateValue(string text) => DecryptDate(text);
        private static DateTime GetCurrentUtc() => DateTime.UtcNow;
        private static TimeSpan Subtract(DateTime later, DateTime earlier) => later - earlier;
        private static double GetTotalDays(ref TimeSpan span) => span.TotalDays;
        private static int Max(int first, int second) => Math.Max(first, second);
        private static void CloseResource(IDisposable disposable) => disposable.Dispose();
        private static RegistryKey GetUserRegistryRoot() => Registry.CurrentUser;
        /// <summary>
        /// Removes the whole record; with throwOnMissing false, an absent key is not an error. The
        /// next check then finds no install value and starts a new trial.
        /// </summary>
        private static void DeleteSubKeyTree(RegistryKey key, string path, bool throwOnMissing) => key.DeleteSubKeyTree(path, throwOnMissing);
        private static unsafe void InitializeRegistryCleanupHandlers()
        {
            RegistryCleanupHandlers = new nint[]
            {
                (nint)(delegate*<RegistryKey>)(&GetUserRegistryRoot),
                (nint)(delegate*<RegistryKey, string, bool, void>)(&DeleteSubKeyTree)
            };
        }
        /// <summary>
        /// The owner, handle and args parameters are ignored; the caller gets a writable reference
        /// to the static field itself.
        /// </summary>
        private static ref string GetRegistryPathRef(object owner, nint handle, object[] args)
        {
            return ref RegistryPath;
        }
        private static string CharsToString(char[] chars) => new string(chars);
        private static ref string GetInstallDateKeyRef(object owner, nint handle, object[] args)
        {
            return ref InstallDateKey;
        }
        private static ref string GetLastCheckKeyRef(object owner, nint handle, object[] args)
        {
            return ref LastCheckKey;
        }
        private static ref string GetChecksumKeyRef(object owner, nint handle, object[] args)
        {
            return ref ChecksumKey;
        }
        private static Encoding GetUtf8() => Encoding.UTF8;
        private static byte[] GetStringBytes(Encoding encoding, string text) => encoding.GetBytes(text);
            // ---- The trial check (callers: staticClassApplication.isTrialPeriodExpired) ----

        /// <summary>
        /// True once the trial is over: more than TrialDays since the recorded install date, the
        /// clock set back before the last check, a record whose checksum does not match, or a
        /// record that cannot be read or written at all (the check fails closed).
        /// </summary>
        public static bool IsTrialExpired() => GetRemainingTrialDays() <= 0;

        /// <summary>Whole days left of the trial; the first check on a machine starts it.</summary>
        public static int GetRemainingTrialDays()
        {
            // Each Prepare call allocates a new array for its own field. They touch separate
            // fields, so their order does not matter.
            PrepareRegistryRead();
            PrepareEncoding();
            PrepareCrypto();
            PrepareChecksum();
            PrepareDateHandlers();
            try
            {
                // Read once so that the first-run write, the clock check and the elapsed time all
                // use the same instant.
                var now = GetCurrentUtc();
                // CreateSubKey opens the key for writing and creates it when absent. Any exception
                // from here on, for example an unusable path, lands in the catch and yields 0.
                using (var key = Registry.CurrentUser.CreateSubKey(RegistryPath))
                {
                    // A value stored with a non-string kind reads as null through "as string" and
                    // takes the first-run branch.
                    var installText = GetRegistryValue(key, InstallDateKey) as string;
                    if (IsEmpty(installText))
                    {
                        // First run: the trial starts now.
                        WriteRecord(key, now, now);
                        // Also returns TrialDays, so IsTrialExpired is false on the first run.
                        InstallDate = now;
                        CachedCheckDate = now;
                        return TrialDays;
                    }
                    // A missing last-check value makes FromBase64(null) throw inside
                    // DecryptDateValue, which ends the check with 0.
                    var lastText = GetRegistryValue(key, LastCheckKey) as string;
                    var checksum = GetRegistryValue(key, ChecksumKey) as string;
                    InstallDate = DecryptDateValue(installText);
                    var lastCheck = DecryptDateValue(lastText);
                    // Recomputing from the decrypted dates ties all three values together.
                    // Replacing either encrypted date, or the checksum alone, gives a mismatch and
                    // 0 days.
                    if (IsMissing(checksum) || !AreEqual(checksum, BuildChecksum(InstallDate, lastCheck)))
                        return 0;                                  // record altered
                    // For example, a last check stored at 10:00 and a clock now reading 09:00
                    // gives 0, even though the install date is older.
                    if (now < lastCheck || now < InstallDate)
                        return 0;                                  // clock set back
                    // Rewrites the install date unchanged and moves the last check to now, so the
                    // next call compares against this instant.
                    WriteRecord(key, InstallDate, now);
                    CachedCheckDate = now;
                    ElapsedTime = Subtract(now, InstallDate);
                    // Installed 2.9 days ago: Floor(2.9) is 2, so 8 - 2 = 6. At exactly 8.0 days
                    // the result is 0, so IsTrialExpired turns true. At 9.5 days 8 - 9 = -1 is
                    // clamped to 0.
                    return Max(0, TrialDays - (int)Math.Floor(GetTotalDays(ref ElapsedTime)));
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is logged, at Debug level, and any failure counts as
                // an expired trial.
                NLog.LogManager.GetCurrentClassLogger().Debug("Trial check: " + ex.Message);
                return 0;
            }
        }

        /// <summary>
        /// The checksum is computed from the same two dates being written. If a SetValue throws
        /// part way, the stored values and the checksum can disagree, and the next check then
        /// returns 0.
        /// </summary>
        private static void WriteRecord(RegistryKey key, DateTime installDate, DateTime lastCheck)
        {
            SetRegistryValue(key, InstallDateKey, EncryptDateValue(installDate), RegistryValueKind.String);
            SetRegistryValue(key, LastCheckKey, EncryptDateValue(lastCheck), RegistryValueKind.String);
            SetRegistryValue(key, ChecksumKey, ComputeChecksum(installDate, lastCheck), RegistryValueKind.String);
        }

        /// <summary>The date's ticks, AES-encrypted (CBC, PKCS7) and Base64-encoded.</summary>
        private static string EncryptDate(DateTime date)
        {
            // The ticks are written as a decimal string and UTF-8 encoded. An 18-digit tick count
            // gives 18 bytes, which PKCS7 pads to 32 bytes, so Base64 makes 44 characters.
            using (var aes = CreateAesInstance())
            {
                AssignKey(aes, GetKeyBytes());
                AssignIV(aes, GetIVBytes());
                AssignMode(aes, CipherMode.CBC);
                AssignPadding(aes, PaddingMode.PKCS7);
                long ticks = GetTicks(ref date);
                var plain = EncodeString(GetTextEncoding(), TicksToString(ref ticks));
                using (var enc = CreateEncryptor(aes))
                    return ToBase64(TransformBlock(enc, plain, 0, plain.Length));
            }
        }

        /// <summary>Reverses EncryptDate.</summary>
        private static DateTime DecryptDate(string text)
        {
            // Must match EncryptDate's key, IV, mode and padding exactly. A wrong key or changed
            // ciphertext usually throws a padding CryptographicException, or decrypts to text that
            // long.Parse rejects.
            using (var aes = CreateAes())
            {
                SetKey(aes, GetEncryptionKey());
                SetIV(aes, GetIV());
                SetMode(aes, CipherMode.CBC);
                SetPadding(aes, PaddingMode.PKCS7);
                var data = FromBase64(text);
                using (var dec = CreateDecryptor(aes))
                    return (DateTime)CreateDateFromTicks(ParseTicks(DecodeString(GetUtf8Encoding(), TransformFinalBlock(dec, data, 0, data.Length))));
            }
        }

        /// <summary>SHA-256 (Base64) over both dates' ticks, binding the install date to the last check.</summary>
        private static string GenerateChecksum(DateTime installDate, DateTime lastCheck)
        {
            // Hashes the UTF-8 text "installTicks|lastTicks". SHA-256 gives 32 bytes, which Base64
            // turns into 44 characters. The separator keeps distinct tick pairs from forming the
            // same string.
            using (var hasher = SHA256.Create())
                return Convert.ToBase64String(hasher.ComputeHash(GetStringBytes(GetUtf8(), $"{GetTicks(ref installDate)}|{GetTicks(ref lastCheck)}")));
        }

        /// <summary>
        /// Called through PrepareRegistryRead; fills RegistryReadHandlers with the helpers used
        /// when the record is read and the elapsed days are computed.
        /// </summary>
        private static unsafe void MemberAddMemoryPressure()
        {
            RegistryReadHandlers = new nint[]
            {
                (nint)(delegate*<RegistryKey>)(&GetCurrentUserKey),
                (nint)(delegate*<RegistryKey, string, RegistryKey>)(&OpenSubKey),
                (nint)(delegate*<RegistryKey, string, object>)(&GetRegistryValue),
                (nint)(delegate*<string, bool>)(&IsEmpty),
                (nint)(delegate*<string, DateTime>)(&DecryptDateValue),
                (nint)(delegate*<DateTime>)(&GetCurrentUtc),
                (nint)(delegate*<DateTime, DateTime, TimeSpan>)(&Subtract),
                (nint)(delegate*<ref TimeSpan, double>)(&GetTotalDays),
                (nint)(delegate*<int, int, int>)(&Max),
                (nint)(delegate*<IDisposable, void>)(&CloseResource)
            };
        }

        /// <summary>
        /// Called through PrepareEncoding; fills EncodingHandlers with the UTF-8 and
        /// string-conversion helpers.
        /// </summary>
        private static unsafe void CRMkeysNoFaultCltUn()
        {
            EncodingHandlers = new nint[]
            {
                (nint)(delegate*<Encoding>)(&GetUtf8),
                (nint)(delegate*<Encoding, string, byte[]>)(&GetStringBytes),
                (nint)(delegate*<char[], string>)(&CharsToString)
            };
        }
    }

}
