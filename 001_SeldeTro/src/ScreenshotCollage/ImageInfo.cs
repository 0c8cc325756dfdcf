/*
 * Holds an image's path, an optional capture time and a label behind plain read-write properties.
 */
namespace ScreenshotCollage;

using System;

public class ImageInfo
{
    private string imagePath;
    /// <summary>
    /// This is null until a capture time is set.
    /// </summary>
    private DateTime? capturedAt;
    private string description;

    public string Path { get => imagePath; set => imagePath = value; }
    public DateTime? Timestamp { get => capturedAt; set => capturedAt = value; }
    public string Label { get => description; set => description = value; }
}
