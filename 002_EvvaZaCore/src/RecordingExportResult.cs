/*
 * Outcome of an export: a success flag, the output path, and captured FFmpeg output and error
 * text.
 */
namespace EvvaZa.Core;

public sealed record RecordingExportResult(bool Success, string OutputPath, string FFmpegOutput, string FFmpegError);
