/*
 * Image file type and the file extensions it recognizes.
 */
namespace EvvaZa.Core;

public class ImageStoredFile : AStoredFile
{
    public static readonly string[] SupportedFileExtensions =
    [
        ".jpg", ".jpeg", ".png", ".bmp", ".webp", ".gif", ".tiff", ".heic", ".svg",
    ];
}
