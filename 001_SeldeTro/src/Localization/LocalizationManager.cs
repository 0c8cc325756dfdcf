using System;
using System.Globalization;
using System.Resources;
using System.Threading;
using System.Windows.Markup;

namespace SeldeTro.Localization;

/// <summary>
/// LocalizationManager:
/// Projekt: BrimeRex;
/// Zweck: Zentrale Verwaltung der Anwendungssprache und Lokalisierung (UI & Laufzeittexte).
///
/// Funktionen:
/// - Verwaltung der aktuell verwendeten Sprache (Culture).
/// - Bereitstellung aller unterstützten Sprachen (SupportedCultures).
/// - Synchronisation der Sprache über alle Threads und Controls.
/// - Sprachänderung mit benachrichtigung von WPF und WinForms.
///
/// Aufbau:
/// - Thread-sichere Initialisierung der Standard-Culture (en-US).
/// - Globales Ereignis CultureChanged für reaktive UI-Aktualisierung.
/// - Eindeutige Prüfung, ob eine Sprache bereits aktiv ist.
///
/// Verwendungsumgebung: .NET 8.0 / WPF / WinForms.
/// Abhängigkeiten: System.Globalization, System.Threading, System.Windows.
/// </summary>
public static class LocalizationManager
{
    // Alle unterstützten Kulturen (für LanguageSelectorView & ApplicationUiSettingsForm)
    public static readonly string[] SupportedCultures =
    [
        "en-US", "de-DE", "fr-FR", "ja-JP", "zh-CN"
    ];

    // Statische Initialisierung direkt beim ersten Zugriff auf LocalizationManager
    private static CultureInfo _culture = CultureInfo.GetCultureInfo("en-US");

    // Getter und Setter für aktuell verwendete Culture
    public static CultureInfo Culture
    {
        // Starts as en-US until a setter call with a different name.
        get => _culture;
        // Equality is by culture name, so assigning an equal culture raises no event. A null value
        // throws on reading Name before anything changes.
        set
        {
            // Kulturobjekt einmal in lokale Variable, bequemerer Zugriff
            var culture = value;

            // Prüfung auf eine Änderung
            if (_culture.Name == culture.Name)
                return;

            // Thread-globale Sprache definieren in .NET (damit ResourceManager.GetString() die gewähle Sprache nutzt)
            _culture = culture;
            // Assigning only _culture would leave ResourceManager lookups without an explicit
            // culture on the old language; setting the current thread's UI culture covers code
            // already running here.
            Thread.CurrentThread.CurrentUICulture = culture;
            // Threads created after this point take this default, so background work also formats
            // and looks up texts in the new language.
            CultureInfo.DefaultThreadCurrentUICulture = culture;

            // Benachrichtigung: WinForms & WPF
            CultureChanged?.Invoke(null, EventArgs.Empty);
        }
    }

    // Ereignis wird feuern, wenn die Anwendungssprache wechselt
    public static event EventHandler? CultureChanged;
}
