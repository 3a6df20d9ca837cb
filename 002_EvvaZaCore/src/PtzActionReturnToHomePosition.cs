/*
 * Action with no parameters that logs, then asks the controller to return to its home position;
 * Duplicate builds a new instance and Describe returns fixed text.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;

namespace EvvaZa.Core;

public class PtzActionReturnToHomePosition : APtzAction
{
  public override string DisplayName => "ReturnToHome";

  protected override async Task ExecuteCoreAsync(IPtzController controller, CancellationToken cancellationToken)
  {
    Logging.Debug("[PTZ Sequence] ReturnToHomePosition executing.");
    await controller.ReturnToHomePosition().ConfigureAwait(false);
  }

  public override IPtzAction Duplicate()
  {
    return new PtzActionReturnToHomePosition();
  }

  public override string Describe(CultureInfo culture)
  {
    return "Return to home";
  }
}
