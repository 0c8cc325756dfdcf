namespace SeldeTro;

/// <summary>
/// Neutral is 0 here but 2 in ApplicationType; convert by name, not by cast.
/// </summary>
public enum ItemCategory : int
{
    Neutral,
    Productive,
    Unproductive,
    /// <summary>No category found for the app or site.</summary>
    Other,
    /// <summary>Kind of a timeline item: an application, or a website.</summary>
    Software,
    Website,
    /// <summary>Second spelling some callers use.</summary>
    UnProductive = Unproductive
}
