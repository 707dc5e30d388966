namespace EmotionGraffiti.Components
{
    partial class ProcessGifDialog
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

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.processGifControl1 = new EmotionGraffiti.Controls.ProcessGifControl();
            this.SuspendLayout();
            // 
            // processGifControl1
            // 
            this.processGifControl1.BackColor = System.Drawing.Color.FromArgb(229, 244, 251);
            this.processGifControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.processGifControl1.Location = new System.Drawing.Point(0, 0);
            this.processGifControl1.Name = "processGifControl1";
            this.processGifControl1.Size = new System.Drawing.Size(170, 57);
            this.processGifControl1.TabIndex = 0;
            this.processGifControl1.ProcessFinished += new EmotionGraffiti.Controls.ProcessGifControl.ProcessFinishedEventHandler(this.processGifControl1_ProcessFinished);
            // 
            // ProcessGifDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(170, 57);
            this.Controls.Add(this.processGifControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "ProcessGifDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ProcessGifDialog";
            this.TopMost = true;
            this.Shown += new System.EventHandler(this.ProcessGifDialog_Shown);
            this.ResumeLayout(false);
        }

        #endregion

        private EmotionGraffiti.Controls.ProcessGifControl processGifControl1;
    }
}
