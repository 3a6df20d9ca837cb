using System;
using System.Collections.Generic;
using System.Diagnostics;
using Avalonia;
using Avalonia.Controls;

namespace SukiUI.Motion;

/// <summary>
/// The motion clock: one monotonic time for every Run, and per top level one animation-frame
/// loop that hands each frame to the Runs subscribed on that tree. The loop asks for the next
/// frame only while someone is subscribed, so an idle tree costs nothing.
/// </summary>
internal static class SukiTicker
{
    private static readonly Stopwatch Clock = Stopwatch.StartNew();
    private static readonly Dictionary<TopLevel, FrameLoop> Loops = new();

    private static long _dispatchTicks;

    /// <summary>The time every segment measures against; frames are stamped with it too.</summary>
    public static TimeSpan Now => Clock.Elapsed;

    public static double TotalDispatchMs => _dispatchTicks * 1000.0 / Stopwatch.Frequency;

    /// <summary>Frames handed out: one per top level per frame that had subscribers.</summary>
    public static long DispatchCount { get; private set; }

    public static double AverageDispatchMs => DispatchCount == 0 ? 0 : TotalDispatchMs / DispatchCount;

    /// <summary>
    /// Calls <paramref name="onFrame"/> on every frame of <paramref name="visual"/>'s top level until
    /// the result is disposed. A visual outside any tree gets no frames.
    /// </summary>
    public static IDisposable Subscribe(Visual visual, Action<TimeSpan> onFrame)
    {
        var topLevel = TopLevel.GetTopLevel(visual);
        var subscription = new Subscription(onFrame);
        if (topLevel == null) return subscription;

        if (!Loops.TryGetValue(topLevel, out var loop)) Loops[topLevel] = loop = new FrameLoop(topLevel);
        loop.Add(subscription);
        return subscription;
    }

    private sealed class Subscription(Action<TimeSpan> onFrame) : IDisposable
    {
        public readonly Action<TimeSpan> OnFrame = onFrame;
        public bool Disposed;

        public void Dispose() => Disposed = true;
    }

    private sealed class FrameLoop(TopLevel topLevel)
    {
        private readonly List<Subscription> _subscriptions = new();
        private bool _requested;

        public void Add(Subscription subscription)
        {
            _subscriptions.Add(subscription);
            Request();
        }

        private void Request()
        {
            if (_requested) return;
            _requested = true;
            topLevel.RequestAnimationFrame(OnFrame);
        }

        private void OnFrame(TimeSpan _)
        {
            _requested = false;
            _subscriptions.RemoveAll(s => s.Disposed);
            if (_subscriptions.Count == 0)
            {
                Loops.Remove(topLevel);
                return;
            }

            var started = Stopwatch.GetTimestamp();
            var now = Now;
            // A snapshot: handlers subscribe and dispose while they run. One disposed during this
            // frame gets no further call.
            foreach (var subscription in _subscriptions.ToArray())
            {
                if (!subscription.Disposed) subscription.OnFrame(now);
            }

            _dispatchTicks += Stopwatch.GetTimestamp() - started;
            DispatchCount++;

            _subscriptions.RemoveAll(s => s.Disposed);
            if (_subscriptions.Count > 0) Request();
            else Loops.Remove(topLevel);
        }
    }
}
