/*
 * Three categories where PRODUCTIVE is 0, unlike AppType, which starts at UNPRODUCTIVE.
 */
namespace SeldeTro.BusinessLogic;

public enum ApplicationType
{
    PRODUCTIVE,
    UNPRODUCTIVE,
    NEUTRAL
}
