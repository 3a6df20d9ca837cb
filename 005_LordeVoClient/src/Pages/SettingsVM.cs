/*
 * Declares an abstract class that adds no members and inherits everything from PlayerBaseVM.
 */
using LordeVo.Client.Components;
using Microsoft.AspNetCore.Components;
using MudBlazor;
using MudBlazor.Services;
using System.Net.WebSockets;
using System.Text.Json;
using static System.Net.Mime.MediaTypeNames;

namespace LordeVo.Client.Pages;

/// <summary>
/// Being abstract, it cannot be created directly, only through derived classes.
/// </summary>
public abstract class SettingsVM : PlayerBaseVM
{
}
