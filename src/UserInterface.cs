/*
 * Custom-painted WinForms controls for a themed window: background and banner surfaces, section
 * headers, rounded input frames, icon buttons, a progress bar and footer items. Each control turns
 * on user painting with double buffering and draws itself in OnPaint or OnPaintBackground. Colors,
 * fonts and sizes come from UiTheme, and rounded shapes and icons come from UiDrawing.RoundRect
 * and UiDrawing.DrawIcon. Decorative arcs and ribbons change with UiTheme.IsAbstractBlackGold and
 * UiTheme.IsGlass. The wrapper panels own one child, lay it out inside a rounded ring, and repaint
 * when that child gains or loses focus. Hover, press and progress state live in fields, and each
 * change calls Invalidate to get a repaint.
 */
using System.ComponentModel;
using System.Drawing.Drawing2D;

namespace YouTubeDownloader;

/// <summary>
/// Panel whose background is a vertical gradient from WindowBackground to SurfaceFill, with
/// decorative corner arcs for the two theme variants.
/// </summary>
internal sealed class ThemeSurface : Panel
{
    public ThemeSurface()
    {
        BackColor = UiTheme.WindowBackground;
        // ResizeRedraw repaints the whole client area on resize; without it only newly exposed
        // strips would be redrawn and the stretched gradient would show seams.
        SetStyle(
            ControlStyles.UserPaint
            | ControlStyles.OptimizedDoubleBuffer
            | ControlStyles.AllPaintingInWmPaint
            | ControlStyles.ResizeRedraw,
            true);
    }

    protected override void OnPaintBackground(PaintEventArgs e)
    {
        Rectangle rect = ClientRectangle;
        // LinearGradientBrush throws for an empty rectangle, so nothing is painted while the panel
        // has zero width or height.
        if (rect.Width <= 0 || rect.Height <= 0)
        {
            return;
        }

        using LinearGradientBrush brush = new(
            rect,
            UiTheme.WindowBackground,
            UiTheme.SurfaceFill,
            LinearGradientMode.Vertical);
        e.Graphics.FillRectangle(brush, rect);

        // Checked before IsGlass, so the black-gold arcs win if both flags are set.
        if (UiTheme.IsAbstractBlackGold)
        {
            using Pen linePen = new(Color.FromArgb(120, UiTheme.PrimaryRedHover), 2f);
            using Pen glowPen = new(Color.FromArgb(65, UiTheme.PrimaryRed), 18f);
            // Each arc is drawn twice with the same bounds, first with the wide translucent glow
            // pen and then with the thin line pen, so the line sits centered in a halo. The bounds
            // are offset from Width and start above the top edge, keeping the arc pinned to the
            // top-right corner.
            e.Graphics.DrawArc(
                glowPen,
                Width - 530,
                -160,
                700,
                400,
                155,
                145);
            e.Graphics.DrawArc(
                linePen,
                Width - 530,
                -160,
                700,
                400,
                155,
                145);
            // The second pair is offset from Height and starts left of the control, so it hugs the
            // bottom-left corner whatever the size.
            e.Graphics.DrawArc(
                glowPen,
                -260,
                Height - 190,
                630,
                330,
                270,
                125);
            e.Graphics.DrawArc(
                linePen,
                -260,
                Height - 190,
                630,
                330,
                270,
                125);
        }
        else if (UiTheme.IsGlass)
        {
            using Pen linePen = new(Color.FromArgb(45, UiTheme.PrimaryRedHover), 1f);
            // The glass variant draws only thin, faint arcs in the same two corners, with no glow
            // pass.
            e.Graphics.DrawArc(linePen, Width - 360, -120, 420, 270, 170, 140);
            e.Graphics.DrawArc(linePen, -160, Height - 170, 380, 260, 260, 120);
        }
    }
}

/// <summary>
/// Banner panel that paints a three-stop horizontal gradient, theme-dependent arcs or ribbons, a
/// staggered dot grid and a tilted rounded frame holding a triangle near its right edge.
/// </summary>
internal sealed class HeroBanner : Panel
{
    public HeroBanner()
    {
        SetStyle(
            ControlStyles.UserPaint
            | ControlStyles.OptimizedDoubleBuffer
            | ControlStyles.AllPaintingInWmPaint
            | ControlStyles.SupportsTransparentBackColor,
            true);
    }

    protected override void OnPaintBackground(PaintEventArgs e)
    {
        Rectangle rect = ClientRectangle;
        if (rect.Width <= 0 || rect.Height <= 0)
        {
            return;
        }

        // The ColorBlend replaces the brush's two end colors and places HeroRedMiddle at 52% of
        // the width rather than the exact middle.
        e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
        using LinearGradientBrush brush = new(
            rect,
            UiTheme.HeroRedLeft,
            UiTheme.HeroRedRight,
            LinearGradientMode.Horizontal)
        {
            InterpolationColors = new ColorBlend
            {
                Colors =
                [
                    UiTheme.HeroRedLeft,
                    UiTheme.HeroRedMiddle,
                    UiTheme.HeroRedRight
                ],
                Positions = [0f, 0.52f, 1f]
            }
        };
        e.Graphics.FillRectangle(brush, rect);

        if (UiTheme.IsAbstractBlackGold)
        {
            using Pen glowPen = new(
                Color.FromArgb(70, UiTheme.PrimaryRed),
                18f);
            using Pen sheenPen = new(
                UiTheme.PrimaryRedHover,
                2.4f);
            using Pen fillPen = new(
                Color.FromArgb(95, UiTheme.White),
                1.15f);
            // Same glow-then-sheen pairing as ThemeSurface. The second arc is placed at 22% of
            // Width, so on a 1000-pixel banner it starts at X 220.
            e.Graphics.DrawArc(
                glowPen,
                Width - 505,
                -125,
                555,
                310,
                150,
                145);
            e.Graphics.DrawArc(
                sheenPen,
                Width - 505,
                -125,
                555,
                310,
                150,
                145);
            e.Graphics.DrawArc(
                glowPen,
                Width * 0.22f,
                -145f,
                520f,
                370f,
                10f,
                145f);
            e.Graphics.DrawArc(
                fillPen,
                Width * 0.22f,
                -145f,
                520f,
                370f,
                10f,
                145f);

            // Translate first, then rotate, so the 13-degree turn pivots around the point 180 px
            // left of the right edge and 94 px down. The frame rectangle is laid out roughly
            // centered on that origin.
            e.Graphics.TranslateTransform(Width - 180, 94);
            e.Graphics.RotateTransform(13f);
            using GraphicsPath frame = UiDrawing.RoundRect(
                new RectangleF(-76f, -55f, 155f, 110f),
                28f);
            using LinearGradientBrush frameBrush = new(
                new RectangleF(-76f, -55f, 155f, 110f),
                Color.FromArgb(110, 44, 45, 47),
                Color.FromArgb(35, 10, 11, 13),
                LinearGradientMode.ForwardDiagonal);
            using Pen framePen = new(Color.FromArgb(155, UiTheme.PrimaryRed), 1.4f);
            // The frame is filled before its outline is drawn so the red border stays on top of
            // the translucent fill.
            e.Graphics.FillPath(frameBrush, frame);
            e.Graphics.DrawPath(framePen, frame);
            using SolidBrush accentBrush = new(UiTheme.PrimaryRedHover);
            // A right-pointing triangle with its apex at (38, 0) in the rotated frame's
            // coordinates.
            e.Graphics.FillPolygon(
                accentBrush,
                [new PointF(-13f, -27f), new PointF(-13f, 27f), new PointF(38f, 0f)]);
            // Clears the rotation so the dot grid below is drawn in plain control coordinates.
            e.Graphics.ResetTransform();
        }
        else if (UiTheme.IsGlass)
        {
            using Pen ribbonPen = new(Color.FromArgb(110, UiTheme.PrimaryRedHover), 1.4f);
            using GraphicsPath ribbon = new();
            // Bezier points are fractions of Width and Height, so the ribbons scale with the
            // banner and always end on its right edge.
            ribbon.AddBezier(
                new PointF(Width * 0.42f, Height * 0.88f),
                new PointF(Width * 0.62f, Height * 0.12f),
                new PointF(Width * 0.74f, Height * 0.96f),
                new PointF(Width, Height * 0.23f));
            e.Graphics.DrawPath(ribbonPen, ribbon);
            using GraphicsPath secondRibbon = new();
            secondRibbon.AddBezier(
                new PointF(Width * 0.55f, Height),
                new PointF(Width * 0.72f, Height * 0.18f),
                new PointF(Width * 0.84f, Height * 0.98f),
                new PointF(Width, Height * 0.42f));
            using Pen whiteRibbon = new(Color.FromArgb(80, UiTheme.White), 1f);
            e.Graphics.DrawPath(whiteRibbon, secondRibbon);
            using Pen redRibbon = new(Color.FromArgb(130, UiTheme.PrimaryRed), 2f);
            // This arc is offset from both Width and Height, anchoring it to the bottom-right
            // corner.
            e.Graphics.DrawArc(redRibbon, Width - 320, Height - 112, 330, 210, 205, 105);
        }

        using SolidBrush dotBrush = new(Color.FromArgb(22, UiTheme.White));
        // Drawn in every theme: 7 rows of 12 five-pixel dots, 17 px apart horizontally and 18 px
        // vertically, with odd rows shifted 8 px to stagger them. For example, row 1, dot 0 lands
        // at x = Width - 197, y = 26, and the last dot of an odd row ends 5 px from the right
        // edge.
        for (int row = 0; row < 7; row++)
        {
            for (int dot = 0; dot < 12; dot++)
            {
                int x = Width - 205 + dot * 17 + (row % 2 == 0 ? 0 : 8);
                int y = 8 + row * 18;
                e.Graphics.FillEllipse(dotBrush, x, y, 5, 5);
            }
        }

        // A second tilted frame, drawn in every theme on top of any theme decoration, pivots
        // around a point 148 px from the right edge. Its faint white fill and triangle overlap the
        // black-gold frame when that theme is active.
        e.Graphics.TranslateTransform(Width - 148, 91);
        e.Graphics.RotateTransform(13f);
        // The using blocks dispose each brush and path before the next shape is drawn.
        using (SolidBrush shadow = new(Color.FromArgb(22, UiTheme.White)))
        using (GraphicsPath frame = UiDrawing.RoundRect(new RectangleF(-62, -48, 134, 96), 22))
        {
            e.Graphics.FillPath(shadow, frame);
        }

        using (SolidBrush inner = new(Color.FromArgb(34, UiTheme.White)))
        {
            e.Graphics.FillPolygon(
                inner,
                [new PointF(-8, -24), new PointF(-8, 24), new PointF(34, 0)]);
        }

        // Removes the translate and rotate before the method returns.
        e.Graphics.ResetTransform();
    }
}

/// <summary>
/// Transparent control that draws a white rounded outline inset from its edges, with the Download
/// icon centered inside it.
/// </summary>
internal sealed class DownloadLogoControl : Control
{
    public DownloadLogoControl()
    {
        SetStyle(
            ControlStyles.UserPaint
            | ControlStyles.OptimizedDoubleBuffer
            | ControlStyles.AllPaintingInWmPaint
            | ControlStyles.SupportsTransparentBackColor,
            true);
        BackColor = Color.Transparent;
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
        // The frame is inset 8 px on each side and 4 px top and bottom, and the icon box is inset
        // a further 24 and 20. A 120x90 control gives a 104x82 frame at (8, 4) and a 56x42 icon
        // box at (32, 24).
        RectangleF frame = new(8, 4, Width - 16, Height - 8);
        using Pen borderPen = new(UiTheme.White, 2.5f);
        using GraphicsPath outline = UiDrawing.RoundRect(frame, 17f);
        e.Graphics.DrawPath(borderPen, outline);
        UiDrawing.DrawIcon(
            e.Graphics,
            UiIcon.Download,
            new RectangleF(frame.X + 24, frame.Y + 20, frame.Width - 48, frame.Height - 40),
            UiTheme.White,
            5f);
    }
}

/// <summary>
/// Header row that fills its cell and draws an icon in a fixed 28 px box on the left, with the
/// title vertically centered to its right.
/// </summary>
internal sealed class SectionHeaderControl : Control
{
    /// <summary>
    /// Title and icon are fixed at construction and read on every paint.
    /// </summary>
    private readonly string _title;
    private readonly UiIcon _icon;

    public SectionHeaderControl(string title, UiIcon icon)
    {
        _title = title;
        _icon = icon;
        Dock = DockStyle.Fill;
        Margin = Padding.Empty;
        Font = UiTheme.Bold(UiTheme.SectionFontSize);
        ForeColor = UiTheme.TextPrimary;
        BackColor = UiTheme.SurfaceFill;
        SetStyle(
            ControlStyles.UserPaint
            | ControlStyles.OptimizedDoubleBuffer
            | ControlStyles.AllPaintingInWmPaint,
            true);
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
        UiDrawing.DrawIcon(
            e.Graphics,
            _icon,
            new RectangleF(2, 6, 28, 28),
            UiTheme.PrimaryRed,
            2.4f);
        // The text starts at x 44, leaving a 14 px gap after the icon, which ends at x 30.
        // Math.Max stops the width going negative when the control is narrower than 44 px, and
        // EndEllipsis cuts long titles with an ellipsis instead of wrapping them.
        TextRenderer.DrawText(
            e.Graphics,
            _title,
            Font,
            new Rectangle(44, 0, Math.Max(0, Width - 44), Height),
            ForeColor,
            TextFormatFlags.Left
            | TextFormatFlags.VerticalCenter
            | TextFormatFlags.EndEllipsis
            | TextFormatFlags.NoPadding);
    }
}

/// <summary>
/// Panel that hosts one input control, insets it, and paints a rounded ring whose color and
/// thickness follow that control's focus.
/// </summary>
internal sealed class RoundedFieldPanel : Panel
{
    private readonly Control _child;

    public RoundedFieldPanel(Control child)
    {
        _child = child;
        BackColor = UiTheme.SurfaceFill;
        SetStyle(
            ControlStyles.UserPaint
            | ControlStyles.OptimizedDoubleBuffer
            | ControlStyles.AllPaintingInWmPaint
            | ControlStyles.ResizeRedraw,
            true);
        // Focus changes happen on the child, not on this panel, so these handlers force the
        // repaint that switches the ring between its focused and normal look.
        child.Enter += (_, _) => Invalidate();
        child.Leave += (_, _) => Invalidate();
        Controls.Add(child);
    }

    protected override void OnLayout(LayoutEventArgs levent)
    {
        base.OnLayout(levent);
        // The child is inset 22 px left and right and 10 px top and bottom, with Math.Max keeping
        // both sizes at least 1. A 300x50 panel gives the child 256x30 at (22, 10).
        _child.Bounds = new Rectangle(
            22,
            10,
            Math.Max(1, Width - 44),
            Math.Max(1, Height - 20));
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
        // The ring is made by filling the outer rounded shape with the border color and then
        // filling a shape shrunk by lineWidth with InputFill. Its radius shrinks by the same
        // amount so the corners stay concentric. When focused, the ring is 2 px in
        // PrimaryRedHover; otherwise it is 1.5 px in Border.
        float lineWidth = _child.Focused ? 2f : 1.5f;
        using GraphicsPath border = UiDrawing.RoundRect(
            new RectangleF(0, 0, Width, Height),
            UiTheme.CornerRadius);
        using SolidBrush borderBrush = new(
            _child.Focused ? UiTheme.PrimaryRedHover : UiTheme.Border);
        e.Graphics.FillPath(borderBrush, border);

        using GraphicsPath inner = UiDrawing.RoundRect(
            new RectangleF(
                lineWidth,
                lineWidth,
                Width - lineWidth * 2,
                Height - lineWidth * 2),
            UiTheme.CornerRadius - lineWidth);
        using SolidBrush fillBrush = new(UiTheme.InputFill);
        e.Graphics.FillPath(fillBrush, inner);
        // Called last so any Paint handlers draw over the ring.
        base.OnPaint(e);
    }
}

/// <summary>
/// Same ring scheme as RoundedFieldPanel, wrapped around a ComboBox.
/// </summary>
internal sealed class RoundedComboPanel : Panel
{
    private readonly ComboBox _combo;

    public RoundedComboPanel(ComboBox combo)
    {
        _combo = combo;
        BackColor = UiTheme.SurfaceFill;
        SetStyle(
            ControlStyles.UserPaint
            | ControlStyles.OptimizedDoubleBuffer
            | ControlStyles.AllPaintingInWmPaint
            | ControlStyles.ResizeRedraw,
            true);
        Controls.Add(combo);
        combo.Enter += (_, _) => Invalidate();
        combo.Leave += (_, _) => Invalidate();
    }

    protected override void OnLayout(LayoutEventArgs levent)
    {
        base.OnLayout(levent);
        // A ComboBox's height follows its font, so the combo keeps its PreferredHeight and is
        // centered instead of stretched. A 50 px panel with a preferred height of 23 puts its top
        // at (50 - 23) / 2 = 13, with a 15 px inset on each side.
        int preferredHeight = _combo.PreferredHeight;
        _combo.Bounds = new Rectangle(
            15,
            Math.Max(1, (Height - preferredHeight) / 2),
            Math.Max(1, Width - 30),
            preferredHeight);
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
        float lineWidth = _combo.Focused ? 2f : 1.5f;
        using GraphicsPath border = UiDrawing.RoundRect(
            new RectangleF(0, 0, Width, Height),
            UiTheme.CornerRadius);
        using SolidBrush borderBrush = new(
            _combo.Focused ? UiTheme.PrimaryRedHover : UiTheme.Border);
        e.Graphics.FillPath(borderBrush, border);

        using GraphicsPath inner = UiDrawing.RoundRect(
            new RectangleF(
                lineWidth,
                lineWidth,
                Width - lineWidth * 2,
                Height - lineWidth * 2),
            UiTheme.CornerRadius - lineWidth);
        using SolidBrush fillBrush = new(UiTheme.InputFill);
        e.Graphics.FillPath(fillBrush, inner);
        base.OnPaint(e);
    }
}

/// <summary>
/// Owner-drawn button that fills a rounded shape and centers its icon and text together as one
/// block. Its look depends on Enabled, Primary, hover and press.
/// </summary>
internal sealed class RoundedIconButton : Button
{
    /// <summary>
    /// Set by the mouse overrides below and read only in OnPaint.
    /// </summary>
    private bool _hovered;
    private bool _pressed;
    private bool _primary;
    private int _iconSize = 30;
    private int _contentGap = 13;

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public UiIcon IconKind { get; set; } = UiIcon.Download;

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool Primary
    {
        get => _primary;
        set
        {
            _primary = value;
            Invalidate();
        }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public int IconSize
    {
        get => _iconSize;
        set
        {
            // Values below 16 are stored as 16.
            _iconSize = Math.Max(16, value);
            Invalidate();
        }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public int ContentGap
    {
        get => _contentGap;
        set
        {
            // Values below 4 are stored as 4.
            _contentGap = Math.Max(4, value);
            Invalidate();
        }
    }

    public RoundedIconButton()
    {
        FlatStyle = FlatStyle.Flat;
        FlatAppearance.BorderSize = 0;
        UseVisualStyleBackColor = false;
        Cursor = Cursors.Hand;
        Font = UiTheme.Semibold(UiTheme.ActionButtonFontSize);
        SetStyle(
            ControlStyles.UserPaint
            | ControlStyles.OptimizedDoubleBuffer
            | ControlStyles.AllPaintingInWmPaint
            | ControlStyles.ResizeRedraw,
            true);
    }

    protected override void OnMouseEnter(EventArgs e)
    {
        _hovered = true;
        Invalidate();
        base.OnMouseEnter(e);
    }

    protected override void OnMouseLeave(EventArgs e)
    {
        // Leaving also clears the pressed flag, so dragging off while holding the button drops the
        // pressed look.
        _hovered = _pressed = false;
        Invalidate();
        base.OnMouseLeave(e);
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
        // Only the left button sets the pressed look, but every press triggers a repaint.
        if (e.Button == MouseButtons.Left)
        {
            _pressed = true;
        }
        Invalidate();
        base.OnMouseDown(e);
    }

    protected override void OnMouseUp(MouseEventArgs e)
    {
        _pressed = false;
        Invalidate();
        base.OnMouseUp(e);
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
        // Clearing to SurfaceFill fills the corners outside the rounded outline with the surface
        // color so they blend with the parent.
        e.Graphics.Clear(UiTheme.SurfaceFill);
        // The disabled state takes priority over Primary for the text color.
        Color foreColor = !Enabled
            ? Color.FromArgb(145, 149, 157)
            : Primary
                ? UiTheme.ButtonText
                : UiTheme.TextPrimary;
        using GraphicsPath outline = UiDrawing.RoundRect(
            new RectangleF(0.75f, 0.75f, Width - 1.5f, Height - 1.5f),
            UiTheme.CornerRadius);
        // The outline is inset 0.75 px so the 1.1 px border pen isn't clipped at the edges. A
        // disabled button gets a flat gray fill, a primary button gets a diagonal gradient, and
        // any other button gets a surface fill with a border that turns red on hover.
        if (!Enabled)
        {
            using SolidBrush disabledBrush = new(Color.FromArgb(225, 227, 231));
            e.Graphics.FillPath(disabledBrush, outline);
        }
        else if (Primary)
        {
            // Pressed takes priority over hovered. When pressed, both gradient ends use the same
            // color, which gives a flat fill.
            Color start = _pressed
                ? UiTheme.PrimaryButtonPressed
                : _hovered
                    ? UiTheme.PrimaryButtonHover
                    : UiTheme.PrimaryButtonFill;
            Color end = _pressed ? UiTheme.PrimaryButtonPressed : UiTheme.PrimaryButtonEnd;
            using LinearGradientBrush brush = new(
                ClientRectangle,
                start,
                end,
                LinearGradientMode.ForwardDiagonal);
            e.Graphics.FillPath(brush, outline);
        }
        else
        {
            using SolidBrush fill = new(UiTheme.SurfaceFill);
            using Pen border = new(
                _hovered ? UiTheme.PrimaryRed : UiTheme.Border,
                1.1f);
            e.Graphics.FillPath(fill, outline);
            e.Graphics.DrawPath(border, outline);
        }

        // The icon, gap and text are centered as one block. At width 200, with IconSize 30, gap 13
        // and text 80 px wide, contentWidth is 123, startX is 38.5, and the text is drawn at x
        // (int)81.5 = 81.
        Size textSize = TextRenderer.MeasureText(
            Text,
            Font,
            Size.Empty,
            TextFormatFlags.NoPadding);
        int contentWidth = IconSize + ContentGap + textSize.Width;
        float startX = (Width - contentWidth) / 2f;
        float iconY = (Height - IconSize) / 2f;
        UiDrawing.DrawIcon(
            e.Graphics,
            IconKind,
            new RectangleF(startX, iconY, IconSize, IconSize),
            Primary ? UiTheme.ButtonText : UiTheme.PrimaryRed,
            2.5f);
        // NoPrefix shows an ampersand as itself instead of as a mnemonic underline.
        TextRenderer.DrawText(
            e.Graphics,
            Text,
            Font,
            new Point((int)(startX + IconSize + ContentGap), (Height - textSize.Height) / 2),
            foreColor,
            TextFormatFlags.Left
            | TextFormatFlags.NoPrefix
            | TextFormatFlags.NoPadding);
    }
}

/// <summary>
/// Progress bar with a 16 px rounded track, vertically centered, filled from the left in proportion
/// to Value out of 100.
/// </summary>
internal sealed class ModernProgressBar : Control
{
    private int _value;

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public int Value
    {
        get => _value;
        set
        {
            // Out-of-range values are pinned rather than rejected: 150 becomes 100 and -5 becomes
            // 0.
            _value = Math.Clamp(value, 0, 100);
            Invalidate();
        }
    }

    public ModernProgressBar()
    {
        SetStyle(
            ControlStyles.UserPaint
            | ControlStyles.OptimizedDoubleBuffer
            | ControlStyles.AllPaintingInWmPaint
            | ControlStyles.ResizeRedraw,
            true);
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
        // The track is centered vertically, and Math.Max keeps its top at 0.5 or more when the
        // control is shorter than 16 px.
        RectangleF track = new(
            0.5f,
            Math.Max(0.5f, (Height - 16f) / 2f),
            Width - 1f,
            16f);
        using GraphicsPath trackPath = UiDrawing.RoundRect(track, 8f);
        using SolidBrush trackBrush = new(UiTheme.ProgressBackground);
        using Pen trackBorder = new(UiTheme.Border, 1f);
        e.Graphics.FillPath(trackBrush, trackPath);
        e.Graphics.DrawPath(trackBorder, trackPath);

        // At 0 only the empty track shows. The fill is at least 16 px wide so its 8 px rounded
        // corners form a full cap: on a 400 px track, Value 2 gives 8 px, raised to 16, and Value
        // 50 gives 200.
        if (Value > 0)
        {
            RectangleF fillRect = new(
                track.X,
                track.Y,
                Math.Max(16f, track.Width * Value / 100f),
                track.Height);
            using GraphicsPath fillPath = UiDrawing.RoundRect(fillRect, 8f);
            using LinearGradientBrush fillBrush = new(
                fillRect,
                UiTheme.PrimaryRedHover,
                UiTheme.PrimaryRedDark,
                LinearGradientMode.Horizontal);
            e.Graphics.FillPath(fillBrush, fillPath);
        }
    }
}

/// <summary>
/// Footer panel that paints a horizontal gradient from FooterBackground to WindowBackground.
/// </summary>
internal sealed class FooterSurface : Panel
{
    public FooterSurface()
    {
        BackColor = UiTheme.FooterBackground;
        SetStyle(
            ControlStyles.UserPaint
            | ControlStyles.OptimizedDoubleBuffer
            | ControlStyles.AllPaintingInWmPaint,
            true);
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        using LinearGradientBrush brush = new(
            ClientRectangle,
            UiTheme.FooterBackground,
            UiTheme.WindowBackground,
            LinearGradientMode.Horizontal);
        e.Graphics.FillRectangle(brush, ClientRectangle);
        using Pen topLine = new(UiTheme.Divider);
        // A one-pixel Divider line along the top edge separates the footer from the content above
        // it.
        e.Graphics.DrawLine(topLine, 0, 0, Width, 0);
        base.OnPaint(e);
    }
}

/// <summary>
/// Transparent control that draws two fixed lines of text as a vertically centered block, with part
/// of the first line drawn in LinkBlue.
/// </summary>
internal sealed class BrandTextControl : Control
{
    /// <summary>
    /// This control creates these fonts per instance and disposes them in Dispose.
    /// </summary>
    private readonly Font _firstLineFont = UiTheme.Regular(UiTheme.FooterFontSize);
    private readonly Font _secondLineFont = UiTheme.Regular(UiTheme.FooterSecondaryFontSize);

    public BrandTextControl()
    {
        Dock = DockStyle.Fill;
        Margin = Padding.Empty;
        SetStyle(
            ControlStyles.UserPaint
            | ControlStyles.OptimizedDoubleBuffer
            | ControlStyles.AllPaintingInWmPaint
            | ControlStyles.SupportsTransparentBackColor,
            true);
        BackColor = Color.Transparent;
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        // Both line heights are measured on every paint. The block height is the first line plus
        // the second plus a 2 px gap, and top centers that block, clamped at 0. At Height 60 with
        // lines of 20 and 17 px, top is 10 and the second line sits at 32.
        int firstHeight = TextRenderer.MeasureText(
            "Powered by @SampleStudio",
            _firstLineFont,
            Size.Empty,
            TextFormatFlags.NoPadding).Height;
        int secondHeight = TextRenderer.MeasureText(
            "All rights reserved 2026",
            _secondLineFont,
            Size.Empty,
            TextFormatFlags.NoPadding).Height;
        int top = Math.Max(0, (Height - firstHeight - secondHeight - 2) / 2);
        // The leading run is measured so the colored run starts exactly where it ends. Both
        // measuring and drawing use NoPadding, so the two widths agree.
        Size firstLeadingTextSize = TextRenderer.MeasureText(
            "Powered by ",
            _firstLineFont,
            Size.Empty,
            TextFormatFlags.NoPadding);
        TextRenderer.DrawText(
            e.Graphics,
            "Powered by ",
            _firstLineFont,
            new Point(0, top),
            UiTheme.TextPrimary,
            TextFormatFlags.Left
            | TextFormatFlags.Top
            | TextFormatFlags.NoPrefix
            | TextFormatFlags.NoPadding);
        TextRenderer.DrawText(
            e.Graphics,
            "@SampleStudio",
            _firstLineFont,
            new Point(firstLeadingTextSize.Width, top),
            UiTheme.LinkBlue,
            TextFormatFlags.Left
            | TextFormatFlags.Top
            | TextFormatFlags.NoPrefix
            | TextFormatFlags.NoPadding);
        TextRenderer.DrawText(
            e.Graphics,
            "All rights reserved 2026",
            _secondLineFont,
            new Point(0, top + firstHeight + 2),
            UiTheme.TextPrimary,
            TextFormatFlags.Left
            | TextFormatFlags.Top
            | TextFormatFlags.NoPrefix
            | TextFormatFlags.NoPadding);
    }

    /// <summary>
    /// Disposes the two fonts this control created; the inherited Font property isn't touched here.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            _firstLineFont.Dispose();
            _secondLineFont.Dispose();
        }
        base.Dispose(disposing);
    }
}

/// <summary>
/// Footer cell that draws a 30 px icon and its text, centered together as a block.
/// </summary>
internal sealed class FooterItemControl : Control
{
    private readonly string _text;
    private readonly UiIcon _icon;

    public FooterItemControl(string text, UiIcon icon)
    {
        SetStyle(
            ControlStyles.UserPaint
            | ControlStyles.OptimizedDoubleBuffer
            | ControlStyles.AllPaintingInWmPaint
            | ControlStyles.SupportsTransparentBackColor,
            true);
        _text = text;
        _icon = icon;
        Dock = DockStyle.Fill;
        Margin = Padding.Empty;
        BackColor = Color.Transparent;
        Font = UiTheme.Regular(UiTheme.FooterSecondaryFontSize);
        ForeColor = UiTheme.TextPrimary;
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
        Size textSize = TextRenderer.MeasureText(
            _text,
            Font,
            Size.Empty,
            TextFormatFlags.NoPadding);
        // 39 is the 30 px icon plus the 9 px gap used when drawing the text below. iconX is
        // clamped to at least 2 so wide text still starts near the left edge. At width 200 with
        // text 100 px wide, the total is 139, iconX is 30 and the text is drawn at x 69.
        int totalWidth = 39 + textSize.Width;
        int iconX = Math.Max(2, (Width - totalWidth) / 2);
        int iconY = (Height - 30) / 2;
        UiDrawing.DrawIcon(
            e.Graphics,
            _icon,
            new RectangleF(iconX, iconY, 30, 30),
            UiTheme.TextPrimary,
            2f);
        TextRenderer.DrawText(
            e.Graphics,
            _text,
            Font,
            new Point(
                iconX + 30 + 9,
                (Height - textSize.Height) / 2),
            UiTheme.TextPrimary,
            TextFormatFlags.Left
            | TextFormatFlags.NoPrefix
            | TextFormatFlags.NoPadding);
    }
}
