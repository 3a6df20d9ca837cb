using System.Collections.Generic;
using System.Linq;
using System;

namespace EvvaZa.Core
{

    // <summary>
    // Provides state management functionality using actual object references instead of serialization.
    // This class maintains a circular buffer of object references and allows for undo/redo operations
    // by navigating through the stored states.
    // </summary>
    // <typeparam name="T">The type of object to be managed by the state management system.</typeparam>
    public class ManagedReferenceState<T> : IManagedState<T>
    {
        // <summary>
        // Internal list of object references representing the states.
        // </summary>
        protected List<T> states = new();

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
        // Synchronization lock for thread-safe state management access.
        // </summary>
        private object stateLock = new();

        // <summary>
        // Initializes a new instance of the <see cref="ManagedReferenceState{T}"/> class.
        // </summary>
        // <param name="maximumStates">The maximum number of states to retain.</param>
        public ManagedReferenceState(int maximumStates = 23)
        {
            // No entry is added here, so the history starts empty and StateObject holds the
            // default value until SetNewState or ClearAndSetNewState is called.
            StateObject = default(T);
            MaximumStates = maximumStates;
        }

        // <summary>
        // Initializes a new instance of the <see cref="ManagedReferenceState{T}"/> class.
        // </summary>
        // <param name="stateObject">The initial state object.</param>
        // <param name="maximumStates">The maximum number of states to retain.</param>
        public ManagedReferenceState(T stateObject, int maximumStates = 23)
        {
            StateObject = stateObject;
            MaximumStates = maximumStates;
            // The initial object becomes entry zero, so IsUndoPossible stays false until a second
            // state is added.
            SetNewState(stateObject); // Save the first state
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
            using (LockHelper.Enter(stateLock))
            {
                if (currentStateIndex > 0)
                {
                    currentStateIndex--;
                    StateObject = states[currentStateIndex];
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
            using (LockHelper.Enter(stateLock))
            {
                if (currentStateIndex < states.Count - 1)
                {
                    currentStateIndex++;
                    StateObject = states[currentStateIndex];
                    OnStateChanged();
                }
            }
        }

        // <summary>
        // Sets a new state object and discards any redo steps.
        // </summary>
        // <param name="newState">The new state object to set.</param>
        public void SetNewState(T newState)
        {
            using (LockHelper.Enter(stateLock))
            {
                // Trimming runs only when there is no redo branch to cut, which would make room.
                // Example: with a limit of 3 and states [a,b,c] at index 2, a is dropped, the
                // index becomes 1, and d is appended to give [b,c,d].
                if (states.Count >= MaximumStates && currentStateIndex >= states.Count - 1)
                {
                    states.RemoveAt(0); // Discard the oldest state (circular buffer behavior)
                    currentStateIndex--;
                }

                // Remove any states beyond the current position (discarding redo steps)
                if (currentStateIndex < states.Count - 1)
                {
                    // Any redo entries after the cursor are removed before the new state is
                    // appended, so the new state is always last and currentStateIndex points at it.
                    states.RemoveRange(currentStateIndex + 1, states.Count - currentStateIndex - 1);
                }

                // Duplicates are allowed. Adding the same reference twice stores two entries, and
                // each counts toward MaximumStates.
                states.Add(newState);
                currentStateIndex = states.Count - 1;

                StateObject = newState;
                OnStateChanged();
            }
        }

        // <summary>
        // Gets all stored states as an enumerable collection.
        // </summary>
        // <returns>An enumerable containing all stored state objects.</returns>
        public IEnumerable<T> GetStates()
        {
            using (LockHelper.Enter(stateLock))
                return states.ToList(); // Return a copy to prevent external modification
        }

        // <summary>
        // Determines whether the specified state is currently stored.
        // </summary>
        // <param name="state">The state to check for.</param>
        // <returns><c>true</c> if the state is stored; otherwise, <c>false</c>.</returns>
        public bool Contains(T state)
        {
            using (LockHelper.Enter(stateLock))
                return states.Contains(state);
        }

        // <summary>
        // Raises the <see cref="StateChanged"/> event.
        // </summary>
        protected virtual void OnStateChanged()
        {
            // This runs inside the lock in every caller. A handler that blocks on another thread
            // calling into this instance could stall it.
            StateChanged?.Invoke(this, EventArgs.Empty);
        }

        // <summary>
        // Clears all states and sets a new state as the only state.
        // </summary>
        // <param name="newState">The new state to set as the only state.</param>
        public void ClearAndSetNewState(T newState)
        {
            using (LockHelper.Enter(stateLock))
            {
                states.Clear();
                // Setting the index to 0 together with adding a single entry keeps currentStateIndex
                // valid, and it leaves no undo or redo available.
                currentStateIndex = 0;
                StateObject = newState;
                states.Add(newState);

                OnStateChanged();
            }
        }

        // <summary>
        // Overwrites the current state with a new value without creating a new state entry.
        // </summary>
        // <param name="newState">The new state to overwrite the current state value.</param>
        public void OverwriteState(T newState)
        {
            using (LockHelper.Enter(stateLock))
            {
                // SetNewState takes the same lock again while it is already held here. That only
                // works if LockHelper.Enter allows re-entry on the same thread.
                if (states.Count == 0)
                {
                    // If no states exist, just set as new state
                    SetNewState(newState);
                    return;
                }

                // Overwrite the current state object without creating a new entry
                states[currentStateIndex] = newState;
                StateObject = newState;
                OnStateChanged();
            }
        }

        // <summary>
        // Clears all states and resets to initial state.
        // </summary>
        public void ClearStates()
        {
            using (LockHelper.Enter(stateLock))
            {
                states.Clear();
                currentStateIndex = 0;
                // After this the history is empty. IsRedoPossible is false because the index is 0
                // and the count is 0, and a later OverwriteState falls back to SetNewState.
                StateObject = default(T);
                OnStateChanged();
            }
        }
    }

}
