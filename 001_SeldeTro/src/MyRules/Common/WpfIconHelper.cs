using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using SeldeTro.BusinessLogic;
using SeldeTro.Properties;

namespace SeldeTro.MyRules.Common
{
    public static class WpfIconHelper
    {
        // Soft indigo badge circle + indigo glyph for the tracked-website fallbacks.
        private static readonly Color FallbackBgColor = Color.FromArgb(238, 240, 255);
        private static readonly Color FallbackFgColor = Color.FromArgb(79, 70, 229);

        /// <summary>
        /// Only used to free the HBITMAP handles that ToBitmapSource creates.
        /// </summary>
        [DllImport("gdi32.dll", SetLastError = true)]
        private static extern bool DeleteObject(IntPtr hObject);

        /// <summary>
        /// Loads an image from disk (png/jpg/ico) and returns an ImageSource
        /// ready to bind to an Image.Source. Returns null if the path is empty,
        /// the file is missing, or the format is unreadable.
        /// </summary>
        public static System.Windows.Media.ImageSource LoadFromPath(string iconPath, int size = 40)
        {
            try
            {
                if (string.IsNullOrEmpty(iconPath) || !File.Exists(iconPath)) return null;

                // Icon files hold several frames, so the frame nearest the requested size is
                // picked here instead of scaling the first frame.
                if (Path.GetExtension(iconPath).Equals(".ico", StringComparison.OrdinalIgnoreCase))
                {
                    using var icon = new Icon(iconPath, new Size(size, size));
                    using var bmp = icon.ToBitmap();
                    return ToBitmapSource(bmp);
                }

                using var image = Image.FromFile(iconPath);
                // This stretches the image to a square, so a 64x32 PNG with size 40 becomes 40x40
                // and loses its aspect ratio.
                using var resized = new Bitmap(image, new Size(size, size));
                return ToBitmapSource(resized);
            }
            catch { return null; }
        }

        /// <summary>
        /// Extracts the icon associated with an .exe and converts it to an
        /// ImageSource. Returns null if the file has no icon or is missing.
        /// </summary>
        public static System.Windows.Media.ImageSource ExtractFromExe(string exePath, int size = 32)
        {
            try
            {
                if (string.IsNullOrEmpty(exePath) || !File.Exists(exePath)) return null;

                // The exe icon is not resized here, so the size parameter has no effect on the
                // output.
                using var icon = Icon.ExtractAssociatedIcon(exePath);
                if (icon == null) return null;

                using var bmp = icon.ToBitmap();
                return ToBitmapSource(bmp);
            }
            catch { return null; }
        }

        /// <summary>
        /// Renders a soft indigo circle badge with the first letter of
        /// <paramref name="name"/>. Used when neither the DB icon path nor an
        /// embedded exe icon is available.
        /// </summary>
        public static System.Windows.Media.ImageSource BuildFallback(string name, int size = 40)
        {
            var letter = '?';
            // Whitespace or null names fall back to '?'; the name is trimmed first so a leading
            // space does not become the letter.
            if (!string.IsNullOrWhiteSpace(name))
                letter = char.ToUpperInvariant(name.Trim()[0]);

            using var bmp = new Bitmap(size, size);
            using (var gfx = Graphics.FromImage(bmp))
            {
                gfx.SmoothingMode = SmoothingMode.AntiAlias;
                gfx.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;

                using (var brush = new SolidBrush(FallbackBgColor))
                    gfx.FillEllipse(brush, 0, 0, size - 1, size - 1);

                using (var brush = new SolidBrush(FallbackFgColor))
                using (var font = new Font("Segoe UI Semibold", size * 0.4f, FontStyle.Bold))
                using (var sf = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                {
                    // The rectangle starts at y = 1, which moves the glyph down one pixel from the
                    // exact center.
                    gfx.DrawString(letter.ToString(), font, brush, new RectangleF(0, 1, size, size), sf);
                }
            }

            return ToBitmapSource(bmp);
        }

        /// <summary>
        /// Converts a System.Drawing.Bitmap (e.g. a bundled brand icon PNG) to a
        /// WPF ImageSource. Resizes to <paramref name="size"/> if the source
        /// isn't already that exact size. Returns null on failure.
        /// </summary>
        public static System.Windows.Media.ImageSource FromBitmap(Bitmap bitmap, int size = 0)
        {
            if (bitmap == null) return null;
            try
            {
                // A size of zero or less means no resize, so the bitmap is converted at its own
                // dimensions.
                if (size <= 0 || (bitmap.Width == size && bitmap.Height == size))
                    return ToBitmapSource(bitmap);

                using var resized = new Bitmap(size, size);
                using var g = Graphics.FromImage(resized);
                g.SmoothingMode = SmoothingMode.HighQuality;
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.PixelOffsetMode = PixelOffsetMode.HighQuality;
                g.DrawImage(bitmap, new Rectangle(0, 0, size, size));
                return ToBitmapSource(resized);
            }
            catch { return null; }
        }

        /// <summary>
        /// Draws a single emoji glyph centered on a soft indigo badge circle.
        /// Used for generic domains and tracked websites with no brand PNG —
        /// the table's Icon column reads as a service indicator instead of
        /// a letter avatar.
        /// </summary>
        public static System.Windows.Media.ImageSource BuildGlyph(string glyph, int size = 40)
        {
            // A blank glyph gives the '?' letter badge, so callers always get an image back.
            if (string.IsNullOrWhiteSpace(glyph)) return BuildFallback("?", size);

            using var bmp = new Bitmap(size, size);
            using (var gfx = Graphics.FromImage(bmp))
            {
                gfx.SmoothingMode = SmoothingMode.AntiAlias;
                gfx.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;

                using (var brush = new SolidBrush(FallbackBgColor))
                    gfx.FillEllipse(brush, 0, 0, size - 1, size - 1);

                using (var brush = new SolidBrush(FallbackFgColor))
                using (var font = new Font("Segoe UI Emoji", size * 0.42f))
                using (var sf = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                {
                    gfx.DrawString(glyph, font, brush, new RectangleF(0, 1, size, size), sf);
                }
            }

            return ToBitmapSource(bmp);
        }

        /// <summary>
        /// Single dispatcher for the Icon column. Priority:
        /// 1. Tracked website with bundled PNG → brand logo (youtube, netflix, …)
        /// 2. Tracked website with emoji → emoji glyph
        /// 3. URL-flagged row with no emoji or PNG → generic 🌐 globe glyph
        /// 4. Icon file path stored for the row
        /// 5. Last resort → letter avatar.
        /// </summary>
        public static System.Windows.Media.ImageSource ResolveAppIcon(NewRunningApp app, string displayName, int size = 28)
        {
            try
            {
                string exename = app?.exename;
                if (!string.IsNullOrEmpty(exename))
                {
                    // A brand PNG comes first, so a key that has both a PNG and a tracker emoji
                    // always shows the PNG.
                    var brand = TryGetBrandBitmap(exename);
                    if (brand != null)
                    {
                        var bmp = FromBitmap(brand, size);
                        // When the resize fails, the code drops through to the tracker emoji
                        // rather than returning null.
                        if (bmp != null) return bmp;
                    }

                    var tracker = WebsiteUrlMatcher.TryGetTrackerInfo(exename);
                    // A matched tracker always returns here; an empty emoji gives the '?' letter
                    // badge through BuildGlyph.
                    if (tracker.key != null) return BuildGlyph(tracker.emoji, size);

                    // Anything flagged as a URL that the tracked-site lane did
                    // not match gets the generic web globe.
                    if (string.Equals(app.appOrUrlOrDomain, AppOrUrlOrDomain.URL.ToString(), StringComparison.OrdinalIgnoreCase))
                        return BuildGlyph("🌐", size);
                }
            }
            catch { }

            // LoadFromPath returns null for a null or missing path, so the chain always ends in
            // the letter badge and the method never returns null.
            return LoadFromPath(app?.iconPath, size)
                   ?? BuildFallback(displayName ?? app?.exename, size);
        }

        /// <summary>
        /// Maps a stored exename key to its bundled brand PNG, compared in
        /// lower case. Returns null for keys we don't have a brand asset for.
        /// </summary>
        private static Bitmap TryGetBrandBitmap(string exename)
        {
            string key = (exename ?? "").ToLowerInvariant();
            // Several keys share one asset; for example youtubeshorts uses the youtube logo and
            // whatsappweb uses the whatsapp logo.
            return key switch
            {
                "youtube"   => Resources.youtube,
                "youtubeshorts" => Resources.youtube,
                "netflix"   => Resources.netflix,
                "hotstar"   => Resources.jiohotstar,
                "twitter"   => Resources.x,
                "instagram" => Resources.instagram,
                "whatsapp"  => Resources.whatsapp,
                "whatsappweb" => Resources.whatsapp,
                "pinterest" => Resources.pintrest,
                "facebook"  => Resources.facebook,
                "reddit"    => Resources.reddit,
                "tiktok"    => Resources.tiktok,
                "twitch"    => Resources.twitch,
                "snapchat"  => Resources.snapchat,
                "telegram"  => Resources.telegram,
                "linkedin"  => Resources.linkedin,
                "roblox"    => Resources.roblox,
                _ => null
            };
        }

        private static BitmapSource ToBitmapSource(Bitmap bitmap)
        {
            // GetHbitmap creates a GDI bitmap that the caller must release, so the finally block
            // always deletes it, even when the conversion throws; without that, each icon built
            // would leak one GDI handle.
            IntPtr hBitmap = bitmap.GetHbitmap();
            try
            {
                var source = Imaging.CreateBitmapSourceFromHBitmap(
                    hBitmap,
                    IntPtr.Zero,
                    System.Windows.Int32Rect.Empty,
                    BitmapSizeOptions.FromEmptyOptions());
                // The source is frozen so it becomes read-only and can be used from threads other
                // than the one that built it, and so bindings do not track it for changes.
                source.Freeze();
                return source;
            }
            finally
            {
                DeleteObject(hBitmap);
            }
        }
    }
}
