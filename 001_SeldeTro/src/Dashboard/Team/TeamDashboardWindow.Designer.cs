using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Button = System.Windows.Controls.Button;
using CheckBox = System.Windows.Controls.CheckBox;
using ComboBox = System.Windows.Controls.ComboBox;
using DataGrid = System.Windows.Controls.DataGrid;
using ListBox = System.Windows.Controls.ListBox;
using RadioButton = System.Windows.Controls.RadioButton;
using TabControl = System.Windows.Controls.TabControl;
using TextBox = System.Windows.Controls.TextBox;
using TreeView = System.Windows.Controls.TreeView;
using Image = System.Windows.Controls.Image;

namespace SeldeTro.Dashboard.Team
{
    // The window's designer part: the controls BuildLayout creates, lays out and wires.
    public partial class TeamDashboardWindow : Window
    {
        private TextBlock SubtitleText, PeriodNavLabel, ServerBannerTitle, ServerBannerText, StatusText, StatAvgProd, StatPeopleActive, StatPeopleActiveSub, StatActive, StatAvgWorked, StatAvgLogin, StatAvgLogout, StatOnTrack, StatOnTrackSub, StatLate, StatAbsent, StatTotal, StatAvgUnprod, StatAvgMultimedia, StatIdle, HiddenChipText, OverviewEmptyText, IpCountText, UsersPermNote, TopItemsTitle, TopItemsNote, MachinesIntroText, MachinesEmptyText, DomainsHint, DomainsCountText, ScreenshotSyncStatus, AdminViewOtpStatus, BrandLogoEmpty, BrandStatus, EmailPopupStatus, AutoEmailStatus, BusyText;
        private Button PeriodPrevBtn, PeriodNextBtn, PeopleButton, RefreshButton, ColumnsButton, ExportPdfButton, ExportExcelButton, EmailButton, AutoEmailButton, AppsToggle, SitesToggle, TitlesToggle, UsersRefreshBtn, WipeUserBtn, AddDomainButton, BrandChooseBtn, BrandRemoveBtn, BrandSaveBtn;
        private RadioButton PillToday, PillWeek, PillMonth, PillCustom;
        private ComboBox PeriodCombo, ModeCombo, AutoCadenceCombo;
        private DatePicker FromPicker, ToPicker;
        private Border ServerBanner, HiddenChip, ViewPermsCard, BusyOverlay;
        private TabControl ReportTabs;
        private TextBox OverviewSearchBox, IpSearchBox, TableSearchBox, UsersSearchBox, TopItemsSearchBox, AddDomainBox, DomainSearchBox, BrandNameBox, EmailRecipientsBox, AutoRecipientsBox, PeopleSearchBox;
        private ListBox OverviewList, SubjectList, ColumnsList;
        private TabItem OverviewTab, IpLocationTab, AttendanceTab, UsersTab, MachinesTab, DomainsTab, SetupTab;
        private ToggleButton IpPeopleToggle;
        private ItemsControl IpPeopleList, MachinesList;
        private DataGrid IpLogGrid, SnapshotGrid, ProductivityGrid, AttendanceGrid, TopItemsGrid, DomainsGrid, TrendsGrid;
        private CheckBox OnlyUnmetCheck, IncludeAllUsersCheck, ShowHiddenCheck, DomainsOnlyOverriddenCheck, ScreenshotSyncCheck, AdminViewOtpCheck, AutoEnableCheck, AutoDailyCheck;
        private WrapPanel AttendanceSummaryPanel;
        private DataGridTextColumn HoursMetColumn, ColCategory;
        private TreeView UsersTree;
        private DataGridTemplateColumn ColProductivity;
        private Image BrandLogoPreview;
        private Popup EmailPopup, AutoEmailPopup, PeoplePopup, ColumnsPopup;
        private StackPanel ReportControls;

        /// <summary>Builds the window's controls (BuildLayout is the code form of its markup).</summary>
        private void InitializeComponent() => BuildLayout();
    }
}
