using System;
using System.Collections.Generic;

namespace SeldeTro.Dashboard.Team;

public class SubjectVm : System.ComponentModel.INotifyPropertyChanged
{
    public string UserName { get; set; } = "";
    public string MachineName { get; set; } = "";
    public string Key = "";
    public string MachineId = "";
    public string SyncId = "";
    /// <summary>
    /// New subjects start selected.
    /// </summary>
    bool _selected = true;
    /// <summary>
    /// Raises PropertyChanged on every assignment, even when the value is unchanged.
    /// </summary>
    public bool Selected { get => _selected; set { _selected = value; PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(nameof(Selected))); } }
    public event System.ComponentModel.PropertyChangedEventHandler? PropertyChanged;
}

public class SnapshotVm
{
    public string Person { get; set; } = "";
    public string State { get; set; } = "";
    public string ActiveStr { get; set; } = "";
    public string IdleStr { get; set; } = "";
    public string MultimediaStr { get; set; } = "";
    public string ProdPctStr { get; set; } = "";
    public string CurrentApp { get; set; } = "";
    public string LastSeen { get; set; } = "";
}

public class ProductivityVm
{
    public string Person { get; set; } = "";
    public string ActiveStr { get; set; } = "";
    public string IdleStr { get; set; } = "";
    public string MultimediaStr { get; set; } = "";
    public string ProdPctStr { get; set; } = "";
    public string ProdStr { get; set; } = "";
    public string UnprodStr { get; set; } = "";
    public string NeutralStr { get; set; } = "";
    public int Distractions { get; set; }
    public string TopApps { get; set; } = "";
    public string TopSites { get; set; } = "";
}

public class AttendanceVm
{
    public string Person { get; set; } = "";
    public int DaysPresent { get; set; }
    public string AvgLogin { get; set; } = "";
    public string AvgLogout { get; set; } = "";
    public string TotalActiveStr { get; set; } = "";
    public string AvgPerDayStr { get; set; } = "";
    /// <summary>
    /// The dash is shown until absence, lateness and overtime figures are filled in.
    /// </summary>
    public string AbsentStr { get; set; } = "—";
    public string LateStr { get; set; } = "—";
    public string OvertimeStr { get; set; } = "—";
}

public class AttendanceStats
{
    public int Present, Absent, Late, EarlyOut, OffDayWork, HolidayWork, OvertimeSec;
}

public class TrendVm
{
    public string Person { get; set; } = "";
    public int TotalActiveSec { get; set; }
    public string TotalActiveStr { get; set; } = "";
    public int AvgProdPct { get; set; }
    public string AvgProdPctStr { get; set; } = "";
    public int Rank { get; set; }
    public string Spark { get; set; } = "";
    public string VsTeam { get; set; } = "";
}

public class AttendanceAccount
{
    public string UserName = "";
    public string Email = "";
    /// <summary>
    /// Safe to call when Holidays is unset; a null map or null date means not a holiday. Keys are
    /// compared by the dictionary's own comparer, so the date text must match the stored form
    /// exactly.
    /// </summary>
    public bool IsHoliday(string ymd) => Holidays is not null && ymd is not null && Holidays.ContainsKey(ymd);
    /// <summary>
    /// Returns null when the date is not a holiday, and an empty string when it is a holiday whose
    /// stored label is null, so callers can tell the two apart.
    /// </summary>
    public string? HolidayLabel(string ymd) => Holidays is not null && ymd is not null && Holidays.TryGetValue(ymd, out var v) ? v ?? "" : null;
    public System.TimeSpan? WorkStart;
    public System.TimeSpan? WorkEnd;
    public string WorkDays = "";
    /// <summary>
    /// Matching is against DayOfWeek names such as "Monday", case-insensitive, with spaces around
    /// each comma-separated entry ignored. An empty or whitespace-only WorkDays counts every day as
    /// a work day.
    /// </summary>
    public bool IsWorkDay(DateTime d) { if (string.IsNullOrWhiteSpace(WorkDays)) return true; foreach (var t in WorkDays.Split(',')) if (string.Equals(t.Trim(), d.DayOfWeek.ToString(), StringComparison.OrdinalIgnoreCase)) return true; return false; }
    public int DailyGoalSec, WeeklyGoalSec, MonthlyGoalSec;
    public bool AssessByActive;
    public Dictionary<string, string>? Holidays;
    /// <summary>
    /// A schedule needs both ends; with only one of WorkStart or WorkEnd set, the account is
    /// treated as having none.
    /// </summary>
    public bool HasSchedule => WorkStart is not null && WorkEnd is not null;
}

public static class AttendanceCols
{
    public static string Login, Logout, TotalHrs, ActiveHrs, IdleHrs, Multimedia,
                          ProductiveHrs, UnproductiveHrs, NeutralHrs, RulesBroken,
                          DailyHrsMet, Status, Overtime,
                          MultimediaPct, ProductivePct, UnproductivePct;
    public static string Date, Day, UserName, UserEmail;
    public static readonly List<(string col, string formula)> All;
}
