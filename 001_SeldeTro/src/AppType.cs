/*
 * Two-value int enum where UNPRODUCTIVE is 0, so default(AppType) is UNPRODUCTIVE.
 */
namespace SeldeTro;

public enum AppType : int
{
    UNPRODUCTIVE, NEUTRAL
}
