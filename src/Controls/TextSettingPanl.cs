/*
 * User control holding font, size and colour choices for a TextTool. When a tool is attached, or
 * when any choice changes while one is attached, the current values are pushed onto it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using EmotionGraffiti.Tools;

namespace EmotionGraffiti.Controls
{
    /// <summary>
    /// 文字工具的设置面板
    /// </summary>
    public partial class TextSettingPanl : UserControl
    {
        //文字工具
        private TextTool textTool;

        public TextSettingPanl()
        {
            InitializeComponent();

            //初始化字体和字号数据
            foreach (FontFamily family in FontFamily.Families)
            {
                cmbFont.Items.Add(family.Name);
            }
            // Setting SelectedItem raises SelectedIndexChanged, which Font_Changed ignores while
            // no tool is attached; if the family name is not in the list, the selection stays
            // empty.
            cmbFont.SelectedItem = this.Font.FontFamily.Name;
            for (int i = 9; i <= 36; i++)
            {
                cmbFontSize.Items.Add(i);
            }
            // The items are boxed ints, so the int 12 matches one of them; the sizes run from 9 to
            // 36.
            cmbFontSize.SelectedItem = 12;
        }

        /// <summary>
        /// 文字工具
        /// </summary>
        public TextTool Tool
        {
            get { return textTool; }
            set
            {
                textTool = value;
                // Assigning null only detaches the tool and leaves the panel unchanged.
                if (textTool != null)
                {
                    InitTool();
                    this.BringToFront();
                }
            }
        }

        /// <summary>
        /// 把面板的字体和颜色设置到工具上
        /// </summary>
        private void InitTool()
        {
            // The size comes from the combo text, and every item is a whole number of points.
            textTool.TxtFont = new Font(cmbFont.Text, float.Parse(cmbFontSize.Text));
            textTool.ForeColor = cbForeColor.ForeColor;
        }

        private void Font_Changed(object sender, EventArgs e)
        {
            // Skips updates while either combo has no selection.
            if (textTool != null && cmbFont.Text != string.Empty && cmbFontSize.Text != string.Empty)
            {
                textTool.TxtFont = new Font(cmbFont.Text, float.Parse(cmbFontSize.Text));
            }
        }

        private void cbForeColor_ForeColorChanged(object sender, EventArgs e)
        {
            if (textTool != null)
            {
                textTool.ForeColor = cbForeColor.ForeColor;
            }
        }
    }
}
