/*
 * Moves focus relative to its current position in the given direction. Each whole step becomes one
 * tenth of distance. Distance and speed are both clamped into 0.01..1 before the controller is
 * called.
 */
using System.Globalization;

namespace EvvaZa.Core;

public class PtzActionFocusMove : APtzAction
{
    public PtzActionFocusMove(FocusDirection direction, int steps, float speed)
    {
        Direction = direction;
        // The step count is stored as a positive number: -3 becomes 3 and 0 becomes 1.
        Steps = Math.Max(1, Math.Abs(steps));
        Speed = speed;
    }

    private PtzActionFocusMove(Guid identifier, FocusDirection direction, int steps, float speed)
        : base(identifier)
    {
        Direction = direction;
        Steps = Math.Max(1, Math.Abs(steps));
        Speed = speed;
    }

    public override string DisplayName => "FocusMove";

    public FocusDirection Direction { get; set; }

    public int Steps { get; set; }

    public float Speed { get; set; }

    protected override async Task ExecuteCoreAsync(IPtzController controller, CancellationToken cancellationToken)
    {
        // Steps can be set after construction, so it is floored at 1 again here. For example, 3
        // steps give 0.3, 15 or more give 1, and a speed of 0 is raised to 0.01.
        var distance = ClampRelative(Math.Max(1, Steps) / 10f);
        var clampedSpeed = ClampRelative(Speed);
        Logging.Debug($"[PTZ Sequence] FocusMove - direction: {Direction}, distance: {distance.ToStringInvariant()}, speed: {clampedSpeed.ToStringInvariant()}");
        await controller.RelativeFocusMove(Direction, distance, clampedSpeed).ConfigureAwait(false);
    }

    public override IPtzAction Duplicate()
    {
        return new PtzActionFocusMove(Guid.NewGuid(), Direction, Steps, Speed);
    }

    public override string Describe(CultureInfo culture)
    {
        return string.Format(CultureInfo.InvariantCulture, "Focus {0}, steps {1}", Direction, Steps.ToStringInvariant());
    }

    private static float ClampRelative(float value)
    {
        return Math.Clamp(value, 0.01f, 1f);
    }
}
