/*
 * Records where a layer sits in a layer list so its insertion can be undone and redone: UnExecute
 * removes that index, and Execute puts the layer back there.
 */
using System;
using System.Collections.Generic;
using EmotionGraffiti.Layers;

namespace EmotionGraffiti.Actions
{
	internal class InsertAction : ICommand
	{
		private Layer actionLayer;
		private ActionType actionType;
		private int layerIndex;
		private List<Layer> targetLayerList;

		public void Execute()
		{
			this.targetLayerList.Insert(layerIndex, actionLayer);
		}

		public void UnExecute()
		{
			this.targetLayerList.RemoveAt(layerIndex);
		}

		public ActionType Type
		{
			get
			{
				return this.actionType;
			}
		}

        internal InsertAction(List<Layer> layerlist, Layer layer)
        {
            this.actionType = ActionType.INSERT;
            this.actionLayer = layer;
			this.targetLayerList = layerlist;
			// The layer must already be in the list, or IndexOf yields -1.
			this.layerIndex = layerlist.IndexOf(layer);
		}
	}
}
