/*
 * Four focus actions where None is 0, so a zeroed FocusDecision carries None.
 */
namespace SeldeTro.BusinessLogic;

public enum FocusAction
{
    None,
    ShowHeadsUp,
    ShowLock,
    Clear
}
