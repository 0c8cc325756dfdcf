/*
 * Holds one screenshot's data for the gallery cards and the detail window. Id, paths, app name and
 * time are plain properties, while TimeAgo, Thumbnail and AppIcon set their values through the
 * base class Set.
 */
using System;
using System.Windows.Media;
using SeldeTro.MyRules.Common;

namespace SeldeTro.Dashboard.Screenshots
{
    public sealed class ScreenshotItemVm : ObservableObject
    {
        private string _timeAgo;
        private ImageSource _thumbnail;
        private ImageSource _appIcon;

        public int      Id         { get; set; }
        public string   FullPath   { get; set; }     // http URL or local path
        public string   ThumbPath  { get; set; }     // optional thumbnail path
        public string   AppName    { get; set; }
        public DateTime Timestamp  { get; set; }

        public string TimeAgo { get => _timeAgo; set => Set(ref _timeAgo, value); }

        /// <summary>Thumbnail image shown on the card.</summary>
        public ImageSource Thumbnail { get => _thumbnail; set => Set(ref _thumbnail, value); }

        /// <summary>Icon of the captured app.</summary>
        public ImageSource AppIcon { get => _appIcon; set => Set(ref _appIcon, value); }

        /// <summary>
        /// Strips the last extension for display, so "chrome.exe" gives "chrome" and "a.b.exe"
        /// gives "a.b". A name whose only dot comes first, such as ".cfg", is kept whole, and null
        /// gives an empty string.
        /// </summary>
        public string AppNameTrimmed
        {
            get
            {
                var n = AppName ?? "";
                int dot = n.LastIndexOf('.');
                return dot > 0 ? n.Substring(0, dot) : n;
            }
        }
    }
}
