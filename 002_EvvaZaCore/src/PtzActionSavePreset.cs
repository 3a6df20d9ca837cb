/*
 * Saves the controller's current position as a preset under a required token, with an optional
 * name that falls back to the token. Execution throws InvalidOperationException when the
 * controller returns a null, empty or whitespace token, so the scheduler records the step as
 * failed.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;

namespace EvvaZa.Core;

public class PtzActionSavePreset : APtzAction
{
  public PtzActionSavePreset(string presetToken, string? presetName = null)
  {
    // Only this constructor checks the token; the private one used by Duplicate copies values
    // unchecked.
    ArgumentException.ThrowIfNullOrWhiteSpace(presetToken, nameof(presetToken));

    PresetToken = presetToken;
    PresetName = presetName;
  }

  private PtzActionSavePreset(Guid identifier, string presetToken, string? presetName) : base(identifier)
  {
    PresetToken = presetToken;
    PresetName = presetName;
  }

  public override string DisplayName => "SavePreset";

  public string PresetToken { get; set; }

  public string? PresetName { get; set; }

  protected override async Task ExecuteCoreAsync(IPtzController controller, CancellationToken cancellationToken)
  {
    cancellationToken.ThrowIfCancellationRequested();
    // A whitespace-only name also falls back to the token here, while Describe falls back only
    // when the name is null.
    var presetName = string.IsNullOrWhiteSpace(PresetName) ? PresetToken : PresetName!;
    Logging.Debug("[PTZ Sequence] SavePreset executing - token: " + PresetToken + ", name: " + presetName);
    // The controller's SetPreset receives the name first and the token second.
    var resultingToken = await controller.SetPreset(presetName, PresetToken).ConfigureAwait(false);
    if (string.IsNullOrWhiteSpace(resultingToken))
    {
      throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "Failed to save PTZ preset '{0}' with token '{1}'.", presetName, PresetToken));
    }
  }

  public override IPtzAction Duplicate()
  {
    return new PtzActionSavePreset(Guid.NewGuid(), PresetToken, PresetName);
  }

  public override string Describe(CultureInfo culture)
  {
    var presetName = PresetName ?? PresetToken;
    return string.Format(CultureInfo.InvariantCulture, "Save preset {0}", presetName);
  }
}
