// Stand-in, not part of the program: QuestPDF's fluent calls as PdfExportService makes them. Each
// call puts an element (see Elements.cs) into the container it is called on and hands back the
// container inside it.
using QuestPDF.Elements;
using QuestPDF.Helpers;
using QuestPDF.Infrastructure;

namespace QuestPDF.Fluent;

public sealed class PageDescriptor
{
    internal PageSize PageSize { get; private set; } = PageSizes.A4;
    internal float MarginPoints { get; private set; }
    internal TextStyle DefaultStyle { get; private set; } = TextStyle.Default;
    internal Slot HeaderSlot { get; } = new();
    internal Slot ContentSlot { get; } = new();
    internal Slot FooterSlot { get; } = new();

    public void Size(PageSize pageSize) => PageSize = pageSize;

    public void Margin(float value, Unit unit = Unit.Point) => MarginPoints = value;

    public void DefaultTextStyle(Func<TextStyle, TextStyle> handler) => DefaultStyle = handler(TextStyle.Default);

    public IContainer Header() => HeaderSlot;

    public IContainer Content() => ContentSlot;

    public IContainer Footer() => FooterSlot;
}

public static class TextStyleExtensions
{
    public static TextStyle FontSize(this TextStyle style, float value) => style with { Size = value };
}

public sealed class TextSpanDescriptor
{
    private readonly TextRun _run;

    internal TextSpanDescriptor(TextRun run) => _run = run;

    public TextSpanDescriptor FontSize(float value)
    {
        _run.Size = value;
        return this;
    }

    public TextSpanDescriptor Bold()
    {
        _run.Bold = true;
        return this;
    }
}

public sealed class TextDescriptor
{
    private readonly TextBlock _block;

    internal TextDescriptor(TextBlock block) => _block = block;

    private TextSpanDescriptor Add(TextRun run)
    {
        _block.Runs.Add(run);
        return new TextSpanDescriptor(run);
    }

    public TextSpanDescriptor Span(string? text) => Add(new TextRun { Text = text ?? string.Empty });

    public TextSpanDescriptor Line(string? text) => Add(new TextRun { Text = text ?? string.Empty, LineBreakAfter = true });

    public TextSpanDescriptor CurrentPageNumber() => Add(new TextRun { Kind = RunKind.PageNumber });

    public TextSpanDescriptor TotalPages() => Add(new TextRun { Kind = RunKind.TotalPages });
}

public sealed class ImageDescriptor
{
    internal ImageDescriptor() { }

    /// <summary>The image is always scaled to fit the width and height it is given.</summary>
    public ImageDescriptor FitArea() => this;
}

public sealed class ColumnDescriptor
{
    private readonly ColumnElement _column;

    internal ColumnDescriptor(ColumnElement column) => _column = column;

    public IContainer Item()
    {
        var slot = new Slot();
        _column.Items.Add(slot);
        return slot;
    }
}

public sealed class TableColumnsDefinitionDescriptor
{
    private readonly TableElement _table;

    internal TableColumnsDefinitionDescriptor(TableElement table) => _table = table;

    public void ConstantColumn(float width) => _table.Columns.Add((true, width));

    public void RelativeColumn(float size = 1) => _table.Columns.Add((false, size));
}

public sealed class TableCellDescriptor
{
    private readonly List<Slot> _cells;

    internal TableCellDescriptor(List<Slot> cells) => _cells = cells;

    public IContainer Cell()
    {
        var slot = new Slot();
        _cells.Add(slot);
        return slot;
    }
}

public sealed class TableDescriptor
{
    private readonly TableElement _table;

    internal TableDescriptor(TableElement table) => _table = table;

    public void ColumnsDefinition(Action<TableColumnsDefinitionDescriptor> handler) => handler(new TableColumnsDefinitionDescriptor(_table));

    public void Header(Action<TableCellDescriptor> handler) => handler(new TableCellDescriptor(_table.HeaderCells));

    public IContainer Cell() => new TableCellDescriptor(_table.Cells).Cell();
}

public static class ContainerExtensions
{
    private static Slot Slot(IContainer container) => (Slot)container;

    private static IContainer Wrap(IContainer container, Decorator decorator) => Slot(container).Put(decorator).Inner;

    public static IContainer Height(this IContainer container, float value) => Wrap(container, new SizeConstraint { Height = value });

    public static IContainer MaxHeight(this IContainer container, float value) => Wrap(container, new SizeConstraint { MaxHeight = value });

    public static IContainer AlignCenter(this IContainer container) => Wrap(container, new Alignment { Center = true });

    public static IContainer AlignMiddle(this IContainer container) => Wrap(container, new Alignment { Middle = true });

    public static IContainer Padding(this IContainer container, float value) => Wrap(container, new Padding { Horizontal = value, Vertical = value });

    public static IContainer PaddingVertical(this IContainer container, float value) => Wrap(container, new Padding { Vertical = value });

    public static IContainer Border(this IContainer container, float value) => Wrap(container, new Border { Thickness = value });

    /// <summary>Colours the border that the container sits in.</summary>
    public static IContainer BorderColor(this IContainer container, string color)
    {
        if (Slot(container).Owner is Border border)
            border.Color = color;
        return container;
    }

    public static IContainer Background(this IContainer container, string color) => Wrap(container, new Background { Color = color });

    public static void Element(this IContainer container, Action<IContainer> handler) => handler(container);

    public static IContainer Element(this IContainer container, Func<IContainer, IContainer> handler) => handler(container);

    public static TextSpanDescriptor Text(this IContainer container, string? text)
    {
        var block = Slot(container).Put(new TextBlock());
        return new TextDescriptor(block).Span(text);
    }

    public static void Text(this IContainer container, Action<TextDescriptor> handler) =>
        handler(new TextDescriptor(Slot(container).Put(new TextBlock())));

    public static ImageDescriptor Image(this IContainer container, byte[] imageData)
    {
        Slot(container).Put(new ImageElement(imageData));
        return new ImageDescriptor();
    }

    public static void Column(this IContainer container, Action<ColumnDescriptor> handler) =>
        handler(new ColumnDescriptor(Slot(container).Put(new ColumnElement())));

    public static void Table(this IContainer container, Action<TableDescriptor> handler) =>
        handler(new TableDescriptor(Slot(container).Put(new TableElement())));

    public static void PageBreak(this IContainer container) => Slot(container).Put(new PageBreak());
}
