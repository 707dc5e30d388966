namespace EmotionGraffiti.Controls
{
    partial class SharpSettingPanl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            this.chkBorder = new System.Windows.Forms.CheckBox();
            this.chkFill = new System.Windows.Forms.CheckBox();
            this.cmbBorderWidth = new System.Windows.Forms.ComboBox();
            this.cbFillColor = new EmotionGraffiti.Controls.ColorButton();
            this.cbBorderColor = new EmotionGraffiti.Controls.ColorButton();
            this.SuspendLayout();
            // 
            // chkBorder
            // 
            this.chkBorder.AutoSize = true;
            this.chkBorder.Checked = true;
            this.chkBorder.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkBorder.Location = new System.Drawing.Point(17, 10);
            this.chkBorder.Name = "chkBorder";
            this.chkBorder.Size = new System.Drawing.Size(60, 16);
            this.chkBorder.TabIndex = 2;
            this.chkBorder.Text = "边框：";
            this.chkBorder.UseVisualStyleBackColor = true;
            this.chkBorder.CheckedChanged += new System.EventHandler(this.chkBorder_CheckedChanged);
            // 
            // chkFill
            // 
            this.chkFill.AutoSize = true;
            this.chkFill.Checked = true;
            this.chkFill.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkFill.Location = new System.Drawing.Point(17, 31);
            this.chkFill.Name = "chkFill";
            this.chkFill.Size = new System.Drawing.Size(60, 16);
            this.chkFill.TabIndex = 3;
            this.chkFill.Text = "填充：";
            this.chkFill.UseVisualStyleBackColor = true;
            this.chkFill.CheckedChanged += new System.EventHandler(this.chkFill_CheckedChanged);
            // 
            // cmbBorderWidth
            // 
            this.cmbBorderWidth.FormattingEnabled = true;
            this.cmbBorderWidth.IntegralHeight = false;
            this.cmbBorderWidth.Location = new System.Drawing.Point(102, 8);
            this.cmbBorderWidth.MaxDropDownItems = 10;
            this.cmbBorderWidth.Name = "cmbBorderWidth";
            this.cmbBorderWidth.Size = new System.Drawing.Size(67, 20);
            this.cmbBorderWidth.TabIndex = 4;
            this.cmbBorderWidth.SelectedIndexChanged += new System.EventHandler(this.cmbBorderWidth_SelectedIndexChanged);
            // 
            // cbFillColor
            // 
            this.cbFillColor.BackColor = System.Drawing.Color.White;
            this.cbFillColor.BorderColor = System.Drawing.Color.CornflowerBlue;
            this.cbFillColor.BorderWidth = 1;
            this.cbFillColor.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cbFillColor.ForeColor = System.Drawing.Color.White;
            this.cbFillColor.Location = new System.Drawing.Point(74, 32);
            this.cbFillColor.Name = "cbFillColor";
            this.cbFillColor.Size = new System.Drawing.Size(14, 14);
            this.cbFillColor.TabIndex = 1;
            this.cbFillColor.ForeColorChanged += new System.EventHandler(this.cbFillColor_ForeColorChanged);
            // 
            // cbBorderColor
            // 
            this.cbBorderColor.BackColor = System.Drawing.Color.White;
            this.cbBorderColor.BorderColor = System.Drawing.Color.CornflowerBlue;
            this.cbBorderColor.BorderWidth = 1;
            this.cbBorderColor.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cbBorderColor.ForeColor = System.Drawing.Color.Black;
            this.cbBorderColor.Location = new System.Drawing.Point(74, 11);
            this.cbBorderColor.Name = "cbBorderColor";
            this.cbBorderColor.Size = new System.Drawing.Size(14, 14);
            this.cbBorderColor.TabIndex = 0;
            this.cbBorderColor.ForeColorChanged += new System.EventHandler(this.cbBorderColor_ForeColorChanged);
            // 
            // SharpSettingPanl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.cmbBorderWidth);
            this.Controls.Add(this.cbFillColor);
            this.Controls.Add(this.cbBorderColor);
            this.Controls.Add(this.chkBorder);
            this.Controls.Add(this.chkFill);
            this.Name = "SharpSettingPanl";
            this.Size = new System.Drawing.Size(236, 53);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private ColorButton cbBorderColor;
        private ColorButton cbFillColor;
        private System.Windows.Forms.CheckBox chkBorder;
        private System.Windows.Forms.CheckBox chkFill;
        private System.Windows.Forms.ComboBox cmbBorderWidth;
    }
}
