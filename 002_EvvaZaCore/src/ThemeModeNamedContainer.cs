/*
 * Gives a ThemeMode wrapper its display name from localized resource strings.
 */
using Avalonia;

namespace EvvaZa.Core;

public class ThemeModeNamedContainer(ThemeMode themeMode) : NamedContainerBase<ThemeMode>(themeMode)
{
    protected override string GetNameFromResources()
    {
        // Values other than Light, Dark and System fall back to their ToString text.
        return EmbeddedEnum switch
        {
            ThemeMode.Light => Properties.Resources.Light,
            ThemeMode.Dark => Properties.Resources.Dark,
            ThemeMode.System => Properties.Resources.System,
            _ => EmbeddedEnum.ToString()
        };
    }
}
