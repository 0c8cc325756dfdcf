/*
 * Declares data-only types: a panel holding labels keyed by integer segment, app metadata, and a
 * timed activity slot with status flags.
 */
namespace SeldeTro;

using System;
using System.Collections.Generic;
using System.Windows.Forms;

public class ActivityBar : Panel
{
    private Dictionary<int, string> segmentLabels;
}
public class AppMetadata
{
    private int id;
    private string name;
    private SeldeTro.BusinessLogic.ProcessNames processNames;
    private AppType appType;
}

public class ActivitySlot
{
    private DateTime startTime;
    /// <summary>
    /// These four flags are separate booleans, so a slot can hold any combination of them at once.
    /// </summary>
    private bool isActive;
    private bool isIdle;
    private bool isBlocked;
    private bool isLimited;
}
