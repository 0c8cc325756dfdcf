/*
 * Declares ModeStrings as a static class that has no members.
 */
namespace SeldeTro.BusinessLogic;

public static class ModeStrings
{
}
