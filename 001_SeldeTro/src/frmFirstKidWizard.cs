/*
 * Embeds a WPF wizard view for one user in a WinForms window. The constructor localizes the UI,
 * follows culture changes until the form closes, sizes the window on load and routes the view's
 * Finished event to a completion handler.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using SeldeTro.BusinessLogic;
using SeldeTro.Localization;
using SeldeTro.Dashboard.FirstKidWizard;

namespace SeldeTro
{
    /// <summary>
    /// WinForms host for the WPF first-kid wizard. This class is a thin window
    /// that embeds the WPF view.
    /// </summary>
    public partial class frmFirstKidWizard : Form
    {
        private readonly User _kid;
        private ElementHost? _wpfHost;
        private FirstKidWizardView? _wpfView;
        private bool _wpfHosted;

        public frmFirstKidWizard(User kid)
        {
            InitializeComponent();
            _kid = kid ?? throw new ArgumentNullException(nameof(kid));

            LocalizeUi();
            LocalizationManager.CultureChanged += OnCultureChanged;
            // Detaching on close stops the static event from keeping this closed form referenced
            // and calling into it.
            FormClosed += (_, _) => LocalizationManager.CultureChanged -= OnCultureChanged;
            Load += (_, _) => SizeToContent();

            _wpfView = new FirstKidWizardView(_kid);
            _wpfView.Finished += OnWpfCompleted;
            // Fill docking lets the WPF view take the form's whole client area.
            _wpfHost = new ElementHost { Dock = DockStyle.Fill, Child = _wpfView };
            Controls.Add(_wpfHost);
            _wpfHosted = true;
        }
    }
}
