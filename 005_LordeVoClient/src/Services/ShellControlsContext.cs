/*
 * Bundles init-only callbacks that let controls read theme, language and sign-in state and request
 * a theme toggle, language change or authentication update. Only IsAuthenticated and
 * SetAuthenticationState have defaults.
 */
using System.Globalization;
using MudBlazor;

namespace LordeVo.Client.Services;

public sealed class ShellControlsContext
{
    public Func<bool>? IsThemeLoaded { get; init; }

    public Func<bool>? IsDarkMode { get; init; }

    public Func<bool>? IsAuthenticated { get; init; } = () => false;

    public Func<IReadOnlyList<CultureInfo>>? GetLanguages { get; init; }

    public Func<bool>? IsLanguageReady { get; init; }

    public Func<string>? GetSelectedLanguage { get; init; }

    public Func<Task>? ToggleThemeAsync { get; init; }

    public Func<string, Task>? ChangeLanguageAsync { get; init; }

    public Action<bool> SetAuthenticationState { get; init; } = _ => { };
}
