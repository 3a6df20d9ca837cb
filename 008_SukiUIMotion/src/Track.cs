using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Avalonia;

namespace SukiUI.Motion;

/// <summary>
/// One property on one visual — the unit reactions check each other against.
/// </summary>
/// <remarks>
/// Mutex is per property, not per control: two reactions can play on the same visual at
/// once as long as they touch different things, which is what a hover lift and a press on
/// the same button need to do.
/// </remarks>
internal sealed class Track
{
    /// <summary>
    /// Weakly keyed by visual, so the tracks go with it. Per visual there is one Track per
    /// property, and Get always returns that same instance.
    /// </summary>
    private static readonly ConditionalWeakTable<Visual, Dictionary<MotionProperty, Track>> All = new();

    public readonly Visual Target;
    public readonly MotionProperty Property;
    /// <summary>
    /// One slot per component. It lives on the track, not the segment, so velocity survives a
    /// hand-over between Runs.
    /// </summary>
    public readonly double[] Velocity;

    public Segment Active;

    /// <summary>
    /// A Run parked at a barrier (<c>MustFinish</c>) waiting for this track to be released.
    /// </summary>
    public Run Waiting;

    private Track(Visual target, MotionProperty property)
    {
        Target = target;
        Property = property;
        Velocity = new double[property.Components];
    }

    public static Track Get(Visual target, MotionProperty property)
    {
        // Created on first use for each visual.
        var tracks = All.GetValue(target, _ => new Dictionary<MotionProperty, Track>());
        if (!tracks.TryGetValue(property, out var track))
        {
            tracks[property] = track = new Track(target, property);
        }
        return track;
    }

    public static IReadOnlyCollection<Track> On(Visual target) =>
        All.TryGetValue(target, out var tracks) ? tracks.Values : Array.Empty<Track>();

    /// <summary>
    /// A track with no active segment, or a finished one, counts as at rest.
    /// </summary>
    public bool IsMoving
    {
        get
        {
            return Active is { Done: false };
        }
    }
}
