/*
 * Collects an OAuth authorization code and state value and returns both together on Submit; Cancel
 * closes the dialog with no data.
 */
using MudBlazor;

namespace LordeVo.Client.Components.ManualOAuthDialog;

public partial class ManualOAuthDialog
{
    /// <summary>
    /// 入力された認可コード（Code）
    /// </summary>
    private string _code = "";

    /// <summary>
    /// 入力された状態コード（State）
    /// </summary>
    private string _state = "";

    private void Submit()
    {
        // StoragesPage reads this anonymous object back through a dynamic call.
        var result = new { Code = _code, State = _state };
        MudDialog.Close(DialogResult.Ok(result)); // 両方まとめて返す
    }

    private void Cancel() => MudDialog.Cancel();
}
