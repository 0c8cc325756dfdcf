using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Syncfusion.WinForms.DataGrid;

namespace SeldeTro.BusinessLogic.DTO
{
    public static partial class utilityConfigure
    {
        // gap: needed by ucRulesBrokenTab.cs: the rules-broken grid's columns (when, program, message).
        public static void ConfigureRulesBroken(this SfDataGrid grid)
        {
            grid.AutoGenerateColumns = false;
            grid.AllowEditing = false;
            grid.AllowSorting = true;
            grid.Columns.Clear();
            grid.Columns.Add(new GridTextColumn { MappingName = nameof(RulesBrokenViewModel.DtTimestamp), HeaderText = "Date" });
            grid.Columns.Add(new GridTextColumn { MappingName = nameof(RulesBrokenViewModel.exename), HeaderText = "Application" });
            grid.Columns.Add(new GridTextColumn { MappingName = nameof(RulesBrokenViewModel.RuleBreakMessage), HeaderText = "Rule broken" });
        }

        // gap: needed by utilityConfigure.6.cs (SearchValidationScreenshot): one page of the
        // screenshots into the list, each with its picture (a blank one where the file is gone).
        private static void LoadSearchPictures(ListView lvScreenshot, List<RandomPics> pics, ImageList imgList, List<Image?> screenshotImage, int totalCount, int page, int pageSize, bool showInfoMessages)
        {
            lvScreenshot.BeginUpdate();
            lvScreenshot.Items.Clear();
            imgList.Images.Clear();
            screenshotImage.Clear();
            lvScreenshot.LargeImageList = imgList;
            foreach (var pic in pics.Skip(Math.Max(0, page - 1) * pageSize).Take(pageSize))
            {
                Image image = File.Exists(pic.FullPicturePath) ? Image.FromFile(pic.FullPicturePath) : null;
                screenshotImage.Add(image);
                imgList.Images.Add(image ?? new Bitmap(imgList.ImageSize.Width, imgList.ImageSize.Height));
                lvScreenshot.Items.Add(new ListViewItem(pic.DtTimestamp.ToString("g"), imgList.Images.Count - 1) { Tag = pic });
            }
            lvScreenshot.EndUpdate();
            lvScreenshot.Visible = true;
            if (showInfoMessages && totalCount == 0)
                MessageBox.Show("No screenshots found.", "Screenshots", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
