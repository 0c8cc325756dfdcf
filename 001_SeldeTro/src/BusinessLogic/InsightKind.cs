/*
 * Seventeen insight kinds numbered 0 to 16; LateNightUsage (2) and LateNight (13) are distinct
 * members.
 */
namespace SeldeTro.BusinessLogic;

public enum InsightKind
{
    BiggestOverage,
    LongestSession,
    LateNightUsage,
    ProductiveStreak,
    GoalMet,
    GoalMissed,
    IdleTimeHigh,
    NewApp,
    CategoryImbalance,
    RuleBroken,
    NoActivity,
    TopApp,
    UnproductiveShare,
    LateNight,
    CategoryLimit,
    WorkHourTarget,
    Review
}
