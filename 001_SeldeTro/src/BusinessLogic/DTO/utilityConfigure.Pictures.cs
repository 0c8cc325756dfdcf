using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace SeldeTro.BusinessLogic.DTO
{
    public static partial class utilityConfigure
    {
        /// <summary>
        /// Fills the list view with one page (1-based) of the pictures, newest first as given: each picture
        /// file that still exists is read into imgList (and kept in screenshotImage) and shown as an item
        /// captioned with its time. Called by SearchValidationScreenshot (utilityConfigure.Search).
        /// </summary>
        private static void LoadSearchPictures(ListView lvScreenshot, List<RandomPics> pictures, ImageList imgList, List<Image?> screenshotImage,
            int totalCount, int page, int pageSize, bool showInfoMessages)
        {
            lvScreenshot.Items.Clear();
            imgList.Images.Clear();
            foreach (var old in screenshotImage) old?.Dispose();
            screenshotImage.Clear();
            foreach (var pic in pictures.Skip(Math.Max(0, page - 1) * pageSize).Take(pageSize))
            {
                if (string.IsNullOrEmpty(pic.FullPicturePath) || !File.Exists(pic.FullPicturePath)) continue;
                Image img;
                // Read through a copy so the file is not kept locked while the image is shown.
                using (var fromFile = Image.FromFile(pic.FullPicturePath)) img = new Bitmap(fromFile);
                screenshotImage.Add(img);
                imgList.Images.Add(img);
                lvScreenshot.Items.Add(new ListViewItem(pic.DtTimestamp.ToString("g"), imgList.Images.Count - 1) { Tag = pic });
            }
            lvScreenshot.Visible = true;
            if (showInfoMessages && totalCount == 0)
                MessageBox.Show("No records found...", "Screenshot Search", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
