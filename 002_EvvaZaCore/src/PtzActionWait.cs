/*
 * Pauses a sequence for a fixed duration with Task.Delay. Cancelling the token ends the wait early
 * with an OperationCanceledException, which the scheduler records as a failed step. Durations are
 * shown in seconds with up to three decimals, so 1500 ms shows as 1.5.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;

namespace EvvaZa.Core;

public class PtzActionWait : APtzAction
{
  public PtzActionWait(TimeSpan duration)
  {
    // Zero is allowed and completes without waiting; negative durations are rejected only by this
    // constructor.
    if (duration < TimeSpan.Zero)
    {
      throw new ArgumentOutOfRangeException(nameof(duration));
    }

    Duration = duration;
  }

  private PtzActionWait(Guid identifier, TimeSpan duration) : base(identifier)
  {
    Duration = duration;
  }

  public override string DisplayName => "Wait";

  public TimeSpan Duration { get; set; }

  protected override async Task ExecuteCoreAsync(IPtzController controller, CancellationToken cancellationToken)
  {
    Logging.Debug("[PTZ Sequence] Wait executing - duration: " + FormatDurationSeconds(Duration) + " s");
    await Task.Delay(Duration, cancellationToken).ConfigureAwait(false);
  }

  public override IPtzAction Duplicate()
  {
    return new PtzActionWait(Guid.NewGuid(), Duration);
  }

  public override string Describe(CultureInfo culture)
  {
    return string.Format(CultureInfo.InvariantCulture, "Wait {0} s", FormatDurationSeconds(Duration));
  }

  private static string FormatDurationSeconds(TimeSpan duration)
  {
    return duration.TotalSeconds.ToString("0.###", CultureInfo.InvariantCulture);
  }
}
