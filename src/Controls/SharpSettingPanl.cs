/*
 * Keeps a shape tool's border and fill settings in step with a small panel of two check boxes, two
 * color buttons and a width list. Assigning a tool pushes every current panel choice onto it.
 * After that, each control's change event writes only its own value through, so tool and panel
 * stay matched. At least one of border and fill stays checked.
 */
using System;
using System.Windows.Forms;
using EmotionGraffiti.Tools;

namespace EmotionGraffiti.Controls
{
    /// <summary>
    /// 图形工具的设置面板
    /// </summary>
    public partial class SharpSettingPanl : UserControl
    {
        public SharpSettingPanl()
        {
            InitializeComponent();
            //初始化边框宽度下拉列表
            for (int i = 1; i <= 20; i++)
            {
                this.cmbBorderWidth.Items.Add(i);
            }
            // The list holds the integers 1 to 20. Selecting index 0 raises SelectedIndexChanged
            // while no tool is bound, which is one reason each handler tests sharpTool for null.
            this.cmbBorderWidth.SelectedIndex = 0;
        }
        //相应的工具
        private SharpTool sharpTool;
        /// <summary>
        /// 相应工具
        /// </summary>
        public SharpTool Tool
        {
            get { return sharpTool; }
            set
            {
                sharpTool = value;
                // A null value only unbinds the panel. A real tool receives all current settings,
                // and the panel is raised above its siblings.
                if (sharpTool != null)
                {
                    InitTool();
                    this.BringToFront();
                }
            }
        }

        /// <summary>
        /// 初始化绑定的工具对象
        /// </summary>
        private void InitTool()
        {
            sharpTool.HasBorder = this.chkBorder.Checked;
            sharpTool.IsFill = this.chkFill.Checked;
            sharpTool.BorderColor = this.cbBorderColor.ForeColor;
            sharpTool.FillColor = this.cbFillColor.ForeColor;
            // The items are the integers added in the constructor, so index 4 gives item 5, the
            // text "5" and a Diameter of 5f. A selected item must exist here, and the
            // constructor's index 0 provides it.
            sharpTool.Diameter = float.Parse(this.cmbBorderWidth.SelectedItem.ToString());
        }
        public SharpSettingPanl(SharpTool sTool)
            : this()
        {
            // Goes through Tool, so the given tool takes the panel's current choices.
            this.Tool = sTool;
        }

        private void cbBorderColor_ForeColorChanged(object sender, EventArgs e)
        {
            if (this.sharpTool != null)
            {
                this.sharpTool.BorderColor = this.cbBorderColor.ForeColor;
            }
        }

        private void cbFillColor_ForeColorChanged(object sender, EventArgs e)
        {
            if (this.sharpTool != null)
            {
                this.sharpTool.FillColor = this.cbFillColor.ForeColor;
            }
        }

        private void cmbBorderWidth_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.sharpTool != null)
            {
                this.sharpTool.Diameter = float.Parse(this.cmbBorderWidth.SelectedItem.ToString());
            }
        }

        private void chkBorder_CheckedChanged(object sender, EventArgs e)
        {
            if (this.sharpTool != null)
            {
                this.sharpTool.HasBorder = this.chkBorder.Checked;
            }
            this.checkChecked();
        }

        /// <summary>
        /// 填充处理
        /// </summary>
        private void chkFill_CheckedChanged(object sender, EventArgs e)
        {
            if (this.sharpTool != null)
            {
                this.sharpTool.IsFill = this.chkFill.Checked;
            }
            this.checkChecked();
        }
        private void checkChecked()
        {
            // Unchecking the last checked box re-checks the border box, so a shape always has a
            // border or a fill. That assignment raises chkBorder_CheckedChanged again, which
            // reruns this check and finds the border checked.
            if (!this.chkBorder.Checked && !this.chkFill.Checked)
            {
                this.chkBorder.Checked = true;
                if (this.sharpTool != null)
                {
                    this.sharpTool.HasBorder = true;
                }
            }
        }
    }
}
