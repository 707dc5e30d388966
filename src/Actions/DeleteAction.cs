/*
 * Keeps a layer, its list and its index in that list, so that Execute removes the layer and
 * UnExecute puts it back at the same index.
 */
using System;
using System.Collections.Generic;
using EmotionGraffiti.Layers;

namespace EmotionGraffiti.Actions
{
    class DeleteAction : ICommand
    {
        Layers.Layer actionLayer = null;
        ActionType actionType = ActionType.DELETE;
        int layerIndex = -1;
        List<Layers.Layer> targetLayerList = null;

        public void Execute()
        {
            targetLayerList.RemoveAt(layerIndex);
        }

        public void UnExecute()
        {
            targetLayerList.Insert(layerIndex, actionLayer);
        }

        public ActionType Type
        {
            get
            {
                return actionType;
            }
        }

        internal DeleteAction(List<Layers.Layer> layerlist, Layers.Layer layer)
        {
            actionLayer = layer;
            targetLayerList = layerlist;
            // The index is taken once, here. Undo therefore restores the original position only if
            // the items before that index are unchanged when UnExecute runs. If the layer is not
            // in the list, the index is -1 and Execute's RemoveAt throws.
            layerIndex = layerlist.IndexOf(layer);
        }
    }
}
