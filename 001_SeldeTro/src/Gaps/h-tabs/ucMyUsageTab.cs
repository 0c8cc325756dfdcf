using System.Windows.Forms;
using SeldeTro.BusinessLogic;

namespace SeldeTro
{
    // gap: needed by ucKidHome.6/.8/.9/.Host/.Designer (the My Usage side tab); the tab itself is built
    // from ucMyUsageTab*.cs, whose Host part holds these members.
    public partial class ucMyUsageTab : UserControl
    {
    }
}
