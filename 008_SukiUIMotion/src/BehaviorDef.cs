/*
 * Holds a behavior's trigger and section declarations. Validate throws if any trigger has no
 * reaction, then checks each reaction and each section.
 */
using Avalonia.Interactivity;

namespace SukiUI.Motion;

/// <summary>
/// The declarations of a behavior: its triggers and its sections.
/// </summary>
internal sealed class BehaviorDef
{
    public readonly List<TriggerDef> Triggers = [];
    public readonly List<ISectionDef> Sections = [];

    public void Validate()
    {
        foreach (var trigger in Triggers)
        {
            // The error names only the trigger's first source.
            if (trigger.Reaction is null)
                throw new InvalidOperationException(
                    $"{trigger.Sources[0].Describe()} has nothing to play: add Animate(...), Set(...), Drive(...) or Do(...).");

            trigger.Reaction.Validate();
        }
        foreach (var section in Sections)
            section.Validate();
    }
}
