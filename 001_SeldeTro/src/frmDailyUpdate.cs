using System.Windows.Forms;
using SeldeTro.BusinessLogic;
using SeldeTro.Localization;
using static SeldeTro.Localization.LocalizationManager;

namespace SeldeTro
{
    /// <summary>
    /// Form for the current user's daily update: update text, optional note to the manager, and a
    /// three-way goals-met choice that includes a not-set state.
    /// </summary>
    public class frmDailyUpdate : Form
    {
        private int _currentUserId;
        /// <summary>
        /// Holds the loaded entry when one exists for today.
        /// </summary>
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
        /// <summary>
        /// Not-set option separates an unanswered achievement from an explicit no.
        /// </summary>
        private RadioButton rbNotSet;
        private RadioButton rbNo;
        private RadioButton rbYes;
        private Label lblLastUpdated;
        private Panel panelButtons;
        private Button btnCancel;
        private Button btnSave;
    }
}
