using System;
using System.Collections.Generic;
using System.IO;

namespace SeldeTro.MyRules.AppLimits
{
    // Сканер инсталлированных приложений через Start Menu shortcuts.
    // Ярлыки читаются COM-объектом "WScript.Shell" (позднее связывание через dynamic).
    public static class InstalledAppScanner
    {
        public sealed class Info
        {
            public string DisplayName;   // имя папки/файла (для UI)
            public string ExePath;       // полный путь к .exe
            public string ExeName;       // имя процесса без .exe — матчим с Process ProcessName
            public string IconLocationPath; // путь для ExtractIcon — точная иконка из ярлыка
        }

        public static List<Info> Scan()
        {
            var result = new List<Info>();
            // Keys are full target paths compared without case, so two shortcuts to the same exe
            // yield one entry; the first one met wins.
            var seenPaths = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            // Common Start Menu is listed first, so its shortcut's name wins over a per-user
            // shortcut to the same exe.
            var roots = new[]
            {
                Environment.GetFolderPath(Environment.SpecialFolder.CommonStartMenu),
                Environment.GetFolderPath(Environment.SpecialFolder.StartMenu),
            };

            // Инстанцируем WScript.Shell. Если не вышло — возвращаем пустой список.
            var shellType = Type.GetTypeFromProgID("WScript.Shell");
            // No shell COM class means no way to read shortcuts; an empty list is returned rather
            // than throwing.
            if (shellType == null) return result;

            dynamic shell;
            try
            {
                shell = Activator.CreateInstance(shellType);
            }
            catch
            {
                return result;
            }

            var windowsDir = Environment.GetFolderPath(Environment.SpecialFolder.Windows);

            foreach (var root in roots)
            {
                // GetFolderPath returns an empty string when a folder is unavailable; such roots
                // are skipped.
                if (string.IsNullOrEmpty(root) || !Directory.Exists(root)) continue;
                IEnumerable<string> links;
                try
                {
                    // Enumeration is lazy; inaccessible subfolders deep in the tree are skipped,
                    // and this catch covers the start.
                    links = Directory.EnumerateFiles(root, "*.lnk", new EnumerationOptions
                    {
                        RecurseSubdirectories = true,
                        IgnoreInaccessible = true,
                        MatchType = MatchType.Win32,
                        AttributesToSkip = 0,
                    });
                }
                catch { continue; }

                foreach (var lnk in links)
                {
                    try
                    {
                        // CreateShortcut(path) → IWshShortcut.
                        dynamic shortcut = shell.CreateShortcut(lnk);
                        // The "as" cast turns a non-string COM result into null, which the next
                        // check skips.
                        string? target = shortcut.TargetPath as string;

                        if (string.IsNullOrEmpty(target)) continue;

                        // Нас интересуют только .exe.
                        if (!target.EndsWith(".exe", StringComparison.OrdinalIgnoreCase)) continue;
                        // Shortcuts whose target no longer exists are dropped.
                        if (!File.Exists(target)) continue;

                        // Пропускаем всё, что в системной папке Windows — это
                        // удаление/deinstaller и системные утилиты, не приложения.
                        if (target.StartsWith(windowsDir, StringComparison.OrdinalIgnoreCase)) continue;

                        // Deduplication happens after all filters, so a rejected shortcut never
                        // blocks a later valid one to the same path.
                        if (!seenPaths.Add(target)) continue;

                        string? iconLocationPath = null;
                        try
                        {
                            // Reading IconLocation can fail on its own; the entry is still kept
                            // without an icon.
                            iconLocationPath = shortcut.IconLocation as string;
                        }
                        catch { /* не критично, иконка опциональна */ }

                        // IconLocation ярлыка — строка вида "<path>,index".
                        // Берём path, отбрасываем индекс после запятой. Если
                        // файла нет — оставляем null.
                        string? icoLocPath = null;
                        if (!string.IsNullOrWhiteSpace(iconLocationPath))
                        {
                            var idx = iconLocationPath.LastIndexOf(',');
                            // idx > 0 keeps a string that starts with a comma intact; e.g.
                            // "C:\a.exe,0" becomes "C:\a.exe".
                            var pathOnly = idx > 0 ? iconLocationPath.Substring(0, idx) : iconLocationPath;
                            // Quotes are trimmed after whitespace, so " \"C:\a.ico\" " becomes
                            // C:\a.ico.
                            pathOnly = pathOnly.Trim().Trim('"');
                            if (string.IsNullOrEmpty(pathOnly) || !File.Exists(pathOnly))
                                icoLocPath = null;
                            else
                                icoLocPath = pathOnly;
                        }

                        // The display name is the shortcut file name, not the exe name; these may
                        // differ.
                        var name = Path.GetFileNameWithoutExtension(lnk);
                        result.Add(new Info
                        {
                            DisplayName = name,
                            ExePath = target,
                            ExeName = Path.GetFileNameWithoutExtension(target),
                            IconLocationPath = icoLocPath,
                        });
                    }
                    catch
                    {
                        // Плохой/удалённый ярлык — пропускаем, переходим к следующему.
                    }
                }
            }

            // Sort is by display name ignoring case; ties keep no defined order.
            result.Sort((a, b) => string.Compare(a.DisplayName, b.DisplayName, StringComparison.OrdinalIgnoreCase));
            return result;
        }
    }
}
