/*
 * Shows a borderless, topmost message box sized around its text in one of three modes: a timed tip
 * with no buttons, a notice with a centered OK button, or a question with OK and Cancel. The
 * constructors set the text, width and layout. The static Show overloads run the dialog modally,
 * return the result of ShowDialog and dispose the dialog afterwards.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using EmotionGraffiti.Components;


namespace EmotionGraffiti.Forms
{
    /// <summary>
    /// 对话框控件，用于提示关键信息或进行选择
    /// </summary>
    public partial class Dialog : Form
    {
        #region Variable
        Color borderColor = Color.FromArgb(130, 145, 166);
        Color infoColor = Color.FromArgb(54, 158, 213);
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public Dialog()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        public Dialog(string dlgString, DialogType dlgtype, Form owner)
            : this()
        {
            this.Owner = owner;
            lblInfo.Text = dlgString;
            // The label sizes itself to its text. With the designer's icon at left 13 and width
            // 33, a 100-pixel label gives a width of 171.
            this.Width = img.Left + img.Width + lblInfo.Width + 25;
            SetForm(dlgtype);
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        public Dialog(string dlgString, DialogType dlgtype, int milliseconds, Form owner)
            : this(dlgString, dlgtype, owner)
        {
            // Only the tips mode starts the timer, so this interval, which replaces the designer's
            // 1000 ms, matters only there.
            tmrShowTips.Interval = milliseconds;
        }

        public static System.Windows.Forms.DialogResult Show(string message, Form owner)
        {
            using (Dialog d = new Dialog(message, DialogType.TIPS, owner))
                return d.ShowDialog();
        }
        public static System.Windows.Forms.DialogResult Show(string message, DialogType type, Form owner)
        {
            using (Dialog d = new Dialog(message, type, owner))
                return d.ShowDialog();
        }
        public static System.Windows.Forms.DialogResult Show(string message, int milliseconds, Form owner)
        {
            using (Dialog d = new Dialog(message, DialogType.TIPS, milliseconds, owner))
                return d.ShowDialog();
        }
        #endregion

        #region 属性
        /// <summary>
        /// 边框颜色
        /// </summary>
        public Color BorderColor
        {
            set { borderColor = value; }
            get { return borderColor; }
        }
        /// <summary>
        /// 对话框信息文本的颜色
        /// </summary>
        public Color InfoColor
        {
            set
            {
                infoColor = value;
                lblInfo.ForeColor = infoColor;
            }
            get { return infoColor; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// 依据不同的类型显示不同的窗口
        /// </summary>
        private void SetForm(DialogType type)
        {
            int labelBottom = 0;
            // The taller of label and icon sets the height, with equal top and bottom margins.
            // With the designer's icon (top 18, bottom 52) and a short label, the height is 70 and
            // the label is centered in it.
            if (lblInfo.Height > img.Height)
            {
                lblInfo.Top = img.Top;
                this.Height = lblInfo.Bottom + lblInfo.Top;
                labelBottom = lblInfo.Bottom;
            }
            else
            {
                this.Height = img.Bottom + img.Top;
                lblInfo.Top = (this.Height - lblInfo.Height) / 2;
                labelBottom = img.Bottom;
            }
            // Both buttons sit 15 pixels below the content, for example at 67 in the icon case,
            // before the mode decides which of them are shown.
            btnOK.Top = btnCancel.Top = labelBottom + 15;
            switch (type)
            {
                default:
                    break;
                case DialogType.TIPS:
                    img.Image = DialogImage.Images["info"];
                    btnCancel.Visible = btnOK.Visible = false;
                    tmrShowTips.Start();
                    break;
                case DialogType.INFORMATION:
                    img.Image = DialogImage.Images["info"];
                    btnCancel.Visible = false;
                    btnOK.Left = (this.Width - btnOK.Width) / 2;
                    this.Height = btnOK.Bottom + 15;
                    break;
                case DialogType.QUERY:
                    img.Image = DialogImage.Images["ask"];
                    // The pair is centered as one block with a 5-pixel gap: two 70-pixel buttons
                    // make 145 pixels. The height then leaves 15 pixels below the buttons.
                    btnOK.Left = (this.Width - btnOK.Width - btnCancel.Width - 5) / 2;
                    btnCancel.Left = btnOK.Right + 5;
                    this.Height = btnOK.Bottom + 15;
                    break;
            }
        }

        /// <summary>
        /// 画边框
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (Pen bp = new Pen(borderColor))
            {
                // The form has no border style, so this draws a one-pixel frame. The size is
                // reduced by one because DrawRectangle covers width+1 by height+1 pixels. A new
                // BorderColor appears at the next repaint.
                e.Graphics.DrawRectangle(bp, new Rectangle(0, 0, this.Width - 1, this.Height - 1));
            }
        }
        #endregion

        private void tmrShowTips_Tick(object sender, EventArgs e)
        {
            // Stopping the timer first keeps a further tick from calling Close again.
            this.tmrShowTips.Stop();
            this.Close();
        }


    }
}
