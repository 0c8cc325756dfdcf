using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.OrgPolicy;
using SeldeTro.Utility;

namespace SeldeTro.Dashboard.Team
{
    using ComboBox = System.Windows.Controls.ComboBox;
    using Button = System.Windows.Controls.Button;
    using Orientation = System.Windows.Controls.Orientation;
    using CategoryManager = SeldeTro.Utility.CategoryManager;
    using HorizontalAlignment = System.Windows.HorizontalAlignment;

    /// <summary>
    /// The team window's office-wide settings: each is written into this PC's office document and
    /// the master's sync carries it to every office PC (OrgPolicyService.SyncNowAsync).
    /// </summary>
    public sealed class SignalROrgClient
    {
        public static SignalROrgClient Instance { get; } = new SignalROrgClient();

        /// <summary>Screenshot sync on or off for the whole office; false (and the setting unchanged) when the sync fails.</summary>
        public async Task<bool> SetOfficeScreenshotSyncEnabledAsync(bool on)
        {
            bool before = OrgPolicyState.ScreenshotSyncEnabled;
            OrgPolicyState.ScreenshotSyncEnabled = on;
            if (await OrgPolicyService.SyncNowAsync()) return true;
            OrgPolicyState.ScreenshotSyncEnabled = before;
            return false;
        }

        /// <summary>Stores the website → category overrides on this PC; returns how many were applied.</summary>
        public Task<int> SyncManagedOverridesAsync(Dictionary<string, string> overrides, string? machineId)
        {
            int n = 0;
            foreach (var kv in overrides ?? new Dictionary<string, string>())
                if (!string.Equals(CategoryManager.GetWebsiteCategoryOverride(kv.Key), kv.Value, StringComparison.OrdinalIgnoreCase)) { CategoryManager.SetWebsiteCategoryOverride(kv.Key, kv.Value); n++; }
            return Task.FromResult(n);
        }

        /// <summary>Sends the office document (which carries the overrides) to the office PCs.</summary>
        public Task<bool> PublishOverrideModelToAllPcsAsync(Dictionary<string, string> overrides) => OrgPolicyService.SyncNowAsync();
    }

    /// <summary>The admin's report branding: the company name and logo on exports and the window title.</summary>
    public static class BrandingManager
    {
        /// <summary>logoSource: null keeps the logo, "" removes it, else the image file to use.</summary>
        public static bool ApplyAdmin(string? logoSource, string companyName)
        {
            try
            {
                string b64 = "", hash = "";
                if (!string.IsNullOrEmpty(logoSource))
                {
                    var bytes = File.ReadAllBytes(logoSource);
                    if (bytes.Length > ReportBranding.MaxLogoBytes) return false;
                    (b64, hash) = (Convert.ToBase64String(bytes), OrgCompanyLogoCodec.Hash(bytes));
                }
                else if (logoSource == "" && File.Exists(ReportBranding.LogoPath)) File.Delete(ReportBranding.LogoPath);
                ReportBranding.ApplyFromSnapshot(companyName ?? "", b64, hash);
                return true;
            }
            catch (Exception ex) { staticClassApplication.logger?.Warn("Branding: " + ex.Message); return false; }
        }
    }

    /// <summary>The category names the rules dialog offers.</summary>
    public static class Database
    {
        public static List<string> GetCategories()
            => CategoryManager.GetCategoryPolicies().Keys.Concat(CategoryManager.GetWebsiteCategoryOverrides().Values)
                .Where(c => !string.IsNullOrWhiteSpace(c)).Distinct(StringComparer.OrdinalIgnoreCase).OrderBy(c => c).ToList();
    }

    /// <summary>The office's website category rules as held on this PC.</summary>
    public static class OrgPolicyClient
    {
        public sealed class CategoryOverride { public string Key = ""; public string Category = ""; public int Productivity; }

        public static List<CategoryOverride> FetchCategoryOverrides()
            => CategoryManager.GetWebsiteCategoryOverrides().Select(kv => new CategoryOverride
            { Key = kv.Key, Category = kv.Value, Productivity = (int)CategoryManager.GetCategoryPolicy(kv.Value) }).ToList();
    }

    /// <summary>Website → category rules: each row's category is picked from the list; Save stores the changed ones.</summary>
    public class CategoryRulesWindow : Window
    {
        public CategoryRulesWindow(List<string> categories, Dictionary<string, (string Cat, int Score)> existing)
        {
            Title = "Category rules"; Width = 480; Height = 420;
            var rows = new StackPanel { Margin = new Thickness(12) };
            var pickers = new Dictionary<string, ComboBox>();
            foreach (var kv in existing.OrderBy(k => k.Key, StringComparer.OrdinalIgnoreCase))
            {
                var line = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(0, 2, 0, 2) };
                line.Children.Add(new TextBlock { Text = kv.Key, Width = 220 });
                var pick = new ComboBox { ItemsSource = categories, SelectedItem = categories.FirstOrDefault(c => string.Equals(c, kv.Value.Cat, StringComparison.OrdinalIgnoreCase)), Width = 200 };
                line.Children.Add(pick);
                rows.Children.Add(line);
                pickers[kv.Key] = pick;
            }
            var save = new Button { Content = "Save", Width = 90, Margin = new Thickness(0, 10, 0, 0), HorizontalAlignment = HorizontalAlignment.Right };
            save.Click += (s, e) =>
            {
                foreach (var p in pickers)
                    if (p.Value.SelectedItem is string cat && !string.Equals(cat, existing[p.Key].Cat, StringComparison.OrdinalIgnoreCase))
                        CategoryManager.SetWebsiteCategoryOverride(p.Key, cat);
                DialogResult = true;
            };
            rows.Children.Add(save);
            Content = new ScrollViewer { Content = rows };
        }
    }
}
