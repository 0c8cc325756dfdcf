using System.Windows;

namespace SeldeTro.Dashboard.CategoryManager
{
    // gap: needed by Dashboard/Team/TeamDashboardWindow.5.xaml.cs (categorypolicywindow.xaml.cs is not built yet)
    public partial class CategoryPolicyWindow : Window
    {
        public bool PolicyChanged { get; private set; }
    }
}

namespace SeldeTro.Dashboard.CategoryPicker
{
    // gap: needed by Dashboard/Team/TeamDashboardWindow.Users.cs (CategoryPickerWindow.xaml.cs is not built yet)
    public partial class CategoryPickerWindow : Window
    {
        public string SelectedCategory { get; private set; }
        public CategoryPickerWindow(string domain, string currentCategory) { Title = domain; SelectedCategory = currentCategory; }
    }
}
