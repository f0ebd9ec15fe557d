/*
 * Draws the app's vector UI shapes with GDI+. RoundRect builds a rounded-rectangle outline for
 * callers to fill or stroke. DrawIcon paints one small line icon into a rectangle with a single
 * color and stroke width. Icon geometry mixes fractions of the bounds with fixed pixel offsets, so
 * the shapes scale only partly with their rectangle.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace YouTubeDownloader;

internal static class UiDrawing
{
    /// <summary>
    /// Returns a new path that the caller owns and should dispose. GraphicsPath joins consecutive
    /// arcs with straight segments, so adding four corner arcs in clockwise order produces the
    /// whole outline.
    /// </summary>
    public static GraphicsPath RoundRect(RectangleF bounds, float radius)
    {
        // Clamps the corner diameter to the shorter side so the arcs never overlap. For a 100x40
        // rectangle, radius 9 gives diameter 18. Radius 30 gives 60, which is cut to 40, so the
        // short sides become fully round.
        var diameter = Math.Min(radius * 2f, Math.Min(bounds.Width, bounds.Height));
        GraphicsPath path = new();
        // A zero or negative radius, or an empty rectangle, falls back to square corners.
        if (diameter <= 0)
        {
            path.AddRectangle(bounds);
            return path;
        }

        // One square arc box is reused for every corner. It moves to the top-right, then
        // bottom-right, then bottom-left, matching the start angles 270, 0 and 90.
        var arc = new RectangleF(bounds.X, bounds.Y, diameter, diameter);
        path.AddArc(arc, 180, 90);
        arc.X = bounds.Right - diameter;
        path.AddArc(arc, 270, 90);
        arc.Y = bounds.Bottom - diameter;
        path.AddArc(arc, 0, 90);
        arc.X = bounds.X;
        path.AddArc(arc, 90, 90);
        // Closing the figure adds the left edge from the last arc back to the first.
        path.CloseFigure();
        return path;
    }

    /// <summary>
    /// The pen uses round caps and joins so that short strokes end softly. The brush is used only
    /// for the music note heads. Icon values without a case draw nothing.
    /// </summary>
    public static void DrawIcon(Graphics graphics, UiIcon icon, RectangleF bounds, Color color, float stroke)
    {
        using Pen pen = new(color, stroke)
        {
            StartCap = LineCap.Round,
            EndCap = LineCap.Round,
            LineJoin = LineJoin.Round
        };
        using SolidBrush brush = new(color);

        switch (icon)
        {
            case UiIcon.Link:
                graphics.DrawArc(pen, bounds.X + 1, bounds.Y + bounds.Height * 0.36F, bounds.Width * 0.54F, bounds.Height * 0.45F, 125, 220);
                graphics.DrawArc(pen, bounds.X + bounds.Width * 0.43F, bounds.Y + bounds.Height * 0.18F, bounds.Width * 0.54F, bounds.Height * 0.45F, -55, 220);
                graphics.DrawLine(pen, bounds.X + bounds.Width * 0.34F, bounds.Y + bounds.Height * 0.66F, bounds.X + bounds.Width * 0.68F, bounds.Y + bounds.Height * 0.34F);
                break;
            case UiIcon.Folder:
                using (GraphicsPath path = new())
                {
                    // Six points trace a folder with a raised tab on the upper left, inset 2 px at
                    // the sides and 3 px at the bottom.
                    path.AddPolygon(new PointF[]
                    {
                        new(bounds.X + 2, bounds.Y + bounds.Height * 0.28F),
                        new(bounds.X + bounds.Width * 0.38F, bounds.Y + bounds.Height * 0.28F),
                        new(bounds.X + bounds.Width * 0.47F, bounds.Y + bounds.Height * 0.39F),
                        new(bounds.Right - 2, bounds.Y + bounds.Height * 0.39F),
                        new(bounds.Right - 2, bounds.Bottom - 3),
                        new(bounds.X + 2, bounds.Bottom - 3)
                    });
                    path.CloseFigure();
                    graphics.DrawPath(pen, path);
                }
                break;
            case UiIcon.Music:
                graphics.DrawLine(pen, bounds.X + bounds.Width * 0.46F, bounds.Y + 3, bounds.X + bounds.Width * 0.46F, bounds.Bottom - 6);
                graphics.DrawLine(pen, bounds.X + bounds.Width * 0.46F, bounds.Y + 3, bounds.Right - 3, bounds.Y);
                graphics.DrawLine(pen, bounds.Right - 3, bounds.Y, bounds.Right - 3, bounds.Bottom - 10);
                // The two filled ellipses are the note heads, placed at the lower ends of the two
                // stems.
                graphics.FillEllipse(brush, bounds.X + 1, bounds.Bottom - 9, bounds.Width * 0.45F, bounds.Height * 0.30F);
                graphics.FillEllipse(brush, bounds.Right - bounds.Width * 0.42F, bounds.Bottom - 13, bounds.Width * 0.42F, bounds.Height * 0.30F);
                break;
            case UiIcon.Quality:
                for (var i = 0; i < 5; i++)
                {
                    // Five bars are spread evenly across the width, inset 3 px on each side. With
                    // a width of 24 they sit at X+3, 7.5, 12, 16.5 and 21.
                    var x = bounds.X + 3 + (bounds.Width - 6) * i / 4F;
                    // Half-heights are symmetric about the vertical center: 20%, 34%, 48%, 34% and
                    // 20% of the height, so the middle bar is tallest.
                    var height = (i == 2 ? 0.48F : i is 1 or 3 ? 0.34F : 0.20F) * bounds.Height;
                    graphics.DrawLine(pen, x, bounds.Y + bounds.Height / 2F - height, x, bounds.Y + bounds.Height / 2F + height);
                }
                break;
            case UiIcon.Clipboard:
                graphics.DrawRectangle(pen, bounds.X + 5, bounds.Y + 5, bounds.Width - 10, bounds.Height - 7);
                graphics.DrawRectangle(pen, bounds.X + bounds.Width * 0.36F, bounds.Y + 2, bounds.Width * 0.28F, 6);
                // Three text lines, 5 px apart, starting 12 px below the top.
                for (var i = 0; i < 3; i++)
                {
                    graphics.DrawLine(pen, bounds.X + 9, bounds.Y + 12 + i * 5, bounds.Right - 8, bounds.Y + 12 + i * 5);
                }
                break;
            case UiIcon.Download:
                // A shaft ends 9 px above the bottom. Two strokes angle up from that point to form
                // the arrowhead, and a base line runs 3 px above the bottom.
                graphics.DrawLine(pen, bounds.X + bounds.Width / 2F, bounds.Y + 2, bounds.X + bounds.Width / 2F, bounds.Bottom - 9);
                graphics.DrawLine(pen, bounds.X + bounds.Width / 2F, bounds.Bottom - 9, bounds.X + 5, bounds.Bottom - 17);
                graphics.DrawLine(pen, bounds.X + bounds.Width / 2F, bounds.Bottom - 9, bounds.Right - 5, bounds.Bottom - 17);
                graphics.DrawLine(pen, bounds.X + 4, bounds.Bottom - 3, bounds.Right - 4, bounds.Bottom - 3);
                break;
            case UiIcon.Facebook:
                // Ignores the color argument: the circle is always FacebookBlue and the letter is
                // always white.
                using (SolidBrush b = new(UiTheme.FacebookBlue))
                {
                    graphics.FillEllipse(b, bounds);
                }
                // Font height is 58% of the bounds height, but never below 9 px.
                using (var f = UiTheme.Bold(Math.Max(9, bounds.Height * 0.58F)))
                {
                    TextRenderer.DrawText(graphics, "f", f, Rectangle.Round(bounds), UiTheme.White,
                        TextFormatFlags.HorizontalCenter | TextFormatFlags.Bottom | TextFormatFlags.NoPadding);
                }
                break;
            case UiIcon.Shield:
                using (GraphicsPath shield = new())
                {
                    // Repeating the first point closes the shield outline without CloseFigure.
                    shield.AddLines(new PointF[]
                    {
                        new(bounds.X + bounds.Width / 2F, bounds.Y + 2),
                        new(bounds.Right - 3, bounds.Y + 6),
                        new(bounds.Right - 4, bounds.Y + bounds.Height * 0.57F),
                        new(bounds.X + bounds.Width / 2F, bounds.Bottom - 2),
                        new(bounds.X + 4, bounds.Y + bounds.Height * 0.57F),
                        new(bounds.X + 3, bounds.Y + 6),
                        new(bounds.X + bounds.Width / 2F, bounds.Y + 2)
                    });
                    graphics.DrawPath(pen, shield);
                }
                // These two strokes draw a check mark inside the shield.
                graphics.DrawLine(pen, bounds.X + bounds.Width * 0.32F, bounds.Y + bounds.Height * 0.50F, bounds.X + bounds.Width * 0.46F, bounds.Y + bounds.Height * 0.64F);
                graphics.DrawLine(pen, bounds.X + bounds.Width * 0.46F, bounds.Y + bounds.Height * 0.64F, bounds.X + bounds.Width * 0.72F, bounds.Y + bounds.Height * 0.35F);
                break;
        }
    }
}
