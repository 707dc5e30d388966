/*
 * Draws a progress bar in two layers: a cached background bitmap and a gradient bar on top of it.
 * DrawBackImage builds the bitmap, with a gradient fill and a border, when the control is created
 * and on each resize. The bar's rectangle barRec is kept in a field. The Value setter and OnResize
 * compute the bar's width from the current value, and the Minimum, Maximum and Value setters
 * together keep min ≤ val ≤ max. OnPaint repaints both layers each time and, when ShowLabel is on,
 * centers LabelText over them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;


namespace EmotionGraffiti.Controls
{
    /// <summary>
    /// 進捗バー
    /// </summary>
    public partial class ProgressControl : UserControl
    {
        #region メンバー変数
        /// <summary>
        /// 背景のビットマップ
        /// </summary>
        private Bitmap backImg = null;

        /// <summary>
        /// 進捗バー上に表示するラベルのテキスト
        /// </summary>
        private string labelText = "";

        /// <summary>
        /// 進捗バー上に表示するラベルのテキストの色
        /// </summary>
        private Color labelColor = Color.FromArgb(58, 70, 85);

        /// <summary>
        /// 進捗の最大値
        /// </summary>
        private int max = 100;

        /// <summary>
        /// 進捗の最小値
        /// </summary>
        private int min = 0;

        /// <summary>
        /// 背景色1
        /// </summary>
        private Color backColor1 = Color.FromArgb(220, 240, 248);

        /// <summary>
        /// 背景色2
        /// </summary>
        private Color backColor2 = Color.FromArgb(220, 240, 248);

        /// <summary>
        /// 枠線の色
        /// </summary>
        private Color borderColor = Color.FromArgb(66, 145, 186);

        /// <summary>
        /// バーの色1
        /// </summary>
        private Color barColor1 = Color.FromArgb(119, 203, 238);

        /// <summary>
        /// バーの色2
        /// </summary>
        private Color barColor2 = Color.FromArgb(70, 149, 190);

        /// <summary>
        /// 進捗を示すバーの長方形
        /// </summary>
        private Rectangle barRec = new Rectangle();

        /// <summary>
        /// 現在の進捗値
        /// </summary>
        private int val;

        /// <summary>
        /// スタイル
        /// </summary>
        private ProgressStyle style;

        /// <summary>
        /// ラベルを表示するかどうか
        /// </summary>
        private bool showLabel;
        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ProgressControl()
        {
            InitializeComponent();
            this.SetStyle(ControlStyles.UserPaint
                | ControlStyles.ResizeRedraw
                | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer,
                true);
            // The bar sits 2 px inside every edge, clear of the 1 px border; it starts with zero
            // width and, at the designer height of 24, is 20 px tall.
            barRec = new Rectangle(2, 2, 0, Height - 4);
            //背景を描く
            DrawBackImage();
        }
        #endregion

        #region プロパティ
        /// <summary>
        /// スタイル
        /// </summary>
        public ProgressStyle Style
        {
            get { return style; }
            set
            {
                style = value;
                Invalidate();
            }
        }

        /// <summary>
        /// ラベルを表示するかどうか
        /// </summary>
        public bool ShowLabel
        {
            get { return showLabel; }
            set
            {
                showLabel = value;
                Invalidate();
            }
        }

        /// <summary>
        /// 進捗バー上に表示するラベルのテキスト
        /// </summary>
        public string LabelText
        {
            get { return labelText; }
            set
            {
                labelText = value;
                Invalidate();
            }
        }

        /// <summary>
        /// 進捗バー上に表示するラベルのテキストの色
        /// </summary>
        public Color LabelColor
        {
            get { return labelColor; }
            set
            {
                labelColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// 進捗の最小値
        /// </summary>
        public int Minimum
        {
            get { return min; }
            set
            {
                // A negative minimum becomes 0. A minimum above the maximum raises the maximum to
                // match, and a current value below the new minimum is raised to it.
                if (value < 0)
                {
                    value = 0;
                }

                if (value > max)
                {
                    max = value;
                }
                min = value;

                if (val < min)
                {
                    val = min;
                }
                Invalidate();
            }
        }

        /// <summary>
        /// 進捗の最大値
        /// </summary>
        public int Maximum
        {
            get { return max; }
            set
            {
                // A maximum below the minimum pulls the minimum down to match, with no floor at 0
                // here, and a current value above the new maximum is lowered to it.
                if (value < min)
                {
                    min = value;
                }

                max = value;
                if (val > max)
                {
                    val = max;
                }
                Invalidate();
            }
        }

        /// <summary>
        /// 現在の進捗値
        /// </summary>
        public int Value
        {
            get { return val; }
            set
            {
                if (value < min)
                {
                    val = min;
                }
                else if (value > max)
                {
                    val = max;
                }
                else
                {
                    val = value;
                }

                // The width is the 4 px narrower inner width scaled by val / max, multiplying
                // first so integer division keeps precision: at width 275 with val 50 of 100 it is
                // 271 × 50 / 100 = 135 px.
                barRec.Width = (Width - 4) * val / max;
                Invalidate();
            }
        }
        #endregion

        #region メソッドオーバーライド
        /// <summary>
        /// サイズが変更したとき
        /// </summary>
        /// <param name="e"></param>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // After the background is rebuilt, the bar's width and height are recomputed with the
            // same formulas as the Value setter and the constructor.
            DrawBackImage();
            barRec.Width = (Width - 4) * val / max;
            barRec.Height = Height - 4;
            Invalidate();
        }

        /// <summary>
        /// OnPaint ハンドラ
        /// </summary>
        /// <param name="e">PaintEventArgs</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // The cached background covers the whole control before the bar is drawn on top.
            g.DrawImage(backImg, Point.Empty);

            // The gradient runs at 80 degrees, nearly vertical, from barColor1 to barColor2 across
            // the area being repainted, and fills only barRec.
            using (LinearGradientBrush brush = new LinearGradientBrush(
                e.ClipRectangle, barColor1, barColor2, 80.0f))
            {
                brush.GammaCorrection = true;
                g.FillRectangle(brush, barRec);
            }

            if (showLabel)
            {
                g.SmoothingMode = SmoothingMode.HighQuality;
                Size textSize = TextRenderer.MeasureText(labelText, Font);
                // Centers the label in the inner area, keeping its top at least 2 px down: for
                // height 24 and text height 12, (24 − 4 − 12) / 2 = 4.
                int yStart = Height - 4 - textSize.Height;
                yStart = yStart / 2;
                Point textStart = new Point((Width - 4 - textSize.Width) / 2,
                    yStart < 2 ? 2 : yStart);

                using (SolidBrush brush = new SolidBrush(labelColor))
                {
                    g.DrawString(labelText, Font, brush, textStart);
                }
            }
        }
        #endregion

        #region メソッド
        /// <summary>
        /// 背景を描く
        /// </summary>
        private void DrawBackImage()
        {
            // The bitmap is replaced only when missing, or when both dimensions are nonzero and
            // differ from it. While either dimension is 0 nothing is drawn and the existing
            // bitmap is kept, since a gradient brush cannot be made for an empty rectangle.
            if (Width <= 0 || Height <= 0)
            {
                return;
            }
            if (backImg == null || backImg.Size != Size)
            {
                if (backImg != null)
                {
                    backImg.Dispose();
                }
                backImg = new Bitmap(Width, Height);
            }

            // Each call redraws the whole bitmap, whether it was reused or newly made.
            using (Graphics g = Graphics.FromImage(backImg))
            {
                // With the default fields, backColor1 equals backColor2, so the vertical gradient
                // comes out as one flat color.
                g.Clear(Color.AliceBlue);
                using (LinearGradientBrush brush =
                    new LinearGradientBrush(ClientRectangle, backColor1, backColor2,
                    LinearGradientMode.Vertical))
                {
                    g.FillRectangle(brush, ClientRectangle);
                }

                using (Pen pen = new Pen(borderColor))
                {
                    // DrawRectangle covers one pixel beyond the given width and height, so Width −
                    // 1 and Height − 1 put the border on the bitmap's outermost pixels.
                    g.DrawRectangle(pen, new Rectangle(0, 0, Width - 1, Height - 1));
                }
            }
        }
        #endregion
    }
}
