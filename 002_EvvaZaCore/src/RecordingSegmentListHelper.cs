/*
 * Names and recognises the segment list file that sits inside a recording output directory.
 */
namespace EvvaZa.Core
{
    public static class RecordingSegmentListHelper
    {
        public const string SegmentListFileName = ".segments.list";

        public static string GetSegmentListFilePath(string? outputDirectory)
        {
            // A null, empty or whitespace directory yields the bare file name, which resolves
            // against the process's current directory.
            if (String.IsNullOrWhiteSpace(outputDirectory))
            {
                return SegmentListFileName;
            }

            return Path.Combine(outputDirectory, SegmentListFileName);
        }

        public static bool IsSegmentListFilePath(string? filePath)
        {
            if (String.IsNullOrWhiteSpace(filePath))
            {
                return false;
            }

            return string.Equals(Path.GetFileName(filePath), SegmentListFileName, StringComparison.OrdinalIgnoreCase);
        }
    }
}
