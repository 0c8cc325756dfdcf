using System;
using System.ComponentModel;
using System.Reflection;
using System.Resources;
using System.Windows.Data;
using System.Windows.Markup;
using Binding = System.Windows.Data.Binding;

namespace SeldeTro.Localization;

/// <summary>
/// TranslationProvider:
/// Projekt: BrimeRex;
/// Zweck: Zentrale Bereitstellung von Übersetzungen basierend auf .resx-Ressourcen.
///
/// Funktionen:
/// - Aktive Anwendungssprache (LocalizationManager.Culture)
/// - Schlüsselbasierte Auflösung von Texten aus .resx-Resourcen (ResourceManager)
/// - Dadurch Synchronisation der Übersetzung xaml-Controls
///
/// Abhängigkeiten: System.Globalization, System.Reflection.
/// </summary>
public sealed class TranslationProvider : INotifyPropertyChanged
{
    // Eine einzige Instanz für die gesamte Anwendung 
    private static readonly TranslationProvider _instance = new();

    public static TranslationProvider Instance => _instance;

    // .resx-Ressource (Resource Manager)
    private readonly ResourceManager _rm;

    // Das von der Datenbindung genutzte Event (Datenbindung in WPF)
    public event PropertyChangedEventHandler? PropertyChanged;

    // Indexer der Ressource: Zugriff über Key
    public string this[string key] =>
        _rm.GetString(key, LocalizationManager.Culture) ?? key;

    /// <summary>
    /// The handler stays subscribed for the application lifetime, which fits the single static
    /// instance.
    /// </summary>
    private TranslationProvider()
    {
        // The base name must match the namespace and folder of the embedded Strings.resx; a
        // mismatch makes every lookup fall back to the key.
        _rm = new ResourceManager("SeldeTro.Localization.Resources.Strings", typeof(TranslationProvider).Assembly);

        // Bei Sprachwechsel: WPF Bindings aktualisieren, setzt PropertyChanged(Item[])
        LocalizationManager.CultureChanged += (_, _) => Instance.PropertyChanged?.Invoke(Instance, new PropertyChangedEventArgs("Item[]"));
    }
}

//-----------------
// XAML-Markup-Erweiterung "Loc" hinzufügen mit Option Key; in XAML-Dateien einsetzbar
[MarkupExtensionReturnType(typeof(string))]
public class LocExtension : MarkupExtension
{
    public LocExtension()
    {
    }

    public LocExtension(string key)
    {
        // A missing key resolves to an empty path, which looks up an empty key.
        Key = key;
    }

    // Key ist 'content'
    public string Key
    {
        get => _key;
        set => _key = value;
    }
    //Methode zur Erzeugung von dynamischen Bindungen
    private string _key = "";
    public override object ProvideValue(IServiceProvider serviceProvider)
    {
        // The path "[Key]" binds to the indexer, so raising PropertyChanged with "Item[]"
        // refreshes every Loc binding at once. For Key "Save" the path is "[Save]".
        Binding binding = new Binding($"[{Key}]")
        {
            Source = TranslationProvider.Instance,
            Mode = BindingMode.OneWay
        };
        // Returning the binding's own value lets WPF attach it to the target property instead of a
        // fixed string.
        return binding.ProvideValue(serviceProvider);
    }
}

//---------------
// Hilfsmethode L: für Nachrichten, Tipps und anderes; liefert durch TranslationProvider die Strings zurück;
//     Methode L.Get("Key") für einfache Schnittstellung zu Übersetzunge
public static class L
{
    /// <summary>
    /// A key without a resource entry returns the key itself, so missing translations stay visible.
    /// </summary>
    public static string Get(string key) => TranslationProvider.Instance[key];
    // Zugriff auf Ressourcen
    public static string GetValue(string key, params object[] args) => string.Format(TranslationProvider.Instance[key], args);
    /// <summary>Get with arguments: the text of key with its placeholders filled.</summary>
    public static string Get(string key, params object[] args) => GetValue(key, args);
    public static string Format(string key, params object[] args) => GetValue(key, args);
    /// <summary>The text of key passed through shape; on a failure of shape, the text as it is.</summary>
    public static string GetSafe(string key, Func<string, string> shape)
    {
        string text = Get(key);
        try { return shape(text); }
        catch (FormatException) { return text; }
    }

}
