/*
 * Continuous trigger. The first call opens a window at the reference instant with no end value,
 * and every later call returns the previous window unchanged.
 */
using System.Globalization;

namespace EvvaZa.Core;

public class ActionTriggerLoop : IActionTrigger
{
    public ActionTriggerLoop()
    {
        DisplayName = "Loop";
    }

    public string DisplayName { get; }

    public IActionTrigger Duplicate() => new ActionTriggerLoop();

    public string Describe(CultureInfo culture) => "Loop (continuous)";

    public TriggerWindow? GetNextWindow(DateTimeOffset referenceInstant, TriggerWindow? lastWindow)
    {
        if (lastWindow is not null)
        {
            return lastWindow;
        }

        return new TriggerWindow(referenceInstant, null);
    }
}
