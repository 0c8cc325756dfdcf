namespace SeldeTro.BusinessLogic
{
    public partial class RandomPics
    {
        // RetentionCleanupService.cs prunes by this time column.
        public DateTime dtTs { get; set; }

        // Dashboard/Screenshots/ScreenshotsGalleryViewModel.cs reads the row's key (the store gives
        // RandomPics an integer Id column).
        public int Id { get => id; set => id = value; }
    }
}
