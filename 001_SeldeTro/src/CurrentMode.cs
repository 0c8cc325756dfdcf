/*
 * Int enum with NORMAL = 0 and ZEN = 1, so the default is NORMAL.
 */
namespace SeldeTro;

public enum CurrentMode : int
{
    NORMAL,
    ZEN
}
