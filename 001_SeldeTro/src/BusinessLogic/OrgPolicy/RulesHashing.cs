namespace SeldeTro.BusinessLogic.OrgPolicy
{
    // Used by OrgRulesBookkeeping.MarkApplied (the hash of a user's applied rules).
    public static class RulesHashing
    {
        public readonly record struct RulesHash(string Canonical);
    }
}
