namespace EvvaZa.Update;

public sealed partial record ProcessSnapshot
{
    /// <summary>Whether the process had already exited when the snapshot was taken.</summary>
    public bool HasExited { get; init; }
}
