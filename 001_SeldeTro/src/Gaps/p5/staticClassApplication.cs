namespace SeldeTro
{
    // gap: needed by BusinessLogic/PauseEverything.cs (and the relax-restriction checks that lock it):
    // diRelaxRestrictionUpto is declared in staticClassApplication.cs but never given an instance.
    public static partial class staticClassApplication
    {
        static staticClassApplication()
        {
            diRelaxRestrictionUpto = new Dictionary<string, DateTime>();
        }
    }
}
