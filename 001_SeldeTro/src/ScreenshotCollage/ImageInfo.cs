namespace ScreenshotCollage;

using System;

public class ImageInfo
{
    private string imagePath;
    /// <summary>
    /// Nullable, so a screenshot may have no recorded capture time.
    /// </summary>
    private DateTime? capturedAt;
    private string description;
}
