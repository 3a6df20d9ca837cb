using AngleSharp.Dom;
using Bunit;
using Bunit.Rendering;
using LordeVo.Client.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using MudBlazor;
using MudBlazor.Services;

namespace LordeVo.Client.Tests;

/// <summary>
/// Renders a page beside MudBlazor's popover and dialog providers, with PlayerApiClient talking to
/// the in-process FakePlayerServer.
/// </summary>
public abstract class PageTestBase : BunitContext, IAsyncLifetime
{
    internal readonly FakePlayerServer Server = new();

    protected PageTestBase()
    {
        JSInterop.Mode = JSRuntimeMode.Loose;
        Services.AddMudServices();
        Services.AddLocalization();
        Services.AddLogging();
        Services.AddSingleton(new PlayerApiClient(new HttpClient(Server) { BaseAddress = new Uri("http://127.0.0.1/") }));
        Video = JSInterop.SetupModule("./js/playerVideo.js");
    }

    protected BunitJSModuleInterop Video { get; }

    // MudBlazor's services are only asynchronously disposable, so xunit disposes the context here.
    Task IAsyncLifetime.InitializeAsync() => Task.CompletedTask;

    Task IAsyncLifetime.DisposeAsync() => DisposeAsync().AsTask();

    protected IRenderedComponent<ContainerFragment> RenderPage<TPage>() where TPage : IComponent
    {
        RenderFragment fragment = builder =>
        {
            builder.OpenComponent<MudPopoverProvider>(0);
            builder.CloseComponent();
            builder.OpenComponent<MudDialogProvider>(1);
            builder.CloseComponent();
            builder.OpenComponent<TPage>(2);
            builder.CloseComponent();
        };
        return Render(fragment);
    }

    protected static IElement ByText<T>(IRenderedComponent<T> cut, string selector, string text) where T : IComponent =>
        cut.FindAll(selector).First(element => element.TextContent.Trim() == text);

    /// <summary>
    /// Types into a MudBlazor field, which listens to input when Immediate and to change otherwise.
    /// </summary>
    protected static void Type<T>(IRenderedComponent<T> cut, Func<IElement> input, string text) where T : IComponent => Act(cut, () =>
    {
        var field = input();
        try
        {
            field.Input(text);
        }
        catch (MissingEventHandlerException)
        {
            field.Change(text);
        }
    });

    /// <summary>
    /// The input that a MudBlazor label names through its for attribute.
    /// </summary>
    protected static IElement FieldByLabel(IRenderedComponent<ContainerFragment> cut, string label) =>
        cut.Find("#" + ByText(cut, "label", label).GetAttribute("for"));

    protected static void Click<T>(IRenderedComponent<T> cut, string selector, string text) where T : IComponent =>
        Click(cut, () => ByText(cut, selector, text));

    protected static void Click<T>(IRenderedComponent<T> cut, Func<IElement> element) where T : IComponent =>
        Act(cut, () => element().Click());

    /// <summary>
    /// Finds an element and fires its event on the renderer's dispatcher, so that no render in between retires the
    /// element's handler; retried until the element is there.
    /// </summary>
    protected static void Act<T>(IRenderedComponent<T> cut, Action action) where T : IComponent =>
        cut.WaitForAssertion(() => cut.InvokeAsync(action).GetAwaiter().GetResult());
}
