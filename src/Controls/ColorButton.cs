/*
 * Shows a color swatch whose color is the control's ForeColor, and opens a color dialog on click
 * so the user can pick a new one. All drawing goes into the cached colorImage bitmap.
 * InitColorImage rebuilds that bitmap whenever the look changes: border color or width, fore or
 * back color, size, or the mouse entering or leaving. OnPaint only copies the bitmap to the
 * screen, grayed when the control is disabled. Because of this, each state change has to rebuild
 * the bitmap before invalidating, or the old look is painted.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;


namespace EmotionGraffiti.Controls
{
    /// <summary>
    /// 色をボタン上とした色ボタンコントロール
    /// </summary>
    public partial class ColorButton : UserControl
    {
        #region メンバー変数
        /// <summary>
        /// 枠の色
        /// </summary>
        private Color borderColor = Color.CornflowerBlue;

        /// <summary>
        /// 枠の太さ
        /// </summary>
        private int borderWidth = 1;

        /// <summary>
        /// マウスカーソルがコントロール上にあるかどうか
        /// </summary>
        private bool isMouseEnter = false;

        /// <summary>
        /// 色ボタンのビットマップ
        /// </summary>
        private Bitmap colorImage = null;
        #endregion

        #region コンストラクタ
        /// <summary>
        /// 色ボタンコントロールの新しいインスタンスを生成する
        /// </summary>
        public ColorButton()
        {
            InitializeComponent();
            // Runs after InitializeComponent so the bitmap is built from the designer's 14×14 size
            // and colors.
            InitColorImage();
            //ちらつき防止
            this.SetStyle(ControlStyles.UserPaint
                | ControlStyles.ResizeRedraw
                | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer,
                true);
        }
        #endregion

        #region プロパティ
        /// <summary>
        /// 枠の色
        /// </summary>
        public Color BorderColor
        {
            get { return borderColor; }
            set
            {
                borderColor = value;
                // The border is baked into the bitmap, so the bitmap is rebuilt before the repaint
                // is requested; Invalidate alone would repaint the old border.
                InitColorImage();
                Invalidate();
            }
        }

        /// <summary>
        /// 枠の太さ
        /// </summary>
        public int BorderWidth
        {
            get { return borderWidth; }
            set
            {
                borderWidth = value;
                InitColorImage();
                Invalidate();
            }
        }
        #endregion

        #region メソッド
        /// <summary>
        /// 色ボタンのビットマップを作成
        /// </summary>
        private void InitColorImage()
        {
            // Works on a copy of the client area; for 14×14 with border width 1 it goes 0,0,14,14,
            // then 0,0,12,12 after the shadow shrink, then 2,2,8,8 for the color fill.
            Rectangle rec = ClientRectangle;
            if (colorImage != null)
            {
                colorImage.Dispose();
            }
            // new Bitmap throws for a zero width or height, which is why OnResize skips empty
            // sizes.
            colorImage = new Bitmap(Width, Height);
            using (Graphics g = Graphics.FromImage(colorImage))
            {
                g.Clear(Color.Transparent);
                using (SolidBrush brush = new SolidBrush(Color.FromArgb(70, borderColor)))
                {
                    //影
                    Rectangle r = rec;
                    // The shadow is the full rectangle shifted 2 px right and down in the border
                    // color at alpha 70; the face drawn next is 2 px smaller, leaving a 2 px
                    // shadow strip on the right and bottom, while the top-right and bottom-left
                    // corners stay transparent.
                    r.Offset(2, 2);
                    g.FillRectangle(brush, r);

                    rec.Width -= 2;
                    rec.Height -= 2;

                    //マウスカーソルがコントロール上にあるときの表示
                    brush.Color = BackColor;
                    // isMouseEnter is set by OnMouseEnter and cleared by OnMouseLeave, so the face
                    // is tinted with ForeColor only while the cursor is over the control.
                    if (isMouseEnter)
                    {
                        brush.Color = Color.FromArgb(70, ForeColor);
                    }
                    g.FillRectangle(brush, rec);

                    //枠線
                    brush.Color = borderColor;
                    using (Pen pen = new Pen(brush, BorderWidth))
                    {
                        // Inset keeps the whole stroke inside rec, so a wider BorderWidth grows
                        // inward instead of covering the shadow.
                        pen.Alignment = PenAlignment.Inset;
                        pen.LineJoin = LineJoin.Round;
                        g.DrawRectangle(pen, rec);
                    }

                    //色の表示
                    int inflate = -(BorderWidth + 1);
                    brush.Color = ForeColor;
                    // Moves each edge in by BorderWidth + 1, leaving a one-pixel gap of face color
                    // inside the border; with width 3 the fill starts 4 px in.
                    rec.Inflate(inflate, inflate);
                    g.FillRectangle(brush, rec);
                    // DrawRectangle covers one more pixel to the right and bottom than
                    // FillRectangle, so with a thin border this outline in the same color widens
                    // the swatch by one pixel on those sides.
                    if (BorderWidth <= 1)
                    {
                        using (Pen pen = new Pen(brush, 1.0f))
                        {
                            g.DrawRectangle(pen, rec);
                        }
                    }
                }
            }
        }
        #endregion

        #region メソッドオーバーライド
        /// <summary>
        /// OnPaint ハンドラ
        /// </summary>
        /// <param name="e">PaintEventArgs</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (Enabled)
            {
                e.Graphics.DrawImage(colorImage, 0, 0, Width, Height);
            }
            else
            {
                // The disabled look is made here from the same bitmap, which is why
                // OnEnabledChanged only invalidates.
                ControlPaint.DrawImageDisabled(e.Graphics, colorImage, 0, 0, Color.Transparent);
            }
        }

        /// <summary>
        /// クリック時のイベントハンドラ
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnClick(EventArgs e)
        {
            // base.OnClick runs first, so Click subscribers see the color from before the dialog.
            base.OnClick(e);
            using (ColorDialog cDlg = new ColorDialog())
            {
                cDlg.Color = ForeColor;
                if (cDlg.ShowDialog() == DialogResult.OK)
                {
                    // Assigning ForeColor raises OnForeColorChanged, which rebuilds the bitmap and
                    // repaints; on Cancel nothing changes.
                    ForeColor = cDlg.Color;
                }
            }
        }

        /// <summary>
        /// ボタンの有効状態を無効から有効または有効から無効にに切り替えたとき
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            Invalidate();
        }

        /// <summary>
        /// 前景色が変更したとき
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnForeColorChanged(EventArgs e)
        {
            base.OnForeColorChanged(e);
            InitColorImage();
            Invalidate();
        }

        /// <summary>
        /// 背景色が変更したとき
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            InitColorImage();
            Invalidate();
        }

        /// <summary>
        /// サイズが変更したとき
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // An empty size has no image to build; the next real size builds it.
            if (Width > 0 && Height > 0)
            {
                // ResizeRedraw, set in the constructor, takes care of the repaint, so only the
                // rebuild is needed here.
                InitColorImage();
            }
        }

        /// <summary>
        /// マウスカーソルがコントロールの境界内に入ったとき
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            isMouseEnter = true;
            // The hover tint lives in the bitmap, so the bitmap is rebuilt both on entry and on
            // leave.
            InitColorImage();
            Invalidate();
        }

        /// <summary>
        /// マウスカーソルがコントロールの境界外に出たとき
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            isMouseEnter = false;
            InitColorImage();
            Invalidate();
        }
        #endregion
    }
}
