using System.Collections.Generic;
using System;

namespace EvvaZa.Core
{

    // <summary>
    // Base class for state management using serialized object storage.
    // This class uses serialization/deserialization to store and retrieve state objects.
    // </summary>
    // <typeparam name="T">The type of object to be managed (must be a reference type).</typeparam>
    public class ManagedSerializedState<T> : IManagedState<T> where T : class
    {
        // <summary>
        // Internal list of serialized object states.
        // </summary>
        protected List<string> states = new();

        // <summary>
        // The index of the current state in the states list.
        // </summary>
        protected int currentStateIndex;

        // <summary>
        // Occurs when the value of the state changes.
        // </summary>
        public event EventHandler StateChanged;

        // <summary>
        // Gets the current state object.
        // </summary>
        public T StateObject { get; protected set; }

        // <summary>
        // Gets the maximum number of states that can be stored before old states are discarded.
        // </summary>
        public int MaximumStates { get; }

        // <summary>
        // Synchronization lock for thread-safe state list access.
        // </summary>
        private object stateListLock = new();

        // <summary>
        // Initializes a new instance of the <see cref="ManagedSerializedState{T}"/> class.
        // </summary>
        // <param name="stateObject">The initial state object.</param>
        // <param name="maximumStates">The maximum number of states to retain.</param>
        public ManagedSerializedState(T stateObject, int maximumStates)
        {
            StateObject = stateObject;
            MaximumStates = maximumStates;
            // The initial object is serialized as entry zero. Later edits to that object only
            // enter the history when SaveCurrentState is called again.
            SaveCurrentState();
        }

        // <summary>
        // Gets a value indicating whether an undo operation is possible.
        // </summary>
        // <returns><c>true</c> if undo is possible; otherwise, <c>false</c>.</returns>
        public bool IsUndoPossible => currentStateIndex > 0;

        // <summary>
        // Performs an undo operation, reverting to the previous state.
        // </summary>
        public void UndoState()
        {
            using (LockHelper.Enter(stateListLock))
            {
                if (currentStateIndex > 0)
                {
                    currentStateIndex--;
                    // Each undo deserializes a fresh copy, so StateObject is never the same
                    // reference as anything stored in the history.
                    StateObject = GeneralSerializer.Instance.Deserialize<T>(states[currentStateIndex]);
                    OnStateChanged();
                }
            }
        }

        // <summary>
        // Gets a value indicating whether a redo operation is possible.
        // </summary>
        // <returns><c>true</c> if redo is possible; otherwise, <c>false</c>.</returns>
        public bool IsRedoPossible => currentStateIndex < states.Count - 1;

        // <summary>
        // Performs a redo operation, advancing to the next state.
        // </summary>
        public void RedoState()
        {
            using (LockHelper.Enter(stateListLock))
            {
                if (currentStateIndex < states.Count - 1)
                {
                    currentStateIndex++;
                    StateObject = GeneralSerializer.Instance.Deserialize<T>(states[currentStateIndex]);
                    OnStateChanged();
                }
            }
        }

        // <summary>
        // Saves the current state object to the state buffer.
        // </summary>
        public void SaveCurrentState()
        {
            using (LockHelper.Enter(stateListLock))
            {
                // Serialize the current state
                string serializedState = GeneralSerializer.Instance.Serialize(StateObject);

                if (states.Count >= MaximumStates && currentStateIndex >= states.Count - 1)
                {
                    states.RemoveAt(0); // Discard the oldest state  (circular buffer behavior)
                    // The trimming step and the redo cut work the same way as in
                    // ManagedReferenceState. The oldest entry goes only when there is no redo
                    // branch to cut, then the cursor moves down.
                    currentStateIndex--;
                }

                // Remove any states beyond the current position (discarding redo steps)
                if (currentStateIndex < states.Count - 1)
                {
                    states.RemoveRange(currentStateIndex + 1, states.Count - currentStateIndex - 1);
                }

                states.Add(serializedState);
                currentStateIndex = states.Count - 1;

                OnStateChanged();
            }
        }

        // <summary>
        // Raises the <see cref="StateChanged"/> event.
        // </summary>
        protected virtual void OnStateChanged()
        {
            StateChanged?.Invoke(this, EventArgs.Empty);
        }

        // <summary>
        // Clears all states and sets a new state as the only state.
        // </summary>
        // <param name="newState">The new state to set as the only state.</param>
        public void ClearAndSetNewState(T newState)
        {
            using (LockHelper.Enter(stateListLock))
            {
                states.Clear();
                StateObject = newState;
                // states is cleared but currentStateIndex is not reset first. SaveCurrentState then
                // removes the range after the stale index, which is empty, adds one entry, and
                // sets the index to 0.
                SaveCurrentState();
            }
        }

        // <summary>
        // Replaces the managed history with a state that has already been cloned
        // and serialized exactly once by the owner.
        // </summary>
        internal void ClearAndSetNewState(T newState, string serializedState, bool notifyStateChanged)
        {
            ArgumentNullException.ThrowIfNull(newState);

            // An empty payload is rejected because it would later be deserialized during undo or
            // redo as if it were a real snapshot.
            if (String.IsNullOrWhiteSpace(serializedState))
            {
                throw new ArgumentException("Serialized state must not be empty.", nameof(serializedState));
            }

            using (LockHelper.Enter(stateListLock))
            {
                states.Clear();
                StateObject = newState;
                // The caller's serialized string is stored as given. Nothing checks that it
                // actually matches newState.
                states.Add(serializedState);
                currentStateIndex = 0;

                // When this is false, subscribers see no event even though the whole history was
                // replaced.
                if (notifyStateChanged)
                {
                    OnStateChanged();
                }
            }
        }
    }

}
