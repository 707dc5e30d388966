using System;
using System.Collections.Generic;

namespace EmotionGraffiti.Actions {
    /// <summary>
    /// Command Pattern, Implement undo & redo
    /// </summary>
    internal class ActionHistory {

        /// <summary>
        /// Undo & redo event
        /// </summary>
        /// <param name="he">HistoryUndoRedoEventArgs</param>
        internal delegate void HistoryUndoRedoEvent(HistoryUndoRedoEventArgs he);

        /// <summary>
        /// HistoryChangedEvent
        /// </summary>
        /// <param name="he"></param>
        internal delegate void HistoryChangedEvent(HistoryChangedEventArgs he);

        /// <summary>
        /// Undo stack
        /// </summary>
        private Stack<ICommand> undoActions = new Stack<ICommand>();

        /// <summary>
        /// Redo stack
        /// </summary>
        private Stack<ICommand> redoActions = new Stack<ICommand>();

        /// <summary>
        /// Undo command
        /// pop from undo stack -> execute the undo command -> push to redo stack
        /// </summary>
        internal void Undo() {
            // Undo on an empty stack does nothing and raises no event.
            if (undoActions.Count != 0) {
                ICommand action = undoActions.Pop();
                // Moving the command to the redo stack after UnExecute keeps each command on
                // exactly one of the two stacks.
                action.UnExecute();
                redoActions.Push(action);

                TriggerEvent(DoType.UNDO);
            }
        }

        /// <summary>
        /// Redo command
        /// pop from redo stack -> execute the redo command -> push to undo stack
        /// </summary>
        internal void Redo() {
            // Redo on an empty stack does nothing and raises no event.
            if (redoActions.Count != 0) {
                ICommand action = redoActions.Pop();
                action.Execute();
                undoActions.Push(action);

                TriggerEvent(DoType.REDO);
            }
        }

        /// <summary>
        /// insert the action at the top of the undo stack
        /// </summary>
        /// <param name="action">the action</param>
        internal void InsertAction(ICommand action) {
            // A new action makes the redo stack invalid, because redoing it would replay a state
            // that no longer follows the current one.
            undoActions.Push(action);

            // once executed new actions, clear redo stack
            if (redoActions.Count != 0) {
                redoActions.Clear();
            }
            // Raised after the stacks are updated, so CanUndo is always true here and CanRedo is
            // always false.
            TriggerEvent(action);
        }

        /// <summary>
        /// clear undo & redo stack
        /// </summary>
        internal void Clear() {
            undoActions.Clear();
            redoActions.Clear();

            // Reports NONE with both flags false, so listeners can disable their undo and redo
            // controls.
            if (HistoryChanged != null) {
                HistoryChanged(new HistoryChangedEventArgs(false, false, ActionType.NONE));
            }
        }

        /// <summary>
        /// insert new actions event
        /// </summary>
        internal event HistoryChangedEvent HistoryChanged;

        /// <summary>
        /// undo or redo event  
        /// </summary>
        internal event HistoryUndoRedoEvent HistoryUndoRedo;

        private void TriggerEvent(ICommand action) {
            if (HistoryChanged != null) {
                // The flags are read after the change, so listeners see the stacks' current state.
                HistoryChanged(new HistoryChangedEventArgs(undoActions.Count > 0, redoActions.Count > 0, action.Type));
            }
        }

        /// <summary>
        /// Undo and redo raise HistoryUndoRedo rather than HistoryChanged, so listeners that need
        /// every change must subscribe to both.
        /// </summary>
        private void TriggerEvent(DoType type) {
            if (HistoryUndoRedo != null) {
                HistoryUndoRedo(new HistoryUndoRedoEventArgs(undoActions.Count > 0, redoActions.Count > 0, type));
            }
        }
    }

    /// <summary>
    /// arguments for undo & redo event
    /// </summary>
    internal class HistoryUndoRedoEventArgs : EventArgs {
        private bool canUndo;
        private bool canRedo;
        private DoType actionType;

        /// <summary>
        /// whether can undo
        /// </summary>
        internal bool CanUndo {
            get { return canUndo; }
        }

        /// <summary>
        /// whether can redo
        /// </summary>
        internal bool CanRedo {
            get { return canRedo; }
        }

        /// <summary>
        /// the type of the action
        /// </summary>
        internal DoType ActionType {
            get { return actionType; }
        }

        /// <summary>
        /// A snapshot taken when the event is raised. It does not follow later changes to the
        /// history.
        /// </summary>
        internal HistoryUndoRedoEventArgs(bool canundo, bool canredo, DoType type) {
            canUndo = canundo;
            canRedo = canredo;
            actionType = type;
        }
    }

    /// <summary>
    /// arguments for inserting new action event
    /// </summary>
    internal class HistoryChangedEventArgs : EventArgs {
        private bool canUndo;
        private bool canRedo;
        private ActionType actionType;

        /// <summary>
        /// whether can undo
        /// </summary>
        internal bool CanUndo {
            get { return canUndo; }
        }

        /// <summary>
        /// whether can redo
        /// </summary>
        internal bool CanRedo {
            get { return canRedo; }
        }

        internal ActionType ActionType {
            get { return actionType; }
        }

        /// <summary>
        /// A snapshot taken when the event is raised. It does not follow later changes to the
        /// history.
        /// </summary>
        internal HistoryChangedEventArgs(bool canundo, bool canredo, ActionType type) {
            canUndo = canundo;
            canRedo = canredo;
            actionType = type;
        }
    }
}
