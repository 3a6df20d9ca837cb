namespace EvvaZa.Core;

/// <summary>
/// Runs the cameras' PTZ action sequences on their triggers while the core runs.
/// </summary>
public interface IPtzSequenceExecutionService
{
    bool IsRunning { get; }

    void StartOperations();

    void StopOperations();

    PtzSequenceExecutionSnapshot CreateExecutionSnapshot(int maxSequencesPerDevice = 3);
}
