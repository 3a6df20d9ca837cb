/*
 * Groups a named, ordered and observable list of PTZ actions under one trigger. Duplicate builds
 * an independent copy by asking the trigger and every action for their own duplicates. Describe
 * joins the trigger's text with each action's text.
 */
using System.Collections.ObjectModel;
using System.Globalization;

namespace EvvaZa.Core;

public class ActionSequence : IActionSequence, IHasIdentifier
{
    public ActionSequence(string name, IActionTrigger trigger)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(name);
        Trigger = trigger ?? throw new ArgumentNullException(nameof(trigger));
        Identifier = Guid.NewGuid();
        Name = name;
        IsEnabled = true;
        SortOrder = 0;
        Actions = new();
    }

    /// <summary>
    /// Only Duplicate calls this, with values taken from an existing sequence, so it skips the name
    /// and trigger checks. It copies the given actions into a new collection.
    /// </summary>
    private ActionSequence(Guid identifier, string name, IActionTrigger trigger, IEnumerable<IPtzAction> actions, bool isEnabled, int sortOrder)
    {
        Identifier = identifier;
        Name = name;
        Trigger = trigger;
        Actions = new(actions);
        IsEnabled = isEnabled;
        SortOrder = sortOrder;
    }

    public Guid Identifier { get; set; }
    public string Name { get; set; }
    public bool IsEnabled { get; set; }
    public int SortOrder { get; set; }
    public IActionTrigger Trigger { get; private set; }
    public ObservableCollection<IPtzAction> Actions { get; }

    public IActionSequence Duplicate()
    {
        // The trigger and actions are duplicated rather than shared, so editing the copy does not
        // change the source. The copy also gets a fresh identifier and " Copy" appended to its
        // name.
        var clonedTrigger = Trigger.Duplicate();
        var clonedActions = Actions
            .Select(action => action.Duplicate())
            .ToList();

        return new ActionSequence(
            Guid.NewGuid(),
            Name + " Copy",
            clonedTrigger,
            clonedActions,
            IsEnabled,
            SortOrder);
    }

    public void ReplaceTrigger(IActionTrigger trigger)
    {
        Trigger = trigger ?? throw new ArgumentNullException(nameof(trigger));
    }

    public string Describe(CultureInfo culture)
    {
        var triggerLabel = Trigger.Describe(culture);
        var actionSummaries = Actions
            .Select(action => action.Describe(culture))
            .ToList();

        // With a daily trigger and one preset action this gives, for example, "Trigger: Daily at
        // 08:00 | Actions: Preset Home". With no actions, the text ends after "Actions: ".
        return string.Join(" | ", new[]
        {
            $"Trigger: {triggerLabel}",
            $"Actions: {string.Join(", ", actionSummaries)}"
        });
    }
}
