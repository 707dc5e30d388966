/*
 * Defines the kinds of edit, the undo/redo direction and the command contract that edits
 * implement. MoveAction applies that contract by setting a layer's location to one of two stored
 * points.
 */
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
    /// Execute applies an edit, UnExecute reverses it, and Type reports which ActionType the edit
    /// is.
    /// </summary>
    internal interface ICommand
    {
        void Execute();
        void UnExecute();
        ActionType Type { get;}
    }
}

namespace EmotionGraffiti.Actions
{
    /// <summary>
    /// 移动图层：Execute把图层移到新位置，UnExecute移回原位置
    /// </summary>
    internal class MoveAction : ICommand
    {
        private Layers.Layer actionLayer;
        private System.Drawing.Point fromPoint;
        private System.Drawing.Point toPoint;

        public void Execute()
        {
            actionLayer.LayerArea.Location = toPoint;
        }

        public void UnExecute()
        {
            actionLayer.LayerArea.Location = fromPoint;
        }

        public ActionType Type
        {
            get { return ActionType.MOVE; }
        }

        /// <summary>
        /// Neither method reads the layer's current location, so repeated Execute or UnExecute
        /// calls always land on the same two stored points.
        /// </summary>
        internal MoveAction(Layers.Layer layer, System.Drawing.Point from, System.Drawing.Point to)
        {
            actionLayer = layer;
            fromPoint = from;
            toPoint = to;
        }
    }
}
