using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using YouTubeDownloader;

// Windows Forms keeps one display connection, so the window tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace YouTubeDownloader.Tests;

public sealed class MainFormTests : IDisposable
{
    private readonly string _folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
    private readonly MainForm _form;

    public MainFormTests()
    {
        // Application.Run installs this context for the program; the tests pump messages themselves.
        SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
        ApplicationConfiguration.Initialize();
        _form = new MainForm();
        _form.Show();
        Application.DoEvents();
    }

    public void Dispose()
    {
        _form.Dispose();
        if (Directory.Exists(_folder))
        {
            Directory.Delete(_folder, true);
        }
    }

    [Fact]
    public void StartShowsTheWindowWithItsNamedControls()
    {
        foreach (var name in new[] { "linkTextBox", "pasteButton", "folderTextBox", "browseButton", "formatComboBox", "qualityComboBox", "downloadButton", "progressBar", "statusLabel", "heroBanner" })
        {
            Assert.True(Find<Control>(name).Visible, name);
        }
        Assert.True(Find<Button>("downloadButton").Enabled);
    }

    [Fact]
    public void HeroBannerClickMovesToTheNextThemeAndRecoloursTheWindow()
    {
        try
        {
            // A panel has no PerformClick; OnClick is what a mouse click on it raises.
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance)!
                .Invoke(Find<HeroBanner>("heroBanner"), [EventArgs.Empty]);

            Assert.Equal(AppTheme.BlueGlass, UiTheme.Current);
            Assert.Equal(UiTheme.InputFill, Find<TextBox>("linkTextBox").BackColor);
            Assert.NotEqual(Color.White, Find<TextBox>("linkTextBox").BackColor);
        }
        finally
        {
            UiTheme.SetTheme(AppTheme.Red);
        }
    }

    [Fact]
    public void PastePutsTheClipboardTextIntoTheLinkField()
    {
        Clipboard.SetText("http://127.0.0.1:8000/clip.mp4");
        Find<Button>("pasteButton").PerformClick();
        Assert.Equal("http://127.0.0.1:8000/clip.mp4", Find<TextBox>("linkTextBox").Text);
    }

    [Theory]
    [InlineData("MP4 video", "720p", "clip.mp4")]
    [InlineData("MP3 audio", "Best", "clip.mp3")]
    public void DownloadSavesTheClipInTheChosenFormat(string format, string quality, string expectedFile)
    {
        using ClipServer server = new();
        Download(server.Url + "clip.mp4", format, quality);

        Assert.True(File.Exists(Path.Combine(_folder, expectedFile)), Find<Label>("statusLabel").Text);
        Assert.Equal(100, Find<ModernProgressBar>("progressBar").Value);
        Assert.Contains(_folder, Find<Label>("statusLabel").Text);
    }

    [Fact]
    public void DownloadErrorsShowTheirMessages()
    {
        Download("   ", "MP4 video", "Best");
        Assert.Equal("Paste a video link first.", Find<Label>("statusLabel").Text);
        Assert.False(Directory.Exists(_folder));

        using ClipServer server = new();
        Download(server.Url + "missing.mp4", "MP4 video", "Best");
        Assert.StartsWith("ERROR:", Find<Label>("statusLabel").Text);
        Assert.Contains("404", Find<Label>("statusLabel").Text);
        Assert.Equal(0, Find<ModernProgressBar>("progressBar").Value);
        Assert.Empty(Directory.Exists(_folder) ? Directory.GetFiles(_folder) : []);
    }

    /// <summary>
    /// Fills the fields, presses Download and pumps messages until the button is enabled again.
    /// </summary>
    private void Download(string link, string format, string quality)
    {
        Find<TextBox>("linkTextBox").Text = link;
        Find<TextBox>("folderTextBox").Text = _folder;
        Find<ComboBox>("formatComboBox").SelectedItem = format;
        Find<ComboBox>("qualityComboBox").SelectedItem = quality;
        Button download = Find<Button>("downloadButton");
        download.PerformClick();
        Stopwatch watch = Stopwatch.StartNew();
        while (!download.Enabled && watch.Elapsed < TimeSpan.FromSeconds(60))
        {
            Application.DoEvents();
            Thread.Sleep(20);
        }
        Assert.True(download.Enabled, "the download did not end within 60 seconds");
    }

    private T Find<T>(string name) where T : Control => (T)Assert.Single(_form.Controls.Find(name, true));

    /// <summary>
    /// Serves a short MP4 made by ffmpeg at /clip.mp4 on 127.0.0.1, and 404 for any other path.
    /// </summary>
    private sealed class ClipServer : IDisposable
    {
        private readonly HttpListener _listener = new();
        private readonly byte[] _clip;

        public ClipServer()
        {
            var clipPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".mp4");
            using (var ffmpeg = Process.Start(new ProcessStartInfo("ffmpeg",
                $"-v error -f lavfi -i testsrc=duration=3:size=320x240:rate=10 -f lavfi -i sine=duration=3 -pix_fmt yuv420p -shortest \"{clipPath}\"")
                { UseShellExecute = false }))
            {
                ffmpeg!.WaitForExit();
            }
            _clip = File.ReadAllBytes(clipPath);
            File.Delete(clipPath);

            TcpListener probe = new(IPAddress.Loopback, 0);
            probe.Start();
            Url = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/";
            probe.Stop();
            _listener.Prefixes.Add(Url);
            _listener.Start();
            Task.Run(Serve);
        }

        public string Url { get; }

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception) when (!_listener.IsListening)
                {
                    return;
                }
                using HttpListenerResponse response = context.Response;
                if (context.Request.Url.AbsolutePath == "/clip.mp4")
                {
                    response.ContentType = "video/mp4";
                    response.ContentLength64 = _clip.Length;
                    response.OutputStream.Write(_clip, 0, _clip.Length);
                }
                else
                {
                    response.StatusCode = 404;
                }
            }
        }

        public void Dispose() => _listener.Close();
    }
}
