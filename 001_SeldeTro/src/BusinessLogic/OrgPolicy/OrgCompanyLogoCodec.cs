/*
 * Loads an image from a path and returns PNG bytes, first shrinking it with bicubic interpolation
 * so its longer side is at most 400 pixels while keeping the aspect ratio. Smaller images are
 * re-encoded at their own size. Hash and ToBase64 work on those bytes independently, giving a hex
 * SHA-256 digest and a Base64 string.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Security.Cryptography;

namespace SeldeTro.BusinessLogic.OrgPolicy {
    public static partial class OrgCompanyLogoCodec {
        private const int MaxEdge = 400;

        public static byte[] ToPngBytes(string imagePath) {
            using Bitmap bmp = new Bitmap(imagePath);
            int w = bmp.Width;
            int h = bmp.Height;
            int longEdge = Math.Max(w, h);
            if (longEdge > MaxEdge) {
                double scale = (double)MaxEdge / longEdge;
                // Example: 800x200 gives scale 0.5 and a 400x100 canvas. Math.Max keeps a very
                // thin side, such as 5 pixels scaled by 0.1, from rounding to 0.
                int nw = Math.Max(1, (int)Math.Round(w * scale));
                int nh = Math.Max(1, (int)Math.Round(h * scale));
                using Bitmap canvas = new Bitmap(nw, nh, PixelFormat.Format32bppArgb);
                using Graphics gfx = Graphics.FromImage(canvas);
                gfx.InterpolationMode = InterpolationMode.HighQualityBicubic;
                gfx.Clear(Color.Transparent);
                gfx.DrawImage(bmp, 0, 0, nw, nh);
                using MemoryStream ms = new MemoryStream();
                canvas.Save(ms, ImageFormat.Png);
                return ms.ToArray();
            } else {
                using MemoryStream ms = new MemoryStream();
                bmp.Save(ms, ImageFormat.Png);
                return ms.ToArray();
            }
        }

        public static string Hash(byte[] data) {
            byte[] hash = SHA256.HashData(data);
            // Gives 64 uppercase hex characters for the 32-byte digest.
            return Convert.ToHexString(hash);
        }

        public static string ToBase64(byte[] data) {
            return Convert.ToBase64String(data);
        }
    }
}
