/*
 * Keeps a three-tab strip in step with the app's pages: the incoming index picks the shown tab,
 * and choosing a tab navigates to its page unless the browser is already there.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;

namespace LordeVo.Client.Components;

public partial class PlayerSectionTabs : ComponentBase
{
    [Parameter] public int ActiveIndex { get; set; }

    private int _activeIndex;

    protected override void OnParametersSet()
    {
        // Out-of-range indexes snap to the nearest tab, e.g. 5 becomes 2 and -1 becomes 0.
        _activeIndex = Math.Clamp(ActiveIndex, 0, 2);
    }

    private Task OnActivePanelIndexChanged(int newIndex)
    {
        _activeIndex = Math.Clamp(newIndex, 0, 2);

        var route = _activeIndex switch
        {
            1 => "/storages",
            2 => "/settings",
            _ => "/player"
        };

        if (!IsCurrentRoute(route))
        {
            Navigation.NavigateTo(route);
        }

        return Task.CompletedTask;
    }

    private bool IsCurrentRoute(string route)
    {
        var relative = Navigation.ToBaseRelativePath(Navigation.Uri);

        // The app root, with an empty relative path, counts as the player page.
        if (string.IsNullOrWhiteSpace(relative))
        {
            return string.Equals(route, "/player", StringComparison.OrdinalIgnoreCase);
        }

        // Drops the query, fragment and surrounding slashes, e.g. "settings/?tab=x" gives
        // "settings", then compared as "/settings".
        var normalized = relative.Split(['?', '#'], StringSplitOptions.TrimEntries)[0].Trim('/');
        return string.Equals($"/{normalized}", route, StringComparison.OrdinalIgnoreCase);
    }
}
