/*
 * Exports recorded media files by running FFmpeg with stream copy, so nothing is re-encoded.
 * ExportRange is the main entry point. It checks every segment, then sends a lone segment to
 * ExportSingle or ExportTrimmedSegment. With several segments, it trims the ones that need it into
 * temporary files and passes the ordered list to ExportConcatenated, which writes a concat list
 * file and runs FFmpeg's concat demuxer over it. Paths reach FFmpeg through QuoteArgument or
 * BuildConcatListContent, and most failures come back as RecordingExportResult values rather than
 * exceptions. Temporary trims and list files are deleted in finally blocks once the call that
 * reads them has returned.
 */
namespace EvvaZa.Core
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Text;
    using System.Threading;

    /// <summary>
    /// Exports recording segments using FFmpeg without re-encoding.
    /// </summary>
    public sealed class RecordingExportService : IRecordingExportService
    {
        /// <summary>
        /// Exports a single recording segment without re-encoding.
        /// </summary>
        /// <param name="sourcePath">Source media path.</param>
        /// <param name="outputPath">Destination path for the export.</param>
        /// <param name="cancellationToken">Cancellation token.</param>
        /// <returns>Export result.</returns>
        public RecordingExportResult ExportSingle(string sourcePath, string outputPath, CancellationToken cancellationToken = default)
        {
            Logging.Step();
            Logging.Debug($"{this.GetType().Name}.ExportSingle started - Source: {sourcePath}, Output: {outputPath}");

            // Input checks return a failed result with a message instead of throwing, and they
            // echo the output path back even when it is blank.
            if (string.IsNullOrWhiteSpace(sourcePath))
                return new RecordingExportResult(false, outputPath, null, "Source path is empty.");
            if (string.IsNullOrWhiteSpace(outputPath))
                return new RecordingExportResult(false, outputPath, null, "Output path is empty.");
            if (!File.Exists(sourcePath))
                return new RecordingExportResult(false, outputPath, null, "Source file not found: " + sourcePath);

            try
            {
                // GetFullPath resolves a relative output path against the current directory first,
                // so a bare file name still yields a parent folder. Invalid path characters throw
                // here and the catch below turns that into a failed result.
                string outputDirectory = Path.GetDirectoryName(Path.GetFullPath(outputPath));
                if (!string.IsNullOrWhiteSpace(outputDirectory))
                    Directory.CreateDirectory(outputDirectory);

                // The -y flag lets FFmpeg overwrite an existing output without prompting, and -c
                // copy copies streams as they are instead of re-encoding them.
                string args = $"-y -i {QuoteArgument(sourcePath)} -c copy {QuoteArgument(outputPath)}";
                if (!GlobalShelf.GetFromShelf<IPlatformHelper>().ExecuteFFmpegCommand(args, out string standardOutput, out string standardError, cancellationToken))
                {
                    Logging.Warning($"{this.GetType().Name}.ExportSingle - FFmpeg failed. Output: {standardOutput} Error: {standardError}");
                    return new RecordingExportResult(false, outputPath, standardOutput, standardError);
                }

                // A true return from the helper is not taken as proof by itself; the export only
                // counts as successful once the output file exists.
                if (!File.Exists(outputPath))
                    return new RecordingExportResult(false, outputPath, standardOutput, "Output file not created: " + outputPath);

                Logging.Info(this.GetType().Name + ".ExportSingle completed - Output: " + outputPath);
                return new RecordingExportResult(true, outputPath, standardOutput, standardError);
            }
            catch (Exception ex)
            {
                // The full exception text, stack trace included, becomes the error message of the
                // returned result.
                Logging.Debug(ex);
                Logging.Error(ex);
                return new RecordingExportResult(false, outputPath, null, ex.ToString());
            }
        }

        /// <summary>
        /// Exports a range across one or more segments without re-encoding.
        /// </summary>
        /// <param name="segments">Ordered source segments.</param>
        /// <param name="outputPath">Destination path for the export.</param>
        /// <param name="cancellationToken">Cancellation token.</param>
        /// <returns>Export result.</returns>
        public RecordingExportResult ExportRange(IReadOnlyList<RecordingExportSegment> segments, string outputPath, CancellationToken cancellationToken = default)
        {
            Logging.Step();
            Logging.Debug($"{this.GetType().Name}.ExportRange started - Segments: {segments?.Count ?? 0}, Output: {outputPath}");

            if (segments == null || segments.Count == 0)
                return new RecordingExportResult(false, outputPath, null, "No source segments provided.");
            if (string.IsNullOrWhiteSpace(outputPath))
                return new RecordingExportResult(false, outputPath, null, "Output path is empty.");

            // Every segment is checked before any FFmpeg work starts, so a missing file late in
            // the list fails at once without creating temporary trims.
            foreach (RecordingExportSegment segment in segments)
            {
                if (string.IsNullOrWhiteSpace(segment.SourcePath))
                    return new RecordingExportResult(false, outputPath, null, "Source path is empty.");
                if (!File.Exists(segment.SourcePath))
                    return new RecordingExportResult(false, outputPath, null, "Source file not found: " + segment.SourcePath);
            }

            // A single segment needs no concatenation: untrimmed ones are stream-copied whole,
            // trimmed ones are cut straight into the final output.
            if (segments.Count == 1)
            {
                RecordingExportSegment single = segments[0];
                if (!single.HasTrim)
                    return this.ExportSingle(single.SourcePath, outputPath, cancellationToken);

                return this.ExportTrimmedSegment(single, outputPath, cancellationToken);
            }

            // This folder is shared with ExportConcatenated's list files. GUID-based names keep
            // concurrent exports from colliding.
            string tempDirectory = Path.Combine(CoreHelper.TempDirectoryPath, "RecordingExport");
            Directory.CreateDirectory(tempDirectory);

            // Holds only files this method created, so the cleanup below never touches the
            // caller's source files.
            List<string> tempFiles = new List<string>();
            try
            {
                List<string> trimmedSources = new List<string>(segments.Count);
                // Order is kept because each segment adds exactly one entry, either its own path
                // or its trimmed copy. Example: segments A (no trim), B (trim 5 to 20 s), C (no
                // trim) give [A, trim_x for B, C].
                foreach (RecordingExportSegment segment in segments)
                {
                    if (!segment.HasTrim)
                    {
                        trimmedSources.Add(segment.SourcePath);
                        continue;
                    }

                    string extension = Path.GetExtension(segment.SourcePath);
                    // The source extension is kept so FFmpeg, which picks the output container
                    // from the extension, writes the trimmed copy in the same format as the
                    // source.
                    string tempTrimmed = Path.Combine(tempDirectory, $"trim_{Guid.NewGuid():N}{extension}");
                    RecordingExportResult trimResult = this.ExportTrimmedSegment(segment, tempTrimmed, cancellationToken);
                    // The first failed trim stops the loop, and its FFmpeg output and error are
                    // passed through under the final output path.
                    if (!trimResult.Success)
                        return new RecordingExportResult(false, outputPath, trimResult.FFmpegOutput, trimResult.FFmpegError);

                    tempFiles.Add(tempTrimmed);
                    trimmedSources.Add(tempTrimmed);
                }

                if (trimmedSources.Count == 1)
                    return this.ExportSingle(trimmedSources[0], outputPath, cancellationToken);

                // ExportConcatenated runs to completion before the finally block deletes the
                // temporary trims it reads from.
                return this.ExportConcatenated(trimmedSources, outputPath, cancellationToken);
            }
            finally
            {
                // Deletion errors are logged and swallowed, so a cleanup problem never replaces
                // the export result already being returned.
                foreach (string tempFile in tempFiles)
                {
                    try
                    {
                        if (File.Exists(tempFile))
                            File.Delete(tempFile);
                    }
                    catch (Exception ex)
                    {
                        Logging.Debug(ex);
                        Logging.Warning($"{this.GetType().Name}.ExportRange - Failed to delete temp segment: {ex}");
                    }
                }
            }
        }

        /// <summary>
        /// Exports multiple files by concatenating them without re-encoding.
        /// </summary>
        /// <param name="sourcePaths">Ordered source file paths.</param>
        /// <param name="outputPath">Destination path for the export.</param>
        /// <param name="cancellationToken">Cancellation token.</param>
        /// <returns>Export result.</returns>
        public RecordingExportResult ExportConcatenated(IReadOnlyList<string> sourcePaths, string outputPath, CancellationToken cancellationToken = default)
        {
            Logging.Step();
            Logging.Debug($"{this.GetType().Name}.ExportConcatenated started - Sources: {sourcePaths?.Count ?? 0}, Output: {outputPath}");

            if (sourcePaths == null || sourcePaths.Count == 0)
                return new RecordingExportResult(false, outputPath, null, "No source files provided.");
            if (string.IsNullOrWhiteSpace(outputPath))
                return new RecordingExportResult(false, outputPath, null, "Output path is empty.");

            // Same checks as ExportRange, repeated because this method is also public and may be
            // called directly.
            foreach (string sourcePath in sourcePaths)
            {
                if (string.IsNullOrWhiteSpace(sourcePath))
                    return new RecordingExportResult(false, outputPath, null, "Source path is empty.");
                if (!File.Exists(sourcePath))
                    return new RecordingExportResult(false, outputPath, null, "Source file not found: " + sourcePath);
            }

            // One source is simply stream-copied, which avoids writing a list file.
            if (sourcePaths.Count == 1)
                return this.ExportSingle(sourcePaths[0], outputPath, cancellationToken);

            string tempDirectory = Path.Combine(CoreHelper.TempDirectoryPath, "RecordingExport");
            Directory.CreateDirectory(tempDirectory);
            // The GUID in the name gives each call its own list file even when several exports
            // share the temp folder.
            string listFilePath = Path.Combine(tempDirectory, $"concat_{Guid.NewGuid():N}.txt");

            try
            {
                string listContent = BuildConcatListContent(sourcePaths);
                // UTF-8 without a byte order mark keeps the first line starting directly with the
                // file directive while still storing non-ASCII paths correctly.
                File.WriteAllText(listFilePath, listContent, new UTF8Encoding(false));

                string outputDirectory = Path.GetDirectoryName(Path.GetFullPath(outputPath));
                if (!string.IsNullOrWhiteSpace(outputDirectory))
                    Directory.CreateDirectory(outputDirectory);

                // The -f concat flag reads the inputs from the list file in order, and -safe 0
                // lets the demuxer accept absolute paths such as the temp trims and the recording
                // files.
                string args = $"-y -f concat -safe 0 -i {QuoteArgument(listFilePath)} -c copy {QuoteArgument(outputPath)}";
                if (!GlobalShelf.GetFromShelf<IPlatformHelper>().ExecuteFFmpegCommand(args, out string standardOutput, out string standardError, cancellationToken))
                {
                    Logging.Warning($"{this.GetType().Name}.ExportConcatenated - FFmpeg failed. Output: {standardOutput} Error: {standardError}");
                    return new RecordingExportResult(false, outputPath, standardOutput, standardError);
                }

                if (!File.Exists(outputPath))
                    return new RecordingExportResult(false, outputPath, standardOutput, "Output file not created: " + outputPath);

                Logging.Info(this.GetType().Name + ".ExportConcatenated completed - Output: " + outputPath);
                return new RecordingExportResult(true, outputPath, standardOutput, standardError);
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Error(ex);
                return new RecordingExportResult(false, outputPath, null, ex.ToString());
            }
            finally
            {
                // The list file is removed on success, on failure and after an exception alike.
                // The Exists check skips the case where writing it never succeeded.
                try
                {
                    if (File.Exists(listFilePath))
                        File.Delete(listFilePath);
                }
                catch (Exception ex)
                {
                    Logging.Debug(ex);
                    Logging.Warning($"{this.GetType().Name}.ExportConcatenated - Failed to delete temp concat file: {ex}");
                }
            }
        }

        /// <summary>
        /// Builds the ffconcat list content for the given source paths.
        /// Paths are written raw (not URI-escaped) per ffmpeg's concat demuxer.
        /// </summary>
        /// <param name="sourcePaths">Source paths in order.</param>
        /// <returns>List file content.</returns>
        private static string BuildConcatListContent(IReadOnlyList<string> sourcePaths)
        {
            StringBuilder sb = new StringBuilder();
            foreach (string path in sourcePaths)
            {
                // Inside single quotes a quote cannot be escaped, so each one closes the quote,
                // adds an escaped quote and reopens: O'Brien.mp4 becomes file 'O'\''Brien.mp4'.
                string normalized = path.Replace("'", "'\\''", StringComparison.Ordinal);
                // One file directive per line, in input order, which sets the order of the
                // concatenated output.
                sb.Append("file '").Append(normalized).AppendLine("'");
            }

            return sb.ToString();
        }

        /// <summary>
        /// Wraps a value in double quotes as a single command-line argument, escaping embedded quotes.
        /// </summary>
        /// <param name="value">Argument value.</param>
        /// <returns>Quoted argument.</returns>
        private static string QuoteArgument(string value)
        {
            StringBuilder sb = new StringBuilder("\"");
            // Backslashes are only counted at first, because whether they must be doubled depends
            // on the character that follows them.
            int backslashes = 0;
            foreach (char ch in value)
            {
                if (ch == '\\')
                {
                    backslashes++;
                    continue;
                }

                // Backslashes stay literal unless a quote follows, in which case each is doubled
                // and one more escapes the quote. Example: C:\a\"b gives "C:\a\\\"b", while C:\a
                // stays "C:\a".
                sb.Append('\\', ch == '"' ? backslashes * 2 + 1 : backslashes);
                backslashes = 0;
                sb.Append(ch);
            }

            // Trailing backslashes are doubled so they do not escape the closing quote: C:\out\
            // becomes "C:\out\\". An empty value becomes "".
            sb.Append('\\', backslashes * 2);
            return sb.Append('"').ToString();
        }

        /// <summary>
        /// Exports a single segment honoring its trim offsets, without re-encoding.
        /// </summary>
        /// <param name="segment">Trimmed segment.</param>
        /// <param name="outputPath">Destination path.</param>
        /// <param name="cancellationToken">Cancellation token.</param>
        private RecordingExportResult ExportTrimmedSegment(RecordingExportSegment segment, string outputPath, CancellationToken cancellationToken)
        {
            Logging.Step();
            Logging.Debug($"{this.GetType().Name}.ExportTrimmedSegment started - Source: {segment.SourcePath}, Output: {outputPath}, Start: {(segment.StartOffsetSeconds.HasValue ? CoreHelper.ToStringInvariant(segment.StartOffsetSeconds.Value) : null) ?? "null"}, End: {(segment.EndOffsetSeconds.HasValue ? CoreHelper.ToStringInvariant(segment.EndOffsetSeconds.Value) : null) ?? "null"}");

            if (string.IsNullOrWhiteSpace(segment.SourcePath))
                return new RecordingExportResult(false, outputPath, null, "Source path is empty.");
            if (string.IsNullOrWhiteSpace(outputPath))
                return new RecordingExportResult(false, outputPath, null, "Output path is empty.");
            if (!File.Exists(segment.SourcePath))
                return new RecordingExportResult(false, outputPath, null, "Source file not found: " + segment.SourcePath);

            // A missing, NaN, infinite or negative start is treated as 0, meaning the start of the
            // file.
            double trimStart = segment.StartOffsetSeconds ?? 0d;
            if (double.IsNaN(trimStart) || double.IsInfinity(trimStart) || trimStart < 0d)
                trimStart = 0d;

            // The end must be finite and lie after the clamped start. For example, start -3 and
            // end 2 become start 0 with a 2-second cut, while an end of 0 or less fails.
            double? trimEnd = segment.EndOffsetSeconds;
            if (trimEnd.HasValue)
            {
                double end = trimEnd.Value;
                if (double.IsNaN(end) || double.IsInfinity(end))
                    return new RecordingExportResult(false, outputPath, null, "Invalid end offset.");
                if (end <= trimStart)
                    return new RecordingExportResult(false, outputPath, null, "Invalid trim range.");
            }

            // FFmpeg's -t takes a length, not an end time, so it is derived from the end offset
            // minus the start. Start 2.5 and end 10 give 7.5; with no end, no -t is passed and the
            // copy runs to the end of the file.
            double? duration = trimEnd.HasValue ? trimEnd.Value - trimStart : (double?)null;

            try
            {
                string outputDirectory = Path.GetDirectoryName(Path.GetFullPath(outputPath));
                if (!string.IsNullOrWhiteSpace(outputDirectory))
                    Directory.CreateDirectory(outputDirectory);

                // The invariant culture keeps a dot as the decimal separator on any locale, and
                // 0.### rounds to at most three decimals, so 1.23456 becomes 1.235 and 4.0 becomes
                // 4. A start of 0 leaves out -ss.
                string seekPart = trimStart > 0d ? "-ss " + trimStart.ToString("0.###", CultureInfo.InvariantCulture) + " " : string.Empty;
                string durationPart = duration.HasValue ? "-t " + duration.Value.ToString("0.###", CultureInfo.InvariantCulture) + " " : string.Empty;

                // Placed after -i, the -ss and -t flags act on the output, so FFmpeg reads the
                // input from its start and discards data until the offset rather than seeking
                // within the input.
                string args = $"-y -i {QuoteArgument(segment.SourcePath)} {seekPart}{durationPart}-c copy {QuoteArgument(outputPath)}";
                if (!GlobalShelf.GetFromShelf<IPlatformHelper>().ExecuteFFmpegCommand(args, out string standardOutput, out string standardError, cancellationToken))
                {
                    Logging.Warning($"{this.GetType().Name}.ExportTrimmedSegment - FFmpeg failed. Output: {standardOutput} Error: {standardError}");
                    return new RecordingExportResult(false, outputPath, standardOutput, standardError);
                }

                if (!File.Exists(outputPath))
                    return new RecordingExportResult(false, outputPath, standardOutput, "Output file not created: " + outputPath);

                Logging.Info(this.GetType().Name + ".ExportTrimmedSegment completed - Output: " + outputPath);
                return new RecordingExportResult(true, outputPath, standardOutput, standardError);
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Error(ex);
                return new RecordingExportResult(false, outputPath, null, ex.ToString());
            }
        }
    }
}
