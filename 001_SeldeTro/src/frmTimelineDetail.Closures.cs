namespace SeldeTro
{
    // Compiler-made closure types the flattened code names, written from their use sites.
    public partial class frmTimelineDetail
    {
        private sealed class ph { }
        private sealed class pi { }
        private sealed class pj { }
    }
}
