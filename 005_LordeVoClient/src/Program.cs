/*
 * Starts the Blazor WebAssembly client. It registers the root components, an HttpClient aimed at
 * the app's own base address, the API client, localization and MudBlazor services. It then applies
 * the culture reported by the JavaScript function blazorCulture.get and runs the host. Any startup
 * exception is written to the error stream, breaks into a debugger if one is attached, and is
 * rethrown.
 */
using LordeVo.Client.Services;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.JSInterop;
using MudBlazor.Services;
using System.Diagnostics;
using System.Globalization;

namespace LordeVo.Client;

internal class Program
{
    private static async Task Main(string[] args)
    {
        try
        {
            await RunApplicationAsync(args);
        }
        catch (Exception ex)
        {
            Console.Error.WriteLine(ex.ToString());
            TryBreakIntoDebuggerIfAttached();
            // Rethrowing after logging keeps the failure visible to the runtime.
            throw;
        }
    }

    private static async Task RunApplicationAsync(string[] args)
    {
        var builder = WebAssemblyHostBuilder.CreateDefault(args);
        builder.RootComponents.Add<App>("#app");
        builder.RootComponents.Add<HeadOutlet>("head::after");

        builder.Services.AddScoped(_ => new HttpClient { BaseAddress = new Uri(builder.HostEnvironment.BaseAddress) });
        builder.Services.AddScoped<PlayerApiClient>();
        builder.Services.AddLocalization();
        builder.Services.AddMudServices(config =>
        {
            // At most three snackbars show at once, and identical messages are not stacked.
            config.SnackbarConfiguration.MaxDisplayedSnackbars = 3;
            config.SnackbarConfiguration.PreventDuplicates = true;
        });

        var host = builder.Build();

        // The culture is read after Build because the JS runtime comes from the built host's
        // services. It is set before RunAsync so that components render with it.
        var culture = ResolveCulture(await host.Services.GetRequiredService<IJSRuntime>().InvokeAsync<string>("blazorCulture.get"));
        CultureInfo.DefaultThreadCurrentCulture = culture;
        CultureInfo.DefaultThreadCurrentUICulture = culture;

        await host.RunAsync();
    }

    private static CultureInfo ResolveCulture(string cultureCode)
    {
        // A blank code, or one that GetCultureInfo rejects, falls back to CurrentCulture instead
        // of stopping startup.
        if (!string.IsNullOrWhiteSpace(cultureCode))
        {
            try
            {
                return CultureInfo.GetCultureInfo(cultureCode);
            }
            catch (CultureNotFoundException)
            {
            }
        }

        return CultureInfo.CurrentCulture;
    }

    private static void TryBreakIntoDebuggerIfAttached()
    {
        // Failures while breaking are swallowed so that Main still rethrows the original
        // exception.
        try
        {
            if (Debugger.IsAttached)
            {
                Debugger.Break();
            }
        }
        catch
        {
        }
    }
}
