/*
 * WPF window code-behind; its constructor just builds the layout declared in XAML.
 */
using System.Windows;

namespace SeldeTro.Dashboard.Team;

public partial class OfficeSyncWindow : Window
{
	public OfficeSyncWindow()
	{
		InitializeComponent();
	}
}
