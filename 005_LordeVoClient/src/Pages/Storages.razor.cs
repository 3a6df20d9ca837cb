using LordeVo.Client.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using LordeVo.Shared.Player;
using MudBlazor;

namespace LordeVo.Client.Pages
{
    public partial class Storages : StoragesVM
    {
    }
}
