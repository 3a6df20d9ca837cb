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

    [AvaloniaFact]
    public async Task Spring_settles_exactly_on_its_target()
    {
        var border = Show(new Border());
        Canvas.SetLeft(border, 0);
        var lefts = new List<double>();
        border.PropertyChanged += (_, e) => { if (e.Property == Canvas.LeftProperty) lefts.Add(Canvas.GetLeft(border)); };

        // Spring.Smooth (the default) is critically damped: it creeps up without overshoot.
        Assert.True(await Within(Motion.Of(border).Animate(Canvas.LeftProperty).To(100).PlayAsync()));
        Assert.Equal(100, Canvas.GetLeft(border));
        Assert.True(lefts.Count > 3);
        Assert.All(lefts, x => Assert.InRange(x, 0, 100));

        // An underdamped spring swings past the target and still comes to rest on it.
        lefts.Clear();
        Assert.True(await Within(Motion.Of(border).Animate(Canvas.LeftProperty).To(0)
            .WithSpring(new Spring(60, 15)).PlayAsync()));
        Assert.Equal(0, Canvas.GetLeft(border));
        Assert.True(lefts.Min() < -1);
    }

    [AvaloniaFact]
    public void Default_spring_is_refused_and_so_is_a_spring_with_a_duration()
    {
        var border = Show(new Border());
        Assert.Throws<InvalidOperationException>(void () =>
            { _ = Motion.Of(border).Animate(Visual.OpacityProperty).To(0).WithSpring(default(Spring)).PlayAsync(); });
        Assert.Throws<InvalidOperationException>(void () =>
            { _ = Motion.Of(border).Animate(Visual.OpacityProperty).To(0).Over(Short).WithSpring(Spring.Smooth).PlayAsync(); });
        Assert.Equal(1, border.Opacity);
    }

    [AvaloniaFact]
    public async Task Set_lands_at_once_and_Drive_follows_its_source()
    {
        var border = Show(new Border { Opacity = 0 });

        var done = await Within(Motion.Of(border)
            .Set(Layoutable.WidthProperty).To(40)
            .And().Animate(Visual.OpacityProperty).To(0.8).Over(Short)
            .And().Drive(Layoutable.HeightProperty).From(Visual.OpacityProperty)
                .With(ctx => ctx.ValueOf(Visual.OpacityProperty) * 100)
            .PlayAsync());

        Assert.True(done);
        Assert.Equal(40, border.Width);
        Assert.Equal(80, border.Height, 9);
    }

    [AvaloniaFact]
    public async Task Cascade_staggers_its_items()
    {
        var items = new[] { new Border(), new Border(), new Border() };
        var panel = Show(new StackPanel());
        panel.Children.AddRange(items);
        var firstMoved = new TimeSpan[items.Length];
        for (var i = 0; i < items.Length; i++)
        {
            var index = i;
            items[i].PropertyChanged += (_, e) =>
            {
                if (e.Property == Visual.OpacityProperty && (double)e.NewValue! > 0 && firstMoved[index] == default)
                    firstMoved[index] = SukiMotionStats.Now;
            };
        }

        var start = SukiMotionStats.Now;
        var done = await Within(Motion.Of(panel)
            .Cascade(_ => panel.Children, item => item.Animate(Visual.OpacityProperty).From(0).To(1).Over(Short))
            .WithStagger(TimeSpan.FromMilliseconds(60))
            .PlayAsync());

        Assert.True(done);
        Assert.All(items, b => Assert.Equal(1, b.Opacity));
        // Item i waits its stagger of 60 ms × i before it moves.
        for (var i = 1; i < items.Length; i++)
            Assert.True(firstMoved[i] - start >= TimeSpan.FromMilliseconds(60 * i), $"item {i} moved at {firstMoved[i] - start}");
    }

    [AvaloniaFact]
    public async Task A_new_play_on_the_same_property_interrupts_the_old_one()
    {
        var border = Show(new Border());
        var first = Motion.Of(border).Animate(Visual.OpacityProperty).To(0).Over(TimeSpan.FromSeconds(2)).PlayAsync();
        var second = Motion.Of(border).Animate(Visual.OpacityProperty).To(0.5).Over(Short).PlayAsync();

        Assert.False(await Within(first));
        Assert.True(await Within(second));
        Assert.Equal(0.5, border.Opacity);
    }

    [AvaloniaFact]
    public async Task A_run_parked_behind_MustFinish_resumes_when_the_owner_is_interrupted()
    {
        var border = Show(new Border());
        var owner = Motion.Of(border)
            .Animate(Visual.OpacityProperty).To(0.2).Over(TimeSpan.FromSeconds(2)).MustFinish()
            .And().Animate(SukiMotion.ScaleProperty).To(1.5).Over(TimeSpan.FromSeconds(2)).MustFinish()
            .PlayAsync();
        var parked = Motion.Of(border).Animate(Visual.OpacityProperty).To(0.7).Over(Short).PlayAsync();

        // The set takes only the scale track, but it ends the owner of the opacity track too.
        Assert.True(await Within(Motion.Of(border).Set(SukiMotion.ScaleProperty).To(1.2).PlayAsync()));

        Assert.False(await Within(owner));
        Assert.True(await Within(parked));
        Assert.Equal(0.7, border.Opacity);
    }

    [AvaloniaFact]
    public async Task A_claim_on_a_parked_track_interrupts_the_parked_run()
    {
        var border = Show(new Border());
        var owner = Motion.Of(border).Animate(Visual.OpacityProperty).To(0.2).Over(TimeSpan.FromSeconds(2)).MustFinish().PlayAsync();
        var parked = Motion.Of(border).Animate(Visual.OpacityProperty).To(0.7).Over(Short).PlayAsync();

        Assert.True(await Within(Motion.Of(border).Set(Visual.OpacityProperty).To(0.4).PlayAsync()));

        Assert.False(await Within(owner));
        Assert.False(await Within(parked));
        await Task.Delay(Short * 2);
        Assert.Equal(0.4, border.Opacity);
    }

    [AvaloniaFact]
    public async Task A_control_outside_any_window_lands_at_once()
    {
        var border = new Border();
        var play = Motion.Of(border).Animate(Visual.OpacityProperty).To(0.25).Over(TimeSpan.FromSeconds(10)).PlayAsync();
        Assert.True(play.IsCompleted);
        Assert.True(await play);
        Assert.Equal(0.25, border.Opacity);
    }

    [AvaloniaFact]
    public async Task Stats_count_the_frames_handed_out()
    {
        var border = Show(new Border());
        var before = SukiMotionStats.DispatchCount;
        var start = SukiMotionStats.Now;

        Assert.True(await Within(Motion.Of(border).Animate(Visual.OpacityProperty).To(0).PlayAsync()));

        // A spring step covers at most 50 ms, so Spring.Smooth's half second takes ten frames or more.
        var frames = SukiMotionStats.DispatchCount - before;
        Assert.True(frames >= 10, $"{frames} frames");
        Assert.True(SukiMotionStats.Now - start >= TimeSpan.FromMilliseconds(400));
        Assert.True(SukiMotionStats.TotalDispatchMs > 0);
        Assert.Equal(SukiMotionStats.TotalDispatchMs / SukiMotionStats.DispatchCount, SukiMotionStats.AverageDispatchMs, 9);
    }
}
