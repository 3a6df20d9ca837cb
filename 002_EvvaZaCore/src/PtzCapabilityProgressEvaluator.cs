/*
 * Builds a capability matrix row from individual visual test case results. BuildLiveRow first
 * deduplicates them by test case key and drops keys whose direction fields do not fit the
 * operation type, then evaluates each capability group on its own. Movement, zoom and focus groups
 * return null until they have as many matching results as expected directions, so a row can show
 * partial progress while a test runs; night vision needs just one result.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvvaZa.Core;

public static class PtzCapabilityProgressEvaluator
{
    private static readonly PtzDirection[] CardinalDirections =
    {
        PtzDirection.Up,
        PtzDirection.Down,
        PtzDirection.Left,
        PtzDirection.Right
    };

    private static readonly PtzDirection[] DiagonalDirections =
    {
        PtzDirection.UpLeft,
        PtzDirection.UpRight,
        PtzDirection.DownLeft,
        PtzDirection.DownRight
    };

    private static readonly PtzDirection[] ZoomDirections =
    {
        PtzDirection.ZoomIn,
        PtzDirection.ZoomOut
    };

    private static readonly FocusDirection[] FocusDirections =
    {
        FocusDirection.Near,
        FocusDirection.Far
    };

    /// <summary>
    /// With four directions 3 detections pass (3/4 = 0.75) and 2 fail; with the two zoom or focus
    /// directions both must pass, since 1/2 = 0.5.
    /// </summary>
    private const double PassThreshold = 0.75; // 3/4

    public static PtzCapabilityMatrixRow BuildLiveRow(
        OnvifLibraryType wrapper,
        IEnumerable<PtzVisualTestCaseResult> individualResults,
        DateTime? testedAtUtc = null,
        bool isCapabilityTestRunning = false)
    {
        // TestedAtUtc below is null when no valid result survives, and otherwise the given time or
        // the current UTC time.
        var deduplicatedResults = DeduplicateByTestCase(individualResults);

        return new PtzCapabilityMatrixRow
        {
            Wrapper = wrapper,
            TestedAtUtc = deduplicatedResults.Count == 0 ? null : testedAtUtc ?? DateTime.UtcNow,
            IsCapabilityTestRunning = isCapabilityTestRunning,
            SupportsContinuousMove = EvaluateMovementGroup(deduplicatedResults, PtzVisualOperationType.ContinuousMove, CardinalDirections),
            SupportsContinuousDiagonal = EvaluateMovementGroup(deduplicatedResults, PtzVisualOperationType.ContinuousMove, DiagonalDirections),
            SupportsRelativeMove = EvaluateMovementGroup(deduplicatedResults, PtzVisualOperationType.RelativeMove, CardinalDirections),
            SupportsRelativeDiagonal = EvaluateMovementGroup(deduplicatedResults, PtzVisualOperationType.RelativeMove, DiagonalDirections),
            SupportsAbsoluteMove = EvaluateMovementGroup(deduplicatedResults, PtzVisualOperationType.AbsoluteMove, CardinalDirections),
            SupportsAbsoluteDiagonal = EvaluateMovementGroup(deduplicatedResults, PtzVisualOperationType.AbsoluteMove, DiagonalDirections),
            SupportsZoom = EvaluateMovementGroup(deduplicatedResults, PtzVisualOperationType.Zoom, ZoomDirections),
            SupportsStepZoom = EvaluateMovementGroup(deduplicatedResults, PtzVisualOperationType.StepZoom, ZoomDirections),
            SupportsFocus = EvaluateFocusGroup(deduplicatedResults, PtzVisualOperationType.Focus),
            SupportsStepFocus = EvaluateFocusGroup(deduplicatedResults, PtzVisualOperationType.StepFocus),
            SupportsNightVision = EvaluateNightVisionGroup(deduplicatedResults)
        };
    }

    /// <summary>
    /// A later result with the same key overwrites an earlier one, so the last in input order wins;
    /// null results and invalid keys are dropped.
    /// </summary>
    private static List<PtzVisualTestCaseResult> DeduplicateByTestCase(IEnumerable<PtzVisualTestCaseResult> individualResults)
    {
        var resultByTestCase = new Dictionary<PtzVisualTestCaseKey, PtzVisualTestCaseResult>();
        foreach (var result in individualResults.Where(result => result != null))
        {
            var key = result.GetTestCaseKey();
            if (IsValidTestCaseKey(key))
            {
                resultByTestCase[key] = result;
            }
        }
        return resultByTestCase.Values.ToList();
    }

    /// <summary>
    /// NightVision keys must carry neither direction, Focus and StepFocus only a focus direction,
    /// and every other operation type only a PTZ direction.
    /// </summary>
    private static bool IsValidTestCaseKey(PtzVisualTestCaseKey testCaseKey)
    {
        return testCaseKey.OperationType switch
        {
            PtzVisualOperationType.NightVision => !testCaseKey.Direction.HasValue && !testCaseKey.FocusDirection.HasValue,
            PtzVisualOperationType.Focus or PtzVisualOperationType.StepFocus => !testCaseKey.Direction.HasValue && testCaseKey.FocusDirection.HasValue,
            _ => testCaseKey.Direction.HasValue && !testCaseKey.FocusDirection.HasValue
        };
    }

    private static bool? EvaluateMovementGroup(
        IReadOnlyCollection<PtzVisualTestCaseResult> individualResults,
        PtzVisualOperationType operationType,
        IReadOnlyCollection<PtzDirection> expectedDirections)
    {
        // Directions outside the expected set are skipped, so diagonal results never count toward
        // a cardinal group and the reverse.
        var results = individualResults
            .Where(result => result.OperationType == operationType && result.Direction.HasValue)
            .Where(result => expectedDirections.Contains(result.Direction!.Value))
            .ToList();

        // Too few results gives null, meaning not yet known, rather than false.
        if (results.Count < expectedDirections.Count)
        {
            return null;
        }

        var successfulCount = results.Count(result => result.MovementDetected);
        // The ratio divides by the expected count, not the number of results found.
        return successfulCount / (double)expectedDirections.Count >= PassThreshold;
    }

    private static bool? EvaluateNightVisionGroup(IReadOnlyCollection<PtzVisualTestCaseResult> individualResults)
    {
        var results = individualResults
            .Where(result => result.OperationType == PtzVisualOperationType.NightVision)
            .ToList();

        // No night vision result at all leaves the capability unknown.
        if (results.Count == 0)
        {
            return null;
        }

        // A single detected result is enough to report night vision support.
        return results.Any(result => result.MovementDetected);
    }

    private static bool? EvaluateFocusGroup(
        IReadOnlyCollection<PtzVisualTestCaseResult> individualResults,
        PtzVisualOperationType operationType)
    {
        var results = individualResults
            .Where(result => result.OperationType == operationType && result.FocusDirection.HasValue)
            .Where(result => FocusDirections.Contains(result.FocusDirection!.Value))
            .ToList();

        // Focus follows the same rule as movement groups: both Near and Far must have results
        // before an answer is given.
        if (results.Count < FocusDirections.Length)
        {
            return null;
        }

        var successfulCount = results.Count(result => result.MovementDetected);
        return successfulCount / (double)FocusDirections.Length >= PassThreshold;
    }
}
