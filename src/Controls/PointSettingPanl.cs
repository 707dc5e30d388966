/*
 * A WinForms panel that lets the user pick a diameter from 1 to 10 and a colour for a PointTool,
 * and copies those choices onto it. Attaching a tool through Tool or SetTool copies the current
 * colour and size onto the tool and brings the panel to the front. After that, the two change
 * handlers keep the tool updated, and they do nothing while no tool is attached.
 */
using System;
using System.Windows.Forms;
using EmotionGraffiti.Tools;

namespace EmotionGraffiti.Controls
{
    public partial class PointSettingPanl : UserControl
    {
        //绘图工具
        private PointTool pointTool;

        /// <summary>
        /// 绘图工具
        /// </summary>
        public PointTool Tool
        {
            get { return pointTool; }
            set
            {
                pointTool = value;
                if (pointTool != null)
                {
                    InitTool();
                    this.BringToFront();
                }
            }
        }
        /// <summary>
        /// 设置绘图工具属性
        /// </summary>
        /// <param name="tool">绘图工具</param>
        /// <param name="size">大小</param>
        public void SetTool(PointTool tool,int size)
        {
            if (tool != null)
            {
                pointTool = tool;
                InitTool();
                this.BringToFront();

                // Items 1..10 sit at indexes 0..9, so size 3 selects index 2. Sizes outside 1..10
                // throw.
                this.cmbPenSize.SelectedIndex = size - 1;
            }
        }
        /// <summary>
        /// 设置画笔粗细
        /// </summary>
        /// <param name="size">画笔粗细</param>
        public void SetLineSize(int size)
        {
            this.cmbPenSize.SelectedIndex = size-1;
        }
        /// <summary>
        /// 初始化绘图工具
        /// </summary>
        private void InitTool()
        {
            pointTool.PenColor = this.cbForeColor.ForeColor;
            // This needs a selected item, which the constructor provides by selecting 5.
            pointTool.Diameter = float.Parse(cmbPenSize.SelectedItem.ToString());
        }
        public PointSettingPanl()
        {
            InitializeComponent();

            //初始化线条宽度数据
            for (int i = 1; i <= 10; i++)
            {
                cmbPenSize.Items.Add(i);
            }
            // This fires SelectedIndexChanged, but pointTool is still null here, so only the list
            // changes.
            SetLineSize(5);
        }
        public PointSettingPanl(PointTool pTool):this()
        {
            // Goes through Tool, so the given tool takes the panel's shown colour and size.
            Tool = pTool;
        }

        /// <summary>
        /// 改变绘图颜色
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbForeColor_ForeColorChanged(object sender, EventArgs e)
        {
            // The colour can change before any tool is attached.
            if (pointTool != null)
            {
                pointTool.PenColor = this.cbForeColor.ForeColor;
            }
        }

        private void cmbPenSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (pointTool != null)
            {
                pointTool.Diameter=float.Parse(cmbPenSize.SelectedItem.ToString());
            }
        }
    }
}
