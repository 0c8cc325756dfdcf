/*
 * Mutable struct grouping a FocusAction with its numbers; each assignment copies all five fields.
 */
using System;

namespace SeldeTro.BusinessLogic;

public struct FocusDecision
{
    public FocusAction Action;
    public DateTime UntilUtc;
    public int LockMin;
    public int Pct;
    public bool IsRestBreak;
}
