namespace EvvaZa.Core;

/// <summary>
/// Writes recorded segments out as one file: a single segment, a time range over segments, or
/// whole files joined.
/// </summary>
public interface IRecordingExportService
{
    RecordingExportResult ExportSingle(string sourcePath, string outputPath, CancellationToken cancellationToken = default);
    RecordingExportResult ExportRange(IReadOnlyList<RecordingExportSegment> segments, string outputPath, CancellationToken cancellationToken = default);
    RecordingExportResult ExportConcatenated(IReadOnlyList<string> sourcePaths, string outputPath, CancellationToken cancellationToken = default);
}
