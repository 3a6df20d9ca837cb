using System.Linq;

namespace EvvaZa.Core
{
    /// <summary>
    /// Stores evidence for a single PTZ visual test case.
    /// </summary>
    public class PtzVisualTestCaseResult
    {
        /// <summary>
        /// Gets or sets the PTZ operation type used for this visual test case.
        /// </summary>
        public PtzVisualOperationType OperationType { get; set; }

        /// <summary>
        /// Gets or sets the PTZ direction or zoom direction used for this visual test case.
        /// Night vision events do not have a movement direction.
        /// </summary>
        public PtzDirection? Direction { get; set; }

        /// <summary>
        /// Gets or sets the focus direction used for this visual test case.
        /// Movement operations without focus direction do not have a focus direction.
        /// </summary>
        public FocusDirection? FocusDirection { get; set; }


        /// <summary>
        /// Gets or sets whether the camera visually moved or changed from another camera state
        /// when this test case was executed.
        /// </summary>
        public bool MovementDetected { get; set; }

        /// <summary>
        /// Gets or sets the completed before/after histogram distance.
        /// </summary>
        public double HistogramDistance { get; set; }

        /// <summary>
        /// Gets or sets the completed before/after mean absolute difference.
        /// </summary>
        public double MeanAbsoluteDifference { get; set; }

        /// <summary>
        /// Gets or sets the completed before/after changed pixel ratio.
        /// </summary>
        public double ChangedPixelRatio { get; set; }

        /// <summary>
        /// Gets or sets the count of visual event signals received during this operation.
        /// </summary>
        public int SignalCount { get; set; }

        /// <summary>
        /// Gets the typed identity for this result's movement shape.
        /// </summary>
        /// <returns>The movement key for this result.</returns>
        public PtzVisualTestCaseKey GetTestCaseKey()
        {
            // The key copies all three identifying fields, so two results with equal operation and
            // directions produce equal record-struct keys.
            return new PtzVisualTestCaseKey(OperationType, Direction, FocusDirection);
        }

        /// <summary>
        /// Gets the display name for this visual test case.
        /// </summary>
        /// <returns>A non-empty display name.</returns>
        public string GetDisplayName()
        {
            return BuildDisplayName(GetTestCaseKey());
        }

        /// <summary>
        /// Builds a user-facing display label for a visual movement key.
        /// </summary>
        /// <param name="testCaseKey">The typed visual test case key.</param>
        /// <returns>A non-empty display label.</returns>
        public static string BuildDisplayName(PtzVisualTestCaseKey testCaseKey)
        {
            // Night vision is labelled by its operation name alone, because its key carries no
            // direction.
            if (testCaseKey.OperationType == PtzVisualOperationType.NightVision)
                return nameof(PtzVisualOperationType.NightVision);

            // Focus operations are labelled by their focus direction. The PTZ direction is never
            // consulted for them.
            if (testCaseKey.OperationType == PtzVisualOperationType.Focus ||
                testCaseKey.OperationType == PtzVisualOperationType.StepFocus)
            {
                // A focus key without a focus direction still gets the bare operation name, so the
                // label is never empty. For example, Focus with Near gives "Focus.Near".
                return testCaseKey.FocusDirection == null
                    ? testCaseKey.OperationType.ToString()
                    : $"{testCaseKey.OperationType}.{testCaseKey.FocusDirection.Value}";
            }

            // All other operations are labelled by their PTZ direction when one is present, for
            // example "ContinuousMove.UpLeft", and otherwise by the bare operation name.
            return testCaseKey.Direction == null
                ? testCaseKey.OperationType.ToString()
                : $"{testCaseKey.OperationType}.{testCaseKey.Direction.Value}";
        }
    }
}
