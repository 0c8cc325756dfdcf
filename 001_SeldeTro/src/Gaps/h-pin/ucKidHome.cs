namespace SeldeTro
{
    // gap: needed by ucKidCompact.cs (Open brings the card to front when the kid home reloads); the same
    // member stands in ucKidHome.6.cs, not yet built.
    public partial class ucKidHome
    {
    }
}
