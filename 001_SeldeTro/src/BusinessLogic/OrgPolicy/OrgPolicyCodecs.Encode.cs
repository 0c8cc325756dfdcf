using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Microsoft.Win32;

namespace SeldeTro.BusinessLogic.OrgPolicy
{
    // The encodings OrgPolicyExporter puts into the office document: base64 and hash, empty when
    // there is no picture.
    public static partial class OrgAvatarCodec
    {
        public static (string, string) Encode(string imageName)
        {
            if (string.IsNullOrWhiteSpace(imageName)) return ("", "");
            var r = NormalizeFromDisk(Path.IsPathRooted(imageName) ? imageName : Path.Combine(AvatarDir, imageName));
            return r == null ? ("", "") : (r.Value.DataUrl, r.Value.Hash);
        }
    }

    public static partial class OrgCompanyLogoCodec
    {
        public static (string, string) Encode(string imagePath)
        {
            var bytes = string.IsNullOrWhiteSpace(imagePath) || !File.Exists(imagePath) ? null : ToPngBytes(imagePath);
            return bytes == null || bytes.Length == 0 ? ("", "") : (ToBase64(bytes), Hash(bytes));
        }
    }

    public static partial class OrgLockScreenCodec
    {
        public static (string, string) Encode(string imagePath)
        {
            var bytes = string.IsNullOrWhiteSpace(imagePath) || !File.Exists(imagePath) ? null : ToResizedJpegBytes(imagePath);
            return bytes == null || bytes.Length == 0 ? ("", "") : (ToBase64(bytes), Hash(bytes));
        }
    }

    public static partial class OrgWipeDirectives
    {
        /// <summary>The queued wipe orders issued within the retention window.</summary>
        public static List<OrgWipeDirectiveDto> GetActive()
        {
            try
            {
                using var key = Registry.CurrentUser.OpenSubKey(RegPath);
                string json = key?.GetValue(QueueValue)?.ToString();
                if (string.IsNullOrWhiteSpace(json)) return new List<OrgWipeDirectiveDto>();
                var all = JsonSerializer.Deserialize<List<OrgWipeDirectiveDto>>(json, Opts) ?? new List<OrgWipeDirectiveDto>();
                DateTime cutoff = DateTime.UtcNow.AddDays(-RetentionDays);
                return all.Where(d => DateTime.TryParse(d.issuedUtc, null, System.Globalization.DateTimeStyles.RoundtripKind, out var t) && t.ToUniversalTime() >= cutoff).ToList();
            }
            catch { return new List<OrgWipeDirectiveDto>(); }
        }
    }
}
