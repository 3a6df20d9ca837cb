/*
 * Tracks which kind of source, and which named sequence if any, is driving the current PTZ
 * movements, so movement logs can record it. The state lives in an AsyncLocal and follows the
 * async flow that set it. BeginSequenceScope and BeginAutomaticScope set it and return a scope
 * whose Dispose restores the value seen when the scope began, so nested scopes should be disposed
 * in reverse order. With no active scope, the source reads as ManualUser.
 */
namespace EvvaZa.Core;

public static class PtzMovementLogExecutionContext
{
    /// <summary>
    /// A null value means no scope is active; values set inside an awaited child flow do not
    /// propagate back to the caller.
    /// </summary>
    private static readonly AsyncLocal<(PtzMovementLogExecutionSourceKind Kind, string? SequenceName)?> CurrentState = new();

    public static PtzMovementLogExecutionSourceKind CurrentSourceKind =>
        CurrentState.Value?.Kind ?? PtzMovementLogExecutionSourceKind.ManualUser;

    public static string? CurrentSequenceName =>
        CurrentState.Value?.SequenceName;

    public static IDisposable BeginSequenceScope(string? sequenceName)
    {
        // Blank or whitespace-only names are stored as null, and other names are stored with
        // surrounding whitespace removed.
        var trimmedSequenceName = string.IsNullOrWhiteSpace(sequenceName)
            ? null
            : sequenceName.Trim();
        return BeginScope((PtzMovementLogExecutionSourceKind.ActionSequence, trimmedSequenceName));
    }

    public static IDisposable BeginAutomaticScope()
    {
        return BeginScope((PtzMovementLogExecutionSourceKind.AutomaticSystem, null));
    }

    private static IDisposable BeginScope((PtzMovementLogExecutionSourceKind Kind, string? SequenceName) state)
    {
        var previousState = CurrentState.Value;
        CurrentState.Value = state;
        return new PtzMovementLogExecutionContextScope(previousState);
    }

    internal static void Restore((PtzMovementLogExecutionSourceKind Kind, string? SequenceName)? previousState)
    {
        CurrentState.Value = previousState;
    }
}

internal sealed class PtzMovementLogExecutionContextScope : IDisposable
{
    private readonly (PtzMovementLogExecutionSourceKind Kind, string? SequenceName)? _previousState;
    private bool _disposed;

    public PtzMovementLogExecutionContextScope(
        (PtzMovementLogExecutionSourceKind Kind, string? SequenceName)? previousState)
    {
        _previousState = previousState;
    }

    public void Dispose()
    {
        // Repeated Dispose calls restore only once, so a second call cannot overwrite state set by
        // a later scope.
        if (_disposed)
        {
            return;
        }

        _disposed = true;
        PtzMovementLogExecutionContext.Restore(_previousState);
    }
}
