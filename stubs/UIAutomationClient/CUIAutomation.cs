// Stand-in for the Windows UI Automation COM client (UIAutomationClient, CUIAutomation), an OS component
// that does not exist here: it reads no other window, so it finds nothing.
namespace UIAutomationClient
{
    public class CUIAutomation
    {
    }
}
