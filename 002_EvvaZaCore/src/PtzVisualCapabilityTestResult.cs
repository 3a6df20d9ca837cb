using System;
using System.Collections.Generic;
using System.Linq;

namespace EvvaZa.Core
{
    /// <summary>
    /// Contains visual detection evidence for PTZ command execution.
    /// </summary>
    public class PtzVisualCapabilityTestResult
    {
        /// <summary>
        /// The minimum 75% majority multiplier required to consider a group supported capability.
        /// </summary>
        private const double PassThreshold = 0.75;

        /// <summary>
        /// Zoom directions that must be tested for a zoom group to be evaluated.
        /// </summary>
        private static readonly PtzDirection[] ZoomDirections = [PtzDirection.ZoomIn, PtzDirection.ZoomOut];

        /// <summary>
        /// Focus directions that must be tested for a focus group to be evaluated.
        /// </summary>
        private static readonly FocusDirection[] FocusDirections = [FocusDirection.Near, FocusDirection.Far];

        /// <summary>
        /// Gets or sets the wrapper used for this visual PTZ test.
        /// </summary>
        public OnvifLibraryType TestedWrapper { get; set; }

        /// <summary>
        /// Gets or sets the UTC time when the test was completed.
        /// </summary>
        public DateTime TestedAtUtc { get; set; } = DateTime.UtcNow;

        /// <summary>
        /// Gets or sets whether cardinal direction commands (Up, Down, Left, Right) produce visual movement for the given operation type.  Whether 75% of gathered results are visually confirmed in the cardinal direction dimension.
        /// </summary>
        public bool SupportsContinuousCardinal { get; set; }

        /// <summary>
        /// Gets or sets whether diagonal direction commands produce visual movement for the given operation type.  Whether 75% of gathered results are visually confirmed in the diagonal direction dimension.
        /// </summary>
        public bool SupportsContinuousDiagonal { get; set; }

        /// <summary>
        /// Gets or sets whether cardinal direction commands produce visual movement for the given operation type.  Whether 75% of gathered results are visually confirmed in the cardinal direction dimension.
        /// </summary>
        public bool SupportsRelativeCardinal { get; set; }

        /// <summary>
        /// Gets or sets whether diagonal direction commands produce visual movement for the given operation type.  Whether 75% of gathered results are visually confirmed in the diagonal direction dimension.
        /// </summary>
        public bool SupportsRelativeDiagonal { get; set; }

        /// <summary>
        /// Gets or sets whether cardinal direction commands produce visual movement for the given operation type.  Whether 75% of gathered results are visually confirmed in the cardinal direction dimension.
        /// </summary>
        public bool SupportsAbsoluteCardinal { get; set; }

        /// <summary>
        /// Gets or sets whether diagonal direction commands produce visual movement for the given operation type.  Whether 75% of gathered results are visually confirmed in the diagonal direction dimension.
        /// </summary>
        public bool SupportsAbsoluteDiagonal { get; set; }

        /// <summary>
        /// Gets or sets whether the camera's lens zoom produces visual movement for the given operation type.  Overall whether 75% of gathered continuous zoom result are visually confirmed.
        /// </summary>
        public bool SupportsZoom { get; set; }

        /// <summary>
        /// Gets or sets whether the camera's lens step zoom produces visual movement for the given operation type.  Overall whether 75% of gathered relative zoom result ares visually confirmed.
        /// </summary>
        public bool SupportsStepZoom { get; set; }

        /// <summary>
        /// Gets or sets whether the camera's lens focus produces visual movement for the given operation type.  Overall whether 75% of gathered continuous focus result are visually confirmed.
        /// </summary>
        public bool SupportsFocus { get; set; }

        /// <summary>
        /// Gets or sets whether the camera's lens step focus produces visual movement for the given operation type.  Overall whether 75% of gathered relative focus result are visually confirmed.
        /// </summary>
        public bool SupportsStepFocus { get; set; }

        /// <summary>
        /// Gets or sets whether night vision control produces a camera state or mode change.
        /// </summary>
        public bool SupportsNightVision { get; set; }

        /// <summary>
        /// Gets or sets the individual visual test case results.
        /// </summary>
        public List<PtzVisualTestCaseResult> IndividualResults { get; set; } = new List<PtzVisualTestCaseResult>();

        /// <summary>
        /// Evaluates group capabilities from the individual results after all tests have completed.
        /// This ensures grouped capabilities are only set to true when the full operation set requirement is satisfied.
        /// </summary>
        public void EvaluateGroupResults()
        {
            // Keys are built once and malformed ones are dropped here, so no group below sees a
            // result whose shape contradicts its operation type.
            var typedResults = IndividualResults
                .Select(result => (TestCaseKey: result.GetTestCaseKey(), Result: result))
                .Where(item => IsValidTestCaseKey(item.TestCaseKey))
                .ToList();

            // Each operation type is split into cardinal and diagonal groups that are scored on
            // their own, so a camera can support one set of directions without the other.
            SupportsContinuousCardinal = EvaluateMovementGroup(typedResults, PtzVisualOperationType.ContinuousMove, cardinal: true);
            SupportsContinuousDiagonal = EvaluateMovementGroup(typedResults, PtzVisualOperationType.ContinuousMove, cardinal: false);

            SupportsRelativeCardinal = EvaluateMovementGroup(typedResults, PtzVisualOperationType.RelativeMove, cardinal: true);
            SupportsRelativeDiagonal = EvaluateMovementGroup(typedResults, PtzVisualOperationType.RelativeMove, cardinal: false);

            SupportsAbsoluteCardinal = EvaluateMovementGroup(typedResults, PtzVisualOperationType.AbsoluteMove, cardinal: true);
            SupportsAbsoluteDiagonal = EvaluateMovementGroup(typedResults, PtzVisualOperationType.AbsoluteMove, cardinal: false);

            // Zoom and focus groups require both directions to be present. With two required
            // cases, 1 of 2 detected gives 0.5, below 0.75, so in practice both must show a
            // change.
            SupportsZoom = EvaluateZoomGroup(typedResults);
            SupportsStepZoom = EvaluateStepZoomGroup(typedResults);

            SupportsFocus = EvaluateFocusGroup(typedResults);
            SupportsStepFocus = EvaluateStepFocusGroup(typedResults);

            // Night vision is not held to the threshold. A single detected change among its valid
            // cases is enough, and it is false when there are none.
            SupportsNightVision = typedResults
                .Where(item => item.TestCaseKey.OperationType == PtzVisualOperationType.NightVision)
                .Any(item => item.Result.MovementDetected);
        }

        /// <summary>
        /// Ensures each test case key matches a tested operation shape.
        /// </summary>
        /// <param name="testCaseKey">The normalized test case key.</param>
        /// <returns>True when the key shape is valid for its operation.</returns>
        private static bool IsValidTestCaseKey(PtzVisualTestCaseKey testCaseKey)
        {
            // Night vision carries neither direction, focus operations carry only a focus
            // direction, and every other operation type carries only a PTZ direction. Any other
            // shape is rejected.
            switch (testCaseKey.OperationType)
            {
                case PtzVisualOperationType.NightVision:
                    return testCaseKey.Direction == null && testCaseKey.FocusDirection == null;
                case PtzVisualOperationType.Focus:
                case PtzVisualOperationType.StepFocus:
                    return testCaseKey.Direction == null && testCaseKey.FocusDirection != null;
                default:
                    // Zoom and step zoom fall through to here, so they must carry a PtzDirection,
                    // not a FocusDirection.
                    return testCaseKey.Direction != null && testCaseKey.FocusDirection == null;
            }
        }

        /// <summary>
        /// Evaluates all cardinal or diagonal direction groups for one movement operation type.
        /// </summary>
        /// <param name="typedResults">The typed visual results.</param>
        /// <param name="operationType">The operation type to evaluate.</param>
        /// <param name="cardinal">True to evaluate cardinal directions; false to evaluate diagonal directions.</param>
        /// <returns>True when the matching direction group passes the majority threshold.</returns>
        private bool EvaluateMovementGroup(List<(PtzVisualTestCaseKey TestCaseKey, PtzVisualTestCaseResult Result)> typedResults, PtzVisualOperationType operationType, bool cardinal)
        {
            var matchingResults = typedResults
                .Where(item => item.TestCaseKey.OperationType == operationType)
                .Where(item =>
                {
                    // Keys have already been validated, but a null direction still counts as no
                    // match rather than throwing on Value.
                    if (item.TestCaseKey.Direction == null)
                        return false;

                    PtzDirection direction = item.TestCaseKey.Direction.Value;
                    return cardinal ? IsCardinalDirection(direction) : IsDiagonalDirection(direction);
                })
                .Select(item => item.Result)
                .ToList();

            // An empty group means nothing was tested, so it is reported as unsupported instead of
            // dividing by zero.
            if (matchingResults.Count == 0)
                return false;

            // The ratio is taken over the cases actually gathered. With four cardinal cases, 3
            // detected gives 0.75 and passes, while 2 gives 0.5 and fails.
            return ((double)matchingResults.Count(r => r.MovementDetected) / matchingResults.Count) >= PassThreshold;
        }

        /// <summary>
        /// Evaluates focus operation results across focus direction cases.
        /// </summary>
        /// <param name="typedResults">The typed visual results.</param>
        /// <returns>True when Near and Far focus movement tests pass the majority threshold.</returns>
        private bool EvaluateFocusGroup(List<(PtzVisualTestCaseKey TestCaseKey, PtzVisualTestCaseResult Result)> typedResults)
        {
            var focusResults = typedResults
                .Where(item =>
                    item.TestCaseKey.OperationType == PtzVisualOperationType.Focus &&
                    item.TestCaseKey.FocusDirection != null &&
                    FocusDirections.Contains(item.TestCaseKey.FocusDirection.Value))
                .Select(item => item.Result)
                .ToList();

            // If fewer results are present than required directions, the group fails, even if
            // every result present showed a change.
            if (focusResults.Count < FocusDirections.Length)
                return false;

            // The divisor is the number of required directions, not the number of results found.
            // With Near and Far, 2 detected gives 1.0 and passes, while 1 gives 0.5 and fails.
            return ((double)focusResults.Count(result => result.MovementDetected) / FocusDirections.Length) >= PassThreshold;
        }

        /// <summary>
        /// Evaluates zoom operation results across both zoom direction cases.
        /// </summary>
        /// <param name="typedResults">The typed visual results.</param>
        /// <returns>True when both zoom tests pass the majority threshold.</returns>
        private bool EvaluateZoomGroup(List<(PtzVisualTestCaseKey TestCaseKey, PtzVisualTestCaseResult Result)> typedResults)
        {
            // Only ZoomIn and ZoomOut count toward zoom. Other directions recorded under Zoom are
            // ignored.
            var zoomResults = typedResults
                .Where(item =>
                    item.TestCaseKey.OperationType == PtzVisualOperationType.Zoom &&
                    item.TestCaseKey.Direction != null &&
                    ZoomDirections.Contains(item.TestCaseKey.Direction.Value))
                .Select(item => item.Result)
                .ToList();

            // Both zoom directions must have been gathered before the group can pass.
            if (zoomResults.Count < ZoomDirections.Length)
                return false;

            // The divisor is the two required directions, so one detection gives 0.5 and fails.
            return ((double)zoomResults.Count(result => result.MovementDetected) / ZoomDirections.Length) >= PassThreshold;
        }

        /// <summary>
        /// Evaluates relative zoom operation results across both zoom direction cases.
        /// </summary>
        /// <param name="typedResults">The typed visual results.</param>
        /// <returns>True when both relative zoom cases pass the majority threshold.</returns>
        private bool EvaluateStepZoomGroup(List<(PtzVisualTestCaseKey TestCaseKey, PtzVisualTestCaseResult Result)> typedResults)
        {
            // Scored the same way as continuous zoom, but from StepZoom results only.
            var stepZoomResults = typedResults
                .Where(item =>
                    item.TestCaseKey.OperationType == PtzVisualOperationType.StepZoom &&
                    item.TestCaseKey.Direction != null &&
                    ZoomDirections.Contains(item.TestCaseKey.Direction.Value))
                .Select(item => item.Result)
                .ToList();

            if (stepZoomResults.Count < ZoomDirections.Length)
                return false;

            return ((double)stepZoomResults.Count(result => result.MovementDetected) / ZoomDirections.Length) >= PassThreshold;
        }

        /// <summary>
        /// Evaluates relative focus operation results across focus direction cases.
        /// </summary>
        /// <param name="typedResults">The typed visual results.</param>
        /// <returns>True when Near and Far relative focus movement tests pass the majority threshold.</returns>
        private bool EvaluateStepFocusGroup(List<(PtzVisualTestCaseKey TestCaseKey, PtzVisualTestCaseResult Result)> typedResults)
        {
            // Scored the same way as continuous focus, but from StepFocus results only, requiring
            // both Near and Far.
            var stepFocusResults = typedResults
                .Where(item =>
                    item.TestCaseKey.OperationType == PtzVisualOperationType.StepFocus &&
                    item.TestCaseKey.FocusDirection != null &&
                    FocusDirections.Contains(item.TestCaseKey.FocusDirection.Value))
                .Select(item => item.Result)
                .ToList();

            if (stepFocusResults.Count < FocusDirections.Length)
                return false;

            return ((double)stepFocusResults.Count(result => result.MovementDetected) / FocusDirections.Length) >= PassThreshold;
        }

        /// <summary>
        /// Determines whether a PTZ direction is cardinal.
        /// </summary>
        /// <param name="direction">The direction to evaluate.</param>
        /// <returns>True when the direction is cardinal.</returns>
        private static bool IsCardinalDirection(PtzDirection direction)
        {
            // These four are the only directions counted as cardinal. Zoom directions fall in
            // neither set, so they never enter a movement group.
            return direction == PtzDirection.Up ||
                direction == PtzDirection.Down ||
                direction == PtzDirection.Left ||
                direction == PtzDirection.Right;
        }

        /// <summary>
        /// Determines whether a PTZ direction is diagonal.
        /// </summary>
        /// <param name="direction">The direction to evaluate.</param>
        /// <returns>True when the direction is diagonal.</returns>
        private static bool IsDiagonalDirection(PtzDirection direction)
        {
            // These four are the only directions counted as diagonal.
            return direction == PtzDirection.UpLeft ||
                direction == PtzDirection.UpRight ||
                direction == PtzDirection.DownLeft ||
                direction == PtzDirection.DownRight;
        }
    }
}
