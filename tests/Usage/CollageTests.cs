using System.Drawing;
using ScreenshotCollage;
using Xunit;

namespace SeldeTro.Tests.Usage
{
    public class CollageTests
    {
        // Two screenshots give a 2400x1800 collage, one above the other; a screenshot whose file
        // is gone leaves its cell blank and the later ones keep their places.
        [Fact]
        public void CollageStacksScreenshotsAndSkipsMissingFiles()
        {
            string dir = Path.Combine(Path.GetTempPath(), "p7-collage-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string Shot(string name, Color c)
            {
                string p = Path.Combine(dir, name);
                using var b = new Bitmap(320, 180);
                using (var g = Graphics.FromImage(b)) g.Clear(c);
                b.Save(p);
                return p;
            }
            var list = new List<ImageInfo>
            {
                new ImageInfo { Path = Path.Combine(dir, "gone.png"), Label = "gone" },
                new ImageInfo { Path = Shot("b.png", Color.Blue), Timestamp = new DateTime(2026, 1, 2, 3, 4, 5) },
            };
            string output = Path.Combine(dir, "collage.png");
            ImageCollageCreator.CreatePictureCollage(list, output);
            using var collage = new Bitmap(output);
            Assert.Equal(new Size(2400, 1800), collage.Size);
            // row 0 (the missing file) stays white; row 1 starts at y = 863 + 10 + 22 = 895
            Assert.Equal(Color.White.ToArgb(), collage.GetPixel(1200, 400).ToArgb());
            Color mid = collage.GetPixel(1200, 895 + 5 + 430);
            Assert.True(mid.B > 200 && mid.R < 60, mid.ToString());
        }
    }
}
