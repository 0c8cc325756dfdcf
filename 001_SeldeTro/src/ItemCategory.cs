namespace SeldeTro;

/// <summary>
/// Neutral is 0 here but 2 in ApplicationType; convert by name, not by cast.
/// </summary>
public enum ItemCategory : int
{
    Neutral,
    Productive,
    Unproductive
}
