namespace EvvaZa.Core
{
    /// <summary>
    /// Identifies one PTZ visual test case. The direction is nullable because
    /// night vision toggles do not emit one directional movement stream.
    /// </summary>
    /// <param name="OperationType">The PTZ operation type.</param>
    /// <param name="Direction">The PTZ direction.</param>
    /// <param name="FocusDirection">The focus direction.</param>
    public readonly record struct PtzVisualTestCaseKey(PtzVisualOperationType OperationType, PtzDirection? Direction, FocusDirection? FocusDirection = null);
}
