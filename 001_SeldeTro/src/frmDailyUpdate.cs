/*
 * Shows a dialog where the logged-in user writes or revises a single entry for today: the day's
 * update, an optional note to the manager and a yes, no or unset goals flag. When the form opens,
 * it looks up any entry dated today and fills the controls from it, or else it prepares a new
 * entity. Saving copies the control values back onto that same entity. It then adds or updates the
 * entity through a shared database context, holding that context's lock while it does so.
 */
using System.Windows.Forms;
using SeldeTro.BusinessLogic;
using SeldeTro.Localization;
using static SeldeTro.Localization.LocalizationManager;

namespace SeldeTro
{
    public partial class frmDailyUpdate : Form
    {
        private int _currentUserId;
        private DailyTaskUpdate _existingUpdate;
        private bool _isEditMode;

        private System.ComponentModel.IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        private Label lblTitle;
        private Label lblTodaysUpdate;
        private TextBox txtTodaysUpdate;
        private Label lblCharCountUpdate;
        private Label lblMessageToManager;
        private TextBox txtMessageToManager;
        private Label lblCharCountMessage;
        private Label lblAchievement;
        private Panel panelAchievement;
        private RadioButton rbNotSet;
        private RadioButton rbNo;
        private RadioButton rbYes;
        private Label lblLastUpdated;
        private Panel panelButtons;
        private Button btnCancel;
        private Button btnSave;

        public frmDailyUpdate()
        {
            InitializeComponent();
            // Falls back to id 0 when nobody is logged in.
            _currentUserId = staticClassApplication.CurrentLoggedInUser?.Id ?? 0;
            LoadTodaysUpdate();
        }

        /// <summary>Today's entry of the user is edited when there is one; otherwise a new one is made.</summary>
        private void LoadTodaysUpdate()
        {
            DateTime today = DateTime.Today;
            // The range runs from today's midnight to one tick before the next midnight, so it
            // covers the whole day and nothing after it; only the first match is edited.
            _existingUpdate = Utility.DailyUpdateHelper.GetAllDayUpdateByDates(_currentUserId, today, today.AddDays(1).AddTicks(-1)).FirstOrDefault();
            // This flag decides between Update and Add when saving.
            _isEditMode = _existingUpdate != null;
            if (!_isEditMode)
            {
                _existingUpdate = new DailyTaskUpdate { UserId = _currentUserId, StartTime = DateTime.Now };
                lblLastUpdated.Text = "Not saved yet";
                rbNotSet.Checked = true;
                return;
            }
            txtTodaysUpdate.Text = _existingUpdate.TodaysUpdate ?? "";
            txtMessageToManager.Text = _existingUpdate.MessageToManager ?? "";
            (_existingUpdate.GoalsAchieved switch { true => rbYes, false => rbNo, null => rbNotSet }).Checked = true;
            // EndTime is stamped on every save, so this shows the last save time; StartTime is
            // used when EndTime is null.
            lblLastUpdated.Text = "Last updated: " + (_existingUpdate.EndTime ?? _existingUpdate.StartTime).ToString("HH:mm");
        }

        private void txtTodaysUpdate_TextChanged(object sender, EventArgs e)
            => lblCharCountUpdate.Text = $"{txtTodaysUpdate.TextLength} / {txtTodaysUpdate.MaxLength}";

        private void txtMessageToManager_TextChanged(object sender, EventArgs e)
            => lblCharCountMessage.Text = $"{txtMessageToManager.TextLength} / {txtMessageToManager.MaxLength}";

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Text that is only whitespace counts as empty, and the dialog stays open.
            if (string.IsNullOrWhiteSpace(txtTodaysUpdate.Text))
            {
                MessageBox.Show(this, "Please write today's update first.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                txtTodaysUpdate.Focus();
                return;
            }
            _existingUpdate.TodaysUpdate = txtTodaysUpdate.Text.Trim();
            _existingUpdate.MessageToManager = txtMessageToManager.Text.Trim();
            // If neither Yes nor No is checked, the value is null.
            _existingUpdate.GoalsAchieved = rbYes.Checked ? true : rbNo.Checked ? false : null;
            _existingUpdate.EndTime = DateTime.Now;
            // The context is shared, so every use of it is done under its lock.
            lock (staticClassApplication.ucCustomDbContextObjLock)
            {
                CustomDbContext db = staticClassApplication.ucCustomDbContextObj;
                if (_isEditMode) db.DailyTaskUpdate.Update(_existingUpdate);
                else db.DailyTaskUpdate.Add(_existingUpdate);
                db.SaveChanges();
                // Clearing the tracker detaches every entity, including this one, so it is not
                // left tracked in the shared context.
                db.ChangeTracker.Clear();
            }
            // OK tells the caller that a save happened; Cancel closes without setting it.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e) => Close();
    }
}
