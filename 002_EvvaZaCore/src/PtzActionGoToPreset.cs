/*
 * Sends the camera to a stored preset identified by its token. The optional preset name is used
 * only for display, and Describe falls back to the token when no name is set.
 */
using System.Globalization;

namespace EvvaZa.Core;

public class PtzActionGoToPreset : APtzAction
{
    public PtzActionGoToPreset(string presetToken, string? presetName = null)
    {
        // Only the public constructor checks the token; the private one used by Duplicate takes
        // its values from an existing action.
        ArgumentException.ThrowIfNullOrWhiteSpace(presetToken);
        PresetToken = presetToken;
        PresetName = presetName;
    }

    private PtzActionGoToPreset(Guid identifier, string presetToken, string? presetName, float? speed)
        : base(identifier)
    {
        PresetToken = presetToken;
        PresetName = presetName;
        Speed = speed;
    }

    public override string DisplayName => "GoToPreset";

    public string PresetToken { get; set; }

    public string? PresetName { get; set; }

    public float? Speed { get; set; }

    protected override async Task ExecuteCoreAsync(IPtzController controller, CancellationToken cancellationToken)
    {
        // The log shows "default" when no Speed is set.
        Logging.Debug($"[PTZ Sequence] GoToPreset executing - token: {PresetToken}, speed: {Speed?.ToStringInvariant() ?? "default"}");
        await controller.GoToPreset(PresetToken).ConfigureAwait(false);
    }

    public override IPtzAction Duplicate()
    {
        return new PtzActionGoToPreset(Guid.NewGuid(), PresetToken, PresetName, Speed);
    }

    public override string Describe(CultureInfo culture)
    {
        var displayName = PresetName ?? PresetToken;
        return string.Format(CultureInfo.InvariantCulture, "Preset {0}", displayName);
    }
}
