/*
 * Gives each running application a display colour as "#RRGGBB" and turns such strings back into
 * Color values. GetColorForApp first checks a predefined table by the upper-cased exe name. If
 * that misses, it uses the colour already held on the app in the shared running-apps list.
 * Otherwise it calls AssignColorToApp, which takes the first palette colour no running app holds
 * (or a golden-angle hue), sets it on the in-memory app and saves it to that app's database row
 * under the shared database lock. Apps not in the list get a colour derived from a hash, which is
 * not stored. Most members are one-line wrappers over the collection, locking, EF Core and parsing
 * calls these methods run through.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using SeldeTro.BusinessLogic;

namespace SeldeTro.UtilityFolder
{
    public static partial class ColorManager
    {
        /// <summary>
        /// String-to-string map reached through GetWebsiteColors, HasWebsiteColor,
        /// GetWebsiteColorValue and SetWebsiteColor; the getter uses the indexer, so a missing key
        /// throws KeyNotFoundException unless HasWebsiteColor is checked first, and the setter
        /// overwrites an existing entry.
        /// </summary>
        private static Dictionary<string, string> _websiteColors = new Dictionary<string, string>();
        /// <summary>
        /// Ordered candidate colours: GetNextAvailableColor returns the first entry no running app
        /// holds, so list order is order of preference; matching is ordinal and case-sensitive, so
        /// a lowercase entry is not seen as equal to an uppercase stored colour.
        /// </summary>
        private static readonly List<string> ColorPalette = new List<string>();

        // Pre-defined colors for common applications
        private static readonly Dictionary<string, string> PredefinedColors =
            new Dictionary<string, string>();

        private static bool IsNullOrEmptyValue(string value)
        {
            return string.IsNullOrEmpty(value);
        }

        private static Dictionary<string, string> GetWebsiteColors()
        {
            return _websiteColors;
        }

        private static List<string> GetColorPalette()
        {
            return ColorPalette;
        }

        private static string NextDistinctColor(HashSet<string> existingColors)
        {
            return GenerateDistinctColor(existingColors);
        }

        /// <summary>
        /// List&lt;T&gt;.Enumerator is a mutable struct, so it is passed by ref here and in
        /// MoveNextColor and DisposeColorEnumerator; a by-value copy would advance or read a copy
        /// while the caller's enumerator never moves.
        /// </summary>
        private static string CurrentColor(ref List<string>.Enumerator colors)
        {
            return colors.Current;
        }

        private static IEnumerable<string> SelectValues(IEnumerable<NewRunningApp> apps, Func<NewRunningApp, string> selector)
        {
            return apps.Select(selector);
        }

        private static IEnumerable<NewRunningApp> FilterApps(IEnumerable<NewRunningApp> apps, Func<NewRunningApp, bool> predicate)
        {
            return apps.Where(predicate);
        }

        private static int HashOf(object value)
        {
            return value.GetHashCode();
        }

        /// <summary>
        /// The indexer throws KeyNotFoundException on a missing key, so HasPredefinedColor is
        /// checked first, as GetColorForApp does.
        /// </summary>
        private static string GetPredefinedColorValue(Dictionary<string, string> colors, string key)
        {
            return colors[key];
        }

        private static bool MoveNextColor(ref List<string>.Enumerator colors)
        {
            return colors.MoveNext();
        }

        private static void SetWebsiteColor(Dictionary<string, string> websiteColors, string key, string colorString)
        {
            websiteColors[key] = colorString;
        }

        private static string GetAssignedColor(NewRunningApp app)
        {
            return app.AssignedColor;
        }

        private static string ToUpperName(string name)
        {
            return name.ToUpper();
        }

        private static void AssignColor(int appId, string exeName)
        {
            AssignColorToApp(appId, exeName);
        }

        private static NewRunningApp FirstAppOrDefault(IEnumerable<NewRunningApp> source, Func<NewRunningApp, bool> predicate)
        {
            return source.FirstOrDefault(predicate);
        }

        private static string HashColor(int hash)
        {
            return GenerateColorFromHash(hash);
        }

        /// <summary>
        /// GetRunningApps, GetRunningAppsForLookup, GetRunningAppsForRefresh and
        /// GetRunningAppsForColor all return the same shared staticClassApplication.liRunApps list,
        /// so a colour set on an app through one is seen by every later lookup.
        /// </summary>
        private static List<NewRunningApp> GetRunningApps()
        {
            return staticClassApplication.liRunApps;
        }

        /// <summary>
        /// Whitespace-only counts as blank, so an AssignedColor of "  " is treated as no colour and
        /// gets replaced.
        /// </summary>
        private static bool IsBlank(string value)
        {
            return string.IsNullOrWhiteSpace(value);
        }

        private static string NextPaletteColor()
        {
            return GetNextAvailableColor();
        }

        private static void DisposeColorEnumerator(ref List<string>.Enumerator colors)
        {
            colors.Dispose();
        }

        private static bool ContainsColor(HashSet<string> colors, string color)
        {
            return colors.Contains(color);
        }

        private static Dictionary<string, string> GetPredefinedColors()
        {
            return PredefinedColors;
        }

        private static HashSet<string> ToColorSet(IEnumerable<string> colors)
        {
            return colors.ToHashSet();
        }

        private static bool HasPredefinedColor(Dictionary<string, string> colors, string key)
        {
            return colors.ContainsKey(key);
        }

        private static bool HasWebsiteColor(Dictionary<string, string> websiteColors, string key)
        {
            return websiteColors.ContainsKey(key);
        }

        private static List<NewRunningApp> GetRunningAppsForLookup()
        {
            return staticClassApplication.liRunApps;
        }

        private static string GetWebsiteColorValue(Dictionary<string, string> websiteColors, string key)
        {
            return websiteColors[key];
        }

        private static List<string>.Enumerator GetColorEnumerator(List<string> orderedColors)
        {
            return orderedColors.GetEnumerator();
        }

        private static double FloorValue(double value)
        {
            return Math.Floor(value);
        }

        /// <summary>
        /// Convert.ToInt32 rounds to nearest, but every caller passes a value already floored, so
        /// the result equals that floor.
        /// </summary>
        private static int ToInt(double value)
        {
            return Convert.ToInt32(value);
        }

        private static double FloorComponent(double value)
        {
            return Math.Floor(value);
        }

        private static Color ArgbColor(int alpha, int red, int green, int blue)
        {
            return Color.FromArgb(alpha, red, green, blue);
        }

        private static List<NewRunningApp> GetRunningAppsForRefresh()
        {
            return staticClassApplication.liRunApps;
        }

        private static NewRunningApp FindAppOrDefault(IEnumerable<NewRunningApp> currentListApp, Func<NewRunningApp, bool> predicate)
        {
            return currentListApp.FirstOrDefault(predicate);
        }

        private static void SetAssignedColor(NewRunningApp app, string value)
        {
            app.AssignedColor = value;
        }

        /// <summary>
        /// AssignColorToApp holds this shared object for the whole life of its database context,
        /// serialising its writes with other code that locks the same object.
        /// </summary>
        private static object GetDbLock()
        {
            return staticClassApplication.ucCustomDbContextObjLock;
        }

        /// <summary>
        /// lockTaken becomes true only once the lock is actually held, so the finally in
        /// AssignColorToApp releases it exactly when it was acquired.
        /// </summary>
        private static void EnterLock(object lockObject, ref bool lockTaken)
        {
            Monitor.Enter(lockObject, ref lockTaken);
        }

        private static CustomDbContext CreateDbContext()
        {
            return new CustomDbContext();
        }

        private static DbSet<NewRunningApp> GetRunningAppsSet(CustomDbContext db)
        {
            return db.RunningApps;
        }

        /// <summary>
        /// The predicate is an expression tree, so EF Core can translate it into the database query
        /// instead of loading every row.
        /// </summary>
        private static NewRunningApp FirstRunningAppOrDefault(IQueryable<NewRunningApp> queryable, System.Linq.Expressions.Expression<Func<NewRunningApp, bool>> predicate)
        {
            return queryable.FirstOrDefault(predicate);
        }

        /// <summary>
        /// Update marks the entity Modified, so SaveChanges writes all of its columns, not only
        /// AssignedColor.
        /// </summary>
        private static EntityEntry<NewRunningApp> UpdateApp(DbContext db, NewRunningApp currentApp)
        {
            return db.Update(currentApp);
        }

        private static int SaveDb(DbContext db)
        {
            return db.SaveChanges();
        }

        private static ChangeTracker GetChangeTracker(DbContext db)
        {
            return db.ChangeTracker;
        }

        /// <summary>
        /// Detaches every entity this context is tracking.
        /// </summary>
        private static void ClearTracker(ChangeTracker tracker)
        {
            tracker.Clear();
        }

        private static void DisposeResource(IDisposable instance)
        {
            instance.Dispose();
        }

        private static void ExitLock(object lockObject)
        {
            Monitor.Exit(lockObject);
        }

        private static bool IsDebugOn()
        {
            return staticClassApplication.DebugOn;
        }

        private static NLog.Logger GetLogger()
        {
            return staticClassApplication.logger;
        }

        private static string GetExeName(NewRunningApp app)
        {
            return app.exename;
        }

        private static string JoinText(string first, string second, string third, string fourth)
        {
            return first + second + third + fourth;
        }

        private static void LogInfo(NLog.Logger logger, string message)
        {
            logger.Info(message);
        }

        /// <summary>
        /// Only null or "" count as empty; a whitespace string goes on to parsing.
        /// </summary>
        private static bool IsHexEmpty(string hex)
        {
            return string.IsNullOrEmpty(hex);
        }

        private static Color DefaultColor()
        {
            return Color.Gray;
        }

        /// <summary>
        /// TrimStart removes every leading '#', so "##FF0000" parses as well.
        /// </summary>
        private static string TrimLeading(string value, char character)
        {
            return value.TrimStart(character);
        }

        private static int LengthOf(string chars)
        {
            return chars.Length;
        }

        /// <summary>
        /// Substring throws ArgumentOutOfRangeException when the trimmed text is shorter than start
        /// + length, so fewer than six characters fail in HexToColor.
        /// </summary>
        private static string RedPart(string hex, int start, int length)
        {
            return hex.Substring(start, length);
        }

        /// <summary>
        /// Base-16 parsing accepts upper- and lowercase digits and throws FormatException on other
        /// characters.
        /// </summary>
        private static int ParseRed(string value, int fromBase)
        {
            return Convert.ToInt32(value, fromBase);
        }

        private static string GreenPart(string hex, int start, int length)
        {
            return hex.Substring(start, length);
        }

        private static int ParseGreen(string value, int fromBase)
        {
            return Convert.ToInt32(value, fromBase);
        }

        private static string BluePart(string hex, int start, int length)
        {
            return hex.Substring(start, length);
        }

        private static int ParseBlue(string value, int fromBase)
        {
            return Convert.ToInt32(value, fromBase);
        }

        private static Color RgbColor(int red, int green, int blue)
        {
            return Color.FromArgb(red, green, blue);
        }

        private static Dictionary<string, Color> CreateColorMap()
        {
            return new Dictionary<string, Color>();
        }

        private static List<NewRunningApp> GetRunningAppsForColor()
        {
            return staticClassApplication.liRunApps;
        }

        private static List<NewRunningApp>.Enumerator GetAppEnumerator(List<NewRunningApp> runingApps)
        {
            return runingApps.GetEnumerator();
        }

        private static NewRunningApp CurrentApp(ref List<NewRunningApp>.Enumerator runingApp)
        {
            return runingApp.Current;
        }

        private static int GetAppId(NewRunningApp app)
        {
            return app.Id;
        }

        private static string GetExeNameForColor(NewRunningApp app)
        {
            return app.exename;
        }

        private static string ColorForApp(int appId, string exeName)
        {
            return GetColorForApp(appId, exeName);
        }

        private static string GetExeNameForCache(NewRunningApp app)
        {
            return app.exename;
        }

        private static Color ParseHexColor(string hex)
        {
            return HexToColor(hex);
        }

        /// <summary>
        /// Indexer assignment overwrites, so a repeated name keeps its last colour.
        /// </summary>
        private static void SetMappedColor(Dictionary<string, Color> baseColor, string name, Color color)
        {
            baseColor[name] = color;
        }

        private static bool MoveNextApp(ref List<NewRunningApp>.Enumerator runingApps)
        {
            return runingApps.MoveNext();
        }

        private static void DisposeAppEnumerator(ref List<NewRunningApp>.Enumerator runingApps)
        {
            runingApps.Dispose();
        }

        private static Dictionary<string, string> CreateColorDictionary()
        {
            return new Dictionary<string, string>();
        }

        private static List<string> CreatePalette()
        {
            return new List<string>();
        }

        private static void AddPaletteColor(List<string> palette, string color)
        {
            palette.Add(color);
        }

        /// <summary>
        /// PredefinedColors itself is built with the default case-sensitive comparer, so its lookup
        /// in GetColorForApp relies on the exe name being upper-cased.
        /// </summary>
        private static StringComparer NameComparer()
        {
            return StringComparer.OrdinalIgnoreCase;
        }

        private static Dictionary<string, string> CreateNameDictionary(IEqualityComparer<string> comparer)
        {
            return new Dictionary<string, string>(comparer);
        }

        private static string ProcessNameText(ref ProcessNames processName)
        {
            return processName.ToString();
        }

        /// <summary>
        /// Add throws ArgumentException when the name is already present.
        /// </summary>
        private static void AddPredefinedColor(Dictionary<string, string> colors, string name, string color)
        {
            colors.Add(name, color);
        }
            // ---- Colour assignment (callers: Main, ucMyUsageTab GetColorForApp) ----

        /// <summary>
        /// The app's colour as "#RRGGBB": a predefined colour for its exe name, else the colour
        /// stored on the running app, else a new one assigned (and stored) now.
        /// </summary>
        public static string GetColorForApp(int appId, string exeName)
        {
            var predefined = GetPredefinedColors();
            // A null exe name becomes "", so neither the table lookup nor the hash below sees
            // null; e.g. "chrome.exe" is looked up as "CHROME.EXE".
            var name = ToUpperName(exeName ?? "");
            if (HasPredefinedColor(predefined, name)) return GetPredefinedColorValue(predefined, name);
            var apps = GetRunningAppsForLookup();
            // A null running-apps list is handled like an app that is not found.
            var app = apps == null ? null : FirstAppOrDefault(apps, a => a.Id == appId);
            if (app != null && !IsBlank(GetAssignedColor(app))) return GetAssignedColor(app);
            // An app missing from the list gets a hue from its name's hash and nothing is stored;
            // the same name yields the same colour whenever its string hash code is the same.
            if (app == null) return HashColor(HashOf(name));
            // AssignColorToApp sets the new colour on the matching app object in the same shared
            // list before touching the database, so the read below sees it even if saving fails.
            AssignColor(appId, exeName);
            return GetAssignedColor(app) ?? HashColor(HashOf(name));
        }

        /// <summary>Gives the running app the next free colour and stores it with the app's row.</summary>
        public static void AssignColorToApp(int appId, string exeName)
        {
            var apps = GetRunningAppsForRefresh();
            var app = apps == null ? null : FindAppOrDefault(apps, a => a.Id == appId);
            if (app == null) return;
            // The colour is set in memory before the lock is taken, so it stays on the app even
            // when the database step throws or finds no row.
            string color = NextPaletteColor();
            SetAssignedColor(app, color);
            object dbLock = GetDbLock();
            bool lockTaken = false;
            try
            {
                EnterLock(dbLock, ref lockTaken);
                // A new context for each call, disposed in the inner finally even when the save
                // throws.
                var db = CreateDbContext();
                try
                {
                    var row = FirstRunningAppOrDefault(GetRunningAppsSet(db), a => a.Id == appId);
                    // With no row for this Id the colour exists only in memory.
                    if (row != null)
                    {
                        SetAssignedColor(row, color);
                        UpdateApp(db, row);
                        SaveDb(db);
                    }
                    ClearTracker(GetChangeTracker(db));
                }
                finally { DisposeResource(db); }
            }
            catch (Exception ex)
            {
                // Failures are swallowed and logged only in debug mode; app is non-null here
                // because the method returned earlier when it was not found.
                if (IsDebugOn()) LogInfo(GetLogger(), JoinText("AssignColorToApp ", GetExeName(app), ": ", ex.Message));
            }
            finally
            {
                if (lockTaken) ExitLock(dbLock);
            }
        }

        /// <summary>The first palette colour no running app uses, else a new distinct one.</summary>
        private static string GetNextAvailableColor()
        {
            // A null list is replaced by an empty one, making every palette colour free.
            var apps = GetRunningApps() ?? new List<NewRunningApp>();
            // Colours currently held by running apps, with blank ones left out.
            var used = ToColorSet(SelectValues(FilterApps(apps, a => !IsBlank(GetAssignedColor(a))), GetAssignedColor));
            var colors = GetColorEnumerator(GetColorPalette());
            try
            {
                // First unheld entry wins: with palette [A, B, C] and apps holding A and C, B is
                // returned.
                while (MoveNextColor(ref colors))
                    if (!ContainsColor(used, CurrentColor(ref colors))) return CurrentColor(ref colors);
            }
            finally { DisposeColorEnumerator(ref colors); }
            // Reached when every palette entry is held or the palette is empty.
            return NextDistinctColor(used);
        }

        /// <summary>Steps round the colour wheel by the golden angle until a colour not in use comes up.</summary>
        private static string GenerateDistinctColor(HashSet<string> existingColors)
        {
            // Starts at the number of colours in use and steps 137.508° per index, which keeps
            // neighbouring indices far apart in hue; with an empty set i = 0 gives hue 0,
            // "#D84B4B", and i = 1 gives hue 137.508, "#4BD874".
            for (int i = existingColors.Count; ; i++)
            {
                string c = HueColor(i * 137.508 % 360.0);
                // The i > Count + 360 guard caps the search at 362 tries and then returns the
                // colour even if it is held, so the loop always ends.
                if (!ContainsColor(existingColors, c) || i > existingColors.Count + 360) return c;
            }
        }

        /// <summary>
        /// Masking the sign bit keeps the value non-negative (C# % keeps the dividend's sign),
        /// giving an integer hue 0–359; e.g. hash -1 becomes 2147483647, and 2147483647 % 360 =
        /// 127.
        /// </summary>
        private static string GenerateColorFromHash(int hash) => HueColor((hash & 0x7fffffff) % 360);

        // A mid-bright, saturated colour of the given hue as "#RRGGBB".
        private static string HueColor(double hue)
        {
            // HSV to RGB with fixed saturation 0.65 and value 0.85: chroma c = 0.5525, m = 0.2975
            // is added to every channel, and x is the middle component for this hue.
            double h = hue / 60.0, s = 0.65, v = 0.85, c = v * s, x = c * (1 - Math.Abs(h % 2 - 1)), m = v - c;
            double r = 0, g = 0, b = 0;
            // The 60° sector chooses which channels get c and x; both callers pass hues below 360,
            // so the sector is 0–5 and default covers 5.
            switch (ToInt(FloorValue(h)) % 6)
            {
                case 0: r = c; g = x; break;
                case 1: r = x; g = c; break;
                case 2: g = c; b = x; break;
                case 3: g = x; b = c; break;
                case 4: r = x; b = c; break;
                default: r = c; b = x; break;
            }
            // Each channel lands between 75 and 216 (m·255 and v·255, floored); hue 0 gives red
            // 0.85·255 = 216.75 → 216 and green/blue 0.2975·255 = 75.86 → 75.
            var color = ArgbColor(255, ToInt(FloorComponent((r + m) * 255)), ToInt(FloorComponent((g + m) * 255)), ToInt(FloorComponent((b + m) * 255)));
            // X2 writes two uppercase hex digits, the form the used-colour set compares against.
            return $"#{color.R:X2}{color.G:X2}{color.B:X2}";
        }

        /// <summary>"#RRGGBB" (or "RRGGBB") to a colour; empty gives gray.</summary>
        public static Color HexToColor(string hex)
        {
            // Null or "" yields Color.Gray instead of parsing.
            if (IsHexEmpty(hex)) return DefaultColor();
            hex = TrimLeading(hex, '#');
            // Only the first six characters after the '#' are read, so "#RRGGBBAA" yields the RGB
            // part with alpha 255.
            return RgbColor(ParseRed(RedPart(hex, 0, 2), 16), ParseGreen(GreenPart(hex, 2, 2), 16), ParseBlue(BluePart(hex, 4, 2), 16));
        }
    }
}
