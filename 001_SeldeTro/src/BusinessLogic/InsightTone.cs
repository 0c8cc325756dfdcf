/*
 * Three tones, Encouraging = 0, Neutral = 1 and Strict = 2, so the default is Encouraging.
 */
namespace SeldeTro.BusinessLogic;

public enum InsightTone
{
    Encouraging,
    Neutral,
    Strict
}
