// Stand-in namespaces of Syncfusion's WinForms libraries (not served here) that the files import but from
// which they use no type.
namespace Syncfusion.WinForms.Controls { internal static class NamespaceMarker { } }
namespace Syncfusion.WinForms.Core.Enums { internal static class NamespaceMarker { } }
namespace Syncfusion.WinForms.Core.Interactivity { internal static class NamespaceMarker { } }
namespace Syncfusion.WinForms.Input { internal static class NamespaceMarker { } }
namespace Syncfusion.WinForms.Input.Enums { internal static class NamespaceMarker { } }
namespace Syncfusion.WinForms.ListView { internal static class NamespaceMarker { } }
namespace Syncfusion.Windows.Forms { internal static class NamespaceMarker { } }
namespace Syncfusion.Windows.Forms.Grid.Grouping { internal static class NamespaceMarker { } }
namespace Syncfusion.UI.Xaml.Grid { internal static class NamespaceMarker { } }
namespace Syncfusion.WinForms.Controls.Styles { internal static class NamespaceMarker { } }
