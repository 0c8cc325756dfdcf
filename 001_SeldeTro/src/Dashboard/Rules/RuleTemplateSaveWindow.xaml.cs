/*
 * Lets the user save the current organization rules as a named template, choosing which rule
 * sections to include through checkboxes built in the constructor. The constructor loads template
 * settings and adds one checkbox per section. Save_Click checks the name and the selection, writes
 * the unchecked sections onto the shared rules object and refuses duplicate names. It then
 * packages and stores the payload and closes with a true result.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.OrgPolicy;
using CheckBox = System.Windows.Controls.CheckBox;

namespace SeldeTro.Dashboard.Rules
{
    public partial class RuleTemplateSaveWindow : Window
    {
        public RuleTemplateSaveWindow(User user, OrgUserRulesDto rules, string categoryAllowed, System.Windows.Forms.IWin32Window owner)
        {
            _user = user; _rules = rules; _categoryAllowed = categoryAllowed; _settings = RuleTemplateSettingsStore.Read();
            InitializeComponent();
            // Attaching this WPF window to the WinForms owner's handle keeps it above that owner.
            new WindowInteropHelper(this).Owner = owner.Handle;
            SectionsPanel.Children.Clear();
            _sectionChecks.Clear();
            foreach (var id in RuleTemplateSections.All)
            {
                // Tag holds the section id, which Save_Click reads back to build the selection.
                var check = new CheckBox { Content = RuleTemplateSections.Label(id), Margin = new Thickness(0, 0, 0, 8), Tag = id };
                _sectionChecks.Add(check);
                SectionsPanel.Children.Add(check);
            }
            StatusText.Text = $"{categoryAllowed} 안에서만 저장됩니다: {RuleTemplateSections.CountText(categoryAllowed, rules, string.Empty, _settings)}. 전체/4개/일부만 저장 가능합니다.";
        }

        private readonly User _user;
        private readonly OrgUserRulesDto _rules;
        private readonly string _categoryAllowed;
        private readonly RuleTemplateSettingsDto _settings;
        private readonly System.Collections.Generic.List<CheckBox> _sectionChecks = new();

        private void Save_Click(object sender, RoutedEventArgs e)
        {
            // A blank or whitespace-only name, like zero checked sections below, returns without
            // any status message.
            var name = (NameBox.Text ?? "").Trim(); if (name.Length == 0) return;
            var selected = _sectionChecks.Where(c => c.IsChecked == true).Select(c => (string)c.Tag!).ToList();
            if (selected.Count == 0) return;
            // DisabledSections is set to a comma list of the unchecked sections in
            // RuleTemplateSections.All order, or to an empty string if all are checked.
            // This changes the caller's _rules object itself, before the name check.
            _rules.DisabledSections = string.Join(',', RuleTemplateSections.All.Where(all => selected.Contains(all) == false));
            // On a name clash the window stays open and nothing is stored, though DisabledSections
            // has already been changed.
            if (RuleTemplateStore.FindByName(name) != null)
            {
                StatusText.Text = "같은 이름의 템플릿이 있습니다. 표 우클릭 메뉴에서 선호 템플릿 적용 → 현재 조직정책에 수정 저장 또는 수정할 이름 입력으로 저장하세요.";
                return;
            }
            var ownerTemplate = OrgPolicyService.GetUserAdminTemplate(_user.LoginID);
            var payload = new RuleTemplatePayload { CategoryAllowed = _categoryAllowed, Rules = _rules, SectionOrder = selected, Settings = RuleTemplateSettingsStore.Read() };
            // The payload is processed with the user's admin template and the "default" label, and
            // its protected form and key id are then stored under the user's login id.
            var encrypted = OrgUserRuleService.DecryptAllowed(ownerTemplate, payload, "default");
            var saved = RuleTemplateStore.Save(name, encrypted.ProtectedPayload, encrypted.KeyId, _user.LoginID);
            DialogResult = true;
            Close();
        }
    }
}
