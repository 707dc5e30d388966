/*
 * A layer that holds an Image and draws the whole of it scaled into the layer's LayerArea.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace EmotionGraffiti.Layers
{
	// 图像类型的层
	public class ImageLayer : Layer
	{
		// 构造函数
		public ImageLayer() { }
		/// <summary>
		/// Without an explicit type, the layer is tagged LayerType.IMAGE.
		/// </summary>
		public ImageLayer(Image image)
		{
			this.layerImage = image;
			this.Type = LayerType.IMAGE;
		}
		public ImageLayer(Image image, LayerType layertype)
		{
			this.layerImage = image;
			this.Type = layertype;
		}

		//载入图像
		private Image layerImage;
		public Image LayerImage
		{
			set { layerImage = value; }
			get { return layerImage; }
		}



		//重绘层
		public override void Draw(Graphics g)
		{
			//保存图面状态
			GraphicsState gs = g.Save();
			//设置光滑，使结果光滑，但速度变慢，对线图等线型物体产生作用
			g.SmoothingMode = SmoothingMode.HighQuality;//HighQuality
			// Bicubic interpolation matters because the full source rectangle is stretched to fit
			// LayerArea; Save and Restore keep these settings from leaking into later drawing on
			// the same Graphics.
			g.InterpolationMode = InterpolationMode.HighQualityBicubic;
			//选择画图形状,显示图层图片
			g.DrawImage(layerImage, this.LayerArea, new Rectangle(0, 0, layerImage.Width, layerImage.Height), GraphicsUnit.Pixel);
			//恢复图面状态
			g.Restore(gs);
		}
	}
}
