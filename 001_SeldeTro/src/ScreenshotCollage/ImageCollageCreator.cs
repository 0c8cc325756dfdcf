/*
 * Renders a list of image files into one 2400x1800 collage and saves it as a PNG.
 * CreatePictureCollage picks a grid from the image count with CalculateGridLayout, then walks the
 * cells in row-major order. DrawImageWithBorder loads each file, scales it to fit its cell over a
 * colored border, and writes a text line below it. SaveHighQualityImage writes the shared bitmap
 * once all cells are drawn. An empty list only shows a warning box, and any failure during drawing
 * or saving is rethrown with an "Error creating collage" prefix.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Text;

namespace ScreenshotCollage
{
    public class ImageCollageCreator
    {
        /// <summary>
        /// Canvas size in pixels. The output has this size for every image count, and layouts are
        /// sized to fit within it.
        /// </summary>
        private const int OUTPUT_WIDTH = 2400;
        private const int OUTPUT_HEIGHT = 1800;
        /// <summary>
        /// Padding on each side of a cell, so a cell is thumbnail width plus 10 and thumbnail
        /// height plus 10.
        /// </summary>
        private const int BORDER_WIDTH_HORIZONTAL = 5;
        private const int BORDER_WIDTH_VERTICAL = 5;
        /// <summary>
        /// Extra vertical pitch per row, reserved below each cell for the label.
        /// </summary>
        private const int TIMESTAMP_HEIGHT = 22;
        private struct GridLayout
        {
            public int Rows;
            public int Cols;
            public int ThumbWidth;
            public int ThumbHeight;
        }

        /// <summary>
        /// Uses fixed layouts for the listed counts and a near-square grid for the rest. For case 3
        /// the height is 1800/3 - 10 - 22 = 568, giving a row pitch of 600. For the default with 11
        /// images, rows = ceil(sqrt 11) = 4 and cols = ceil(11/4) = 3, so the width is 2400/3 - 10
        /// = 790 and the height is 1800/4 - 54 = 396.
        /// </summary>
        private static GridLayout CalculateGridLayout(int imageCount)
        {
            switch (imageCount)
            {
                case 1:
                    return new GridLayout { Rows = 1, Cols = 1, ThumbWidth = 2390, ThumbHeight = 1790 };
                case 2:
                    // Row pitch 863 + 10 + 22 = 895, so two rows take 1790 of the 1800 pixels.
                    return new GridLayout { Rows = 2, Cols = 1, ThumbWidth = 2390, ThumbHeight = 863 };
                case 3:
                    return new GridLayout { Rows = 3, Cols = 1, ThumbWidth = 2390, ThumbHeight = OUTPUT_HEIGHT / 3 - BORDER_WIDTH_VERTICAL * 2 - TIMESTAMP_HEIGHT };
                case 4:
                    return new GridLayout { Rows = 2, Cols = 2, ThumbWidth = 1185, ThumbHeight = 863 };
                // Five images use a 2x3 grid, leaving the last cell empty and white. Three columns
                // of 790 + 10 fill the 2400 width exactly.
                case 5:
                    return new GridLayout { Rows = 2, Cols = 3, ThumbWidth = 790, ThumbHeight = 863 };
                case 6:
                    return new GridLayout { Rows = 2, Cols = 3, ThumbWidth = 790, ThumbHeight = 863 };
                case 7:
                    return new GridLayout { Rows = 3, Cols = 3, ThumbWidth = 790, ThumbHeight = OUTPUT_HEIGHT / 3 - BORDER_WIDTH_VERTICAL * 2 - TIMESTAMP_HEIGHT };
                case 8:
                    return new GridLayout { Rows = 3, Cols = 3, ThumbWidth = 790, ThumbHeight = OUTPUT_HEIGHT / 3 - BORDER_WIDTH_VERTICAL * 2 - TIMESTAMP_HEIGHT };
                case 9:
                    return new GridLayout { Rows = 3, Cols = 3, ThumbWidth = 790, ThumbHeight = OUTPUT_HEIGHT / 3 - BORDER_WIDTH_VERTICAL * 2 - TIMESTAMP_HEIGHT };
                case 10:
                    return new GridLayout { Rows = 3, Cols = 4, ThumbWidth = 592, ThumbHeight = OUTPUT_HEIGHT / 3 - BORDER_WIDTH_VERTICAL * 2 - TIMESTAMP_HEIGHT };
                case 12:
                    return new GridLayout { Rows = 3, Cols = 4, ThumbWidth = 592, ThumbHeight = OUTPUT_HEIGHT / 3 - BORDER_WIDTH_VERTICAL * 2 - TIMESTAMP_HEIGHT };
                case 16:
                    return new GridLayout { Rows = 4, Cols = 4, ThumbWidth = 592, ThumbHeight = OUTPUT_HEIGHT / 4 - BORDER_WIDTH_VERTICAL * 2 - TIMESTAMP_HEIGHT };
                case 18:
                    return new GridLayout { Rows = 4, Cols = 5, ThumbWidth = 470, ThumbHeight = OUTPUT_HEIGHT / 4 - BORDER_WIDTH_VERTICAL * 2 - TIMESTAMP_HEIGHT };
                case 20:
                    return new GridLayout { Rows = 4, Cols = 5, ThumbWidth = 470, ThumbHeight = OUTPUT_HEIGHT / 4 - BORDER_WIDTH_VERTICAL * 2 - TIMESTAMP_HEIGHT };
                default:
                    int rows = (int)Math.Ceiling(Math.Sqrt(imageCount));
                    int cols = (int)Math.Ceiling((double)imageCount / rows);
                    return new GridLayout 
                    { 
                        Rows = rows, 
                        Cols = cols, 
                        ThumbWidth = OUTPUT_WIDTH / cols - BORDER_WIDTH_HORIZONTAL * 2,
                        ThumbHeight = OUTPUT_HEIGHT / rows - (BORDER_WIDTH_VERTICAL + TIMESTAMP_HEIGHT) * 2
                    };
            }
        }

        /// <summary>
        /// Entry point. It leaves a file at outputPath, with the extension forced to .png, or
        /// throws.
        /// </summary>
        public static void CreatePictureCollage(List<ImageInfo> imageInfoList, string outputPath)
        {
            int numImages = imageInfoList.Count;
            // With no images nothing is drawn or saved. The user gets a warning and the method
            // returns normally.
            if (numImages == 0)
            {
                MessageBox.Show("No images loaded.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Any exception below is wrapped in a plain Exception that keeps the original as its
            // inner exception.
            try
            {
                var layout = CalculateGridLayout(numImages);

                // The bitmap and graphics live until after the save, which is why
                // SaveHighQualityImage is called inside these blocks.
                using (Bitmap collage = new Bitmap(OUTPUT_WIDTH, OUTPUT_HEIGHT))
                using (Graphics g = Graphics.FromImage(collage))
                {
                    // The white fill is what shows in empty cells, skipped files and gaps between
                    // rows.
                    g.Clear(Color.White);
                    g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    g.PixelOffsetMode = PixelOffsetMode.HighQuality;
                    g.CompositingQuality = CompositingQuality.HighQuality;

                    int index = 0;
                    // Fills row by row. The inner condition stops at the last image, so the final
                    // row may be partly filled.
                    for (int row = 0; row < layout.Rows; row++)
                    {
                        for (int col = 0; col < layout.Cols && index < imageInfoList.Count; col++)
                        {
                            var info = imageInfoList[index];
                            int thumbWidth = layout.ThumbWidth;
                            int thumbHeight = layout.ThumbHeight;

                            // Calculate position with proper spacing
                            int x = col * (thumbWidth + BORDER_WIDTH_HORIZONTAL * 2);
                            // The row pitch adds the label strip to the bordered cell. With the
                            // 2x2 layout, the cell at row 1, col 1 starts at x = 1195 and y = 895.
                            int y = row * (thumbHeight + BORDER_WIDTH_VERTICAL * 2 + TIMESTAMP_HEIGHT);

                            // A missing file is skipped inside the call, but index still advances,
                            // so later images keep their grid positions.
                            DrawImageWithBorder(g, info, x, y, thumbWidth, thumbHeight);
                            index++;
                        }
                    }

                    SaveHighQualityImage(collage, outputPath);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Error creating collage: " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Scales by the smaller of the two ratios, so the image fits both bounds and may be
        /// enlarged. For example, 1920x1080 into 790x568 gives a scale of min(0.411, 0.526), so the
        /// result is 790x444 after truncation.
        /// </summary>
        private static Size CalculateThumbnailSize(int imageWidth, int imageHeight, int maxWidth, int maxHeight)
        {
            // Fit the image within the thumbnail area while preserving aspect ratio
            double scale = Math.Min((double)maxWidth / imageWidth, (double)maxHeight / imageHeight);
            return new Size((int)(imageWidth * scale), (int)(imageHeight * scale));
        }

        private static void DrawImageWithBorder(Graphics g, ImageInfo info, int x, int y, int thumbWidth, int thumbHeight)
        {
            // A missing file leaves the whole cell, border and label included, blank.
            if (!File.Exists(info.Path))
                return;

            using (var img = Image.FromFile(info.Path))
            {
                var thumbSize = CalculateThumbnailSize(img.Width, img.Height, thumbWidth, thumbHeight);

                // Create border color
                var borderColor = Color.FromArgb(255, 235, 205);

                // Draw border rectangle
                using (var brush = new SolidBrush(borderColor))
                {
                    // Fills the full bordered cell. The image drawn on top leaves the fill visible
                    // as the border plus any letterbox space.
                    g.FillRectangle(brush, 
                        x, 
                        y, 
                        thumbWidth + BORDER_WIDTH_HORIZONTAL * 2, 
                        thumbHeight + BORDER_WIDTH_VERTICAL * 2);
                }

                // Draw image centered within border
                int imgX = x + (thumbWidth - thumbSize.Width + BORDER_WIDTH_HORIZONTAL * 2) / 2;
                // Centers the image in the bordered cell. A 790x444 image in a 790x568 cell lands
                // at x + 5 and y + 67.
                int imgY = y + (thumbHeight - thumbSize.Height + BORDER_WIDTH_VERTICAL * 2) / 2;
                
                g.DrawImage(img, imgX, imgY, thumbSize.Width, thumbSize.Height);

                // Draw timestamp or sample text
                string label = info.Timestamp.HasValue ? info.Timestamp.Value.ToString("yyyy-MM-dd_HH:mm:ss.fffffff") : info.Label;
                
                // The label is the timestamp with seven fractional-second digits when present,
                // otherwise info.Label. It starts 7 pixels below the thumbnail area, which
                // overlaps the bottom border by 3 pixels.
                using (var font = new Font("Microsoft YaHei", 11, FontStyle.Bold))
                using (var textBrush = new SolidBrush(Color.Black))
                {
                    // Measure text size first
                    var textSize = g.MeasureString(label, font);
                    
                    // Draw background rectangle for better readability
                    var textBackgroundColor = Color.White;
                    using (var bgBrush = new SolidBrush(textBackgroundColor))
                    {
                        // The white box spans the thumbnail width and the measured text height, so
                        // the text stays readable where it overlaps the border.
                        g.FillRectangle(bgBrush, 
                            x + BORDER_WIDTH_HORIZONTAL, 
                            y + thumbHeight + BORDER_WIDTH_VERTICAL + 2, 
                            thumbWidth, 
                            textSize.Height);
                    }
                    
                    // Draw timestamp text
                    g.DrawString(label, font, textBrush, x + BORDER_WIDTH_HORIZONTAL, y + thumbHeight + BORDER_WIDTH_VERTICAL + 2);

                }
            }
        }

        /// <summary>
        /// Always writes PNG. It uses the installed PNG encoder when one is found and
        /// ImageFormat.Png otherwise.
        /// </summary>
        private static void SaveHighQualityImage(Bitmap image, string outputPath)
        {
            var codecInfo = GetEncoderInfo("image/png");
            var encoderParameters = new EncoderParameters(1);
            encoderParameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, 100L);

            // Keeps the file name in line with the format. For example, "out.jpg" becomes
            // "out.png", and a path without an extension gets ".png" added.
            if (!outputPath.EndsWith(".png", StringComparison.OrdinalIgnoreCase))
                outputPath = Path.ChangeExtension(outputPath, ".png");

            // Save with high quality settings
            if (codecInfo != null)
                image.Save(outputPath, codecInfo, encoderParameters);
            else
                image.Save(outputPath, ImageFormat.Png);
        }

        /// <summary>
        /// Does a linear scan of the GDI+ encoders using an exact, case-sensitive MIME string
        /// match.
        /// </summary>
        private static ImageCodecInfo GetEncoderInfo(string mimeType)
        {
            foreach (var codec in ImageCodecInfo.GetImageEncoders())
            {
                if (codec.MimeType == mimeType)
                    return codec;
            }
            // Null tells the caller to fall back to the plain PNG save.
            return null;
        }
    }
}
