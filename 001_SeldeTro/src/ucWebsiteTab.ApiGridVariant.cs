using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using KaizenModel;
using KaizenModel.Entities;
using KaizenModel.Services;
using KaizenModel.Models;
using Syncfusion.WinForms.DataGrid;
using Syncfusion.WinForms.DataGrid.Enums;
using SeldeTro.Models;
using SeldeTro.Services;
using SeldeTro.Localization;
using SeldeTro.Utils;

namespace SeldeTro;

public partial class ucWebsiteTab : UserControl
{
	// Local icon button builder
	private static Button CreateIconButton(Image image, string text)
	{
		var btn = new Button
		{
			Text = text,
			Image = image,
			ImageAlign = ContentAlignment.MiddleLeft,
			TextAlign = ContentAlignment.MiddleCenter,
			Size = new Size(120, 40)
		};
		return btn;
	}

	private static int GetCountValue(Dictionary<string, int>? dict, string key)
	{
		if (dict != null && dict.TryGetValue(key, out int value))
		{
			return value;
		}
		return 0;
	}

	// Internal: helper to ensure a specific column exists at the requested ordinal
	private void EnsureColumnAt(string mappingName, string headerText, int targetIndex)
	{
		try
		{
			var col = sfdgvWebsite.Columns.FirstOrDefault(c => c.MappingName == mappingName);
			// A missing column is left alone; a move is made only when targetIndex lies in
			// 0..Count-1, so an out-of-range index renames the header but keeps the column where
			// it is.
			if (col != null && col.HeaderText != headerText)
			{
				col.HeaderText = headerText;
			}
			if (col != null)
			{
				int from = sfdgvWebsite.Columns.IndexOf(col);
				if (from >= 0 && from != targetIndex && targetIndex >= 0 && targetIndex < sfdgvWebsite.Columns.Count)
				{
					sfdgvWebsite.Columns.Move(from, targetIndex);
				}
			}
		}
		catch {}
	}

   public bool IsToday { get; private set; }
   public bool IsWeek { get; private set; }
 public bool IsMonth { get; private set; }

	// Memory for filter
	#region Search Filters
		private DateTime? startFilter;
		private DateTime? endFilter;
	#endregion
	#region Helper Filters

	// Debounce helper for text filters
	private System.Windows.Forms.Timer? _debounceTimer;
	// Mark loaded filter values to avoid reintroducing them after clearing
	private HashSet<(string col, string val)>? _loadedFilterValues;
	#endregion

	public ucWebsiteTab()
	{
		InitializeComponent();
		
		// Defer heavy initialization until control is loaded
		this.Load += (s, e) => LoadData();
	}

   	// ======================== METHODS ======================== //

	/// <summary>
	/// Loads data from the API and populates the grid with retrieved posts.
	/// </summary>
	private async Task LoadData()
	{
		try
		{
			// Show a light loading state; avoid disabling the entire form to prevent white screen stalls
			sfdgvWebsite.Cursor = Cursors.WaitCursor;
			sfdgvWebsite.AllowEditing = false;

			// Subscribe to record changed events once to refresh UI when new records are saved
			// Re-subscribe safely (remove first to avoid duplicate handlers)
			ConversionLocalStore.RecordChanged -= ConversionLocalStore_RecordChanged;
			ConversionLocalStore.RecordChanged += ConversionLocalStore_RecordChanged;

			// Ensure data has been seeded to the local cache before querying
			try
			{
				// Each store is seeded in its own try so a failure in one still lets the other
				// seed and the grid load; the error is only logged, and the log call is blocked on
				// and its own failure ignored.
				await QueuedStore.SeedFromAppSettingAsync();
			}
			catch (Exception seedEx)
			{
				// Log but do not block UI; cached data may be empty but app stays responsive
				try { LogService.LogAsync(DateTime.Now, "ucWebsiteTab.LoadData.SeedQueued.Error", $"{seedEx.GetType().Name}: {seedEx.Message}").GetAwaiter().GetResult(); } catch { }
			}
			try
			{
				await WidgetDataStore.SeedFromAppSettingAsync();
			}
			catch (Exception seedEx)
			{
				// Log but do not block UI; cached data may be empty but app stays responsive
				try { LogService.LogAsync(DateTime.Now, "ucWebsiteTab.LoadData.SeedWidget.Error", $"{seedEx.GetType().Name}: {seedEx.Message}").GetAwaiter().GetResult(); } catch { }
			}

			// Clearing ItemsSource first drops the old rows before the view model reloads;
			// UpdateSearch binds the local collection if present, otherwise the registry
			// collection, and keeps whatever is bound when the view model is null.
			sfdgvWebsite.ItemsSource = null;
			// Pass search filters if present
			ShowGridOverlay();
			await UpdateSearch(startFilter, endFilter);

			ConfigurationDataGrid();

			// Mark all existing rows as seen so first delta sync doesn't re-add them
			try
			{
				// The set is rebuilt from the rows bound after this load, so ids seen in an
				// earlier load do not linger; a row of any of the three record types adds its
				// OriginalId, and other row types are skipped.
				var src = sfdgvWebsite.View?.SourceCollection;
				if (src != null)
				{
					// Clear previously seen set to avoid stale state
					_seenIds.Clear();
					ApplyInitialFilter();
					foreach (var row in src)
					{
						if (row is ConversionDTO c)
						{
							_seenIds.Add(c.OriginalId);
						}
						else if (row is QueuedConversion q)
						{
							_seenIds.Add(q.OriginalId);
						}
						if (row is WidgetSyncData w)
						{
							_seenIds.Add(w.OriginalId);
						}

					}
				}
			}
			catch { }
		}
		catch (Exception)
		{
		}
		finally
		{
			sfdgvWebsite.AllowEditing = false;
			sfdgvWebsite.Cursor = Cursors.Default;

			// Ensure LockedTill is populated after filtering—force computation and refresh
			try
			{
				// Remove any fallback 'Locked Till' header column (ensure primary 'LockedTill' column exists)
				try { RemoveLockedTillFallbackColumn(); } catch { }
				// Ensure primary column exists for service-only UTB
				try
				{
					// The LockedTill column is added only when the grid has none, matched
					// case-insensitively, and the service is enabled for the Posted status;
					// running this in finally means it happens even when loading failed.
					var hasPrimary = sfdgvWebsite.Columns.Any(c => string.Equals(c.MappingName ?? string.Empty, "LockedTill", StringComparison.OrdinalIgnoreCase));
					// An unknown name parses to the default ConversionStatus, so a renamed enum
					// member would quietly check the default status instead.
					var conv = (ConversionStatus)GetEnumValueAsInt("Posted");
					if (!hasPrimary && LocalSyncService.IsServiceEnabledForConversion(conv))
					{
						sfdgvWebsite.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "LockedTill", HeaderText = L.Get("Locked Till"), Visible = true });
					}
				}
				catch { }
				sfdgvWebsite.Refresh();
			}
			catch { }
			// Ensure any temporary loading overlay is removed after data load
			try { HideGridOverlay(); } catch { }
		}
	}

	private void ConfigurationDataGrid()
	{
		// Apply saved theme and apply color changes
		// this code need for some theme selected from setting is still not working when call grid coloring function
		ColorTheme.ApplySavedTheme();
		sfdgvWebsite.Refresh();
		setcolorForCell();
		// hook toggles (if still present)
		try
		{
			rbLocal.CheckedChanged -= sourceRadio_CheckedChanged;
			rbRegistry.CheckedChanged -= sourceRadio_CheckedChanged;
			rbLocal.CheckedChanged += sourceRadio_CheckedChanged;
			rbRegistry.CheckedChanged += sourceRadio_CheckedChanged;
		}
		catch { }

		// Keyboard shortcut handler
		try
		{
			// The handler is removed and re-added because ConfigurationDataGrid runs on every
			// load.
			this.KeyDown -= ucWebsiteTab_KeyDown;
			this.KeyDown += ucWebsiteTab_KeyDown;
		}
		catch { }
	}

	
	// ======================== EVENTS ======================== //

	

	private async void others_TextChanged(object? sender, EventArgs e)
	{
		try
		{
			// If still loading or grid not ready, ignore silently
			if (sfdgvWebsite == null || sfdgvWebsite.View == null)
			{
				return;
			}
			// No debounce: apply immediately
			try
			{
				// Filtering is applied on every keystroke; the summary and match count are then
				// updated in finally, so they refresh even when RefreshFilter throws.
				sfdgvWebsite.View.RefreshFilter();
			}
			catch (Exception ex)
			{
				// Log errors during filtering to diagnose broken filter
				LogService.LogAsync(DateTime.Now, "others_TextChanged", $"Error: {ex.GetType().Name}: {ex.Message}").GetAwaiter().GetResult();
			}
			finally
			{
				try
				{
					CalculateSummaryUtility();
				}
				catch { }
				try
				{
				// Update filter status count
				try
				{
					var rows = sfdgvWebsite.View?.Records;
					int count = rows == null ? 0 : rows.Count;
					UpdateFilterStatus(count);
				}
				catch { }
				}
				catch { }
			}
		}
		catch (Exception ex)
		{
			LogService.LogAsync(DateTime.Now, "others_TextChanged", $"Outer error: {ex.GetType().Name}: {ex.Message}").GetAwaiter().GetResult();
		}
	}

	private DateTime GetDateValue(DateTimePicker picker)
	   => picker.Value;

	private DateTime GetDateChanged(DateTimePicker picker)
	   => picker.Value;

	/// <summary>
	/// Validates a date range: start must be <= end. Shows validation message if invalid.
	/// </summary>
	private bool ValidateDateRange(DateTime start, DateTime end, Label validationLabel)
	{
		if (start > end)
		{
			validationLabel.Text = L.Get("Start date cannot be after end date.");
			return false;
		}
		validationLabel.Text = ""; // Clear error if valid 
		return true;
	}

   

	/// <summary>
	/// Gets the enum value from string, returns default if conversion fails.
	/// </summary>
	private T GetEnumValue<T>(string? value) where T : struct, Enum
	{
		// Parsing ignores case, and null, empty or unknown text yields default(T) rather than
		// throwing.
		return Enum.TryParse<T>(value, true, out var result) ? result : default;
	}

	private int GetEnumValueAsInt(string? value)
	{
		var enumValue = GetEnumValue<ConversionStatus>(value);
		// For an enum, GetHashCode returns its underlying integer value, so this is the numeric
		// status value.
		return ((ConversionStatus)enumValue).GetHashCode();
	}

	 /// <summary>
	  /// Update the grid with current search filters.
	  /// </summary>
	
		  private async Task UpdateSearch(DateTime? timeFrom = null, DateTime? timeTo = null)
		  {
			  try
			{
				// If grid not ready, skip filtering and end silently
				if (sfdgvWebsite == null)
				{
					return;
				}

			  var vm = MainForm.Instance?.websiteViewModel;
			  if (vm != null)
			  {
				// Apply date range if provided
				if (timeFrom.HasValue || timeTo.HasValue)
				{
					vm.SetDateRange(timeFrom, timeTo);
				}
				else
				{
					vm.SetDateRange(null, null);
				}
				
				// The view model is loaded even when the grid has no View yet, so a first load
				// with nothing bound still fills the grid.
				await vm.LoadAsync(true);
			  }
			  // After VM load, immediately re-apply current filters to both Local and Registry sources
			  try
			  {
				  var local = vm?.ConversionsLocal;
				  var registry = vm?.Conversions;
				  if (local != null) sfdgvWebsite.ItemsSource = local;
				  else if (registry != null) sfdgvWebsite.ItemsSource = registry;
				  CalculateSummaryUtility();
			  }
			  catch { }

				// Update filtered counter after search/refresh
				try
				{
					var rows = sfdgvWebsite.View?.Records;
					int count = rows == null ? 0 : rows.Count;
					UpdateFilterStatus(count);
				}
				catch { }
		  }
		  finally
		  {
			  // UI remains interactive in Full mode
		  }
	  }
	
	private void sourceRadio_CheckedChanged(object? sender, EventArgs e)
	{
		try
		{
			if (sender is RadioButton rb && rb.Checked)
			{
				// Respect prior pending state if needed (preserve existing behavior)
				_pendingLoad = false;
				// Apply current date search using the selected data source
				_ = UpdateSearch(startFilter, endFilter);
			}
		}
		catch { }
	}

	public void LoadFileAndFilter()
	{
		// While a load is pending the data is queried again; otherwise only the existing view is
		// re-filtered.
		if (_pendingLoad)
		{
			_ = UpdateSearch(startFilter, endFilter);
		}
		else
		{
			ReFilter();
		}
	}

	// Lazy creation: ensure overlay only exists when requested
	private void EnsureGridLoadingOverlay()
	{
		try
		{
			// A disposed overlay cannot be reused, so a new one is built with the same look as the
			// designer panel.
			if (_gridLoadingOverlay == null || _gridLoadingOverlay.IsDisposed)
			{
				_gridLoadingOverlay = new Panel
				{
					Dock = DockStyle.Fill,
					BackColor = Color.FromArgb(240, 240, 240),
					Visible = false
				};
			}
			// ensure parent assignment
			if (_gridLoadingOverlay.Parent != pnlMain && pnlMain != null)
			{
				pnlMain.Controls.Add(_gridLoadingOverlay);
				_gridLoadingOverlay.BringToFront();
				pnlFilter.BringToFront();
			}

			if (_loading == null || _loading.IsDisposed)
			{
				_loading = new Kaizen.UserControls.ucLoading
				{
					Size = new Size(48, 48),
					Anchor = AnchorStyles.None,
					BackColor = Color.Transparent,
					Visible = true
				};
			}
			if (_loading.Parent != _gridLoadingOverlay)
			{
				_gridLoadingOverlay.Controls.Add(_loading);
				CenterLoading();
			}
		}
		catch { }
	}

	private void CenterLoading()
	{
		try
		{
			if (_loading == null || _gridLoadingOverlay == null) return;
			// The spinner is centred in the overlay, and negative offsets are clamped to 0 when
			// the overlay is smaller than the 48x48 spinner, so it never sits above or left of the
			// overlay.
			int x = (_gridLoadingOverlay.ClientSize.Width - _loading.Width) / 2;
			int y = (_gridLoadingOverlay.ClientSize.Height - _loading.Height) / 2;
			_loading.Location = new Point(Math.Max(0, x), Math.Max(0, y));
		}
		catch { }
	}

	// Update filter status counter display
	private void UpdateFilterStatus(int count)
	{
		try
		{
			// If the user has not touched any filter and no search range here, hide the status
			bool hasSearchFilter = (txtFilter?.Text != null && txtFilter.Text.Trim().Length > 0 && txtFilter.Text != L.Get("Type something to filter...")) || startFilter != null || endFilter != null;
			if (!hasSearchFilter)
			{
				if (lblFilterStatus != null)
				{
					lblFilterStatus.Enabled = false;
					lblFilterStatus.Visible = false;
					lblFilterStatus.Text = "";
				}
				return;
			}
			// The no-filter branch above writes to the label without marshalling, so only the
			// count update is re-posted to the UI thread.
			if (lblFilterStatus != null && lblFilterStatus.InvokeRequired)
			{
				lblFilterStatus.BeginInvoke(new Action<int>(UpdateFilterStatus), count);
				return;
			}


			if(lblFilterStatus != null)
			{
				lblFilterStatus.Enabled = true;
				// With zero matches the label is hidden rather than showing a zero count.
				lblFilterStatus.Visible = count > 0;
				lblFilterStatus.Text = (count > 0) ? L.Format("{0} conversions found", count) : "";
			}
		}
		catch { }
	}
}
