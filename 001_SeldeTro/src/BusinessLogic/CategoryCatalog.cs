using System.Collections.Generic;

namespace SeldeTro
{
    /// <summary>The content categories the program knows by name, offered even before any usage falls into them.</summary>
    public static class CategoryCatalog
    {
        public static readonly IReadOnlyList<string> All = new[]
        {
            "Game", "Social", "Browser", "Productivity", "Office", "Editor", "Video", "Music", "Other"
        };
    }
}
