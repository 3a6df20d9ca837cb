// Stand-in, not part of the program: QuestPDF's settings, licence type, units, text style, page
// sizes and colours as PdfExportService names them. The licence type is only kept: PDFsharp, which
// does the drawing, asks for none.
namespace QuestPDF
{
    public static class Settings
    {
        public static Infrastructure.LicenseType? License { get; set; }
    }
}

namespace QuestPDF.Infrastructure
{
    public enum LicenseType { Community, Professional, Enterprise }

    public enum Unit { Point }

    /// <summary>A place in the layout that takes one element.</summary>
    public interface IContainer { }

    public interface IDocumentContainer
    {
        void Page(Action<Fluent.PageDescriptor> handler);
    }

    public sealed record TextStyle(float? Size = null, bool? Bold = null)
    {
        public static TextStyle Default { get; } = new();
    }
}

namespace QuestPDF.Helpers
{
    public readonly record struct PageSize(float Width, float Height);

    public static class PageSizes
    {
        public static PageSize A4 { get; } = new(595.4f, 842f);
    }

    public static class Colors
    {
        public static class Grey
        {
            public const string Medium = "#9E9E9E";
        }
    }
}
