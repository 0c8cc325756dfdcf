/*
 * Four UI modes: None = 0, HeadsUp = 1, Locked = 2 and CountdownBanner = 3.
 */
namespace SeldeTro.BusinessLogic;

public enum FocusUiMode
{
    None,
    HeadsUp,
    Locked,
    CountdownBanner
}
