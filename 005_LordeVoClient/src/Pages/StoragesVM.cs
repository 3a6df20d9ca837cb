/*
 * Abstract view-model base that adds only a protected constructor to PlayerBaseVM.
 */
using LordeVo.Client.Services;
using LordeVo.Shared.Player;
using Microsoft.AspNetCore.Components;

namespace LordeVo.Client.Pages
{
    public abstract class StoragesVM : PlayerBaseVM
    {
        protected StoragesVM()
        {
        }
    }
}
