// Stand-in, not part of the program: QuestPDF brings its own fonts; PDFsharp needs a font resolver
// on Linux. Every family is drawn with DejaVu Sans (Debian package fonts-dejavu-core), regular or bold.
using PdfSharp.Fonts;

namespace QuestPDF.Elements;

internal sealed class FontResolver : IFontResolver
{
    public const string Family = "DejaVu Sans";

    private static readonly string[] FontDirectories = { "/usr/share/fonts", "/usr/local/share/fonts" };

    public FontResolverInfo? ResolveTypeface(string familyName, bool bold, bool italic) =>
        new(bold ? "DejaVuSans-Bold" : "DejaVuSans");

    public byte[]? GetFont(string faceName)
    {
        var file = FontDirectories.Where(Directory.Exists)
            .SelectMany(d => Directory.EnumerateFiles(d, faceName + ".ttf", SearchOption.AllDirectories))
            .FirstOrDefault()
            ?? throw new FileNotFoundException($"Font {faceName}.ttf not found (Debian package fonts-dejavu-core)");
        return File.ReadAllBytes(file);
    }
}
