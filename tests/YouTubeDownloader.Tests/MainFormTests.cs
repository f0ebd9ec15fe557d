using YouTubeDownloader;

// Windows Forms keeps one display connection, so the window tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace YouTubeDownloader.Tests;

public class MainFormTests
{
    [Fact]
    public void StartShowsTheWindowWithItsNamedControls()
    {
        ApplicationConfiguration.Initialize();
        using MainForm form = new();
        form.Show();
        Application.DoEvents();

        foreach (var name in new[] { "linkTextBox", "pasteButton", "folderTextBox", "browseButton", "formatComboBox", "qualityComboBox", "downloadButton", "progressBar", "statusLabel", "heroBanner" })
        {
            Assert.True(Find<Control>(form, name).Visible, name);
        }
        Assert.True(Find<Button>(form, "downloadButton").Enabled);
    }

    private static T Find<T>(Form form, string name) where T : Control => (T)Assert.Single(form.Controls.Find(name, true));
}
