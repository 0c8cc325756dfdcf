using System.Windows;
using SeldeTro.BusinessLogic;
using System.Windows.Media;
using IWin32Window = System.Windows.Forms.IWin32Window;
using UserControl = System.Windows.Controls.UserControl;
using Brushes = System.Windows.Media.Brushes;

namespace SeldeTro.Dashboard.Schedules
{
    /// <summary>Downtime / free-time slots of one user, hosted in a frmRunningApps tab.</summary>
    public partial class SchedulesView : UserControl
    {
        private readonly SchedulesViewModel _vm;
        private readonly IWin32Window _parentWindow;
        private readonly bool _dontAskPwd;

        public SchedulesView(TimeSlotMode mode, User user, IWin32Window parentWindow, bool dontAskPwd)
        {
            _parentWindow = parentWindow;
            _dontAskPwd = dontAskPwd;
            InitializeComponent();
            _vm = new SchedulesViewModel(user, mode);
            DataContext = _vm;
            _vm.Load();
        }

        public void Reload() => _vm.Load();

        private void OnSaveClicked(object sender, RoutedEventArgs e)
        {
            // Same PIN gate as the other My Rules tabs: a kid account must pass ValidateAdminPIN.
            if (staticClassApplication.CurrentLoggedInUser?.IsKid == true && !_dontAskPwd)
            {
                using var pinForm = new ValidateAdminPIN();
                if (pinForm.ShowDialog(_parentWindow) != System.Windows.Forms.DialogResult.OK || !pinForm.IsValid) return;
            }
            var err = _vm.TryApplyAndPersist();
            _vm.StatusBrush = err == null ? Brushes.SeaGreen : Brushes.Firebrick;
            _vm.StatusText = err ?? Localization.L.Get("Schedules_Saved");
        }
    }
}
