using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace EmotionGraffiti.Layers
{
    /// <summary>
    /// Summary description for Layer.
    /// </summary>
    public abstract class Layer 
    {
        #region Public Fields

        /// <summary>
        /// Gets or sets the bounds area.
        /// </summary>
        public Rectangle LayerArea;

        /// <summary>
        /// Gets or sets the layer id.
        /// </summary>
        public int LayerId;

        /// <summary>
        /// Gets or sets the layer locked.
        /// </summary>
        public bool Locked;  

        /// <summary>
        /// Gets or sets the layer lock size.
        /// </summary>
        public bool LockSize;

        /// <summary>
        /// Gets or sets if hide the layer.
        /// </summary>
        public bool Hide;

        /// <summary>
        /// Gets or sets the layer type.
        /// </summary>
        /// <value>type.</value>
        public LayerType Type;

        #endregion

        #region Abstract Methods

        /// <summary>
        /// Draw the layer with the GDI+ graphics object.
        /// </summary>
        /// <param name="g">The GDI+ graphics object.</param>
        public abstract void Draw(Graphics g);

        #endregion
    }

    /// <summary>
    /// Summary description for TextLayer.
    /// </summary>
    public class TextLayer : Layer
    {
        #region Private Fields

        /// <summary>
        /// White background and black text are the defaults when the parameterless constructor is
        /// used.
        /// </summary>
        private Color backColor = Color.White;
        private Color foreColor = Color.Black;
        private String text;
        private Font txtFont;

        #endregion

        /// <summary>
        /// 文字层的旋转和翻转
        /// </summary>
        public RotateFlipType RotateFlip = RotateFlipType.RotateNoneFlipNone;

        #region Public Fields

        /// <summary>
        /// Gets the Background Color of the text area
        /// </summary>
        public Color BackColor
        {
            get { return backColor; }
            set { backColor = value; }
        }

        /// <summary>
        /// Gets Or Sets the inputed text
        /// </summary>
        public String Text
        {
            get { return text; }
            set { text = value; }
        }

        /// <summary>
        /// Gets or sets the font of the text
        /// </summary>
        public Font TxtFont
        {
            get { return txtFont; }
            set { txtFont = value; }
        }

        /// <summary>
        /// Gets or sets the color of the text
        /// </summary>
        public Color ForeColor
        {
            get { return foreColor; }
            set { foreColor = value; }
        }

        #endregion

        #region Constructors and Destructor

        public TextLayer()
        {
            Type = LayerType.TEXT;
            // Text layers start with size locked, so the tracker only offers moving for them.
            LockSize = true;
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so Type and LockSize are always set
        /// before the caller's values.
        /// </summary>
        public TextLayer(string strText, Font font, Color txtColor, Color bgColor) : this()
        {
            this.text = strText;
            this.txtFont = font;
            this.foreColor = txtColor;
            this.backColor = bgColor;
        }

        #endregion

        #region Class Methods

        /// <summary>
        /// Draw the layer with the graphics object.
        /// </summary>
        /// <param name="g">The GDI+ graphics object.</param>
        public override void Draw(Graphics g)
        {
            if (RotateFlip == RotateFlipType.RotateNoneFlipNone)
            {
                DrawText(g, this.LayerArea);
                return;
            }
            // 转过的文字先画在未转的图片上，再把图片转过来画到图层区域
            bool quarter = ((int)RotateFlip & 1) == 1;
            using (Bitmap bmp = new Bitmap(quarter ? LayerArea.Height : LayerArea.Width, quarter ? LayerArea.Width : LayerArea.Height))
            {
                using (Graphics bg = Graphics.FromImage(bmp))
                {
                    DrawText(bg, new Rectangle(Point.Empty, bmp.Size));
                }
                using (Bitmap turned = EmotionGraffiti.Function.Functions.RotateFlip(bmp, RotateFlip))
                {
                    g.DrawImage(turned, LayerArea);
                }
            }
        }

        private void DrawText(Graphics g, Rectangle area)
        {
            // The state is saved so the rendering hint set below does not leak into later drawing
            // on the same Graphics.
            GraphicsState backup = g.Save();
            //--------------------------------------------------------
            // We want the best text rendering
            g.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;

            // One brush serves both fills: the background is painted first, then the colour is
            // switched for the text so the text lands on top.
            using(SolidBrush brush = new SolidBrush(this.backColor))
            {
                g.FillRectangle(brush, area);
                
                brush.Color = this.foreColor;
                // Text is drawn from the top-left corner only and is not clipped or wrapped to
                // LayerArea, so long text can spill past the filled rectangle.
                g.DrawString(text, txtFont, brush, area.Location);
            }
                //--------------------------------------------------------
                g.Restore(backup);
        }

        #endregion
    }
}
