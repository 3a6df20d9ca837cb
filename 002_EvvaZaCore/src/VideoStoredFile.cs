/*
 * Video file type and the file extensions it recognizes.
 */
namespace EvvaZa.Core;

public class VideoStoredFile : AStoredFile
{
    public static readonly string[] SupportedFileExtensions =
    [
        ".mp4", ".avi", ".mov", ".mkv", ".wmv", ".flv", ".webm", ".m4v", ".3gp", ".ts",
    ];
}
