/*
 * Modal dialog where the user picks a day of the week and a duration option for one application,
 * and can choose to apply the change to all weekdays or all weekends. The constructor stores the
 * inputs, and Load then calls InitializeForm, which fills both lists and preselects values. Save
 * copies the chosen duration and checkbox states into public properties and closes with OK, so the
 * caller reads them after ShowDialog returns. SelectedDay follows the day list through a change
 * handler, and Cancel closes with Cancel.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace SeldeTro
{
    public partial class DurationSettingsForm : Form
    {
        public string Localized { get; set; } = "";
        public bool ApplyAllWeekday { get; set; } = false;
        /// <summary>
        /// Set only by Save, from the checkbox state at that moment.
        /// </summary>
        public bool ApplyAllWeekend { get; set; } = false;
        /// <summary>
        /// Holds the caller's preselection until Save replaces it with the item actually chosen.
        /// </summary>
        public string SelectedDuration { get; set; } = "";
        public bool IsAdminUser { get; set; } = false;
        public string SelectedDay { get; set; } = "";
        /// <summary>
        /// Day name to preselect; when null or empty, InitializeForm uses today's day instead.
        /// </summary>
        string dayOfWeek;
        /// <summary>
        /// Order and spelling match DayOfWeek names, so both DateTime.Now.DayOfWeek.ToString() and
        /// caller strings can be found here by a case-insensitive match.
        /// </summary>
        private readonly static string[] AllDays = new[]
            {
            "Monday",
            "Tuesday",
            "Wednesday",
            "Thursday",
            "Friday",
            "Saturday",
            "Sunday"
            };
        string? application;
        List<string>? durationOptions;

        public DurationSettingsForm(string application, string dayOfWeek, List<string> durationOptions, string selectedDuration, bool isAdminUser)
        {
            InitializeComponent();
            this.application = application;
            this.dayOfWeek = dayOfWeek;
            this.durationOptions = durationOptions;
            SelectedDuration = selectedDuration;
            IsAdminUser = isAdminUser;
        }

        private void DurationSettingsForm_Load(object sender, EventArgs e)
        {
            InitializeForm();
        }

        /// <summary>
        /// Owner-draw handler shared by both combo boxes; it paints each item centred, with a blue
        /// background and white text when selected.
        /// </summary>
        private void ComboBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Index is -1 when the box draws an empty edit area with no item.
            if (e.Index < 0) return;

            bool isSelected = (e.State & DrawItemState.Selected) == DrawItemState.Selected;

            // Set colors
            Color backgroundColor = isSelected ? Color.FromArgb(163, 189, 226) : Color.White;
            Color textColor = isSelected ? Color.White : Color.Black;

            Graphics graphics = e.Graphics;

            // Fill the background
            using (SolidBrush backgroundBrush = new SolidBrush(backgroundColor))
            {
                graphics.FillRectangle(backgroundBrush, e.Bounds);
            }

            var format = new StringFormat
            {
                LineAlignment = StringAlignment.Center,
                Alignment = StringAlignment.Center
            };

            // Shrinks the text area by 2 pixels on each side, so a 221-wide item draws its text
            // within 217.
            Rectangle boundsWithMargin = new Rectangle(e.Bounds.X + 2, e.Bounds.Y, e.Bounds.Width - 4, e.Bounds.Height);

            ComboBox comboBox = (ComboBox)sender;
            string text = comboBox.Items[e.Index].ToString() ?? "";

            // Draw the text
            using (SolidBrush textBrush = new SolidBrush(textColor))
            {
                graphics.DrawString(text, comboBox.Font, textBrush, (RectangleF)boundsWithMargin, format);
            }

            // Draw focus rectangle if needed
            e.DrawFocusRectangle();
        }

        private void BtnSave_Click(object sender, EventArgs e)
        {
            // Only the duration is checked, because InitializeForm already selects a day.
            if (cmbxDuration.SelectedItem == null)
            {
                MessageBox.Show("Please select both Day and Duration information", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            SelectedDuration = cmbxDuration.SelectedItem.ToString() ?? "";
            ApplyAllWeekday = chkApplyAllWeekday.Checked;
            ApplyAllWeekend = chkApplyAllWeekend.Checked;

            // Setting DialogResult tells ShowDialog's caller whether to read the properties.
            this.DialogResult = DialogResult.OK;
            Close();
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            Close();
        }

        private void PopupForm_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        // Initiate Form
        public void InitializeForm()
        {
            cmbxDuration.Items.AddRange(durationOptions.ToArray());
            lblName.Text = application;

            // Populate days
            cmbxDay.Items.Clear();
            cmbxDay.Items.AddRange(AllDays);

            // Set initial value
            string defaultDay = string.IsNullOrEmpty(dayOfWeek) ? DateTime.Now.DayOfWeek.ToString() : dayOfWeek;
            // FindIndex returns -1 for an unknown name, which leaves no day selected and makes
            // SelectedDay null.
            cmbxDay.SelectedIndex = Array.FindIndex(AllDays, day => day.Equals(defaultDay, StringComparison.OrdinalIgnoreCase));
            SelectedDay = cmbxDay.SelectedItem as string;
            cmbxDay.SelectedIndexChanged += (s, e) => SelectedDay = cmbxDay.SelectedItem as string;

            // Keeps the caller's duration when it is one of the options; otherwise falls back to
            // the first option, and leaves nothing selected if the list is empty.
            if (!string.IsNullOrEmpty(SelectedDuration) && cmbxDuration.Items.Contains(SelectedDuration))
            {
                cmbxDuration.SelectedItem = SelectedDuration;
            }
            else if (cmbxDuration.Items.Count > 0)
            {
                cmbxDuration.SelectedIndex = 0;
            }

            AcceptButton = btnSave;
            CancelButton = btnCancel;
        }
    }
}
