/*
 * Loads an image from a path and returns JPEG bytes, first shrinking it with bicubic interpolation
 * so its longer side is at most 1920 pixels while keeping the aspect ratio. Both branches ask
 * OrgAvatarCodec.GetJpegEncoder for an encoder and save at quality 75 when one is returned, or
 * else use the default JPEG save. Hash and ToBase64 work on those bytes independently.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using NLog;

namespace SeldeTro.BusinessLogic.OrgPolicy
{
    public static partial class OrgLockScreenCodec
    {
        private const int MaxEdge = 1920;
        /// <summary>
        /// Declared as long so the EncoderParameter constructor below takes its Int64 overload.
        /// </summary>
        private const long JpegQuality = 75L;

        public static byte[] ToResizedJpegBytes(string imagePath)
        {
            using var bmp = new Bitmap(imagePath);
            var w = bmp.Width;
            var h = bmp.Height;
            var longEdge = Math.Max(w, h);
            if (longEdge > MaxEdge)
            {
                // Example: a 3840x2160 image gives scale 0.5 and a 1920x1080 canvas.
                var scale = (double)MaxEdge / longEdge;
                var nw = Math.Max(1, (int)Math.Round(w * scale));
                var nh = Math.Max(1, (int)Math.Round(h * scale));
                using var canvas = new Bitmap(nw, nh);
                using var g = Graphics.FromImage(canvas);
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.DrawImage(bmp, 0, 0, nw, nh);
                using var ms = new MemoryStream();
                var codecInfo = OrgAvatarCodec.GetJpegEncoder();
                if (codecInfo != null)
                {
                    using var encParams = new EncoderParameters(1);
                    encParams.Param[0] = new EncoderParameter(Encoder.Quality, JpegQuality);
                    canvas.Save(ms, codecInfo, encParams);
                }
                else
                {
                    // Without an encoder the quality parameter cannot be passed, so the library's
                    // default JPEG quality applies.
                    canvas.Save(ms, ImageFormat.Jpeg);
                }
                return ms.ToArray();
            }

            // Reached when the long edge is 1920 or less, so an image exactly 1920 wide is only
            // re-encoded.
            using (var ms = new MemoryStream())
            {
                var codecInfo = OrgAvatarCodec.GetJpegEncoder();
                if (codecInfo != null)
                {
                    using var encParams = new EncoderParameters(1);
                    encParams.Param[0] = new EncoderParameter(Encoder.Quality, JpegQuality);
                    bmp.Save(ms, codecInfo, encParams);
                }
                else
                {
                    bmp.Save(ms, ImageFormat.Jpeg);
                }
                return ms.ToArray();
            }
        }

        public static string Hash(byte[] data)
        {
            // Gives 64 uppercase hex characters, matching OrgCompanyLogoCodec.Hash.
            var hash = SHA256.HashData(data);
            return Convert.ToHexString(hash);
        }

        public static string ToBase64(byte[] data)
        {
            return Convert.ToBase64String(data);
        }
    }
}
