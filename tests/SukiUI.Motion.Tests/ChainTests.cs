using Avalonia;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Avalonia.Layout;
using Avalonia.Media;
using static SukiUI.Motion.Tests.TestApp;

namespace SukiUI.Motion.Tests;

public class ChainTests
{
    private static readonly TimeSpan Short = TimeSpan.FromMilliseconds(80);

    private static double Scale(Visual v) =>
        ((TransformGroup)v.RenderTransform!).Children.OfType<ScaleTransform>().Single().ScaleX;

    [AvaloniaFact]
    public async Task Steps_joined_by_And_and_Then_reach_their_targets()
    {
        var border = Show(new Border());
        var opacityWhenStepTwoStarted = -1.0;

        var done = await Within(Motion.Of(border)
            .Animate(Visual.OpacityProperty).From(0).To(0.5).Over(Short)
            .And().Animate(SukiMotion.ScaleProperty).To(1.2).Over(Short)
            .Then().Do(() => opacityWhenStepTwoStarted = border.Opacity)
            .And().Animate(Visual.OpacityProperty).To(1).Over(Short).WithEasing(new SukiEaseElasticIn())
            .PlayAsync());

        Assert.True(done);
        Assert.Equal(0.5, opacityWhenStepTwoStarted);
        Assert.Equal(1, border.Opacity);
        Assert.Equal(1.2, Scale(border), 9);
    }
}
