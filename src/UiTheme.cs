/*
 * Holds the app's fixed layout sizes, the current color theme and the font factories. A single
 * static theme value is shared by the whole process, and SetTheme and NextTheme change it. Every
 * color property is recomputed from that value on each read, so anything painted after a change
 * picks up the new palette without caching. The Red theme is light with red accents, while the
 * other three are dark palettes with white or gold buttons. Font families are resolved once
 * against the installed fonts, the first time the class is used.
 */
using System.Drawing;
using System.Drawing.Text;

namespace YouTubeDownloader;

internal static class UiTheme
{
    public const int InitialWindowWidth = 1340;
    public const int InitialWindowHeight = 960;
    public const int MinimumWindowWidth = 1040;
    public const int MinimumWindowHeight = 900;
    public const int HeroHeight = 196;
    public const int FooterHeight = 130;
    public const int OuterPadding = 56;
    public const int BaseFontSize = 16;
    public const int HeroTitleFontSize = 68;
    public const int SectionFontSize = 28;
    public const int InputFontSize = 28;
    public const int ActionButtonFontSize = 27;
    public const int DownloadButtonFontSize = 34;
    public const int FooterFontSize = 23;
    public const int FooterSecondaryFontSize = 22;
    public const int CornerRadius = 9;

    /// <summary>
    /// Starts on Red. Every theme-dependent property reads this one field.
    /// </summary>
    private static AppTheme _current = AppTheme.Red;
    public static AppTheme Current => _current;
    public static void SetTheme(AppTheme theme) => _current = theme;
    /// <summary>
    /// Stores and returns the next theme in a fixed cycle: Red, BlueGlass, GreenGlass,
    /// AbstractBlackGold, then back to Red. Any value outside the cycle also resets to Red.
    /// </summary>
    public static AppTheme NextTheme() => _current = _current switch
    {
        AppTheme.Red => AppTheme.BlueGlass,
        AppTheme.BlueGlass => AppTheme.GreenGlass,
        AppTheme.GreenGlass => AppTheme.AbstractBlackGold,
        _ => AppTheme.Red
    };
    /// <summary>
    /// True for every non-Red theme, including AbstractBlackGold, which IsAbstractBlackGold singles
    /// out.
    /// </summary>
    public static bool IsGlass => _current != AppTheme.Red;
    public static bool IsAbstractBlackGold => _current == AppTheme.AbstractBlackGold;

    public static Color WindowBackground => _current switch
    {
        AppTheme.BlueGlass => Color.FromArgb(4, 18, 48),
        AppTheme.GreenGlass => Color.FromArgb(3, 27, 22),
        AppTheme.AbstractBlackGold => Color.FromArgb(5, 7, 9),
        _ => Color.White
    };
    public static Color SurfaceFill => _current switch
    {
        AppTheme.BlueGlass => Color.FromArgb(14, 42, 86),
        AppTheme.GreenGlass => Color.FromArgb(9, 57, 42),
        AppTheme.AbstractBlackGold => Color.FromArgb(12, 15, 19),
        _ => Color.White
    };
    public static Color InputFill => _current switch
    {
        AppTheme.BlueGlass => Color.FromArgb(11, 35, 75),
        AppTheme.GreenGlass => Color.FromArgb(7, 49, 36),
        AppTheme.AbstractBlackGold => Color.FromArgb(20, 24, 30),
        _ => Color.White
    };
    /// <summary>
    /// Despite their names, the PrimaryRed colors are red only in the Red theme; every other theme
    /// gets a gold palette.
    /// </summary>
    public static Color PrimaryRed => _current == AppTheme.Red
        ? Color.FromArgb(227, 27, 35)
        : Color.FromArgb(255, 197, 27);
    public static Color PrimaryRedDark => _current == AppTheme.Red
        ? Color.FromArgb(201, 18, 25)
        : Color.FromArgb(220, 145, 0);
    public static Color PrimaryRedHover => _current == AppTheme.Red
        ? Color.FromArgb(239, 37, 45)
        : Color.FromArgb(255, 216, 67);
    /// <summary>
    /// The two glass themes use white-to-grey buttons, while Red and AbstractBlackGold use the
    /// primary palette. ButtonText is dark for every non-Red theme, so text stays readable on white
    /// or gold.
    /// </summary>
    public static Color PrimaryButtonFill => _current is AppTheme.BlueGlass or AppTheme.GreenGlass ? Color.White : PrimaryRed;
    public static Color PrimaryButtonEnd => _current is AppTheme.BlueGlass or AppTheme.GreenGlass ? Color.FromArgb(246, 246, 246) : PrimaryRedDark;
    public static Color PrimaryButtonHover => _current is AppTheme.BlueGlass or AppTheme.GreenGlass ? Color.FromArgb(235, 235, 235) : PrimaryRedHover;
    public static Color PrimaryButtonPressed => _current is AppTheme.BlueGlass or AppTheme.GreenGlass ? Color.FromArgb(215, 215, 215) : PrimaryRedDark;
    /// <summary>
    /// Left, middle and right hero colors for each theme. They stay red only in the Red theme.
    /// </summary>
    public static Color HeroRedLeft => _current switch
    {
        AppTheme.BlueGlass => Color.FromArgb(4, 31, 87),
        AppTheme.GreenGlass => Color.FromArgb(1, 38, 30),
        AppTheme.AbstractBlackGold => Color.FromArgb(5, 6, 8),
        _ => Color.FromArgb(227, 19, 26)
    };
    public static Color HeroRedMiddle => _current switch
    {
        AppTheme.BlueGlass => Color.FromArgb(8, 63, 145),
        AppTheme.GreenGlass => Color.FromArgb(3, 81, 57),
        AppTheme.AbstractBlackGold => Color.FromArgb(24, 25, 26),
        _ => Color.FromArgb(217, 20, 26)
    };
    public static Color HeroRedRight => _current switch
    {
        AppTheme.BlueGlass => Color.FromArgb(5, 23, 64),
        AppTheme.GreenGlass => Color.FromArgb(2, 46, 34),
        AppTheme.AbstractBlackGold => Color.FromArgb(5, 6, 8),
        _ => Color.FromArgb(201, 20, 25)
    };
    public static Color White => Color.White;
    public static Color ButtonText => _current != AppTheme.Red ? Color.FromArgb(16, 18, 21) : Color.White;
    public static Color TextPrimary => _current == AppTheme.Red ? Color.FromArgb(37, 37, 37) : Color.FromArgb(245, 248, 255);
    public static Color TextSecondary => _current switch
    {
        AppTheme.BlueGlass => Color.FromArgb(188, 216, 255),
        AppTheme.GreenGlass => Color.FromArgb(196, 236, 213),
        AppTheme.AbstractBlackGold => Color.FromArgb(190, 194, 204),
        _ => Color.FromArgb(96, 100, 108)
    };
    public static Color Border => _current switch
    {
        AppTheme.BlueGlass => Color.FromArgb(76, 143, 224),
        AppTheme.GreenGlass => Color.FromArgb(61, 153, 105),
        AppTheme.AbstractBlackGold => Color.FromArgb(180, 144, 25),
        _ => Color.FromArgb(209, 213, 219)
    };
    public static Color ProgressBackground => _current switch
    {
        AppTheme.BlueGlass => Color.FromArgb(8, 27, 63),
        AppTheme.GreenGlass => Color.FromArgb(5, 35, 26),
        AppTheme.AbstractBlackGold => Color.FromArgb(8, 10, 13),
        _ => Color.FromArgb(243, 244, 246)
    };
    /// <summary>
    /// A fixed blue that does not change with the theme.
    /// </summary>
    public static Color FacebookBlue => Color.FromArgb(24, 119, 242);
    /// <summary>
    /// Links turn gold outside the Red theme.
    /// </summary>
    public static Color LinkBlue => _current == AppTheme.Red ? Color.FromArgb(37, 99, 235) : Color.FromArgb(255, 213, 44);
    public static Color FooterBackground => _current switch
    {
        AppTheme.BlueGlass => Color.FromArgb(6, 25, 58),
        AppTheme.GreenGlass => Color.FromArgb(3, 38, 28),
        AppTheme.AbstractBlackGold => Color.FromArgb(7, 9, 11),
        _ => Color.FromArgb(250, 251, 253)
    };
    public static Color Divider => _current switch
    {
        AppTheme.BlueGlass => Color.FromArgb(65, 111, 177),
        AppTheme.GreenGlass => Color.FromArgb(52, 120, 84),
        AppTheme.AbstractBlackGold => Color.FromArgb(124, 100, 22),
        _ => Color.FromArgb(214, 218, 225)
    };

    // GDI+ pixel sizes are the Windows equivalent of web CSS pixel sizes at 100% scale.
    public static Font Regular(float pixels) => new(RegularFamily, pixels, FontStyle.Regular, GraphicsUnit.Pixel);
    /// <summary>
    /// Medium is identical to Regular, with the same family and style. Each factory returns a new
    /// Font that the caller must dispose.
    /// </summary>
    public static Font Medium(float pixels) => new(RegularFamily, pixels, FontStyle.Regular, GraphicsUnit.Pixel);
    public static Font Semibold(float pixels) => new(SemiboldFamily, pixels, FontStyle.Regular, GraphicsUnit.Pixel);
    /// <summary>
    /// Bold uses the display family with a bold style.
    /// </summary>
    public static Font Bold(float pixels) => new(DisplayFamily, pixels, FontStyle.Bold, GraphicsUnit.Pixel);

    /// <summary>
    /// These static initializers run once, on first use of the class, and each one scans the
    /// installed fonts. The chosen families then stay fixed for the life of the process, even if
    /// fonts are installed later.
    /// </summary>
    private static readonly string RegularFamily = ResolveFamily("Segoe UI Variable Text", "Segoe UI", "Inter", "Arial");
    private static readonly string DisplayFamily = ResolveFamily("Segoe UI Variable Display", "Segoe UI", "Inter", "Arial");
    private static readonly string SemiboldFamily = ResolveFamily("Segoe UI Semibold", "Segoe UI Variable Text", "Segoe UI", "Inter", "Arial");

    /// <summary>
    /// Returns the first name in priority order that is installed, compared case-insensitively. For
    /// example, if "Segoe UI Variable Text" is missing but "Segoe UI" is present, the regular
    /// family becomes "Segoe UI". If nothing matches, or enumerating fonts throws, the generic
    /// sans-serif family name is used.
    /// </summary>
    private static string ResolveFamily(params string[] priorities)
    {
        try
        {
            using InstalledFontCollection installed = new();
            // A set is built so that each priority check is a hash lookup rather than a scan of
            // every family.
            var names = installed.Families.Select(family => family.Name)
                .ToHashSet(StringComparer.OrdinalIgnoreCase);
            return priorities.FirstOrDefault(names.Contains) ?? FontFamily.GenericSansSerif.Name;
        }
        catch
        {
            return FontFamily.GenericSansSerif.Name;
        }
    }
}
