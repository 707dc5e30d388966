/*
 * Records one change of a layer's bounds as an undoable command. The constructor keeps the layer
 * with its rectangle before and after the change. Execute writes the after rectangle into
 * LayerArea, and UnExecute writes the before one back.
 */
using System;
using System.Drawing;
using EmotionGraffiti.Layers;

namespace EmotionGraffiti.Actions
{
    /// <summary>
    /// Adjust layer Bounds
    /// </summary>
    internal class AdjustAction : ICommand
    {
        private Layer actionLayer;
        private ActionType actionType;
        private Rectangle originalRect;
        private Rectangle currentRect;

        #region ICommand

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

        #region Constructors and Destructor

        internal AdjustAction(Layer layer, Rectangle oRect, Rectangle nRect) 
        {
            // Type reports ADJUST for every instance, as it is set only here.
            actionType = ActionType.ADJUST;
            actionLayer = layer;
            originalRect = oRect;
            currentRect = nRect;
        }

        #endregion
    }
}
