/*
 * Starts the WinForms application by showing MainForm on an STA thread.
 */
namespace YouTubeDownloader;

internal static class Program
{
    [STAThread]
    private static void Main()
    {
        ApplicationConfiguration.Initialize();
        Application.Run(new MainForm());
    }
}
