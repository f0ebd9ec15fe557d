namespace YouTubeDownloader;

/// <summary>
/// The start-up settings that newer Windows Forms projects generate; net48 has no generator, so
/// they are written here.
/// </summary>
internal static class ApplicationConfiguration
{
    public static void Initialize()
    {
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
    }
}
