/*
 * Builds the whole team dashboard window in code and defines the small row and choice classes its
 * lists and grids show. BuildLayout creates each control, keeps most of them in fields, wires
 * their events to handlers, and then nests them. The result is a header above a ten-tab TabControl
 * inside a DockPanel, with four popups and a busy overlay sharing one Grid cell as the window
 * content. The helper methods resolve the current selection and mode from _selSyncId,
 * _selMachineId and _usersMode. BuildLayout has to run before anything reads the control fields,
 * because they stay null until it assigns them.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Microsoft.Win32;
using System.Windows.Documents;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using System.Windows.Media.Animation;
using System.Globalization;
using System.Windows.Controls.Primitives;
using Brush = System.Windows.Media.Brush;

namespace SeldeTro.Dashboard.Team
{
    using Button = System.Windows.Controls.Button;
    using ButtonBase = System.Windows.Controls.Primitives.ButtonBase;
    using CheckBox = System.Windows.Controls.CheckBox;
    using ComboBox = System.Windows.Controls.ComboBox;
    using ContextMenu = System.Windows.Controls.ContextMenu;
    using DataGrid = System.Windows.Controls.DataGrid;
    using Image = System.Windows.Controls.Image;
    using ListBox = System.Windows.Controls.ListBox;
    using MenuItem = System.Windows.Controls.MenuItem;
    using Orientation = System.Windows.Controls.Orientation;
    using RadioButton = System.Windows.Controls.RadioButton;
    using TabControl = System.Windows.Controls.TabControl;
    using TextBox = System.Windows.Controls.TextBox;
    using TreeView = System.Windows.Controls.TreeView;

    public partial class TeamDashboardWindow : Window
    {
        /// <summary>
        /// Eight hex colour strings in one static readonly array shared by every window; readonly
        /// fixes the array reference, but its elements can still be changed.
        /// </summary>
        private static readonly string[] AvatarPalette = { "#7C5CF6", "#0EA5E9", "#16A34A", "#F59E0B", "#EC4899", "#14B8A6", "#6366F1", "#EF4444" };

        /// <summary>
        /// Matches a row on both sync id and machine id. Null ids on the row count as "", so a row
        /// with syncId null and machineId null matches when both selection fields are "".
        /// </summary>
        private bool RowIsSelected(SeldeTro.BusinessLogic.OrgPolicy.OrgUsageRow r)
        {
            return (r.syncId ?? "") == _selSyncId && (r.machineId ?? "") == _selMachineId;
        }

        /// <summary>
        /// Compares the sync id alone and ignores machineId. With _selSyncId "A", rows ("A","M1")
        /// and ("A","M2") both match here, while RowIsSelected accepts only the one whose machine
        /// id is also selected.
        /// </summary>
        private bool RowIsSelectedPC(SeldeTro.BusinessLogic.OrgPolicy.OrgUsageRow r)
        {
            return (r.syncId ?? "") == _selSyncId;
        }

        /// <summary>
        /// Only "apps" and "titles" are tested. Any other _usersMode, including null or a
        /// misspelling, falls through to topSitesJson. The chosen string is returned as stored, so
        /// it may be null.
        /// </summary>
        private string TopKeysJsonOf(SeldeTro.BusinessLogic.OrgPolicy.OrgUsageRow r)
        {
            return _usersMode == "apps" ? r.topAppsJson : (_usersMode == "titles" ? r.topTitlesJson : r.topSitesJson);
        }

        /// <summary>
        /// Display-only row for the IP log grid. Every string defaults to "", so bound cells never
        /// receive null. The class raises no change notifications, so editing a property after the
        /// row is bound does not repaint it.
        /// </summary>
        public class IpLogDisplayRow
        {
            public string Person { get; set; } = "";
            public string Pc { get; set; } = "";
            public string Ip { get; set; } = "";
            public string Location { get; set; } = "";
            public string FirstSeen { get; set; } = "";
            public string LastChecked { get; set; } = "";
            public string Details { get; set; } = "";
            /// <summary>
            /// A string, so ordering by it is text ordering: "10" sorts before "9" unless the
            /// values are padded to equal width.
            /// </summary>
            public string SortKey { get; set; } = "";
            public bool IsNew { get; set; }
            /// <summary>
            /// Computed on each read from IsNew. Without notifications, flipping IsNew on a bound
            /// row leaves the old text on screen until the row is rebound.
            /// </summary>
            public string NewStr => IsNew ? "NEW" : "";
        }

        /// <summary>
        /// Per-person filter choice for the IP tab. Only IsChecked raises PropertyChanged; changing
        /// Name after binding is not reflected.
        /// </summary>
        public class IpPersonChoice : System.ComponentModel.INotifyPropertyChanged
        {
            public string Name { get; set; } = "";
            /// <summary>
            /// Starts true, so every newly created person is included until someone unchecks it.
            /// </summary>
            private bool _checked = true;

            public bool IsChecked
            {
                get => _checked;
                set
                {
                    // The event is raised on every assignment, even when the value does not
                    // change. Setting true on an already checked item still notifies listeners.
                    _checked = value;
                    PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(nameof(IsChecked)));
                }
            }

            public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        }

        /// <summary>
        /// Column visibility choice for the columns popup, with the same always-notify IsChecked as
        /// IpPersonChoice. Key and Label have no defaults and stay null until assigned.
        /// </summary>
        private sealed class ColumnPick : System.ComponentModel.INotifyPropertyChanged
        {
            public string Key { get; set; }
            public string Label { get; set; }
            private bool _checked = true;

            public bool IsChecked
            {
                get => _checked;
                set
                {
                    _checked = value;
                    PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(nameof(IsChecked)));
                }
            }

            public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        }

        /// <summary>
        /// Row model for the top items grid. Rank and BarWidth are plain stored numbers; the
        /// classification text and colours are all derived from Klass on each read.
        /// </summary>
        private sealed class TopItemVm
        {
            public int Rank { get; set; }
            public double BarWidth { get; set; }
            public bool IsSite { get; set; }
            public ItemCategory Klass { get; set; }

            /// <summary>
            /// Only Productive and Unproductive get their own labels; any other ItemCategory value,
            /// including the default, reads as neutral.
            /// </summary>
            public string ClassText
            {
                get
                {
                    return Klass == ItemCategory.Productive ? "✓ Productive"
                        : (Klass == ItemCategory.Unproductive ? "✗ Unproductive" : "○ Neutral");
                }
            }

            /// <summary>
            /// HexBrush is called on every read, with a green, red or slate hex string picked by
            /// the same three-way test as ClassText. Changing Klass does not notify the grid, so
            /// the cell keeps its old colour until the row is refreshed.
            /// </summary>
            public Brush ClassBrush => HexBrush(Klass == ItemCategory.Productive ? "#16A34A"
                : (Klass == ItemCategory.Unproductive ? "#DC2626" : "#64748B"));

            public Brush ClassBg => HexBrush(Klass == ItemCategory.Productive ? "#ECFDF3"
                : (Klass == ItemCategory.Unproductive ? "#FEF2F2" : "#F1F5F9"));

            public string Name { get; set; } = "";
            public string TimeStr { get; set; } = "";
            public string CategoryName { get; set; } = "";
        }

        /// <summary>
        /// Row model for the domains grid. The source label, badge colours and reset button are all
        /// derived from the two flags.
        /// </summary>
        public sealed class DomainRowVm
        {
            public string Domain { get; set; } = "";
            public string CategoryDisplay { get; set; } = "";
            public bool IsOverridden { get; set; }
            public bool HasCategory { get; set; }
            /// <summary>
            /// IsOverridden is tested first, so a domain with IsOverridden true and HasCategory
            /// false still reads "Your rule". Only when both flags are false does it read
            /// "Uncategorised".
            /// </summary>
            public string SourceText => IsOverridden ? "Your rule" : (HasCategory ? "Auto" : "Uncategorised");

            /// <summary>
            /// Background and foreground follow the same precedence as SourceText, so the badge
            /// colour always agrees with its label.
            /// </summary>
            public Brush SourceBg => HexBrush(IsOverridden ? "#EEF2FF" : (HasCategory ? "#ECFDF3" : "#F1F5F9"));
            public Brush SourceFg => HexBrush(IsOverridden ? "#4F46E5" : (HasCategory ? "#15803D" : "#64748B"));

            /// <summary>
            /// Collapsed rather than Hidden, so on rows that are not overridden the reset control
            /// takes no space at all.
            /// </summary>
            public Visibility ResetVisibility => IsOverridden ? Visibility.Visible : Visibility.Collapsed;
        }

        // Window layout: report controls, server banner, report tabs, popups and busy overlay.
        private void BuildLayout()
        {
            // Adds the items in argument order, so the first argument is leftmost or topmost. A
            // WPF element can have only one logical parent, so each control may be passed to one
            // stack call only; passing it twice throws.
            StackPanel stack(Orientation orientation, params UIElement[] items)
            {
                var panel = new StackPanel { Orientation = orientation };
                foreach (var item in items)
                    panel.Children.Add(item);
                return panel;
            }

            // ----- Header -----
            SubtitleText = new TextBlock();

            PeriodPrevBtn = new Button();
            PeriodPrevBtn.Click += OnPeriodPrev;
            // The four pills have no GroupName, but radio buttons sharing the same parent panel
            // form one group by default. Since all four end up in ReportControls, checking one
            // unchecks the others. They share one Click handler, so the sender is the only way to
            // tell them apart.
            PillToday = new RadioButton();
            PillToday.Click += OnPeriodPillClick;
            PillWeek = new RadioButton();
            PillWeek.Click += OnPeriodPillClick;
            PillMonth = new RadioButton();
            PillMonth.Click += OnPeriodPillClick;
            PillCustom = new RadioButton();
            PillCustom.Click += OnPeriodPillClick;
            PeriodNextBtn = new Button();
            PeriodNextBtn.Click += OnPeriodNext;
            PeriodNavLabel = new TextBlock();
            PeriodCombo = new ComboBox();
            // Because the handler is attached now, any later programmatic selection, such as
            // assigning SelectedIndex, also runs OnPeriodChanged, not only user picks.
            PeriodCombo.SelectionChanged += OnPeriodChanged;
            ModeCombo = new ComboBox();
            ModeCombo.SelectionChanged += OnModeChanged;
            FromPicker = new DatePicker();
            // Both pickers share one handler, so it runs on a change to either end of the range.
            // It also runs when one end is set while the other is still null.
            FromPicker.SelectedDateChanged += OnCustomDateChanged;
            ToPicker = new DatePicker();
            ToPicker.SelectedDateChanged += OnCustomDateChanged;
            PeopleButton = new Button();
            PeopleButton.Click += OnPeopleClicked;
            RefreshButton = new Button();
            RefreshButton.Click += OnRefreshClicked;
            ColumnsButton = new Button();
            ColumnsButton.Click += OnColumnsClicked;
            ExportPdfButton = new Button();
            ExportPdfButton.Click += OnExportPdfClicked;
            ExportExcelButton = new Button();
            ExportExcelButton.Click += OnExportExcelClicked;
            EmailButton = new Button();
            EmailButton.Click += OnEmailClicked;
            AutoEmailButton = new Button();
            AutoEmailButton.Click += OnAutoEmailClicked;

            // Argument order here is the left-to-right order of the header toolbar.
            ReportControls = stack(Orientation.Horizontal,
                PeriodPrevBtn, PillToday, PillWeek, PillMonth, PillCustom, PeriodNextBtn, PeriodNavLabel,
                PeriodCombo, ModeCombo, FromPicker, ToPicker, PeopleButton, RefreshButton, ColumnsButton,
                ExportPdfButton, ExportExcelButton, EmailButton, AutoEmailButton);

            // ----- Server banner + status -----
            ServerBannerTitle = new TextBlock();
            ServerBannerText = new TextBlock();
            var bannerRefreshButton = new Button();
            // A second entry point into OnRefreshClicked; the banner button and RefreshButton
            // cannot be told apart except through the sender.
            bannerRefreshButton.Click += OnRefreshClicked;
            ServerBanner = new Border { Child = stack(Orientation.Vertical, ServerBannerTitle, ServerBannerText, bannerRefreshButton) };
            StatusText = new TextBlock();

            ReportTabs = new TabControl();
            // SelectionChanged is a bubbling routed event. Selection changes in the ListBox,
            // DataGrid and TreeView-free selectors inside the tabs also reach OnTabChanged, not
            // only switches between tabs.
            ReportTabs.SelectionChanged += OnTabChanged;

            // ----- Overview -----
            StatAvgProd = new TextBlock();
            StatPeopleActive = new TextBlock();
            StatPeopleActiveSub = new TextBlock();
            StatActive = new TextBlock();
            StatAvgWorked = new TextBlock();
            StatAvgLogin = new TextBlock();
            StatAvgLogout = new TextBlock();
            StatOnTrack = new TextBlock();
            StatOnTrackSub = new TextBlock();
            StatLate = new TextBlock();
            StatAbsent = new TextBlock();
            StatTotal = new TextBlock();
            StatAvgUnprod = new TextBlock();
            StatAvgMultimedia = new TextBlock();
            StatIdle = new TextBlock();

            HiddenChipText = new TextBlock();
            HiddenChip = new Border { Child = HiddenChipText };
            // The chip is a Border, not a button, so it has no Click event; the mouse-up event
            // stands in for one.
            HiddenChip.MouseLeftButtonUp += OnHiddenChipClicked;
            OverviewSearchBox = new TextBox();
            OverviewSearchBox.TextChanged += OnOverviewSearchChanged;

            // A FrameworkElementFactory builds a fresh Button for every list item. The handler
            // attached to the factory is wired to each generated button, and each button's
            // DataContext is the item it belongs to.
            var overviewDetails = new FrameworkElementFactory(typeof(Button));
            overviewDetails.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(OnOverviewDetails));
            var overviewDelete = new FrameworkElementFactory(typeof(Button));
            overviewDelete.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(OnOverviewDelete));
            var overviewRow = new FrameworkElementFactory(typeof(StackPanel));
            overviewRow.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            overviewRow.AppendChild(overviewDetails);
            overviewRow.AppendChild(overviewDelete);
            OverviewList = new ListBox { ItemTemplate = new DataTemplate { VisualTree = overviewRow } };
            OverviewEmptyText = new TextBlock();

            // Collection-initializer order is the display order of the stat tiles; the WrapPanel
            // moves them to a new line when the width runs out.
            var statsPanel = new WrapPanel
            {
                Children =
                {
                    StatAvgProd, StatPeopleActive, StatPeopleActiveSub, StatActive, StatAvgWorked,
                    StatAvgLogin, StatAvgLogout, StatOnTrack, StatOnTrackSub, StatLate, StatAbsent,
                    StatTotal, StatAvgUnprod, StatAvgMultimedia, StatIdle,
                }
            };
            OverviewTab = new TabItem
            {
                Content = stack(Orientation.Vertical, statsPanel, HiddenChip, OverviewSearchBox, OverviewList, OverviewEmptyText)
            };

            // ----- IP location -----
            IpSearchBox = new TextBox();
            IpSearchBox.TextChanged += OnIpSearchChanged;
            IpPeopleToggle = new ToggleButton();
            var ipPeopleAllButton = new Button();
            ipPeopleAllButton.Click += OnIpPeopleAll;
            var ipPeopleNoneButton = new Button();
            ipPeopleNoneButton.Click += OnIpPeopleNone;

            var ipPersonCheck = new FrameworkElementFactory(typeof(CheckBox));
            // Checked and Unchecked fire on any change of the CheckBox's IsChecked, whether from a
            // click or from code. Any programmatic change to these boxes therefore also runs
            // OnIpPersonToggled, once per box that changes.
            ipPersonCheck.AddHandler(ToggleButton.CheckedEvent, new RoutedEventHandler(OnIpPersonToggled));
            ipPersonCheck.AddHandler(ToggleButton.UncheckedEvent, new RoutedEventHandler(OnIpPersonToggled));
            IpPeopleList = new ItemsControl { ItemTemplate = new DataTemplate { VisualTree = ipPersonCheck } };
            IpCountText = new TextBlock();

            var ipCopyRowItem = new MenuItem();
            ipCopyRowItem.Click += OnIpCopyRow;
            var ipCopyAllItem = new MenuItem();
            ipCopyAllItem.Click += OnIpCopyAll;
            // The menu belongs to the whole grid rather than to each row, so opening it carries no
            // row reference of its own.
            IpLogGrid = new DataGrid { ContextMenu = new ContextMenu { Items = { ipCopyRowItem, ipCopyAllItem } } };

            IpLocationTab = new TabItem
            {
                Content = stack(Orientation.Vertical,
                    stack(Orientation.Horizontal, IpSearchBox, IpPeopleToggle, ipPeopleAllButton, ipPeopleNoneButton),
                    IpPeopleList, IpCountText, IpLogGrid)
            };

            // ----- Snapshot / productivity grids -----
            SnapshotGrid = new DataGrid();
            ProductivityGrid = new DataGrid();

            // ----- Attendance -----
            TableSearchBox = new TextBox();
            TableSearchBox.TextChanged += OnTableSearchChanged;
            OnlyUnmetCheck = new CheckBox();
            // Checked and Unchecked share one handler, so both directions of the checkbox go
            // through the same refresh path; the same pattern is used for the two checkboxes
            // below.
            OnlyUnmetCheck.Checked += OnOnlyUnmetChanged;
            OnlyUnmetCheck.Unchecked += OnOnlyUnmetChanged;
            IncludeAllUsersCheck = new CheckBox();
            IncludeAllUsersCheck.Checked += OnIncludeAllUsersChanged;
            IncludeAllUsersCheck.Unchecked += OnIncludeAllUsersChanged;
            ShowHiddenCheck = new CheckBox();
            ShowHiddenCheck.Checked += OnShowHiddenChanged;
            ShowHiddenCheck.Unchecked += OnShowHiddenChanged;
            AttendanceSummaryPanel = new WrapPanel();

            HoursMetColumn = new DataGridTextColumn();
            // A Hyperlink is an inline rather than a control, so each cell hosts it inside a
            // TextBlock factory. Every generated cell gets its own link wired to OnRowHideToggle.
            var rowHideLink = new FrameworkElementFactory(typeof(Hyperlink));
            rowHideLink.AddHandler(Hyperlink.ClickEvent, new RoutedEventHandler(OnRowHideToggle));
            var rowHideText = new FrameworkElementFactory(typeof(TextBlock));
            rowHideText.AppendChild(rowHideLink);
            AttendanceGrid = new DataGrid();
            // Explicit columns are added in this order: the hours-met column first, then the
            // hide-link template column.
            AttendanceGrid.Columns.Add(HoursMetColumn);
            AttendanceGrid.Columns.Add(new DataGridTemplateColumn { CellTemplate = new DataTemplate { VisualTree = rowHideText } });
            // Control.MouseDoubleClick fires for double-clicks anywhere on the grid, including
            // headers, blank space and scroll bars, so the event itself does not guarantee that a
            // row was hit.
            AttendanceGrid.MouseDoubleClick += OnAttendanceRowDetails;

            AttendanceTab = new TabItem
            {
                Content = stack(Orientation.Vertical,
                    stack(Orientation.Horizontal, TableSearchBox, OnlyUnmetCheck, IncludeAllUsersCheck, ShowHiddenCheck),
                    AttendanceSummaryPanel, AttendanceGrid)
            };

            // ----- Users / top items -----
            UsersSearchBox = new TextBox();
            UsersSearchBox.TextChanged += OnUsersSearchChanged;
            UsersPermNote = new TextBlock();
            UsersTree = new TreeView();
            UsersTree.SelectedItemChanged += OnUsersTreeSelChanged;
            TopItemsTitle = new TextBlock();
            AppsToggle = new Button();
            AppsToggle.Click += OnShowApps;
            SitesToggle = new Button();
            SitesToggle.Click += OnShowSites;
            TitlesToggle = new Button();
            TitlesToggle.Click += OnShowTitles;
            TopItemsSearchBox = new TextBox();
            TopItemsSearchBox.TextChanged += OnTopItemsSearchChanged;
            UsersRefreshBtn = new Button();
            UsersRefreshBtn.Click += OnUsersRefresh;
            WipeUserBtn = new Button();
            WipeUserBtn.Click += OnWipeUserData;
            TopItemsNote = new TextBlock();

            var copyTopItem = new MenuItem();
            copyTopItem.Click += OnCopyTopItem;
            var changeWebsiteCategory = new MenuItem();
            changeWebsiteCategory.Click += OnChangeWebsiteCategory;

            ColCategory = new DataGridTextColumn();

            var setProductiveItem = new MenuItem();
            setProductiveItem.Click += OnSetClassProductive;
            var setUnproductiveItem = new MenuItem();
            setUnproductiveItem.Click += OnSetClassUnproductive;
            var setNeutralItem = new MenuItem();
            setNeutralItem.Click += OnSetClassNeutral;
            var classChip = new FrameworkElementFactory(typeof(Border));
            classChip.AddHandler(UIElement.MouseLeftButtonUpEvent, new MouseButtonEventHandler(OnClassChipClick));
            // SetValue stores one ContextMenu object on the factory, so every chip generated in
            // this column shares the same menu and the same three MenuItems. Right-clicking a chip
            // opens this menu in place of the grid's own menu.
            classChip.SetValue(FrameworkElement.ContextMenuProperty,
                new ContextMenu { Items = { setProductiveItem, setUnproductiveItem, setNeutralItem } });
            ColProductivity = new DataGridTemplateColumn { CellTemplate = new DataTemplate { VisualTree = classChip } };

            // This menu opens for right-clicks anywhere in the grid other than on a classification
            // chip.
            TopItemsGrid = new DataGrid { ContextMenu = new ContextMenu { Items = { copyTopItem, changeWebsiteCategory } } };
            TopItemsGrid.Columns.Add(ColCategory);
            TopItemsGrid.Columns.Add(ColProductivity);
            // A Preview event tunnels from the grid down, so this handler sees the right button
            // press before any cell or chip below the pointer does. It also runs before WPF opens
            // a context menu on the button release.
            TopItemsGrid.PreviewMouseRightButtonDown += OnTopItemsRightDown;

            UsersTab = new TabItem
            {
                Content = stack(Orientation.Vertical,
                    UsersSearchBox, UsersPermNote, UsersTree, TopItemsTitle,
                    stack(Orientation.Horizontal, AppsToggle, SitesToggle, TitlesToggle, TopItemsSearchBox, UsersRefreshBtn, WipeUserBtn),
                    TopItemsNote, TopItemsGrid)
            };

            // ----- Machines -----
            MachinesIntroText = new TextBlock();
            MachinesEmptyText = new TextBlock();
            MachinesList = new ItemsControl();
            MachinesTab = new TabItem { Content = stack(Orientation.Vertical, MachinesIntroText, MachinesEmptyText, MachinesList) };

            // ----- Domains -----
            AddDomainBox = new TextBox();
            AddDomainButton = new Button();
            AddDomainButton.Click += OnAddDomainClicked;
            DomainsHint = new TextBlock();
            DomainSearchBox = new TextBox();
            DomainSearchBox.TextChanged += OnDomainSearchChanged;
            DomainsOnlyOverriddenCheck = new CheckBox();
            // Checked, Unchecked and TextChanged all use this one method. It therefore has to
            // accept plain RoutedEventArgs and cannot rely on TextChangedEventArgs.
            DomainsOnlyOverriddenCheck.Checked += OnDomainSearchChanged;
            DomainsOnlyOverriddenCheck.Unchecked += OnDomainSearchChanged;
            DomainsCountText = new TextBlock();
            var domainsRefreshButton = new Button();
            domainsRefreshButton.Click += OnDomainsRefresh;

            // Each generated row gets its own Change and Reset buttons. Each button's DataContext
            // is the DomainRowVm of its row.
            var domainChange = new FrameworkElementFactory(typeof(Button));
            domainChange.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(OnDomainRowChange));
            var domainReset = new FrameworkElementFactory(typeof(Button));
            domainReset.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(OnDomainRowReset));
            var domainActions = new FrameworkElementFactory(typeof(StackPanel));
            domainActions.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            domainActions.AppendChild(domainChange);
            domainActions.AppendChild(domainReset);
            DomainsGrid = new DataGrid();
            DomainsGrid.Columns.Add(new DataGridTemplateColumn { CellTemplate = new DataTemplate { VisualTree = domainActions } });

            DomainsTab = new TabItem
            {
                Content = stack(Orientation.Vertical,
                    stack(Orientation.Horizontal, AddDomainBox, AddDomainButton),
                    DomainsHint,
                    stack(Orientation.Horizontal, DomainSearchBox, DomainsOnlyOverriddenCheck, DomainsCountText, domainsRefreshButton),
                    DomainsGrid)
            };

            // ----- Trends -----
            TrendsGrid = new DataGrid();

            // ----- Setup -----
            ScreenshotSyncCheck = new CheckBox();
            ScreenshotSyncCheck.Checked += OnScreenshotSyncToggled;
            // As with the other Checked and Unchecked pairs, setting IsChecked from code, for
            // example when loading a saved setting, also runs the toggle handler.
            ScreenshotSyncCheck.Unchecked += OnScreenshotSyncToggled;
            ScreenshotSyncStatus = new TextBlock();
            AdminViewOtpCheck = new CheckBox();
            AdminViewOtpCheck.Checked += OnAdminViewOtpToggled;
            AdminViewOtpCheck.Unchecked += OnAdminViewOtpToggled;
            AdminViewOtpStatus = new TextBlock();
            BrandNameBox = new TextBox();
            BrandLogoEmpty = new TextBlock();
            BrandLogoPreview = new Image();
            BrandChooseBtn = new Button();
            BrandChooseBtn.Click += OnChooseBrandLogo;
            BrandRemoveBtn = new Button();
            BrandRemoveBtn.Click += OnRemoveBrandLogo;
            BrandSaveBtn = new Button();
            BrandSaveBtn.Click += OnSaveBranding;
            BrandStatus = new TextBlock();
            var categoryRulesButton = new Button();
            categoryRulesButton.Click += OnCategoryRulesClicked;
            var viewPermsButton = new Button();
            viewPermsButton.Click += OnViewPermsClicked;
            // Only the card is kept in a field; the button inside it is reachable only through the
            // card's Child.
            ViewPermsCard = new Border { Child = viewPermsButton };

            SetupTab = new TabItem
            {
                Content = stack(Orientation.Vertical,
                    ScreenshotSyncCheck, ScreenshotSyncStatus, AdminViewOtpCheck, AdminViewOtpStatus,
                    BrandNameBox, BrandLogoEmpty, BrandLogoPreview,
                    stack(Orientation.Horizontal, BrandChooseBtn, BrandRemoveBtn, BrandSaveBtn),
                    BrandStatus, categoryRulesButton, ViewPermsCard)
            };

            // Insertion order fixes the tab indices: Overview 0, IP location 1, Snapshot 2,
            // Productivity 3, Attendance 4, Users 5, Machines 6, Domains 7, Trends 8, Setup 9. The
            // Snapshot, Productivity and Trends tabs have no fields, so code can reach them only
            // by index or through their grids. Reordering these lines shifts every index.
            ReportTabs.Items.Add(OverviewTab);
            ReportTabs.Items.Add(IpLocationTab);
            ReportTabs.Items.Add(new TabItem { Content = SnapshotGrid });
            ReportTabs.Items.Add(new TabItem { Content = ProductivityGrid });
            ReportTabs.Items.Add(AttendanceTab);
            ReportTabs.Items.Add(UsersTab);
            ReportTabs.Items.Add(MachinesTab);
            ReportTabs.Items.Add(DomainsTab);
            ReportTabs.Items.Add(new TabItem { Content = TrendsGrid });
            ReportTabs.Items.Add(SetupTab);

            // ----- Email popup -----
            EmailRecipientsBox = new TextBox();
            EmailPopupStatus = new TextBlock();
            var emailSendButton = new Button();
            emailSendButton.Click += OnEmailSendClicked;
            // A Popup placed in the Grid takes no layout space. Its content appears in a separate
            // window only while IsOpen is true, which defaults to false.
            EmailPopup = new Popup { Child = stack(Orientation.Vertical, EmailRecipientsBox, EmailPopupStatus, emailSendButton) };

            // ----- Auto-email popup -----
            AutoEnableCheck = new CheckBox();
            AutoDailyCheck = new CheckBox();
            AutoCadenceCombo = new ComboBox();
            AutoRecipientsBox = new TextBox();
            AutoEmailStatus = new TextBlock();
            var autoSendNowButton = new Button();
            autoSendNowButton.Click += OnAutoSendNowClicked;
            var autoSaveButton = new Button();
            autoSaveButton.Click += OnAutoSaveClicked;
            AutoEmailPopup = new Popup
            {
                Child = stack(Orientation.Vertical,
                    AutoEnableCheck, AutoDailyCheck, AutoCadenceCombo, AutoRecipientsBox, AutoEmailStatus,
                    stack(Orientation.Horizontal, autoSendNowButton, autoSaveButton))
            };

            // ----- People popup -----
            var toggleAllLink = new Hyperlink();
            toggleAllLink.Click += OnToggleAllClicked;
            PeopleSearchBox = new TextBox();
            PeopleSearchBox.TextChanged += OnPeopleSearchChanged;
            var subjectCheck = new FrameworkElementFactory(typeof(CheckBox));
            // Unlike the IP person boxes, this uses the Click event, which fires for user clicks
            // but not for IsChecked changes made in code. Select-all logic can therefore set the
            // boxes without running OnSubjectToggled for each one.
            subjectCheck.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(OnSubjectToggled));
            SubjectList = new ListBox { ItemTemplate = new DataTemplate { VisualTree = subjectCheck } };
            // The TextBlock(Inline) constructor hosts the toggle-all hyperlink, since a Hyperlink
            // cannot stand in a StackPanel by itself.
            PeoplePopup = new Popup { Child = stack(Orientation.Vertical, new TextBlock(toggleAllLink), PeopleSearchBox, SubjectList) };

            // ----- Columns popup -----
            var columnUpButton = new Button();
            columnUpButton.Click += OnColumnUp;
            var columnDownButton = new Button();
            columnDownButton.Click += OnColumnDown;
            var columnsResetButton = new Button();
            columnsResetButton.Click += OnColumnsReset;
            ColumnsList = new ListBox();
            ColumnsPopup = new Popup
            {
                Child = stack(Orientation.Vertical,
                    stack(Orientation.Horizontal, columnUpButton, columnDownButton, columnsResetButton),
                    ColumnsList)
            };
            // Closed fires whenever IsOpen goes false, however the popup was closed.
            ColumnsPopup.Closed += OnColumnsPopupClosed;

            // ----- Busy overlay -----
            BusyText = new TextBlock();
            BusyOverlay = new Border { Child = BusyText };

            var header = stack(Orientation.Vertical, SubtitleText, ReportControls, ServerBanner, StatusText);
            // DockPanel's LastChildFill defaults to true, so the header docks to the top and
            // ReportTabs, the last child, fills the space below it.
            DockPanel.SetDock(header, Dock.Top);
            var main = new DockPanel();
            main.Children.Add(header);
            main.Children.Add(ReportTabs);

            // A Grid with no row or column definitions has a single cell, so every child overlaps.
            // Later children draw on top, which puts BusyOverlay, added last, above the main
            // content.
            var root = new Grid();
            root.Children.Add(main);
            root.Children.Add(EmailPopup);
            root.Children.Add(AutoEmailPopup);
            root.Children.Add(PeoplePopup);
            root.Children.Add(ColumnsPopup);
            root.Children.Add(BusyOverlay);
            Content = root;
        }
    }
}
