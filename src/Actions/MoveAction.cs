using System;

namespace EmotionGraffiti.Actions
{
    public enum ActionType
    {
        NONE,
        INSERT,
        DELETE,
        MOVE,
        RESIZE,
        ADJUST,
        ROTATE,
        REPLACE
    }

    public enum DoType
    {
        UNDO,
        REDO
    }

    /// <summary>
    /// Each command must undo exactly what Execute did, so Execute then UnExecute leaves the state
    /// unchanged.
    /// </summary>
    internal interface ICommand
    {
        void Execute();
        void UnExecute();
        ActionType Type { get;}
    }
}
