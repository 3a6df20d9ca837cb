/*
 * Closes the dialog with Ok and returns the entered config text as the result data.
 */
using MudBlazor;

namespace LordeVo.Client.Components.ImportConfigDialog;

public partial class ImportConfigDialog
{
    private string _configPayloadString = "";
    private void Submit() => MudDialog.Close(DialogResult.Ok(_configPayloadString));
}
