/*
 * Audio recording file type and the file extensions it recognizes.
 */
namespace EvvaZa.Core;

public class AudioStoredFile : AStoredFile
{
    public static readonly string[] SupportedFileExtensions =
    [
        ".mp3", ".wav", ".ogg", ".flac", ".aac", ".m4a", ".wma",
    ];
}
