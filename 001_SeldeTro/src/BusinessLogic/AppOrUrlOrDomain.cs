/*
 * Three target kinds, APP = 0, URL = 1 and DOMAIN = 2, so the default is APP.
 */
namespace SeldeTro.BusinessLogic;

public enum AppOrUrlOrDomain
{
    APP,
    URL,
    DOMAIN
}
