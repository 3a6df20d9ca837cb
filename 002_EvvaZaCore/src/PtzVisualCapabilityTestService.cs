/*
 * Runs a fixed matrix of PTZ capability tests against one camera and judges each case by whether
 * the picture visibly changed. RunAllTestsAsync first asks the ONVIF service for a capability
 * preflight. If that preflight clearly reports no PTZ, every movement case gets a negative result
 * without moving the camera, and only the night-mode case actually runs. Otherwise each case parks
 * the camera at a reference position, nudges it away from the tested direction, takes a snapshot,
 * sends the command and takes a second snapshot. The two images are compared with OpenCV or with a
 * managed BMP fallback. Snapshot paths accumulate in a list that Dispose deletes, and the camera
 * is sent home after the matrix even when a case throws.
 */
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using OpenCvSharp;

namespace EvvaZa.Core;

public class PtzVisualCapabilityTestService : IDisposable
{
    /// <summary>
    /// Both snapshots are scaled to this fixed size before comparison, so the pixel-by-pixel
    /// metrics line up whatever the stream resolution.
    /// </summary>
    private const int SnapshotResizeWidth = 320;
    private const int SnapshotResizeHeight = 180;
    /// <summary>
    /// Share cut from each edge, so only the centre is compared. At 320x180 this crops 96 px left
    /// and right and 54 px top and bottom, which leaves a 128x72 region.
    /// </summary>
    private const double SnapshotEdgeCropFraction = 0.30d;
    /// <summary>
    /// Each Min* threshold adds one signal in CountPassingMovementSignals. StrongHistogramDistance
    /// is enough on its own. The Moderate, Light and TextureShift pairs are alternative combined
    /// rules in IsVisibleMovementDetected.
    /// </summary>
    private const double MinHistogramDistance = 0.015d;
    private const double StrongHistogramDistance = 0.04d;
    private const double ModerateHistogramDistance = 0.012d;
    private const double ModerateMeanAbsoluteDifference = 1.8d;
    private const double LightHistogramDistance = 0.013d;
    private const double LightMeanAbsoluteDifference = 1.1d;
    private const double TextureShiftMeanAbsoluteDifference = 2.8d;
    private const double TextureShiftChangedPixelRatio = 0.006d;
    private const double MinMeanAbsoluteDifference = 4.0d;
    private const double MinChangedPixelRatio = 0.020d;
    /// <summary>
    /// Continuous pan, tilt, zoom and focus tests drive at this speed for this many milliseconds
    /// and then stop.
    /// </summary>
    private const float ContinuousPulseDwellMs = 800f;
    private const float ContinuousPulseSpeed = 0.6f;
    private const float RelativeMoveMagnitude = 0.3f;
    private const float RelativeMoveSpeed = 0.6f;
    /// <summary>
    /// Absolute targets are offsets of this size from the (0, 0) reference, and the zoom value
    /// equals the reference zoom, so only pan and tilt differ.
    /// </summary>
    private const float AbsoluteMoveMagnitude = 0.4f;
    private const float AbsoluteMoveZoom = 0.5f;
    /// <summary>
    /// Wait after each command, retry and night-mode switch before the state is sampled.
    /// </summary>
    private const int SettlingDelayMs = 2000;
    /// <summary>
    /// Extra command repeats, made only when the first comparison found nothing but the command
    /// reported success.
    /// </summary>
    private const int MaxRetries = 2;
    /// <summary>
    /// One attempt tries every stream once. The delay falls only between attempts, never after the
    /// last one.
    /// </summary>
    private const int SnapshotCaptureAttemptCount = 3;
    private const int SnapshotRetryDelayMs = 400;

    /// <summary>
    /// The order of these arrays fixes the order of cases in BuildTestList and therefore the order
    /// of progress reports.
    /// </summary>
    private static readonly PtzDirection[] CardinalDirections = new[]
    {
        PtzDirection.Up, PtzDirection.Down, PtzDirection.Left, PtzDirection.Right
    };

    private static readonly PtzDirection[] DiagonalDirections = new[]
    {
        PtzDirection.UpLeft, PtzDirection.UpRight, PtzDirection.DownLeft, PtzDirection.DownRight
    };

    private static readonly PtzDirection[] ZoomDirections = new[]
    {
        PtzDirection.ZoomIn, PtzDirection.ZoomOut
    };

    private static readonly FocusDirection[] FocusDirections = new[]
    {
        FocusDirection.Near, FocusDirection.Far
    };

    private bool _disposed;
    /// <summary>
    /// Every path handed to the snapshot backend is recorded here, including failed captures, so
    /// Dispose can remove partial files.
    /// </summary>
    private readonly List<string> _tempFiles = new List<string>();

    /// <summary>
    /// Deletes each recorded snapshot file. The list is not cleared, but the _disposed flag stops a
    /// second pass.
    /// </summary>
    public void Dispose()
    {
        if (_disposed)
        {
            return;
        }

        _disposed = true;
        foreach (string tempFile in _tempFiles)
        {
            try
            {
                if (File.Exists(tempFile))
                {
                    File.Delete(tempFile);
                }
            }
            catch (Exception e)
            {
                // A file that cannot be deleted is logged and skipped, so the remaining files are
                // still attempted.
                Logging.Debug(e);
            }
        }
    }

    public async Task<PtzVisualCapabilityTestResult> RunAllTestsAsync(IOnvifService onvifService, IVideoBackendService videoBackendService, IDevice device, IProgress<PtzVisualCapabilityTestProgress> progress = null, CancellationToken cancellationToken = default)
    {
        // OpenCV availability is read once per run. Even when it is true, a comparison that throws
        // in OpenCV falls back to the managed path.
        bool useOpenCv = GlobalShelf.GetFromShelf<IPlatformHelper>().IsOpenCVAvailable();
        if (!useOpenCv)
        {
            Logging.Warning("[PTZ Visual Test] OpenCV is not available, using managed C# fallback image comparison");
        }
        // Without PTZ settings the wrapper is reported as SharpOnvif. The value is only stored in
        // the result and logged.
        OnvifLibraryType testedWrapper = device.PtzSettings?.OnvifLibraryType ?? OnvifLibraryType.SharpOnvif;

        var result = new PtzVisualCapabilityTestResult { TestedWrapper = testedWrapper };
        // The list holds 33 cases: 8 directions for each of the 3 move types gives 24, plus 2 each
        // for zoom, step zoom, focus and step focus, plus night vision.
        var allTests = BuildTestList();
        int totalTests = allTests.Count;
        int completedTests = 0;

        Logging.Info($"[PTZ Visual Test] Starting capability test for {device.CustomName} ({device.DiscoveredDevice?.IPAddress}) with wrapper {testedWrapper}, {totalTests} tests");
        // A null result means the preflight failed, and a failed preflight does not short-circuit
        // the movement tests.
        var capabilityDetection = await TryDetectCapabilityAsync(onvifService, device, cancellationToken);
        if (ShouldShortCircuitMovementTests(capabilityDetection))
        {
            // Short-circuit path: no PTZ command and no snapshot is issued here.
            Logging.Info($"[PTZ Visual Test] PTZ support not detected for {device.CustomName}; completing movement matrix with negative results without snapshot execution.");
            foreach (var test in allTests)
            {
                cancellationToken.ThrowIfCancellationRequested();
                // Progress is reported twice per case: once before it runs with its key, and once
                // after with its result and the incremented count.
                progress?.Report(new PtzVisualCapabilityTestProgress
                {
                    CompletedTests = completedTests,
                    TotalTests = totalTests,
                    CurrentTestCaseKey = test.TestCaseKey
                });

                // Night vision uses the night-mode API rather than PTZ movement, so it is still
                // really tested on this path.
                PtzVisualTestCaseResult nonMovementResult = test.TestCaseKey.OperationType == PtzVisualOperationType.NightVision
                    ? await RunNightVisionTestAsync(onvifService, device)
                    : CreateNegativeMovementResult(test);
                result.IndividualResults.Add(nonMovementResult);

                completedTests++;
                progress?.Report(new PtzVisualCapabilityTestProgress
                {
                    CompletedTests = completedTests,
                    TotalTests = totalTests,
                    CurrentTestCaseKey = test.TestCaseKey,
                    CompletedTestResult = nonMovementResult
                });
            }

            // Group flags are evaluated only after every individual result has been added.
            result.EvaluateGroupResults();
            progress?.Report(new PtzVisualCapabilityTestProgress
            {
                CompletedTests = totalTests,
                TotalTests = totalTests
            });

            return result;
        }

        // The controller exists only on the movement path, and it is the one object used for every
        // command and for the final return home.
        var ptzController = new PtzController(onvifService, device);

        try
        {
            foreach (var test in allTests)
            {
                // Cancellation is checked between cases. A cancellation thrown inside a case also
                // propagates, and the finally block still sends the camera home.
                cancellationToken.ThrowIfCancellationRequested();

                progress?.Report(new PtzVisualCapabilityTestProgress
                {
                    CompletedTests = completedTests,
                    TotalTests = totalTests,
                    CurrentTestCaseKey = test.TestCaseKey
                });

                var testResult = await RunSingleTestAsync(ptzController, onvifService, videoBackendService, device, test, useOpenCv, cancellationToken);
                result.IndividualResults.Add(testResult);

                completedTests++;
                progress?.Report(new PtzVisualCapabilityTestProgress
                {
                    CompletedTests = completedTests,
                    TotalTests = totalTests,
                    CurrentTestCaseKey = test.TestCaseKey,
                    CompletedTestResult = testResult
                });

                Logging.Info($"[PTZ Visual Test] {device.CustomName} {test.DisplayName}: " +
                    $"MovementDetected={testResult.MovementDetected}, " +
                    $"Histogram={testResult.HistogramDistance.ToStringInvariant()}, MeanAbsDiff={testResult.MeanAbsoluteDifference.ToStringInvariant()}, ChangedPixels={testResult.ChangedPixelRatio.ToStringInvariant()}, Signals={testResult.SignalCount}");
            }
        }
        finally
        {
            // Runs after normal completion, after cancellation and after any exception from the
            // loop, so the camera is not left at the last test position.
            await ReturnToHomePositionAsync(ptzController);
        }

        result.EvaluateGroupResults();

        Logging.Info($"[PTZ Visual Test] Completed for {device.CustomName}: " +
            $"ContinuousCardinal={result.SupportsContinuousCardinal}, ContinuousDiagonal={result.SupportsContinuousDiagonal}, " +
            $"RelativeCardinal={result.SupportsRelativeCardinal}, RelativeDiagonal={result.SupportsRelativeDiagonal}, " +
            $"AbsoluteCardinal={result.SupportsAbsoluteCardinal}, AbsoluteDiagonal={result.SupportsAbsoluteDiagonal}, " +
            $"Zoom={result.SupportsZoom}, StepZoom={result.SupportsStepZoom}, " +
            $"Focus={result.SupportsFocus}, StepFocus={result.SupportsStepFocus}, " +
            $"NightVision={result.SupportsNightVision}");
        // The final report carries full counts and no current key, which marks the end of the run.
        progress?.Report(new PtzVisualCapabilityTestProgress
        {
            CompletedTests = totalTests,
            TotalTests = totalTests
        });

        return result;
    }

    /// <summary>
    /// Asks the service to check PTZ support across wrappers with an 8-second limit. Cancellation
    /// is rethrown. Any other failure is logged and returns null, which the caller treats as
    /// unknown and so still runs the movement tests.
    /// </summary>
    private static async Task<PtzCapabilityDetectionResult?> TryDetectCapabilityAsync(IOnvifService onvifService, IDevice device, CancellationToken cancellationToken)
    {
        try
        {
            return await onvifService.CheckPtzCapabilitiesAcrossWrappersAsync(device, (Seconds)8, cancellationToken);
        }
        catch (OperationCanceledException ex)
        {
            Logging.Debug(ex);
            throw;
        }
        catch (Exception e)
        {
            Logging.Debug(e);
            Logging.Warning($"[PTZ Visual Test] PTZ capability preflight failed for {device.CustomName}: {e}");
            return null;
        }
    }

    /// <summary>
    /// Skips movement only on positive evidence: a non-null result that says no PTZ and holds at
    /// least one wrapper result. An empty wrapper list therefore never counts as a negative answer.
    /// </summary>
    private static bool ShouldShortCircuitMovementTests(PtzCapabilityDetectionResult capabilityDetection)
    {
        return capabilityDetection != null
            && !capabilityDetection.SupportsPtz
            && capabilityDetection.WrapperResults.Count > 0;
    }

    /// <summary>
    /// Builds a failed case with all metrics and the signal count at zero, keeping the key's
    /// operation, direction and focus direction.
    /// </summary>
    private static PtzVisualTestCaseResult CreateNegativeMovementResult(TestDefinition test)
    {
        return new PtzVisualTestCaseResult
        {
            OperationType = test.TestCaseKey.OperationType,
            Direction = test.TestCaseKey.Direction,
            FocusDirection = test.TestCaseKey.FocusDirection,
            MovementDetected = false,
            HistogramDistance = 0,
            MeanAbsoluteDifference = 0,
            ChangedPixelRatio = 0,
            SignalCount = 0
        };
    }

    /// <summary>
    /// Each focus case passes a null PTZ direction and puts its direction in the third key
    /// argument. The single night-vision case carries neither direction and comes last.
    /// </summary>
    private static List<TestDefinition> BuildTestList()
    {
        var tests = new List<TestDefinition>();

        foreach (var direction in CardinalDirections)
        {
            tests.Add(new TestDefinition(new PtzVisualTestCaseKey(PtzVisualOperationType.ContinuousMove, direction)));
        }

        foreach (var direction in DiagonalDirections)
        {
            tests.Add(new TestDefinition(new PtzVisualTestCaseKey(PtzVisualOperationType.ContinuousMove, direction)));
        }

        foreach (var direction in CardinalDirections)
        {
            tests.Add(new TestDefinition(new PtzVisualTestCaseKey(PtzVisualOperationType.RelativeMove, direction)));
        }

        foreach (var direction in DiagonalDirections)
        {
            tests.Add(new TestDefinition(new PtzVisualTestCaseKey(PtzVisualOperationType.RelativeMove, direction)));
        }

        foreach (var direction in CardinalDirections)
        {
            tests.Add(new TestDefinition(new PtzVisualTestCaseKey(PtzVisualOperationType.AbsoluteMove, direction)));
        }

        foreach (var direction in DiagonalDirections)
        {
            tests.Add(new TestDefinition(new PtzVisualTestCaseKey(PtzVisualOperationType.AbsoluteMove, direction)));
        }

        foreach (var direction in ZoomDirections)
        {
            tests.Add(new TestDefinition(new PtzVisualTestCaseKey(PtzVisualOperationType.Zoom, direction)));
        }

        foreach (var direction in ZoomDirections)
        {
            tests.Add(new TestDefinition(new PtzVisualTestCaseKey(PtzVisualOperationType.StepZoom, direction)));
        }

        foreach (var direction in FocusDirections)
        {
            tests.Add(new TestDefinition(new PtzVisualTestCaseKey(PtzVisualOperationType.Focus, null, direction)));
        }

        foreach (var direction in FocusDirections)
        {
            tests.Add(new TestDefinition(new PtzVisualTestCaseKey(PtzVisualOperationType.StepFocus, null, direction)));
        }

        tests.Add(new TestDefinition(new PtzVisualTestCaseKey(PtzVisualOperationType.NightVision, null)));

        return tests;
    }

    /// <summary>
    /// Records compare by value, so two definitions with the same key are equal. DisplayName feeds
    /// both the log lines and the snapshot labels.
    /// </summary>
    private sealed record TestDefinition(PtzVisualTestCaseKey TestCaseKey)
    {
        public string DisplayName => PtzVisualTestCaseResult.BuildDisplayName(TestCaseKey);
    }

    /// <summary>
    /// Night vision bypasses the snapshot pipeline entirely. Every other operation goes through the
    /// visual comparison.
    /// </summary>
    private async Task<PtzVisualTestCaseResult> RunSingleTestAsync(PtzController ptzController, IOnvifService onvifService, IVideoBackendService videoBackendService, IDevice device, TestDefinition test, bool useOpenCv, CancellationToken cancellationToken)
    {
        if (test.TestCaseKey.OperationType == PtzVisualOperationType.NightVision)
        {
            return await RunNightVisionTestAsync(onvifService, device);
        }
        return await RunMovementTestAsync(ptzController, videoBackendService, device, test, useOpenCv, cancellationToken);
    }

    /// <summary>
    /// Sequence: reference position, settle, headroom nudge plus baseline snapshot, command,
    /// settle, after snapshot, compare, and optional retries. Early returns give back the result
    /// with only operation and directions filled in.
    /// </summary>
    private async Task<PtzVisualTestCaseResult> RunMovementTestAsync(PtzController ptzController, IVideoBackendService videoBackendService, IDevice device, TestDefinition test, bool useOpenCv, CancellationToken cancellationToken)
    {
        var testResult = new PtzVisualTestCaseResult
        {
            OperationType = test.TestCaseKey.OperationType,
            Direction = test.TestCaseKey.Direction,
            FocusDirection = test.TestCaseKey.FocusDirection
        };

        try
        {
            await MoveToReferencePositionAsync(ptzController);
            // This 1500 ms is on top of the wait inside MoveToReferencePositionAsync, and it
            // honours cancellation.
            await Task.Delay(1500, cancellationToken);

            string beforePath;
            // Focus and step-focus tests carry FocusDirection instead of Direction, so headroom is
            // created with a focus pulse.
            if (test.TestCaseKey.OperationType is PtzVisualOperationType.Focus or PtzVisualOperationType.StepFocus)
            {
                // A focus case without a focus direction cannot be driven, so it ends before any
                // snapshot is taken.
                if (test.TestCaseKey.FocusDirection == null)
                {
                    return testResult;
                }

                beforePath = await CaptureBaselineSnapshotAfterHeadroomAsync(
                    ptzController,
                    videoBackendService,
                    device,
                    test.TestCaseKey.FocusDirection.Value,
                    $"before.{test.DisplayName}",
                    useOpenCv);
            }
            else if (test.TestCaseKey.Direction != null)
            {
                beforePath = await CaptureBaselineSnapshotAfterHeadroomAsync(
                    ptzController,
                    videoBackendService,
                    device,
                    test.TestCaseKey.Direction.Value,
                    $"before.{test.DisplayName}",
                    useOpenCv);
            }
            else
            {
                return testResult;
            }
            // Without a baseline there is nothing to compare, so the command is not sent at all.
            if (beforePath == null)
            {
                Logging.Warning($"[PTZ Visual Test] Skipping movement execution because before-snapshot is unavailable ({test.DisplayName})");
                return testResult;
            }

            // The success flag does not affect detection. It only decides whether retries are
            // worth making.
            bool moveSuccess = await ExecuteMovementAsync(ptzController, test);

            await Task.Delay(SettlingDelayMs, cancellationToken);

            string afterPath = CaptureSnapshot(videoBackendService, device, $"after.{test.DisplayName}", useOpenCv);
            if (afterPath == null)
            {
                return testResult;
            }

            var metrics = CalculateImageDifferenceMetrics(beforePath, afterPath, useOpenCv);
            bool detected = IsVisibleMovementDetected(test.TestCaseKey.OperationType, metrics);

            // Retries repeat the command without going back to the reference position, so the
            // camera moves further from the original baseline. Each retry is compared against that
            // same before-snapshot, and only the best-scoring metrics are kept. For example, if
            // the first try gives 1 signal and retry 1 gives 2, retry 1's metrics are kept and
            // detection is judged on them.
            if (!detected && moveSuccess)
            {
                for (int retry = 1; retry <= MaxRetries && !detected; retry++)
                {
                    cancellationToken.ThrowIfCancellationRequested();

                    await ExecuteMovementAsync(ptzController, test);
                    await Task.Delay(SettlingDelayMs, cancellationToken);

                    string retryAfterPath = CaptureSnapshot(videoBackendService, device, $"after.{test.DisplayName}.retry{retry}", useOpenCv);
                    // A failed retry snapshot ends the retries but keeps the best metrics
                    // collected so far.
                    if (retryAfterPath == null)
                    {
                        break;
                    }

                    var retryMetrics = CalculateImageDifferenceMetrics(beforePath, retryAfterPath, useOpenCv);
                    if (ComputeVisibilityScore(retryMetrics) > ComputeVisibilityScore(metrics))
                    {
                        metrics = retryMetrics;
                    }
                    detected = IsVisibleMovementDetected(test.TestCaseKey.OperationType, metrics);
                }
            }

            testResult.MovementDetected = detected;
            testResult.HistogramDistance = metrics.HistogramDistance;
            testResult.MeanAbsoluteDifference = metrics.MeanAbsoluteDifference;
            testResult.ChangedPixelRatio = metrics.ChangedPixelRatio;
            // The stored signal count comes from the kept metrics, and it can be below two even
            // when a combined rule reported detection.
            testResult.SignalCount = CountPassingMovementSignals(metrics);
        }
        catch (OperationCanceledException ex)
        {
            Logging.Debug(ex);
            throw;
        }
        catch (Exception e)
        {
            Logging.Debug(e);
            Logging.Warning($"[PTZ Visual Test] Test {test.DisplayName} failed with exception: {e}");
        }

        return testResult;
    }

    /// <summary>
    /// Sends the command for the case and returns the controller's success flag. Every pulse-style
    /// branch stops movement in a finally block after the dwell, so the camera is halted even if
    /// the command or the delay throws.
    /// </summary>
    private static async Task<bool> ExecuteMovementAsync(PtzController ptzController, TestDefinition test)
    {
        switch (test.TestCaseKey.OperationType)
        {
            case PtzVisualOperationType.ContinuousMove:
                if (test.TestCaseKey.Direction == null) return false;
                var continuousDirection = test.TestCaseKey.Direction.Value;
                bool continuousResult = false;
                try
                {
                    continuousResult = await ptzController.ContinuousMove(continuousDirection, ContinuousPulseSpeed);
                    // The dwell ignores cancellation, so a pulse always runs its full 800 ms
                    // before the stop.
                    await Task.Delay((int)ContinuousPulseDwellMs);
                }
                finally
                {
                    await CoreHelper.TryCatchLogAndIgnore(async () => await ptzController.StopPtzMovement());
                }
                return continuousResult;

            case PtzVisualOperationType.RelativeMove:
                if (test.TestCaseKey.Direction == null) return false;
                // The amounts are unsigned magnitudes, and the sign is carried by the direction
                // argument passed alongside them.
                var (relX, relY) = GetRelativeMoveAmounts(test.TestCaseKey.Direction.Value, RelativeMoveMagnitude);
                return await ptzController.RelativeMove(test.TestCaseKey.Direction.Value, relX, relY, RelativeMoveSpeed);

            case PtzVisualOperationType.AbsoluteMove:
                if (test.TestCaseKey.Direction == null) return false;
                // Signed target around the reference origin. For example, DownLeft goes to (-0.4,
                // -0.4) at zoom 0.5.
                var (absX, absY) = GetAbsoluteMoveTarget(test.TestCaseKey.Direction.Value, AbsoluteMoveMagnitude);
                return await ptzController.AbsoluteMove(absX, absY, AbsoluteMoveZoom);

            case PtzVisualOperationType.Zoom:
                if (test.TestCaseKey.Direction == null) return false;
                var zoomDirection = test.TestCaseKey.Direction.Value;
                bool zoomResult = false;
                try
                {
                    // Zoom reuses the continuous-move call, with a ZoomIn or ZoomOut direction in
                    // place of pan or tilt.
                    zoomResult = await ptzController.ContinuousMove(zoomDirection, ContinuousPulseSpeed);
                    await Task.Delay((int)ContinuousPulseDwellMs);
                }
                finally
                {
                    await CoreHelper.TryCatchLogAndIgnore(async () => await ptzController.StopPtzMovement());
                }
                return zoomResult;

            case PtzVisualOperationType.Focus:
                if (test.TestCaseKey.FocusDirection == null)
                {
                    return false;
                }

                var focusDirection = test.TestCaseKey.FocusDirection.Value;
                bool focusResult = false;
                try
                {
                    focusResult = await ptzController.ContinuousFocusMove(focusDirection, ContinuousPulseSpeed);
                    await Task.Delay((int)ContinuousPulseDwellMs);
                }
                finally
                {
                    await CoreHelper.TryCatchLogAndIgnore(async () => await ptzController.StopPtzMovement());
                }

                return focusResult;

            case PtzVisualOperationType.StepZoom:
                if (test.TestCaseKey.Direction == null) return false;
                var stepZoomDirection = test.TestCaseKey.Direction.Value;
                // Step zoom is a relative move with zero pan and tilt, so only the zoom direction
                // produces a change.
                return await ptzController.RelativeMove(stepZoomDirection, 0f, 0f, RelativeMoveSpeed);

            case PtzVisualOperationType.StepFocus:
                if (test.TestCaseKey.FocusDirection == null)
                {
                    return false;
                }

                var stepFocusDirection = test.TestCaseKey.FocusDirection.Value;
                // Step focus uses the same 0.3 magnitude and 0.6 speed as relative pan and tilt.
                return await ptzController.RelativeFocusMove(stepFocusDirection, RelativeMoveMagnitude, RelativeMoveSpeed);

            default:
                return false;
        }
    }

    /// <summary>
    /// Checks night mode by switching it the other way, reading it back after the settling delay,
    /// and restoring the original mode. The case counts as detected only when the read-back equals
    /// the requested mode. No cancellation token is used here. Any exception is logged and leaves
    /// the result undetected.
    /// </summary>
    private static async Task<PtzVisualTestCaseResult> RunNightVisionTestAsync(IOnvifService onvifService, IDevice device)
    {
        var testResult = new PtzVisualTestCaseResult
        {
            OperationType = PtzVisualOperationType.NightVision,
            Direction = null
        };

        try
        {
            var currentModeResult = await onvifService.GetNightModeAsync(device);
            NightMode currentMode = currentModeResult.Data;

            if (currentMode == NightMode.NotSupported)
            {
                Logging.Info($"[PTZ Visual Test] NightVision: Not supported by {device.CustomName}");
                return testResult;
            }

            // Any current mode other than On, for example Off, targets On. On targets Off.
            NightMode targetMode = currentMode == NightMode.On ? NightMode.Off : NightMode.On;

            var setResult = await onvifService.SetNightModeAsync(device, targetMode);
            if (!setResult.Data)
            {
                Logging.Info($"[PTZ Visual Test] NightVision: SetNightMode failed for {device.CustomName}");
                return testResult;
            }

            await Task.Delay(SettlingDelayMs);

            var verifyResult = await onvifService.GetNightModeAsync(device);
            bool modeChanged = verifyResult.Data == targetMode;

            // The original mode is restored whatever the verification showed, and a failure to
            // restore is logged and ignored.
            await CoreHelper.TryCatchLogAndIgnore(async () => await onvifService.SetNightModeAsync(device, currentMode));

            testResult.MovementDetected = modeChanged;
            Logging.Info($"[PTZ Visual Test] NightVision: modeChanged={modeChanged} for {device.CustomName}");
        }
        catch (Exception e)
        {
            Logging.Debug(e);
            Logging.Warning($"[PTZ Visual Test] NightVision test failed: {e}");
        }

        return testResult;
    }

    /// <summary>
    /// The baseline is taken after the headroom nudge, so the baseline frame already reflects the
    /// nudged position. Being virtual lets the nudge and the capture be replaced together.
    /// </summary>
    internal virtual async Task<string?> CaptureBaselineSnapshotAfterHeadroomAsync(PtzController ptzController, IVideoBackendService videoBackendService, IDevice device, PtzDirection direction, string label, bool useOpenCv)
    {
        await EnsureDirectionalHeadroomAsync(ptzController, direction);
        return CaptureSnapshot(videoBackendService, device, label, useOpenCv);
    }

    /// <summary>
    /// Focus variant: nudges focus away from the tested direction, then takes the baseline
    /// snapshot.
    /// </summary>
    internal virtual async Task<string?> CaptureBaselineSnapshotAfterHeadroomAsync(PtzController ptzController, IVideoBackendService videoBackendService, IDevice device, FocusDirection direction, string label, bool useOpenCv)
    {
        await EnsureFocusHeadroomAsync(ptzController, direction);
        return CaptureSnapshot(videoBackendService, device, label, useOpenCv);
    }

    /// <summary>
    /// Synchronous capture that returns the first non-empty snapshot file, or null. Each attempt
    /// walks all ordered streams and writes a fresh path for each try, so two streams can produce
    /// up to six files, all of which are removed in Dispose.
    /// </summary>
    internal virtual string? CaptureSnapshot(IVideoBackendService videoBackendService, IDevice device, string label, bool useOpenCv)
    {
        var orderedStreams = GetOrderedSnapshotStreams(device);
        if (orderedStreams.Count == 0)
        {
            Logging.Warning($"[PTZ Visual Test] No stream available for snapshot ({label})");
            return null;
        }

        for (int attempt = 1; attempt <= SnapshotCaptureAttemptCount; attempt++)
        {
            foreach (var stream in orderedStreams)
            {
                string extension = ".bmp";
                // The suffix is built from the sanitised label and a .bmp extension, which matches
                // the BMP-only managed loader.
                string filePath = CoreHelper.GetNewTempFilePath($".ptztest.{NormalizeLabel(label)}{extension}");
                _tempFiles.Add(filePath);

                try
                {
                    bool snapshotTaken = videoBackendService.GetLiveBitmapSnapshot(device, stream, filePath, null, false);
                    // A true return alone is not trusted: the file must also exist and have a
                    // non-zero length.
                    if (snapshotTaken && File.Exists(filePath) && new FileInfo(filePath).Length > 0)
                    {
                        return filePath;
                    }
                }
                catch (Exception e)
                {
                    Logging.Debug(e);
                    Logging.Warning($"[PTZ Visual Test] Snapshot attempt {attempt}/{SnapshotCaptureAttemptCount} failed ({label}) on stream '{stream.URL}': {e}");
                }
            }

            if (attempt < SnapshotCaptureAttemptCount)
            {
                // Blocks the calling thread, because this method is synchronous.
                Task.Delay(SnapshotRetryDelayMs).GetAwaiter().GetResult();
            }
        }

        Logging.Warning($"[PTZ Visual Test] Snapshot capture failed after {SnapshotCaptureAttemptCount} attempts across {orderedStreams.Count} stream(s) ({label})");
        return null;
    }

    /// <summary>
    /// Puts non-default streams first in their original order and the default stream last, dropping
    /// nulls and URL duplicates. For example, streams [A default, B, B'] where B' has B's URL in
    /// another case become [B, A]. A null stream list counts as empty.
    /// </summary>
    private static IReadOnlyList<IDeviceStream> GetOrderedSnapshotStreams(IDevice device)
    {
        var ordered = new List<IDeviceStream>();
        var defaultStream = device.DefaultDeviceStream;

        foreach (var stream in device.DeviceStreams ?? new List<IDeviceStream>())
        {
            if (stream == null || (defaultStream != null && AreSameStream(stream, defaultStream)))
            {
                continue;
            }
            AddUniqueStream(ordered, stream);
        }

        if (defaultStream != null)
        {
            AddUniqueStream(ordered, defaultStream);
        }

        return ordered;
    }

    internal static IReadOnlyList<IDeviceStream> GetOrderedSnapshotStreamsForTests(IDevice device)
    {
        return GetOrderedSnapshotStreams(device);
    }

    private static void AddUniqueStream(List<IDeviceStream> target, IDeviceStream stream)
    {
        if (target.Any(existing => AreSameStream(existing, stream)))
        {
            return;
        }

        target.Add(stream);
    }

    /// <summary>
    /// Streams match when they are the same object, or when both URLs are non-blank and equal
    /// ignoring case. Two distinct objects with blank URLs are always treated as different.
    /// </summary>
    private static bool AreSameStream(IDeviceStream a, IDeviceStream b)
    {
        if (ReferenceEquals(a, b))
        {
            return true;
        }
        if (string.IsNullOrWhiteSpace(a.URL) || string.IsNullOrWhiteSpace(b.URL))
        {
            return false;
        }
        return string.Equals(a.URL, b.URL, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Any OpenCV exception, such as a failure to load the native library, falls through to the
    /// managed comparison for this pair only.
    /// </summary>
    private static PtzVisualMovementMetrics CalculateImageDifferenceMetrics(string beforePath, string afterPath, bool useOpenCv)
    {
        if (useOpenCv)
        {
            try
            {
                return CalculateImageDifferenceMetricsWithOpenCv(beforePath, afterPath);
            }
            catch (Exception e)
            {
                Logging.Debug(e);
                Logging.Warning($"[PTZ Visual Test] OpenCV comparison failed, falling back to managed comparison: {e}");
            }
        }

        return CalculateImageDifferenceMetricsWithManagedFallback(beforePath, afterPath);
    }

    /// <summary>
    /// The *ForTests wrappers expose the private comparison and detection steps without changing
    /// their behaviour.
    /// </summary>
    internal static PtzVisualMovementMetrics CalculateImageDifferenceMetricsWithOpenCvForTests(string beforePath, string afterPath)
    {
        return CalculateImageDifferenceMetricsWithOpenCv(beforePath, afterPath);
    }

    internal static PtzVisualMovementMetrics CalculateImageDifferenceMetricsWithManagedFallbackForTests(string beforePath, string afterPath)
    {
        return CalculateImageDifferenceMetricsWithManagedFallback(beforePath, afterPath);
    }

    internal static bool IsVisibleMovementDetectedForTests(PtzVisualMovementMetrics metrics)
    {
        return IsVisibleMovementDetected(metrics);
    }

    internal static bool IsVisibleMovementDetectedForTests(PtzVisualOperationType operationType, PtzVisualMovementMetrics metrics)
    {
        return IsVisibleMovementDetected(operationType, metrics);
    }

    /// <summary>
    /// Loads both images in colour, scales them to 320x180 and crops the centre. It then measures
    /// the histogram distance of the grey versions, the mean of the grey-converted per-channel
    /// absolute difference, and the share of pixels whose difference exceeds 18. If either file is
    /// unreadable, all three metrics are zero.
    /// </summary>
    private static PtzVisualMovementMetrics CalculateImageDifferenceMetricsWithOpenCv(string beforePath, string afterPath)
    {
        using var before = Cv2.ImRead(beforePath, ImreadModes.Color);
        using var after = Cv2.ImRead(afterPath, ImreadModes.Color);

        if (before.Empty() || after.Empty())
        {
            return new PtzVisualMovementMetrics(0, 0, 0);
        }

        using var beforeResized = new Mat();
        using var afterResized = new Mat();

        Cv2.Resize(before, beforeResized, new Size(SnapshotResizeWidth, SnapshotResizeHeight), 0, 0, InterpolationFlags.Linear);
        Cv2.Resize(after, afterResized, new Size(SnapshotResizeWidth, SnapshotResizeHeight), 0, 0, InterpolationFlags.Linear);

        using var beforeRegion = CropToComparisonRegion(beforeResized);
        using var afterRegion = CropToComparisonRegion(afterResized);

        double histogramDistance = CalculateBhattacharyyaHistogramDistance(beforeRegion, afterRegion);

        using var diff = new Mat();
        // The difference is taken per colour channel before the grey conversion. The managed path
        // instead diffs grey values, so the two paths can give slightly different numbers for the
        // same pair.
        Cv2.Absdiff(beforeRegion, afterRegion, diff);
        using var grayDiff = new Mat();
        Cv2.CvtColor(diff, grayDiff, ColorConversionCodes.BGR2GRAY);

        double meanAbsoluteDifference = Cv2.Mean(grayDiff).Val0;

        using var thresholded = new Mat();
        // A binary threshold sets to 255 only values strictly above 18, which matches the managed
        // path's "> 18" test.
        Cv2.Threshold(grayDiff, thresholded, 18, 255, ThresholdTypes.Binary);

        int changedPixelCount = Cv2.CountNonZero(thresholded);
        int totalPixelCount = thresholded.Rows * thresholded.Cols;
        double changedPixelRatio = totalPixelCount <= 0 ? 0 : (double)changedPixelCount / totalPixelCount;

        return new PtzVisualMovementMetrics(histogramDistance, meanAbsoluteDifference, changedPixelRatio);
    }

    /// <summary>
    /// Pure C# version of the same three metrics, reading only uncompressed 24- or 32-bit BMP
    /// files. It uses bilinear resize, the same centre crop and a 64-bin histogram. If either file
    /// fails to load, all three metrics are zero.
    /// </summary>
    private static PtzVisualMovementMetrics CalculateImageDifferenceMetricsWithManagedFallback(string beforePath, string afterPath)
    {
        if (!TryLoadBitmapAsGrayscale(beforePath, out int beforeWidth, out int beforeHeight, out byte[] beforePixels) ||
            !TryLoadBitmapAsGrayscale(afterPath, out int afterWidth, out int afterHeight, out byte[] afterPixels))
        {
            return new PtzVisualMovementMetrics(0, 0, 0);
        }

        byte[] beforeResized = ResizeGrayscaleImage(beforePixels, beforeWidth, beforeHeight, SnapshotResizeWidth, SnapshotResizeHeight);
        byte[] afterResized = ResizeGrayscaleImage(afterPixels, afterWidth, afterHeight, SnapshotResizeWidth, SnapshotResizeHeight);

        // The cropped sizes are discarded because both buffers start at the same 320x180 size and
        // therefore crop identically.
        beforeResized = CropGrayscaleImageToComparisonRegion(beforeResized, SnapshotResizeWidth, SnapshotResizeHeight, out _, out _);
        afterResized = CropGrayscaleImageToComparisonRegion(afterResized, SnapshotResizeWidth, SnapshotResizeHeight, out _, out _);

        double[] beforeHistogram = CalculateNormalizedHistogram(beforeResized);
        double[] afterHistogram = CalculateNormalizedHistogram(afterResized);
        double histogramDistance = CalculateBhattacharyyaHistogramDistance(beforeHistogram, afterHistogram);

        double meanAbsoluteDifference = 0;
        double changedPixelRatio = 0;
        // Mismatched or empty buffers leave the difference and ratio at zero, but the histogram
        // distance is still reported.
        if (beforeResized.Length == afterResized.Length && beforeResized.Length > 0)
        {
            double absoluteDifferenceSum = 0;
            int changedPixelCount = 0;
            for (int i = 0; i < beforeResized.Length; i++)
            {
                int absoluteDifference = Math.Abs(beforeResized[i] - afterResized[i]);
                absoluteDifferenceSum += absoluteDifference;
                if (absoluteDifference > 18)
                {
                    changedPixelCount++;
                }
            }

            meanAbsoluteDifference = absoluteDifferenceSum / beforeResized.Length;
            changedPixelRatio = (double)changedPixelCount / beforeResized.Length;
        }

        return new PtzVisualMovementMetrics(histogramDistance, meanAbsoluteDifference, changedPixelRatio);
    }

    /// <summary>
    /// The region constructor yields a view onto the source data. Clone gives the crop its own
    /// buffer, so it survives the disposal of the resized Mat.
    /// </summary>
    private static Mat CropToComparisonRegion(Mat source)
    {
        var region = CreateComparisonRegion(source.Width, source.Height);
        return new Mat(source, region).Clone();
    }

    /// <summary>
    /// Copies the centre region row by row from a row-major grey buffer. A buffer whose length is
    /// not width*height yields an empty array. At 320x180 the region is (96, 54, 128, 72), so row 0
    /// starts at source index 54*320+96 = 17376.
    /// </summary>
    private static byte[] CropGrayscaleImageToComparisonRegion(byte[] sourcePixels, int width, int height, out int croppedWidth, out int croppedHeight)
    {
        croppedWidth = width;
        croppedHeight = height;
        if (sourcePixels.Length == 0 || width <= 0 || height <= 0 || sourcePixels.Length != width * height)
        {
            return Array.Empty<byte>();
        }

        var region = CreateComparisonRegion(width, height);
        croppedWidth = region.Width;
        croppedHeight = region.Height;

        // When the region covers the whole image, a copy is returned so the caller never shares
        // the input buffer.
        if (region.X == 0 && region.Y == 0 && region.Width == width && region.Height == height)
        {
            return sourcePixels.ToArray();
        }

        byte[] croppedPixels = new byte[croppedWidth * croppedHeight];
        for (int row = 0; row < croppedHeight; row++)
        {
            int sourceIndex = ((region.Y + row) * width) + region.X;
            int targetIndex = row * croppedWidth;
            Array.Copy(sourcePixels, sourceIndex, croppedPixels, targetIndex, croppedWidth);
        }

        return croppedPixels;
    }

    /// <summary>
    /// Crops 30% from each side, rounded away from zero and capped at (n-1)/2 so at least one pixel
    /// remains. For a width of 3 the cap is 1 and round(0.9) is 1, leaving 1 column. Non-positive
    /// sizes give a region at the origin at least 1x1.
    /// </summary>
    private static Rect CreateComparisonRegion(int width, int height)
    {
        if (width <= 0 || height <= 0)
        {
            return new Rect(0, 0, Math.Max(width, 1), Math.Max(height, 1));
        }

        int maxCropX = Math.Max((width - 1) / 2, 0);
        int maxCropY = Math.Max((height - 1) / 2, 0);
        int cropX = Math.Min((int)Math.Round(width * SnapshotEdgeCropFraction, MidpointRounding.AwayFromZero), maxCropX);
        int cropY = Math.Min((int)Math.Round(height * SnapshotEdgeCropFraction, MidpointRounding.AwayFromZero), maxCropY);
        int croppedWidth = Math.Max(width - (cropX * 2), 1);
        int croppedHeight = Math.Max(height - (cropY * 2), 1);

        return new Rect(cropX, cropY, croppedWidth, croppedHeight);
    }

    /// <summary>
    /// Parses the BMP headers by hand. The file header is 14 bytes and the info header at least 40,
    /// hence the 54-byte minimum. The pixel offset is at 10, the header size at 14, width and
    /// height at 18 and 22, planes at 26, bit depth at 28 and compression at 30. Any failure,
    /// including a read past the array, returns false with an empty buffer.
    /// </summary>
    private static bool TryLoadBitmapAsGrayscale(string filePath, out int width, out int height, out byte[] grayscalePixels)
    {
        width = 0;
        height = 0;
        grayscalePixels = Array.Empty<byte>();

        try
        {
            byte[] fileBytes = File.ReadAllBytes(filePath);
            if (fileBytes.Length < 54 || fileBytes[0] != (byte)'B' || fileBytes[1] != (byte)'M')
            {
                return false;
            }

            int pixelDataOffset = ReadInt32LittleEndian(fileBytes, 10);
            int dibHeaderSize = ReadInt32LittleEndian(fileBytes, 14);
            if (dibHeaderSize < 40 || pixelDataOffset <= 0 || pixelDataOffset >= fileBytes.Length)
            {
                return false;
            }

            width = ReadInt32LittleEndian(fileBytes, 18);
            int signedHeight = ReadInt32LittleEndian(fileBytes, 22);
            short planes = ReadInt16LittleEndian(fileBytes, 26);
            short bitsPerPixel = ReadInt16LittleEndian(fileBytes, 28);
            int compression = ReadInt32LittleEndian(fileBytes, 30);

            // Compression 0 means uncompressed pixel data, the only layout the loop below can
            // read.
            if (width <= 0 || signedHeight == 0 || planes != 1 || compression != 0)
            {
                return false;
            }

            // A positive height means rows are stored bottom-up, and a negative height means
            // top-down.
            bool bottomUp = signedHeight > 0;
            height = Math.Abs(signedHeight);

            int bytesPerPixel = bitsPerPixel switch
            {
                24 => 3,
                32 => 4,
                _ => 0
            };

            if (bytesPerPixel == 0)
            {
                return false;
            }

            // Rows are padded to 4-byte multiples. For example, 5 pixels at 3 bytes is 15 bytes,
            // padded to 16.
            int pixelStride = ((width * bytesPerPixel) + 3) / 4 * 4;
            if (pixelDataOffset + (pixelStride * height) > fileBytes.Length)
            {
                return false;
            }

            grayscalePixels = new byte[width * height];
            for (int y = 0; y < height; y++)
            {
                // Flips bottom-up files, so output row 0 is always the top of the image.
                int sourceRow = bottomUp ? (height - 1 - y) : y;
                int rowOffset = pixelDataOffset + (sourceRow * pixelStride);
                int grayscaleOffset = y * width;

                for (int x = 0; x < width; x++)
                {
                    int pixelOffset = rowOffset + (x * bytesPerPixel);
                    // BMP stores pixels in blue, green, red order. For 32-bit pixels the fourth
                    // byte is ignored.
                    byte blue = fileBytes[pixelOffset];
                    byte green = fileBytes[pixelOffset + 1];
                    byte red = fileBytes[pixelOffset + 2];
                    grayscalePixels[grayscaleOffset + x] = ConvertToGrayscale(red, green, blue);
                }
            }

            return true;
        }
        catch (Exception e)
        {
            Logging.Debug(e);
            Logging.Warning($"[PTZ Visual Test] Managed bitmap loading failed for '{filePath}': {e}");
            return false;
        }
    }

    /// <summary>
    /// Bilinear resize with pixel-centre alignment. Downscaling 640 to 320 gives a scale of 2, so
    /// target x=0 samples 0.5*2-0.5 = 0.5 and averages source pixels 0 and 1 equally. Out-of-range
    /// input gives an empty array.
    /// </summary>
    private static byte[] ResizeGrayscaleImage(byte[] sourcePixels, int sourceWidth, int sourceHeight, int targetWidth, int targetHeight)
    {
        if (sourcePixels.Length == 0 || sourceWidth <= 0 || sourceHeight <= 0 || targetWidth <= 0 || targetHeight <= 0)
        {
            return Array.Empty<byte>();
        }

        if (sourceWidth == targetWidth && sourceHeight == targetHeight)
        {
            return sourcePixels.ToArray();
        }

        byte[] resized = new byte[targetWidth * targetHeight];
        double xScale = sourceWidth / (double)targetWidth;
        double yScale = sourceHeight / (double)targetHeight;

        for (int y = 0; y < targetHeight; y++)
        {
            double sampleY = ((y + 0.5) * yScale) - 0.5;
            // At edges the sample can fall below 0. Clamping the index and the weight then repeats
            // the edge pixel instead of reading outside the buffer.
            int y0 = Math.Clamp((int)Math.Floor(sampleY), 0, sourceHeight - 1);
            int y1 = Math.Min(y0 + 1, sourceHeight - 1);
            double yWeight = Math.Clamp(sampleY - y0, 0, 1);

            for (int x = 0; x < targetWidth; x++)
            {
                double sampleX = ((x + 0.5) * xScale) - 0.5;
                int x0 = Math.Clamp((int)Math.Floor(sampleX), 0, sourceWidth - 1);
                int x1 = Math.Min(x0 + 1, sourceWidth - 1);
                double xWeight = Math.Clamp(sampleX - x0, 0, 1);

                byte topLeft = sourcePixels[(y0 * sourceWidth) + x0];
                byte topRight = sourcePixels[(y0 * sourceWidth) + x1];
                byte bottomLeft = sourcePixels[(y1 * sourceWidth) + x0];
                byte bottomRight = sourcePixels[(y1 * sourceWidth) + x1];

                double top = topLeft + ((topRight - topLeft) * xWeight);
                double bottom = bottomLeft + ((bottomRight - bottomLeft) * xWeight);
                double interpolated = top + ((bottom - top) * yWeight);
                resized[(y * targetWidth) + x] = (byte)Math.Clamp((int)Math.Round(interpolated), 0, 255);
            }
        }

        return resized;
    }

    private static double[] CalculateNormalizedHistogram(byte[] grayscalePixels)
    {
        // 64 bins of 4 grey levels each: pixel >> 2 puts 0-3 in bin 0 and 252-255 in bin 63. The
        // bins are scaled to sum to 1, and an empty input gives all zeros.
        const int histogramBins = 64;
        double[] histogram = new double[histogramBins];

        if (grayscalePixels.Length == 0)
        {
            return histogram;
        }

        foreach (byte pixel in grayscalePixels)
        {
            histogram[pixel >> 2]++;
        }

        double inverseCount = 1d / grayscalePixels.Length;
        for (int i = 0; i < histogram.Length; i++)
        {
            histogram[i] *= inverseCount;
        }

        return histogram;
    }

    /// <summary>
    /// OpenCV counterpart of the managed histogram: 64 bins over [0, 256), normalised to sum 1,
    /// then compared with the Bhattacharyya method. Identical histograms give 0 and non-overlapping
    /// ones approach 1.
    /// </summary>
    private static double CalculateBhattacharyyaHistogramDistance(Mat beforeBgr, Mat afterBgr)
    {
        using var beforeGray = new Mat();
        using var afterGray = new Mat();

        Cv2.CvtColor(beforeBgr, beforeGray, ColorConversionCodes.BGR2GRAY);
        Cv2.CvtColor(afterBgr, afterGray, ColorConversionCodes.BGR2GRAY);

        int[] channels = new[] { 0 };
        int[] histSize = new[] { 64 };
        Rangef[] ranges = new[] { new Rangef(0, 256) };

        using var beforeHist = new Mat();
        using var afterHist = new Mat();

        Cv2.CalcHist(new[] { beforeGray }, channels, null, beforeHist, 1, histSize, ranges);
        Cv2.CalcHist(new[] { afterGray }, channels, null, afterHist, 1, histSize, ranges);

        Cv2.Normalize(beforeHist, beforeHist, 1, 0, NormTypes.L1);
        Cv2.Normalize(afterHist, afterHist, 1, 0, NormTypes.L1);

        return Cv2.CompareHist(beforeHist, afterHist, HistCompMethods.Bhattacharyya);
    }

    /// <summary>
    /// Bhattacharyya distance sqrt(1 - sum sqrt(p*q)). Identical histograms give a coefficient of 1
    /// and a distance of 0, while disjoint ones give 1. Two all-zero histograms also give 1, and
    /// arrays of different or empty length give 0.
    /// </summary>
    private static double CalculateBhattacharyyaHistogramDistance(double[] beforeHistogram, double[] afterHistogram)
    {
        if (beforeHistogram.Length == 0 || beforeHistogram.Length != afterHistogram.Length)
        {
            return 0;
        }

        double bhattacharyyaCoefficient = 0;
        for (int i = 0; i < beforeHistogram.Length; i++)
        {
            bhattacharyyaCoefficient += Math.Sqrt(Math.Max(0, beforeHistogram[i]) * Math.Max(0, afterHistogram[i]));
        }

        bhattacharyyaCoefficient = Math.Clamp(bhattacharyyaCoefficient, 0, 1);
        return Math.Sqrt(Math.Max(0, 1 - bhattacharyyaCoefficient));
    }

    /// <summary>
    /// Reading past the array end throws, and TryLoadBitmapAsGrayscale's catch turns that into a
    /// failed load.
    /// </summary>
    private static int ReadInt32LittleEndian(byte[] bytes, int offset)
    {
        return BinaryPrimitives.ReadInt32LittleEndian(bytes.AsSpan(offset, 4));
    }

    private static short ReadInt16LittleEndian(byte[] bytes, int offset)
    {
        return BinaryPrimitives.ReadInt16LittleEndian(bytes.AsSpan(offset, 2));
    }

    /// <summary>
    /// Fixed-point luma: the weights 77, 150 and 29 sum to 256 and approximate 0.299, 0.587 and
    /// 0.114. Adding 128 rounds before the shift, and white maps to (255*256+128)&gt;&gt;8 = 255,
    /// so the result always fits in a byte.
    /// </summary>
    private static byte ConvertToGrayscale(byte red, byte green, byte blue)
    {
        int grayscale = (77 * red + 150 * green + 29 * blue + 128) >> 8;
        return (byte)grayscale;
    }

    /// <summary>
    /// Returns 0 to 3, one for each metric that reaches its Min threshold.
    /// </summary>
    private static int CountPassingMovementSignals(PtzVisualMovementMetrics metrics)
    {
        int signalCount = 0;
        if (metrics.HistogramDistance >= MinHistogramDistance)
        {
            signalCount++;
        }
        if (metrics.MeanAbsoluteDifference >= MinMeanAbsoluteDifference)
        {
            signalCount++;
        }
        if (metrics.ChangedPixelRatio >= MinChangedPixelRatio)
        {
            signalCount++;
        }

        return signalCount;
    }

    /// <summary>
    /// Detection passes if any rule holds: two signals, a strong histogram shift, or one of three
    /// combined rules. For example, a histogram distance of 0.014, a mean difference of 1.2 and a
    /// ratio of 0.007 give zero signals but meet the light rule.
    /// </summary>
    private static bool IsVisibleMovementDetected(PtzVisualMovementMetrics metrics)
    {
        int signalCount = CountPassingMovementSignals(metrics);

        bool moderatelyVisibleMovement = metrics.HistogramDistance >= ModerateHistogramDistance
            && metrics.MeanAbsoluteDifference >= ModerateMeanAbsoluteDifference
            && metrics.ChangedPixelRatio >= TextureShiftChangedPixelRatio;
        bool lightVisibleMovement = metrics.HistogramDistance >= LightHistogramDistance
            && metrics.MeanAbsoluteDifference >= LightMeanAbsoluteDifference
            && metrics.ChangedPixelRatio >= TextureShiftChangedPixelRatio;
        bool textureShiftWithSpatialChanges = metrics.MeanAbsoluteDifference >= TextureShiftMeanAbsoluteDifference
            && metrics.ChangedPixelRatio >= TextureShiftChangedPixelRatio;

        return signalCount >= 2
            || metrics.HistogramDistance >= StrongHistogramDistance
            || moderatelyVisibleMovement
            || lightVisibleMovement
            || textureShiftWithSpatialChanges;
    }

    /// <summary>
    /// Zoom and step zoom use the stricter zoom rule. Every other operation, focus included, uses
    /// the general movement rule.
    /// </summary>
    private static bool IsVisibleMovementDetected(PtzVisualOperationType operationType, PtzVisualMovementMetrics metrics)
    {
        bool isZoomOperation = operationType is PtzVisualOperationType.Zoom or PtzVisualOperationType.StepZoom;

        if (isZoomOperation)
        {
            return IsVisibleZoomDetected(metrics);
        }

        return IsVisibleMovementDetected(metrics);
    }

    private static bool IsVisibleZoomDetected(PtzVisualMovementMetrics metrics)
    {
        int signalCount = CountPassingMovementSignals(metrics);
        // Only two signals or a strong histogram distance count here. The combined moderate, light
        // and texture rules are not applied.
        return signalCount >= 2 || metrics.HistogramDistance >= StrongHistogramDistance;
    }

    private static double ComputeVisibilityScore(PtzVisualMovementMetrics metrics)
    {
        int signalCount = CountPassingMovementSignals(metrics);
        // The signal count always dominates: the other terms add at most 100 + 255 + 100 = 455,
        // which is below the 1000 one signal is worth. For example, 3 signals with a distance of
        // 0.02, a mean difference of 5 and a ratio of 0.03 score 3010.
        return (signalCount * 1000.0) + (metrics.HistogramDistance * 100.0) + metrics.MeanAbsoluteDifference + (metrics.ChangedPixelRatio * 100.0);
    }

    /// <summary>
    /// Pans or tilts briefly at 0.45 for 320 ms in the opposite direction, stops, and waits 350 ms.
    /// This leaves room for the tested move. Zoom directions have no opposite here, so zoom cases
    /// get no nudge.
    /// </summary>
    internal virtual async Task EnsureDirectionalHeadroomAsync(PtzController ptzController, PtzDirection direction)
    {
        if (!TryGetOppositeDirection(direction, out var oppositeDirection))
        {
            return;
        }

        try
        {
            await ptzController.ContinuousMove(oppositeDirection, 0.45f);
            await Task.Delay(320);
        }
        finally
        {
            await CoreHelper.TryCatchLogAndIgnore(async () => await ptzController.StopPtzMovement());
        }

        await Task.Delay(350);
    }

    /// <summary>
    /// Focus always has an opposite, so the nudge runs for every focus case.
    /// </summary>
    internal virtual async Task EnsureFocusHeadroomAsync(PtzController ptzController, FocusDirection direction)
    {
        var oppositeDirection = direction == FocusDirection.Near ? FocusDirection.Far : FocusDirection.Near;

        try
        {
            await ptzController.ContinuousFocusMove(oppositeDirection, 0.45f);
            await Task.Delay(320);
        }
        finally
        {
            await CoreHelper.TryCatchLogAndIgnore(async () => await ptzController.StopPtzMovement());
        }

        await Task.Delay(350);
    }

    /// <summary>
    /// The first preset is treated as home. If presets are missing, GoToPreset fails or anything
    /// throws, the routine falls back to an absolute move to (0, 0, 0.5). Each successful move
    /// waits 3 s, and failures are only logged.
    /// </summary>
    private static async Task ReturnToHomePositionAsync(PtzController ptzController)
    {
        try
        {
            var presets = await ptzController.GetPresets();
            var homePreset = presets?.FirstOrDefault();
            if (homePreset != null)
            {
                bool success = await ptzController.GoToPreset(homePreset.Token);
                if (success)
                {
                    await Task.Delay(3000);
                    return;
                }
            }
        }
        catch (Exception e)
        {
            Logging.Debug(e);
            Logging.Debug($"[PTZ Visual Test] GoToPreset home fallback failed: {e}");
        }

        try
        {
            bool success = await ptzController.AbsoluteMove(0, 0, 0.5f);
            if (success)
            {
                await Task.Delay(3000);
            }
        }
        catch (Exception e)
        {
            Logging.Debug(e);
            Logging.Debug($"[PTZ Visual Test] AbsoluteMove home fallback failed: {e}");
        }
    }

    /// <summary>
    /// Puts the camera at the same origin that the absolute-move targets are offset from, then
    /// waits 2.6 s. If that fails, it tries the home routine instead.
    /// </summary>
    private static async Task MoveToReferencePositionAsync(PtzController ptzController)
    {
        try
        {
            bool success = await ptzController.AbsoluteMove(0, 0, 0.5f);
            if (success)
            {
                await Task.Delay(2600);
                return;
            }
        }
        catch (Exception e)
        {
            Logging.Debug(e);
            Logging.Debug($"[PTZ Visual Test] AbsoluteMove reference-position setup failed: {e}");
        }

        await ReturnToHomePositionAsync(ptzController);
    }

    /// <summary>
    /// Returns unsigned amounts, so Up gives (0, 0.3) and UpLeft gives (0.3, 0.3). Zoom directions
    /// give (0, 0).
    /// </summary>
    private static (float x, float y) GetRelativeMoveAmounts(PtzDirection direction, float magnitude)
    {
        float x = direction is PtzDirection.Left or PtzDirection.Right or PtzDirection.UpLeft or PtzDirection.UpRight or PtzDirection.DownLeft or PtzDirection.DownRight ? magnitude : 0;
        float y = direction is PtzDirection.Up or PtzDirection.Down or PtzDirection.UpLeft or PtzDirection.UpRight or PtzDirection.DownLeft or PtzDirection.DownRight ? magnitude : 0;
        return (x, y);
    }

    /// <summary>
    /// Right and up are positive, left and down negative. For example, UpRight gives (0.4, 0.4) and
    /// Left gives (-0.4, 0).
    /// </summary>
    private static (float x, float y) GetAbsoluteMoveTarget(PtzDirection direction, float magnitude)
    {
        float x = direction is PtzDirection.Right or PtzDirection.UpRight or PtzDirection.DownRight ? magnitude :
                  direction is PtzDirection.Left or PtzDirection.UpLeft or PtzDirection.DownLeft ? -magnitude : 0;
        float y = direction is PtzDirection.Up or PtzDirection.UpLeft or PtzDirection.UpRight ? magnitude :
                  direction is PtzDirection.Down or PtzDirection.DownLeft or PtzDirection.DownRight ? -magnitude : 0;
        return (x, y);
    }

    private static bool TryGetOppositeDirection(PtzDirection direction, out PtzDirection oppositeDirection)
    {
        // Non-pan/tilt values get Up only so that the out parameter is assigned. The return value
        // below is what tells callers whether to use it.
        oppositeDirection = direction switch
        {
            PtzDirection.Up => PtzDirection.Down,
            PtzDirection.Down => PtzDirection.Up,
            PtzDirection.Left => PtzDirection.Right,
            PtzDirection.Right => PtzDirection.Left,
            PtzDirection.UpLeft => PtzDirection.DownRight,
            PtzDirection.UpRight => PtzDirection.DownLeft,
            PtzDirection.DownLeft => PtzDirection.UpRight,
            PtzDirection.DownRight => PtzDirection.UpLeft,
            _ => PtzDirection.Up
        };

        return direction is PtzDirection.Up
            or PtzDirection.Down
            or PtzDirection.Left
            or PtzDirection.Right
            or PtzDirection.UpLeft
            or PtzDirection.UpRight
            or PtzDirection.DownLeft
            or PtzDirection.DownRight;
    }

    /// <summary>
    /// Replaces every character except letters, digits, '-', '.' and '_' with '_', so "after.A B/1"
    /// becomes "after.A_B_1". A blank label becomes "test".
    /// </summary>
    private static string NormalizeLabel(string label)
    {
        if (string.IsNullOrWhiteSpace(label))
        {
            return "test";
        }

        var chars = label.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            char c = chars[i];
            chars[i] = char.IsLetterOrDigit(c) || c == '-' || c == '.' || c == '_' ? c : '_';
        }

        return new string(chars);
    }
}
