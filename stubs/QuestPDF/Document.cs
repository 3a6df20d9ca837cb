// Stand-in, not part of the program: QuestPDF's Document. GeneratePdf breaks each page's content
// into pages (between column items and table rows, and at page breaks), then draws header, content
// and footer of every page with PDFsharp and saves the file.
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
using QuestPDF.Elements;
using QuestPDF.Infrastructure;

namespace QuestPDF.Fluent;

public sealed class Document : IDocumentContainer
{
    private readonly List<PageDescriptor> _pages = new();

    private Document() { }

    public static Document Create(Action<IDocumentContainer> handler)
    {
        var document = new Document();
        handler(document);
        return document;
    }

    void IDocumentContainer.Page(Action<PageDescriptor> handler)
    {
        var page = new PageDescriptor();
        handler(page);
        _pages.Add(page);
    }

    public void GeneratePdf(string filePath)
    {
        GlobalFontSettings.FontResolver ??= new FontResolver();

        var layouts = new List<(PageDescriptor Page, List<List<(Element Block, double Height)>> Sheets)>();
        foreach (var page in _pages)
        {
            var width = page.PageSize.Width - 2 * page.MarginPoints;
            var ctx = new DrawContext(XGraphics.CreateMeasureContext(new XSize(page.PageSize.Width, page.PageSize.Height), XGraphicsUnit.Point, XPageDirection.Downwards))
            {
                DefaultStyle = page.DefaultStyle
            };
            var contentHeight = page.PageSize.Height - 2 * page.MarginPoints
                - page.HeaderSlot.Measure(ctx, width, double.PositiveInfinity).Height
                - page.FooterSlot.Measure(ctx, width, double.PositiveInfinity).Height;
            layouts.Add((page, Paginate(ctx, Flatten(page.ContentSlot), width, contentHeight)));
        }

        var totalPages = layouts.Sum(l => l.Sheets.Count);
        var pageNumber = 0;
        using var pdf = new PdfDocument();
        foreach (var (page, sheets) in layouts)
        {
            foreach (var sheet in sheets)
            {
                var pdfPage = pdf.AddPage();
                pdfPage.Width = XUnit.FromPoint(page.PageSize.Width);
                pdfPage.Height = XUnit.FromPoint(page.PageSize.Height);
                using var graphics = XGraphics.FromPdfPage(pdfPage);
                var ctx = new DrawContext(graphics) { PageNumber = ++pageNumber, TotalPages = totalPages, DefaultStyle = page.DefaultStyle };

                var margin = page.MarginPoints;
                var width = page.PageSize.Width - 2 * margin;
                var headerHeight = page.HeaderSlot.Measure(ctx, width, double.PositiveInfinity).Height;
                var footerHeight = page.FooterSlot.Measure(ctx, width, double.PositiveInfinity).Height;
                page.HeaderSlot.Draw(ctx, new XRect(margin, margin, width, headerHeight));

                var y = margin + headerHeight;
                foreach (var (block, height) in sheet)
                {
                    block.Draw(ctx, new XRect(margin, y, width, height));
                    y += height;
                }

                page.FooterSlot.Draw(ctx, new XRect(margin, page.PageSize.Height - margin - footerHeight, width, footerHeight));
            }
        }
        pdf.Save(filePath);
    }

    /// <summary>Columns and tables are opened up into their items and rows, where a page may break.</summary>
    private static IEnumerable<Element> Flatten(Element? element) => element switch
    {
        Slot slot => Flatten(slot.Child),
        ColumnElement column => column.Items.SelectMany(Flatten),
        TableElement table => table.Rows(),
        null => Enumerable.Empty<Element>(),
        _ => new[] { element }
    };

    private static List<List<(Element, double)>> Paginate(DrawContext ctx, IEnumerable<Element> blocks, double width, double height)
    {
        var sheets = new List<List<(Element, double)>> { new() };
        double used = 0;
        foreach (var block in blocks)
        {
            if (block is PageBreak)
            {
                sheets.Add(new());
                used = 0;
                continue;
            }

            var blockHeight = block.Measure(ctx, width, height).Height;
            if (used + blockHeight > height && sheets[^1].Count > 0)
            {
                sheets.Add(new());
                used = 0;
            }
            sheets[^1].Add((block, blockHeight));
            used += blockHeight;
        }
        return sheets;
    }
}
