// Stand-in, not part of the program: the layout elements behind the QuestPDF calls of
// PdfExportService (slots, size/alignment/padding/border/background decorators, text, image,
// column, table, page break). Each one measures itself for a width and draws onto PDFsharp's
// XGraphics.
using System.Text.RegularExpressions;
using PdfSharp.Drawing;
using QuestPDF.Infrastructure;

namespace QuestPDF.Elements;

internal sealed class DrawContext
{
    private readonly Dictionary<(double, bool), XFont> _fonts = new();

    public DrawContext(XGraphics graphics) => Graphics = graphics;

    public XGraphics Graphics { get; }
    public int PageNumber { get; set; }
    public int TotalPages { get; set; }
    public TextStyle DefaultStyle { get; set; } = TextStyle.Default;

    public XFont Font(float? size, bool? bold)
    {
        var key = ((double)(size ?? DefaultStyle.Size ?? 12), bold ?? DefaultStyle.Bold ?? false);
        if (!_fonts.TryGetValue(key, out var font))
            _fonts[key] = font = new XFont(FontResolver.Family, key.Item1, key.Item2 ? XFontStyleEx.Bold : XFontStyleEx.Regular);
        return font;
    }

    public static XColor Color(string hex) =>
        XColor.FromArgb(unchecked((int)(0xFF000000 | Convert.ToUInt32(hex.TrimStart('#'), 16))));
}

internal abstract class Element
{
    /// <summary>The size the element takes within the given width and height (height may be infinite).</summary>
    public abstract XSize Measure(DrawContext ctx, double width, double height);

    public abstract void Draw(DrawContext ctx, XRect area);
}

/// <summary>An <see cref="IContainer"/>: holds the one element put into it.</summary>
internal sealed class Slot : Element, IContainer
{
    public Element? Child { get; private set; }
    public Element? Owner { get; init; }

    public T Put<T>(T element) where T : Element
    {
        Child = element;
        return element;
    }

    public override XSize Measure(DrawContext ctx, double width, double height) =>
        Child?.Measure(ctx, width, height) ?? new XSize(0, 0);

    public override void Draw(DrawContext ctx, XRect area) => Child?.Draw(ctx, area);
}

internal abstract class Decorator : Element
{
    protected Decorator() => Inner = new Slot { Owner = this };

    public Slot Inner { get; }
}

internal sealed class SizeConstraint : Decorator
{
    public double? Height { get; init; }
    public double? MaxHeight { get; init; }

    private double Limit(double height) => Math.Min(Height ?? height, MaxHeight ?? double.PositiveInfinity);

    public override XSize Measure(DrawContext ctx, double width, double height)
    {
        var size = Inner.Measure(ctx, width, Limit(height));
        return new XSize(size.Width, Height ?? Math.Min(size.Height, Limit(height)));
    }

    public override void Draw(DrawContext ctx, XRect area) =>
        Inner.Draw(ctx, new XRect(area.X, area.Y, area.Width, Math.Min(area.Height, Limit(area.Height))));
}

internal sealed class Alignment : Decorator
{
    public bool Center { get; init; }
    public bool Middle { get; init; }

    public override XSize Measure(DrawContext ctx, double width, double height)
    {
        var size = Inner.Measure(ctx, width, height);
        return new XSize(Center ? width : size.Width, size.Height);
    }

    public override void Draw(DrawContext ctx, XRect area)
    {
        var size = Inner.Measure(ctx, area.Width, area.Height);
        var x = Center ? area.X + (area.Width - size.Width) / 2 : area.X;
        var y = Middle ? area.Y + (area.Height - size.Height) / 2 : area.Y;
        Inner.Draw(ctx, new XRect(x, y, size.Width, size.Height));
    }
}

internal sealed class Padding : Decorator
{
    public double Horizontal { get; init; }
    public double Vertical { get; init; }

    public override XSize Measure(DrawContext ctx, double width, double height)
    {
        var size = Inner.Measure(ctx, Math.Max(0, width - 2 * Horizontal), Math.Max(0, height - 2 * Vertical));
        return new XSize(size.Width + 2 * Horizontal, size.Height + 2 * Vertical);
    }

    public override void Draw(DrawContext ctx, XRect area) =>
        Inner.Draw(ctx, new XRect(area.X + Horizontal, area.Y + Vertical,
            Math.Max(0, area.Width - 2 * Horizontal), Math.Max(0, area.Height - 2 * Vertical)));
}

internal sealed class Border : Decorator
{
    public double Thickness { get; init; }
    public string Color { get; set; } = "#000000";

    public override XSize Measure(DrawContext ctx, double width, double height) => Inner.Measure(ctx, width, height);

    public override void Draw(DrawContext ctx, XRect area)
    {
        Inner.Draw(ctx, area);
        ctx.Graphics.DrawRectangle(new XPen(DrawContext.Color(Color), Thickness), area);
    }
}

internal sealed class Background : Decorator
{
    public required string Color { get; init; }

    public override XSize Measure(DrawContext ctx, double width, double height) => Inner.Measure(ctx, width, height);

    public override void Draw(DrawContext ctx, XRect area)
    {
        ctx.Graphics.DrawRectangle(new XSolidBrush(DrawContext.Color(Color)), area);
        Inner.Draw(ctx, area);
    }
}

internal enum RunKind { Text, PageNumber, TotalPages }

internal sealed class TextRun
{
    public RunKind Kind { get; init; }
    public string Text { get; init; } = string.Empty;
    public bool LineBreakAfter { get; init; }
    public float? Size { get; set; }
    public bool? Bold { get; set; }
}

/// <summary>Runs of text laid out left to right, wrapped at spaces to the width.</summary>
internal sealed class TextBlock : Element
{
    public List<TextRun> Runs { get; } = new();

    private sealed record Piece(string Text, XFont Font, double Width);

    private List<(List<Piece> Pieces, double Width, double Height)> Layout(DrawContext ctx, double width)
    {
        var lines = new List<(List<Piece> Pieces, double Width, double Height)>();
        var pieces = new List<Piece>();
        double lineWidth = 0, lineHeight = 0;

        void EndLine()
        {
            lines.Add((pieces, lineWidth, lineHeight));
            pieces = new List<Piece>();
            lineWidth = lineHeight = 0;
        }

        foreach (var run in Runs)
        {
            var font = ctx.Font(run.Size, run.Bold);
            var text = run.Kind switch
            {
                RunKind.PageNumber => ctx.PageNumber.ToString(),
                RunKind.TotalPages => ctx.TotalPages.ToString(),
                _ => run.Text
            };
            lineHeight = Math.Max(lineHeight, font.GetHeight());
            foreach (var word in Regex.Split(text, @"(?<=\s)").Where(w => w.Length > 0))
            {
                var wordWidth = ctx.Graphics.MeasureString(word, font).Width;
                if (pieces.Count > 0 && lineWidth + wordWidth > width)
                {
                    EndLine();
                    lineHeight = font.GetHeight();
                }
                pieces.Add(new Piece(word, font, wordWidth));
                lineWidth += wordWidth;
            }
            if (run.LineBreakAfter)
                EndLine();
        }
        if (pieces.Count > 0 || lines.Count == 0)
            EndLine();
        return lines;
    }

    public override XSize Measure(DrawContext ctx, double width, double height)
    {
        var lines = Layout(ctx, width);
        return new XSize(Math.Min(width, lines.Max(l => l.Width)), lines.Sum(l => l.Height));
    }

    public override void Draw(DrawContext ctx, XRect area)
    {
        var y = area.Y;
        foreach (var line in Layout(ctx, area.Width))
        {
            var x = area.X;
            foreach (var piece in line.Pieces)
            {
                ctx.Graphics.DrawString(piece.Text, piece.Font, XBrushes.Black, x, y, XStringFormats.TopLeft);
                x += piece.Width;
            }
            y += line.Height;
        }
    }
}

internal sealed class ImageElement : Element
{
    private readonly XImage _image;

    public ImageElement(byte[] data) => _image = XImage.FromStream(new MemoryStream(data));

    /// <summary>Scaled to fit both the width and the height (FitArea), keeping its aspect ratio.</summary>
    public override XSize Measure(DrawContext ctx, double width, double height)
    {
        var ratio = (double)_image.PixelHeight / _image.PixelWidth;
        var w = Math.Min(width, double.IsInfinity(height) ? width : height / ratio);
        return new XSize(w, w * ratio);
    }

    public override void Draw(DrawContext ctx, XRect area)
    {
        var size = Measure(ctx, area.Width, area.Height);
        ctx.Graphics.DrawImage(_image, area.X, area.Y, size.Width, size.Height);
    }
}

internal sealed class PageBreak : Element
{
    public override XSize Measure(DrawContext ctx, double width, double height) => new(0, 0);

    public override void Draw(DrawContext ctx, XRect area) { }
}

internal sealed class ColumnElement : Element
{
    public List<Slot> Items { get; } = new();

    public override XSize Measure(DrawContext ctx, double width, double height)
    {
        var sizes = Items.Select(i => i.Measure(ctx, width, height)).ToList();
        return new XSize(sizes.Count == 0 ? 0 : sizes.Max(s => s.Width), sizes.Sum(s => s.Height));
    }

    public override void Draw(DrawContext ctx, XRect area)
    {
        var y = area.Y;
        foreach (var item in Items)
        {
            var height = item.Measure(ctx, area.Width, area.Height).Height;
            item.Draw(ctx, new XRect(area.X, y, area.Width, height));
            y += height;
        }
    }
}

/// <summary>Cells fill the columns row by row; constant columns take their width, relative ones share the rest.</summary>
internal sealed class TableElement : Element
{
    public List<(bool Constant, double Value)> Columns { get; } = new();
    public List<Slot> HeaderCells { get; } = new();
    public List<Slot> Cells { get; } = new();

    /// <summary>One element per row (the header first), so a page can break between rows.</summary>
    public IEnumerable<Element> Rows() =>
        HeaderCells.Concat(Cells).Chunk(Math.Max(1, Columns.Count)).Select(cells => new Row(this, cells));

    private double[] Widths(double width)
    {
        var rest = Math.Max(0, width - Columns.Where(c => c.Constant).Sum(c => c.Value));
        var relative = Columns.Where(c => !c.Constant).Sum(c => c.Value);
        return Columns.Select(c => c.Constant ? c.Value : rest * c.Value / relative).ToArray();
    }

    public override XSize Measure(DrawContext ctx, double width, double height) =>
        new(width, Rows().Sum(r => r.Measure(ctx, width, height).Height));

    public override void Draw(DrawContext ctx, XRect area)
    {
        var y = area.Y;
        foreach (var row in Rows())
        {
            var height = row.Measure(ctx, area.Width, area.Height).Height;
            row.Draw(ctx, new XRect(area.X, y, area.Width, height));
            y += height;
        }
    }

    private sealed class Row(TableElement table, Slot[] cells) : Element
    {
        public override XSize Measure(DrawContext ctx, double width, double height)
        {
            var widths = table.Widths(width);
            return new XSize(width, cells.Select((c, i) => c.Measure(ctx, widths[i], height).Height).DefaultIfEmpty(0).Max());
        }

        public override void Draw(DrawContext ctx, XRect area)
        {
            var widths = table.Widths(area.Width);
            var x = area.X;
            for (var i = 0; i < cells.Length; i++)
            {
                cells[i].Draw(ctx, new XRect(x, area.Y, widths[i], area.Height));
                x += widths[i];
            }
        }
    }
}
