using System;

namespace SukiUI.Motion;

/// <summary>
/// One thing a <see cref="Run"/> is doing to one target within a step.
/// </summary>
/// <remarks>
/// Ownership is tracked per property, not per target, so two segments on the same visual
/// can run at once as long as they touch different properties.
/// </remarks>
internal abstract class Segment
{
    public readonly Run Run;
    public readonly Track? Track;

    /// <summary>Set once the segment has finished; a Run may be waiting for its track.</summary>
    public bool Done;

    /// <summary>
    /// Folded into another segment's re-target. It counts as done and takes no part in the step.
    /// </summary>
    public bool Consumed { get; private set; }

    /// <summary>Whether a Run of another definition must wait for this segment to finish before taking its track.</summary>
    public virtual bool MustFinish => false;

    public virtual bool Retargets => false;
    public virtual bool IsSpring => false;

    public virtual bool IsDrive => false;

    /// <summary>Whether <see cref="Run.WaitBehindMustFinish"/> may hold this segment at a barrier.</summary>
    public virtual bool CanWait => Track != null;

    protected Segment(Run run, Track? track)
    {
        Run = run;
        Track = track;
    }

    /// <summary>
    /// A consumed segment also counts as Done, so all-done checks pass over it and Begin is never
    /// called on it.
    /// </summary>
    public void Consume()
    {
        Consumed = true;
        Done = true;
    }

    /// <summary>
    /// The track has no owner. Write the start value, if there is one, before the segment begins.
    /// </summary>
    public virtual void PoseFrom() { }

    /// <summary>
    /// seedVelocity is null when no other Run handed over a velocity.
    /// </summary>
    public abstract void Begin(TimeSpan now, double[] seedVelocity);
    public virtual void Advance(TimeSpan now) { }

    /// <summary>
    /// Another segment is re-targeting this track while this one is still moving. Only
    /// segments that answer <see cref="Retargets"/> reach here.
    /// </summary>
    public virtual void RetargetTo(Segment incoming) { }

    public abstract void Complete();

    /// <summary>
    /// The run ended before this segment finished.
    /// </summary>
    public virtual void OnInterrupted() { }

    /// <summary>
    /// Give up ownership of the track, if this segment still holds it.
    /// </summary>
    public virtual void Release()
    {
        // Only the owner clears the track. A segment that was taken over leaves the new owner in
        // place.
        if (Track is { Active: { } owner } && ReferenceEquals(owner, this)) Track.Active = null;
    }
}

/// <summary>
/// A segment that does nothing: it is done from the start, owns nothing and changes nothing.
/// </summary>
internal sealed class SkippedSegment : Segment
{
    /// <summary>
    /// Done from the start, so a step made only of skipped segments moves on without a frame.
    /// </summary>
    public SkippedSegment(Run run) : base(run, null) => Done = true;

    public override void Begin(TimeSpan now, double[] seedVelocity) => Done = true;

    public override void Complete() => Done = true;
}
