/*
 * Moves the camera to an absolute pan, tilt and zoom position, passing the three stored values
 * straight to the controller. Describe renders them as percentages after clamping pan and tilt to
 * -1..1 and zoom to 0..1. That clamping affects only the text, not the move.
 */
using System.Globalization;

namespace EvvaZa.Core;

public class PtzActionAbsoluteMove : APtzAction
{
    public PtzActionAbsoluteMove(float pan, float tilt, float zoom)
    {
        Pan = pan;
        Tilt = tilt;
        Zoom = zoom;
    }

    /// <summary>
    /// Used by Duplicate to build a copy with a new identifier.
    /// </summary>
    private PtzActionAbsoluteMove(Guid identifier, float pan, float tilt, float zoom)
        : base(identifier)
    {
        Pan = pan;
        Tilt = tilt;
        Zoom = zoom;
    }

    public override string DisplayName => "AbsoluteMove";

    public float Pan { get; set; }

    public float Tilt { get; set; }

    public float Zoom { get; set; }

    protected override async Task ExecuteCoreAsync(IPtzController controller, CancellationToken cancellationToken)
    {
        Logging.Debug($"[PTZ Sequence] AbsoluteMove executing - pan: {Pan.ToStringInvariant()}, tilt: {Tilt.ToStringInvariant()}, zoom: {Zoom.ToStringInvariant()}");
        await controller.AbsoluteMove(Pan, Tilt, Zoom).ConfigureAwait(false);
    }

    public override IPtzAction Duplicate()
    {
        return new PtzActionAbsoluteMove(Guid.NewGuid(), Pan, Tilt, Zoom);
    }

    public override string Describe(CultureInfo culture)
    {
        return string.Format(
            CultureInfo.InvariantCulture,
            "Absolute ({0}%, {1}%, {2}%)",
            ConvertNormalizedToPercent(Pan, allowNegative: true),
            ConvertNormalizedToPercent(Tilt, allowNegative: true),
            ConvertNormalizedToPercent(Zoom, allowNegative: false));
    }

    /// <summary>
    /// Example: 0.456 becomes 46. A pan of -1.3 clamps to -1 and gives -100. A zoom of -0.2 clamps
    /// to 0 and gives 0.
    /// </summary>
    private static int ConvertNormalizedToPercent(float value, bool allowNegative)
    {
        var min = allowNegative ? -1f : 0f;
        var clamped = Math.Clamp(value, min, 1f);
        return (int)Math.Round(clamped * 100f, MidpointRounding.AwayFromZero);
    }
}
