/*
 * Undoable command that swaps one layer for another at a fixed slot of a layer list. The
 * constructor records the slot where the new layer sits, Execute puts the new layer there, and
 * UnExecute puts the old one back.
 */
using System;
using System.Collections.Generic;
using EmotionGraffiti.Layers;

namespace EmotionGraffiti.Actions
{
    class ReplaceAction : ICommand
    {
        #region Content
        private Layer oldLayer;
        private Layer newLayer;
        private ActionType actionType;
        private int layerIndex;
        #endregion
        List<Layer> targetLayerList;

        #region ICommand 成员

        public void Execute()
        {
            this.targetLayerList[layerIndex] = newLayer;
        }

        public void UnExecute()
        {
            this.targetLayerList[layerIndex] = oldLayer;
        }

        public ActionType Type
        {
            get { return actionType; }
        }

        #endregion
        
        #region constructor
        internal ReplaceAction(List<Layer> layerlist,Layer olayer, Layer nLayer)
        {
            actionType = ActionType.REPLACE;
            oldLayer = olayer;
            newLayer = nLayer;
            this.targetLayerList = layerlist;
            // The slot is looked up once, here, so the new layer must already be in the list, and
            // later reordering of the list is not followed.
            layerIndex = layerlist.IndexOf(nLayer);
        }
        #endregion
    }
}
