using KaizenLicenseUtility;
using KaizenModel;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Tools;
using System.Diagnostics.Eventing.Reader;
using System.Drawing.Design;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms.DataVisualization.Charting;
using System.Drawing.Text;
using System.Collections.Concurrent;
using System.Security.Principal;

namespace SeldeTro
{
    public partial class Main : Form
    {
    }
}
