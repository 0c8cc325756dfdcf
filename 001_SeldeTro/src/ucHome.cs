namespace SeldeTro
{
    // Used by staticClassApplication.cs, Main.12.cs, Main.18.cs and the Dashboard views
    // (ucHomeObj.RefreshUserFlp). The parent's home screen: the panel of kid cards that
    // staticClassApplication.ParentHomeflpKids points at.
    public partial class ucHome : UserControl
    {
        private readonly FlowLayoutPanel flpKids;

        public ucHome()
        {
            flpKids = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, WrapContents = true };
            Controls.Add(flpKids);
            Dock = DockStyle.Fill;
            staticClassApplication.ParentHomeflpKids = flpKids;
        }

        /// <summary>
        /// Redraws the kid cards the views put on the panel (they rebuild it themselves, then call
        /// this); reloadFromDb reads the users again first.
        /// </summary>
        public void RefreshUserFlp(bool reloadFromDb)
        {
            if (reloadFromDb) Utility.UtilityCl.LoadListOfUsersFromDb();
            foreach (Control card in flpKids.Controls) card.Refresh();
            flpKids.PerformLayout();
        }
    }
}
