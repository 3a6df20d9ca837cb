namespace EvvaZa.Core;

/// <summary>
/// A state object with an undo/redo history of bounded length.
/// </summary>
public interface IManagedState<T>
{
    event EventHandler StateChanged;

    T StateObject { get; }

    int MaximumStates { get; }

    bool IsUndoPossible { get; }

    bool IsRedoPossible { get; }

    void UndoState();

    void RedoState();

    void ClearAndSetNewState(T newState);
}
