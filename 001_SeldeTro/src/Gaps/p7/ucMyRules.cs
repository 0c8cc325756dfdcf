using System;
using SeldeTro.BusinessLogic;

namespace SeldeTro
{
    // gap: needed by ucKidHome.6.cs (the kid home's TIME LIMIT / MY RULES tab hands the viewed user
    // over through Initialize and checks IsLoaded; the rules card has nothing to re-read).
    public partial class ucMyRules
    {
        public bool IsLoaded { get; private set; }

        public void Initialize(User user)
        {
            _user = user;
            IsLoaded = true;
        }

        public void ReloadData()
        {
        }
    }
}
