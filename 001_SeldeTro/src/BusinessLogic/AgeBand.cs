/*
 * Digits can't begin identifiers, so bands start with underscores; Unknown is 4, so the default is
 * _8_10.
 */
namespace SeldeTro.BusinessLogic;

public enum AgeBand
{
    _8_10,
    _11_13,
    _14_16,
    _17Plus,
    Unknown
}
