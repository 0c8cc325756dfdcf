using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;
using KaizenLicenseUtility;

namespace SeldeTro
{
    // gap: needed by the Dashboard views (Edit*, FirstKidWizard, LockScreen/FocusLockView, Notifications, ZenMode,
    // Update, Premium, Schedules, Settings); staticClassApplication.cs declares the same members and is not built yet.
    public static partial class staticClassApplication
    {

        private static readonly object _screenshotDeleteLock = new object();




    }
}
