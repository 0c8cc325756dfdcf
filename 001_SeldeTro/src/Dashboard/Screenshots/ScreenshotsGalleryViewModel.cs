using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows.Media.Imaging;
using Microsoft.EntityFrameworkCore;
using SeldeTro.BusinessLogic;
using SeldeTro.MyRules.Common;

namespace SeldeTro.Dashboard.Screenshots
{
    /// <summary>
    /// Items of the screenshot gallery (ScreenshotsGalleryView binds to Items): one page of the
    /// user's stored screenshots, newest first.
    /// </summary>
    public sealed class ScreenshotsGalleryViewModel : ObservableObject
    {
        private User _user;

        public ObservableCollection<ScreenshotItemVm> Items { get; } = new ObservableCollection<ScreenshotItemVm>();

        public void SetUser(User user) => _user = user;

        /// <summary>
        /// As utilityConfigure.SearchValidationScreenshot: a non-empty filter matches the picture
        /// path and ignores the dates; an empty one keeps whole days from startDate to endDate.
        /// onTotalCountReady gets the count of all matches, not of the page.
        /// </summary>
        public void Reload(string filter, DateTime startDate, DateTime endDate, int page, int pageSize, Action<int> onTotalCountReady)
        {
            Items.Clear();
            if (_user == null) { onTotalCountReady?.Invoke(0); return; }
            using var db = new CustomDbContext();
            var rows = db.RandomPicss.AsNoTracking().Where(x => x.UserId == _user.Id).ToList();
            string f = (filter ?? "").Trim().ToLower();
            var matches = (f.Length > 0
                    ? rows.Where(x => (x.FullPicturePath ?? "").ToLower().Contains(f))
                    : rows.Where(x => x.DtTimestamp >= startDate.Date && x.DtTimestamp < endDate.Date.AddDays(1)))
                .OrderByDescending(x => x.DtTimestamp).ToList();
            foreach (var row in matches.Skip(Math.Max(0, page - 1) * pageSize).Take(pageSize))
            {
                Items.Add(new ScreenshotItemVm
                {
                    Id = row.Id,
                    FullPath = row.FullPicturePath,
                    AppName = Path.GetFileNameWithoutExtension(row.FullPicturePath ?? ""),
                    Timestamp = row.DtTimestamp,
                    TimeAgo = row.DtTimestamp.ToString("yyyy-MM-dd HH:mm"),
                    Thumbnail = LoadThumbnail(row.FullPicturePath)
                });
            }
            onTotalCountReady?.Invoke(matches.Count);
        }

        private static BitmapImage LoadThumbnail(string path)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path)) return null;
            var img = new BitmapImage();
            img.BeginInit();
            img.CacheOption = BitmapCacheOption.OnLoad;
            img.DecodePixelWidth = 240;
            img.UriSource = new Uri(Path.GetFullPath(path));
            img.EndInit();
            img.Freeze();
            return img;
        }
    }
}
