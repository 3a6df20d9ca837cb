/*
 * Provides two helpers for recording instances. One builds a key that joins a device and a
 * recording configuration. The other stops an FFmpeg-backed process by asking it to quit, and
 * kills it if it does not exit in time.
 */
using System;
using System.Diagnostics;

namespace EvvaZa.Core;

public static class RecordingServiceHelper
{
    /// <summary>
    /// Joins both identifiers with an underscore, so device "cam1" with configuration "rec2" gives
    /// "cam1_rec2". A null argument throws instead of producing a partial key.
    /// </summary>
    public static string GetCompositeIdentifier(IDevice device, IRecordingConfiguration recordingConfiguration)
    {
        if (device == null)
            throw new ArgumentNullException(nameof(device));

        if (recordingConfiguration == null)
            throw new ArgumentNullException(nameof(recordingConfiguration));

        return $"{device.Identifier}_{recordingConfiguration.Identifier}";
    }

    /// <summary>
    /// A null holder is logged and ignored, and so is a process that is null or has already exited.
    /// Any exception raised while writing to stdin or waiting falls through to Kill, so a process
    /// found running ends either with a graceful exit or with a Kill call.
    /// </summary>
    public static void GracefullyStopRecording(IProcessHolder processHolder, string instanceTypeName)
    {
        if (processHolder == null)
        {
            Logging.Debug($"{instanceTypeName}.GracefullyStopRecording - ProcessHolder is null, nothing to stop");
            return;
        }

        try
        {
            if (processHolder.Process != null && !processHolder.Process.HasExited)
            {
                Logging.Debug(
                    $"{instanceTypeName}.GracefullyStopRecording - Sending 'q' to FFmpeg stdin");
                // FFmpeg reads "q" on stdin as a request to stop and finalize its output. Flush
                // pushes the command out before the wait begins.
                processHolder.Process.StandardInput.WriteLine("q");
                processHolder.Process.StandardInput.Flush();

                // Allows three seconds for the graceful exit before falling back to Kill.
                if (!processHolder.Process.WaitForExit(3000))
                {
                    Logging.Debug(
                        $"{instanceTypeName}.GracefullyStopRecording - FFmpeg did not exit gracefully, force killing");
                    processHolder.Kill();
                }
                else
                {
                    Logging.Debug(
                        $"{instanceTypeName}.GracefullyStopRecording - FFmpeg exited gracefully");
                }
            }
            else
            {
                Logging.Debug(
                    $"{instanceTypeName}.GracefullyStopRecording - Process is null or already exited");
            }
        }
        catch (Exception ex)
        {
            Logging.Debug(ex);
            Logging.Warning(
                $"{instanceTypeName}.GracefullyStopRecording - Error during graceful stop: {ex}, falling back to force kill");
            processHolder.Kill();
        }
    }
}
