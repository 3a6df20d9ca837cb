using Avalonia;
using Avalonia.Controls;
using Avalonia.Headless;
using Avalonia.Themes.Simple;

[assembly: AvaloniaTestApplication(typeof(SukiUI.Motion.Tests.TestApp))]

namespace SukiUI.Motion.Tests;

public sealed class TestApp : Application
{
    public static AppBuilder BuildAvaloniaApp() =>
        AppBuilder.Configure<TestApp>().UseHeadless(new AvaloniaHeadlessPlatformOptions());

    public override void Initialize() => Styles.Add(new SimpleTheme());

    /// <summary>Puts <paramref name="content"/> into a shown headless window, so it gets frames.</summary>
    public static T Show<T>(T content) where T : Control
    {
        new Window { Content = content, Width = 400, Height = 300 }.Show();
        return content;
    }

    public static Task<bool> Within(Task<bool> play) => play.WaitAsync(TimeSpan.FromSeconds(5));
}
