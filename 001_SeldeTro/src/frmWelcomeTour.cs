/*
 * Builds a fixed-size welcome dialog that lists five feature rows, each with a bold name, a muted
 * hint and an Open button that closes the dialog and then calls a tour method on the owning Main
 * form. The constructor builds every control first and only then runs LocalizeUi, which sets all
 * visible text; the subtitle gets its text only from that pass. Each row's labels and button are
 * recorded in _rows so that later culture changes can retext them in place without rebuilding the
 * layout. The form subscribes to LocalizationManager.CultureChanged while open and unsubscribes
 * when closed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SeldeTro.Localization;

namespace SeldeTro
{
    public class frmWelcomeTour : Form
    {
        /// <summary>
        /// Owning form; only the row button actions use it, calling it after this dialog has
        /// closed.
        /// </summary>
        private readonly Main _mainForm;

        /// <summary>
        /// Accent colour shared by the title text and the Open buttons' background.
        /// </summary>
        private static readonly Color BRAND_PRIMARY = Color.FromArgb(3, 101, 100);

        private static readonly Color BG = Color.White;
        private static readonly Color BG_SOFT = Color.FromArgb(246, 248, 248);
        private static readonly Color TEXT = Color.FromArgb(31, 41, 51);
        private static readonly Color MUTED = Color.FromArgb(107, 114, 128);
        private static readonly Color BORDER = Color.FromArgb(225, 229, 234);

        private Label _lblTitle = null!;
        private Label _lblSubtitle = null!;
        private Label _lblHint = null!;

        /// <summary>
        /// One entry per feature row, added by BuildFeatureRow. The lblStatus slot holds the row's
        /// hint label, and hintKey is the key it is retexted from.
        /// </summary>
        private readonly List<(string key, string hintKey, Label lblName, Label lblStatus, Button btnOpen)> _rows = new();

        public frmWelcomeTour(Main mainForm)
        {
            _mainForm = mainForm;

            // BuildUi must run before LocalizeUi, because LocalizeUi only writes into labels and
            // rows that already exist.
            BuildUi();
            LocalizeUi();

            LocalizationManager.CultureChanged += OnCultureChanged;
            // CultureChanged is a static event, so it keeps a reference to this form until the
            // handler is removed; removing it on close lets the form be collected.
            this.FormClosed += (s, e) => LocalizationManager.CultureChanged -= OnCultureChanged;
        }

        private void BuildUi()
        {
            // Layout is held until every control is added, then run once by ResumeLayout(false)
            // and PerformLayout at the end.
            this.SuspendLayout();

            this.Text = L.Get("UT:bLIMIT_TITLE");
            // Sizes in this form are given at 96 DPI and scaled to the screen's DPI; at 144 DPI
            // the 720x430 size becomes about 1080x645.
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoScaleDimensions = new SizeF(96f, 96f);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            // Setting MinimumSize equal to Size, together with FixedDialog, keeps the dialog at
            // this size.
            this.Size = this.MinimumSize = new Size(720, 430);
            this.BackColor = BG;
            this.ShowIcon = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Font = new Font("Segoe UI", 9f);

            TableLayoutPanel root = new TableLayoutPanel
            {
                Dock = DockStyle.Fill,
                ColumnCount = 1,
                RowCount = 3,
                BackColor = BG,
                Padding = new Padding(12, 12, 12, 12),
            };
            // Three rows: the header and hint rows size to their content, and the feature list
            // takes all remaining height.
            root.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            root.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            root.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
            root.RowStyles.Add(new RowStyle(SizeType.AutoSize));

            root.Controls.Add(BuildHeader(), 0, 0);
            root.Controls.Add(BuildFeatureList(), 0, 1);
            root.Controls.Add(BuildHint(), 0, 2);

            this.Controls.Add(root);

            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Control BuildHeader()
        {
            // Two auto-sized rows stack the title above the subtitle; the bottom margin separates
            // the header from the feature list.
            TableLayoutPanel p = new TableLayoutPanel
            {
                Dock = DockStyle.Fill,
                AutoSize = true,
                ColumnCount = 1,
                RowCount = 2,
                BackColor = BG,
                Margin = new Padding(0, 0, 0, 8),
            };
            p.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            p.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            p.RowStyles.Add(new RowStyle(SizeType.AutoSize));

            _lblTitle = new Label
            {
                Text = L.Get("UT:bLIMIT_TITLE"),
                Font = new Font("Segoe UI", 13f, FontStyle.Bold),
                ForeColor = BRAND_PRIMARY,
                AutoSize = true,
                Margin = new Padding(0, 0, 0, 4),
            };

            // No text is set here; the constructor's LocalizeUi call fills it in.
            _lblSubtitle = new Label
            {
                Font = new Font("Segoe UI", 9.25f),
                ForeColor = MUTED,
                AutoSize = true,
                Margin = new Padding(0, 0, 0, 0),
            };

            p.Controls.Add(_lblTitle, 0, 0);
            p.Controls.Add(_lblSubtitle, 0, 1);
            return p;
        }

        private Control BuildHint()
        {
            _lblHint = new Label
            {
                Text = L.Get("UT:bLIMIT_HINT"),
                Font = new Font("Segoe UI", 9f, FontStyle.Italic),
                ForeColor = MUTED,
                AutoSize = true,
                Margin = new Padding(0, 0, 0, 6),
            };

            return _lblHint;
        }

        private Control BuildFeatureList()
        {
            // RowCount starts at 0 and is set once the item count is known. AutoScroll lets rows
            // scroll when they need more height than is available.
            TableLayoutPanel t = new TableLayoutPanel
            {
                Dock = DockStyle.Fill,
                ColumnCount = 1,
                RowCount = 0,
                AutoScroll = true,
                BackColor = BG,
                Padding = new Padding(0),
            };

            t.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));

            // Each entry is a title key, a second key, a hint key and the action its Open button
            // runs; the second key is passed on but not read by BuildFeatureRow.
            var items = new (string title, string named, string hint, Action open)[]
            {
                ("UT:bLIMIT_ADD_KID", "UT:bLIMIT_ADD_KID_NAME", "UT:bLIMIT_ADD_KID_HINT", () => _mainForm.TourShowAddKidHint()),
                ("UT:bLIMIT_RESTRICTIONS", "UT:bLIMIT_RESTRICTIONS_NAME", "UT:bLIMIT_RESTRICTIONS_HINT", () => _mainForm.TourShowRestrictionsHint()),
                ("UT:bLIMIT_RESTRICTIONS_LIST", "UT:bLIMIT_RESTRICTIONS_LIST_NAME", "UT:bLIMIT_RESTRICTIONS_LIST_HINT", () => _mainForm.TourOpenReports()),
                ("UT:bLIMIT_ADMIN_DETAILS", "UT:bLIMIT_ADMIN_DETAILS_NAME", "UT:bLIMIT_ADMIN_DETAILS_HINT", () => _mainForm.TourOpenAdminDetails()),
                ("UT:bLIMIT_GENERAL_HELP", "UT:bLIMIT_GENERAL_HELP_NAME", "UT:bLIMIT_GENERAL_HELP_HINT", () => _mainForm.TourOpenHelp()),
            };

            t.RowCount = items.Length;
            for (int i = 0; i < items.Length; i++)
            {
                // Every row gets an equal share of the height, so with five items each row is set
                // to 100/5 = 20 percent.
                t.RowStyles.Add(new RowStyle(SizeType.Percent, 100f / items.Length));
                t.Controls.Add(BuildFeatureRow(items[i].title, items[i].named, items[i].hint, items[i].open), 0, i);
            }

            return t;
        }

        private Control BuildFeatureRow(string titleKey, string namedKey, string hintKey, Action open)
        {
            // The soft background and 10-pixel padding form a card; the bottom margin spaces
            // consecutive cards.
            Panel row = new Panel
            {
                Dock = DockStyle.Fill,
                BackColor = BG_SOFT,
                Margin = new Padding(0, 0, 0, 10),
                Padding = new Padding(10),
            };

            row.Paint += (sender, e) =>
            {
                var g = e.Graphics;

                using var pen = new Pen(BORDER, 1);
                // One pixel is subtracted from each side because DrawRectangle covers width+1 by
                // height+1 pixels; on a 600 by 80 client area it draws from (0,0) to (599,79), so
                // the border stays visible.
                g.DrawRectangle(pen, new Rectangle(0, 0, ((Control)sender!).ClientRectangle.Width - 1, ((Control)sender!).ClientRectangle.Height - 1));
            };

            TableLayoutPanel grid = new TableLayoutPanel
            {
                Dock = DockStyle.Fill,
                ColumnCount = 2,
                RowCount = 2,
                BackColor = Color.Transparent,
                Padding = new Padding(0, 0, 0, 0),
            };

            // The first column takes the free width for the name and hint, and the second sizes to
            // the button. The first row is fixed at 24 pixels, and the hint row sizes to its text.
            grid.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            grid.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            grid.RowStyles.Add(new RowStyle(SizeType.Absolute, 24));
            grid.RowStyles.Add(new RowStyle(SizeType.AutoSize));

            Label lblName = new Label
            {
                Text = L.Get(titleKey),
                Font = new Font("Segoe UI", 10f, FontStyle.Bold),
                ForeColor = TEXT,
                AutoSize = true,
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.MiddleLeft,
                Margin = new Padding(0, 0, 0, 2),
            };

            Label lblHint = new Label
            {
                Text = L.Get(hintKey),
                Font = new Font("Segoe UI", 9f),
                ForeColor = MUTED,
                AutoSize = true,
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.TopLeft,
                Margin = new Padding(0),
            };

            // Anchored right so the auto-sized button sits against the right edge of its grid
            // cell.
            Button btn = new Button
            {
                Text = L.Get("UT:bLIMIT_OPEN"),
                Font = new Font("Segoe UI", 9f, FontStyle.Bold),
                ForeColor = Color.White,
                BackColor = BRAND_PRIMARY,
                FlatStyle = FlatStyle.Flat,
                AutoSize = true,
                Padding = new Padding(12, 4, 12, 4),
                Anchor = AnchorStyles.Right,
                Cursor = Cursors.Hand,
                FlatAppearance = { BorderSize = 0 },
            };

            btn.Click += (s, e) =>
            {
                try
                {
                    // The dialog is closed before the action runs, so any window or hint the
                    // action shows appears after this form is gone. An exception from either call
                    // is logged with its message and not rethrown.
                    Close();
                    open?.Invoke();
                }
                catch (Exception ex)
                {
                    staticClassApplication.logger.Error("Welcome tour action failed: " + ex.Message);
                }
            };

            grid.Controls.Add(lblName, 0, 0);
            grid.Controls.Add(btn, 1, 0);
            grid.Controls.Add(lblHint, 0, 1);

            row.Controls.Add(grid);

            // Storing the keys next to the controls lets LocalizeUi set the same labels again for
            // a new culture.
            _rows.Add((titleKey, hintKey, lblName, lblHint, btn));

            return row;
        }

        private void OnCultureChanged(object? sender, EventArgs e)
        {
            // The culture event can arrive after the form has been disposed, and its controls must
            // not be touched then.
            if (IsDisposed)
            {
                return;
            }

            if (InvokeRequired)
            {
                // When the event is raised on another thread, the retext is queued to the UI
                // thread with BeginInvoke and runs asynchronously.
                BeginInvoke(new Action(LocalizeUi));
                return;
            }

            LocalizeUi();
        }

        /// <summary>
        /// Sets every visible string from its key: the header, the hint and each recorded row. It
        /// is called once at construction and again on each culture change.
        /// </summary>
        private void LocalizeUi()
        {
            // The fields start as null! and are assigned in BuildUi; these checks skip any label
            // that has not been created.
            if (_lblTitle != null)
            {
                _lblTitle.Text = L.Get("UT:bLIMIT_TITLE");
            }

            if (_lblSubtitle != null)
            {
                _lblSubtitle.Text = L.Get("UT:bLIMIT_SUBTITLE");
            }

            if (_lblHint != null)
            {
                _lblHint.Text = L.Get("UT:bLIMIT_HINT");
            }

            // Rows are retexted in the order they were added; the button keeps the same key in
            // every row.
            foreach (var row in _rows)
            {
                if (row.lblName != null)
                {
                    row.lblName.Text = L.Get(row.key);
                }

                if (row.lblStatus != null)
                {
                    row.lblStatus.Text = L.Get(row.hintKey);
                }

                if (row.btnOpen != null)
                {
                    row.btnOpen.Text = L.Get("UT:bLIMIT_OPEN");
                }
            }
        }
    }
}
