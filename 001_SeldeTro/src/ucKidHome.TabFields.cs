/*
 * Declares the fields of a user control: a user object, references to its tab controls, a title
 * panel and picture box, a container panel, and one static timer.
 */
using Syncfusion.Windows.Forms;
using System.Windows.Forms;


namespace SeldeTro
{
    public partial class ucKidHome : UserControl
    {
        /// <summary>
        /// Static, so every instance of this control shares this single timer.
        /// </summary>
        public static System.Timers.Timer tmr10Sec = new System.Timers.Timer();
        public BusinessLogic.User usr;
        private ucApplicationTab ucApplication;
        private ucScreenshotTab ucScreenshot;
        private ucRulesBrokenTab ucRulesBroken;
        private ucWebsiteTab ucWebsite;
        private ucDomainTab ucDomain;
        private ucAppTitleTab ucAppTitle;
        /// <summary>
        /// These controls are created when the field initializers run, before the constructor body.
        /// </summary>
        Panel _pnlTitle = new Panel();
        PictureBox _pbTitle = new PictureBox();
        private ucProfileTab ucProfile;
        private ucMyUsageTab ucMyUsage;
        private ucMyRules ucMyRules;
        private ucZenModeTab ucZenMode;
        Panel pnlContainer = new Panel();
    }
}
