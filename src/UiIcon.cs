namespace YouTubeDownloader;

/// <summary>
/// The icons that UiDrawing.DrawIcon can draw.
/// </summary>
internal enum UiIcon
{
    Link,
    Folder,
    Music,
    Quality,
    Clipboard,
    Download,
    Facebook,
    Shield
}
