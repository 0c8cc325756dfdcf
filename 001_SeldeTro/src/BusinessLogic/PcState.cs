/*
 * Five machine states; Unknown is 0, so an unset state reads as Unknown.
 */
namespace SeldeTro.BusinessLogic;

public enum PcState
{
    Unknown,
    On,
    Locked,
    Sleep,
    Off
}
