/*
 * Code-behind for a dialog that shows a device sign-in code and message. It can open the
 * verification address in a new browser tab through JS interop, and it closes itself through the
 * cascaded MudBlazor dialog instance.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using MudBlazor;

namespace LordeVo.Client.Components
{
    public partial class DeviceOAuthDialog : ComponentBase
    {
        [CascadingParameter] public required IMudDialogInstance MudDialog { get; set; }
        [Inject] private Microsoft.JSInterop.IJSRuntime JS { get; set; }
        [Inject] private IStringLocalizer<LordeVo.Client.Properties.Resources> Loc { get; set; }

        [Parameter] public string UserCode { get; set; }
        [Parameter] public string VerificationUri { get; set; }
        [Parameter] public string? VerificationUriComplete { get; set; }
        [Parameter] public string Message { get; set; }
        [Parameter] public string ProviderName { get; set; } = string.Empty;

        private async Task OpenVerification()
        {
            // VerificationUriComplete is used whenever it is non-null, because ?? replaces only
            // null, so an empty one does not fall back to VerificationUri; a blank target opens
            // nothing.
            string target = VerificationUriComplete ?? VerificationUri;
            if (!string.IsNullOrWhiteSpace(target))
                await JS.InvokeVoidAsync("window.open", target, "_blank");
        }

        /// <summary>
        /// Closes the dialog without passing a result value.
        /// </summary>
        private void Close() => MudDialog.Close();
    }
}
