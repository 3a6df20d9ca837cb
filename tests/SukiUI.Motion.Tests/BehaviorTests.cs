using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Controls.Templates;
using Avalonia.Headless.XUnit;
using Avalonia.Interactivity;
using static SukiUI.Motion.Tests.TestApp;

namespace SukiUI.Motion.Tests;

public class BehaviorTests
{
    private static readonly TimeSpan Short = TimeSpan.FromMilliseconds(80);

    [AvaloniaFact]
    public async Task Behavior_plays_on_its_routed_event_until_disposed()
    {
        var button = Show(new Button());
        var allow = false;
        var fired = 0;
        var disabled = 0;
        var played = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
        var handle = Motion.Configure(button, m =>
        {
            m.On(Button.ClickEvent).Where(_ => allow)
                .Do(() => fired++)
                .And().Animate(Visual.OpacityProperty).To(0.5).Over(Short)
                .Then().Do(() => played.TrySetResult());
            m.OnDisabled().Do(() => disabled++);
        });

        // A real click is filtered out; a simulated one skips the filter.
        button.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
        Assert.Equal(0, fired);
        Motion.Simulate(button, Button.ClickEvent);
        Assert.Equal(1, fired);
        await played.Task.WaitAsync(TimeSpan.FromSeconds(5));
        Assert.Equal(0.5, button.Opacity);

        allow = true;
        button.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
        Assert.Equal(2, fired);

        handle!.Dispose();
        Assert.Equal(1, disabled);
        button.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
        Motion.Simulate(button, Button.ClickEvent);
        Assert.Equal(2, fired);
    }

    private sealed class Flyout : TemplatedControl
    {
        public static readonly StyledProperty<bool> IsOpenProperty =
            AvaloniaProperty.Register<Flyout, bool>(nameof(IsOpen));

        public bool IsOpen
        {
            get => GetValue(IsOpenProperty);
            set => SetValue(IsOpenProperty, value);
        }
    }

    [AvaloniaFact]
    public async Task Popup_plays_its_opening_and_closing_motions()
    {
        var flyout = Show(new Flyout
        {
            Template = new FuncControlTemplate<Flyout>((_, scope) => new Panel
            {
                Children =
                {
                    new Popup { Name = "PART_Popup", Child = new Border { Name = "PART_Root", Width = 50, Height = 50 } }
                        .RegisterInNameScope(scope),
                },
            }),
        });
        var opened = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
        var closed = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
        Popup? popup = null;
        using var handle = Motion.Configure(flyout, m =>
        {
            var section = m.Popup().PopupPart("PART_Popup").RootPart("PART_Root").OpenWhen(Flyout.IsOpenProperty);
            section.OnOpening()
                .Animate(section.Root, Visual.OpacityProperty).From(0).To(1).Over(Short)
                .And().Animate(section.Root, SukiMotion.ScaleProperty).From(0.8).To(1).Over(Short)
                .Then().Do(ctx => opened.TrySetResult(popup!.IsOpen));
            section.OnClosing()
                .Animate(section.Root, Visual.OpacityProperty).To(0).Over(Short)
                .Then().Do(ctx => closed.TrySetResult(popup!.IsOpen));
        });
        popup = flyout.GetTemplateChildren().OfType<Popup>().Single();
        var root = (Border)popup.Child!;

        flyout.IsOpen = true;
        Assert.True(popup.IsOpen);
        Assert.Equal(0, root.Opacity);
        Assert.True(await opened.Task.WaitAsync(TimeSpan.FromSeconds(5)));
        Assert.Equal(1, root.Opacity);

        flyout.IsOpen = false;
        // The popup stays up while the closing motion plays, and goes once it has ended.
        Assert.True(popup.IsOpen);
        Assert.True(await closed.Task.WaitAsync(TimeSpan.FromSeconds(5)));
        Assert.Equal(0, root.Opacity);
        Assert.False(popup.IsOpen);
    }
}
