/*
 * Collects a code the user types into a MudBlazor dialog and returns it to whoever opened the
 * dialog, or cancels instead.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using MudBlazor;

namespace LordeVo.Client.Components;

public partial class ManualOAuthDialog : ComponentBase
{
    [CascadingParameter] public required IMudDialogInstance MudDialog { get; set; }

    [Parameter] public string ProviderName { get; set; } = string.Empty;

    [Parameter] public string Instruction { get; set; } = string.Empty;

    private string _code = string.Empty;

    private void Cancel()
    {
        MudDialog.Cancel();
    }

    private void Submit()
    {
        // Trimming drops stray whitespace around a pasted code; an empty entry still closes as an
        // OK result.
        MudDialog.Close(DialogResult.Ok(_code.Trim()));
    }
}
