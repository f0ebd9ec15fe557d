namespace YouTubeDownloader;

/// <summary>
/// The colour themes that UiTheme switches between, in the order NextTheme cycles them.
/// </summary>
internal enum AppTheme
{
    Red,
    BlueGlass,
    GreenGlass,
    AbstractBlackGold
}
