using System;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;

namespace SeldeTro
{
    // The kid home (ucKidHome.LoadAndTabs.cs) hands each tab its user through Initialize, checks IsLoaded
    // before the first show and calls ReloadData on its refresh.
    public partial class ucRulesBrokenTab
    {
        public bool IsLoaded { get; private set; }

        public void Initialize(User user)
        {
            // The kid home may call this from a worker thread.
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() => Initialize(user)));
                return;
            }
            _user = user;
            IsLoaded = true;
            LoadData();
        }

        public void ReloadData()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(ReloadData));
                return;
            }
            LoadData();
        }
    }
}
