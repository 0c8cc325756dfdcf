/*
 * Turns a local image file into a small JPEG, encoded as base64 with a SHA-256 hex hash, and
 * writes such a pushed pair into a machine-wide avatar folder. NormalizeFromDisk scales the image
 * so its longer edge is at most 256 pixels and re-encodes it at quality 80. ApplyToDisk skips the
 * write when the file already on disk hashes to the pushed hash. Both methods use the same Hash,
 * so the two hash strings compare equal exactly when the bytes match.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Security.Cryptography;

namespace SeldeTro.BusinessLogic.OrgPolicy
{
    using NLog;
    public static partial class OrgAvatarCodec
    {
        private const int MaxEdge = 256;
        private const long JpegQuality = 80L;

        /// <summary>
        /// Lives under CommonApplicationData, so every user account on the machine shares the same
        /// avatar files.
        /// </summary>
        private static string AvatarDir
        {
            get
            {
                string commonAppData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                return Path.Combine(commonAppData, "BrimeRex", "Avatars");
            }
        }

        /// <summary>
        /// Returns null for a blank or missing path, and for any load or encode error, which is
        /// logged as a warning.
        /// </summary>
        public static (string DataUrl, string Hash)? NormalizeFromDisk(string path)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(path) || !File.Exists(path)) return null;

                using var bmp = new Bitmap(path);
                int w = bmp.Width;
                int h = bmp.Height;
                int tw = w;
                int th = h;
                // Example: 1024x512 gives scale 256/1024 = 0.25, so the result is 256x128. Smaller
                // images keep their size but are still redrawn and re-encoded.
                if (w > MaxEdge || h > MaxEdge)
                {
                    double scale = MaxEdge / (double)(w > h ? w : h);
                    // Math.Max stops a thin image from truncating to zero. Example: 3000x5 gives
                    // scale of about 0.0853, and 5 * 0.0853 is 0.43, which truncates to 0 and is
                    // raised to 1.
                    tw = Math.Max(1, (int)(w * scale));
                    th = Math.Max(1, (int)(h * scale));
                }

                using var resized = new Bitmap(tw, th);
                using (Graphics g = Graphics.FromImage(resized))
                {
                    g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                    g.DrawImage(bmp, 0, 0, tw, th);
                }

                using var ms = new MemoryStream();
                ImageCodecInfo jpeg = GetJpegEncoder();
                // Without a JPEG codec entry, the plain Jpeg format save runs with the default
                // quality.
                if (jpeg != null)
                {
                    using (EncoderParameters ep = new EncoderParameters(1))
                    {
                        ep.Param[0] = new EncoderParameter(Encoder.Quality, JpegQuality);
                        resized.Save(ms, jpeg, ep);
                    }
                }
                else
                {
                    resized.Save(ms, ImageFormat.Jpeg);
                }

                byte[] bytes = ms.ToArray();
                string b64 = Convert.ToBase64String(bytes);
                // The DataUrl part is bare base64 with no data-URL prefix. The hash is taken over
                // the JPEG bytes, which are the same bytes ApplyToDisk later writes.
                return (b64, Hash(bytes));
            }
            catch (Exception ex)
            {
                staticClassApplication.logger.Warn("Avatar normalize failed for " + path + ": " + ex.Message);
                return null;
            }
        }

        public static void ApplyToDisk((string DataUrl, string Hash) pushed, string fileName = "userz.bmp")
        {
            try
            {
                // An empty payload leaves any existing file untouched.
                if (string.IsNullOrEmpty(pushed.DataUrl)) return;
                string dir = AvatarDir;
                Directory.CreateDirectory(dir);
                string targetPath = Path.Combine(dir, fileName);

                if (File.Exists(targetPath))
                {
                    byte[] existing = File.ReadAllBytes(targetPath);
                    // The pushed hash is compared as given; it is not checked against the decoded
                    // payload.
                    if (Hash(existing) == pushed.Hash) return;
                }

                // Bad base64 throws a FormatException, which is caught and logged before anything
                // is written.
                byte[] jpgBytes = Convert.FromBase64String(pushed.DataUrl);
                File.WriteAllBytes(targetPath, jpgBytes);
            }
            catch (Exception ex)
            {
                staticClassApplication.logger.Warn("Avatar apply failed for " + fileName + ": " + ex.Message);
            }
        }

        internal static ImageCodecInfo GetJpegEncoder()
        {
            ImageCodecInfo[] infos = ImageCodecInfo.GetImageEncoders();
            foreach (ImageCodecInfo ci in infos)
            {
                if (ci.FormatID == ImageFormat.Jpeg.Guid) return ci;
            }
            return null;
        }

        /// <summary>
        /// Produces uppercase hex and is compared with ordinal string equality, so a hash made with
        /// other casing would never match.
        /// </summary>
        private static string Hash(byte[] bytes) => Convert.ToHexString(SHA256.HashData(bytes));
    }
}
