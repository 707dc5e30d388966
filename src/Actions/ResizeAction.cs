/*
 * Undoable command that sets a layer's area: Execute applies the new rectangle and UnExecute
 * restores the earlier one, both stored at construction.
 */
using System;
using EmotionGraffiti.Layers;
using System.Drawing;


namespace EmotionGraffiti.Actions
{
    class ResizeAction : ICommand
    {
        #region Content
        private Layer actionLayer;
        private ActionType actionType;
        /// <summary>
        /// Rectangle is a struct, so both bounds are held as copies, and later changes to the
        /// caller's values do not reach them.
        /// </summary>
        private Rectangle originalRect;
        private Rectangle currentRect;
        #endregion

        #region ICommand 成员

        public void Execute()
        {
            actionLayer.LayerArea = currentRect;
        }

        public void UnExecute()
        {
            actionLayer.LayerArea = originalRect;
        }

        public ActionType Type
        {
            get { return actionType; }
        }

        #endregion

        #region constructor
        internal ResizeAction(Layer layer, Rectangle oRect, Rectangle nRect)
        {
            actionType = ActionType.RESIZE;
            actionLayer = layer;
            originalRect = oRect;
            currentRect = nRect;
        }
        #endregion
    }
}
