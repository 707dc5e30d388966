namespace EmotionGraffiti.Controls
{
    partial class PointSettingPanl
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            this.label9 = new System.Windows.Forms.Label();
            this.cmbPenSize = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.cbForeColor = new ColorButton();
            this.SuspendLayout();
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(126, 23);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(41, 12);
            this.label9.TabIndex = 29;
            this.label9.Text = "颜色：";
            // 
            // cmbPenSize
            // 
            this.cmbPenSize.FormattingEnabled = true;
            this.cmbPenSize.Location = new System.Drawing.Point(43, 17);
            this.cmbPenSize.Name = "cmbPenSize";
            this.cmbPenSize.Size = new System.Drawing.Size(75, 20);
            this.cmbPenSize.TabIndex = 27;
            this.cmbPenSize.SelectedIndexChanged += new System.EventHandler(this.cmbPenSize_SelectedIndexChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(6, 21);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(41, 12);
            this.label8.TabIndex = 26;
            this.label8.Text = "大小：";
            // 
            // cbForeColor
            // 
            this.cbForeColor.BackColor = System.Drawing.Color.White;
            this.cbForeColor.BorderColor = System.Drawing.Color.CornflowerBlue;
            this.cbForeColor.BorderWidth = 1;
            this.cbForeColor.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cbForeColor.ForeColor = System.Drawing.Color.Black;
            this.cbForeColor.Location = new System.Drawing.Point(162, 22);
            this.cbForeColor.Name = "cbForeColor";
            this.cbForeColor.Size = new System.Drawing.Size(14, 14);
            this.cbForeColor.TabIndex = 28;
            this.cbForeColor.ForeColorChanged += new System.EventHandler(this.cbForeColor_ForeColorChanged);
            // 
            // PointSettingPanl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cbForeColor);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.cmbPenSize);
            this.Controls.Add(this.label8);
            this.Name = "PointSettingPanl";
            this.Size = new System.Drawing.Size(234, 53);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private ColorButton cbForeColor;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ComboBox cmbPenSize;
        private System.Windows.Forms.Label label8;
    }
}
