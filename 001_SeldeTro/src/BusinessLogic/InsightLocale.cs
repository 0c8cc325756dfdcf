/*
 * Two locales, En = 0 and Hi = 1, so the default is En.
 */
namespace SeldeTro.BusinessLogic;

public enum InsightLocale
{
    En,
    Hi
}
