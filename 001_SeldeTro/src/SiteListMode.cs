/*
 * Int enum with Block = 0, Allow = 1 and Both = 2, so the default is Block.
 */
namespace SeldeTro;

public enum SiteListMode : int
{
    Block,
    Allow,
    Both
}
