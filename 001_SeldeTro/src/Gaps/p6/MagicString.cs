namespace KaizenModel
{
    // gap: needed by Program.cs ((MagicString)35); the member names belong to the data-store part
    public enum MagicString
    {
    }
}
