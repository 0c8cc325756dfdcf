/*
 * Hosts the screenshot gallery by creating its own ScreenshotsGalleryViewModel as the DataContext.
 * It forwards SetUser and Reload to that view model and exposes its Items. Card open requests are
 * raised again as ScreenshotOpenRequested, with the gallery as the sender.
 */
using System;
using System.Collections.Generic;
using SeldeTro.BusinessLogic;

namespace SeldeTro.Dashboard.Screenshots
{
    public partial class ScreenshotsGalleryView : System.Windows.Controls.UserControl
    {
        private readonly ScreenshotsGalleryViewModel _vm;

        public event EventHandler<ScreenshotItemVm> ScreenshotOpenRequested;

        public ScreenshotsGalleryView()
        {
            InitializeComponent();
            // The view model is created once per view and never replaced, so ViewModel and
            // CurrentItems always refer to the same instance.
            _vm = new ScreenshotsGalleryViewModel();
            DataContext = _vm;
        }

        public ScreenshotsGalleryViewModel ViewModel => _vm;

        public void SetUser(User user) => _vm.SetUser(user);

        public IReadOnlyList<ScreenshotItemVm> CurrentItems => _vm.Items;

        /// <summary>
        /// Reload delegated to the ViewModel, which reports back the unpaged
        /// total through the callback.
        /// </summary>
        public void Reload(string filter, DateTime startDate, DateTime endDate,
                           int page, int pageSize, Action<int> onTotalCountReady)
            => _vm.Reload(filter, startDate, endDate, page, pageSize, onTotalCountReady);

        /// <summary>
        /// This handles a card's OpenRequested and replaces the sender with this view, so
        /// subscribers see the gallery rather than an individual card.
        /// </summary>
        private void OnCardOpenRequested(object sender, ScreenshotItemVm vm)
        {
            ScreenshotOpenRequested?.Invoke(this, vm);
        }
    }
}
