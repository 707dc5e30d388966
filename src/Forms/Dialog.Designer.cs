namespace EmotionGraffiti.Forms
{
    partial class Dialog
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Dialog));
            this.btnCancel = new EmotionGraffiti.Controls.ButtonEx();
            this.img = new System.Windows.Forms.PictureBox();
            this.DialogImage = new System.Windows.Forms.ImageList(this.components);
            this.lblInfo = new System.Windows.Forms.Label();
            this.btnOK = new EmotionGraffiti.Controls.ButtonEx();
            this.tmrShowTips = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.img)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.FromArgb(229, 244, 251);
            this.btnCancel.BackgroundImage = EmotionGraffiti.Properties.Resources.btnCancel1;
            this.btnCancel.DefaultBgImg = EmotionGraffiti.Properties.Resources.btnCancel1;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.DisenableBgImg = EmotionGraffiti.Properties.Resources.btnbg4;
            this.btnCancel.DisenableTextColor = System.Drawing.Color.Gray;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Location = new System.Drawing.Point(109, 70);
            this.btnCancel.MouseDownBgImg = EmotionGraffiti.Properties.Resources.btnCancel3;
            this.btnCancel.MouseEnterBgImg = EmotionGraffiti.Properties.Resources.btnCancel2;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(70, 23);
            this.btnCancel.Space = 2;
            this.btnCancel.TabIndex = 13;
            this.btnCancel.TabStop = false;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = false;
            // 
            // img
            // 
            this.img.Location = new System.Drawing.Point(13, 18);
            this.img.Name = "img";
            this.img.Size = new System.Drawing.Size(33, 34);
            this.img.TabIndex = 14;
            this.img.TabStop = false;
            // 
            // DialogImage
            // 
            this.DialogImage.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("DialogImage.ImageStream")));
            this.DialogImage.TransparentColor = System.Drawing.Color.Transparent;
            this.DialogImage.Images.SetKeyName(0, "info");
            this.DialogImage.Images.SetKeyName(1, "ask");
            // 
            // lblInfo
            // 
            this.lblInfo.AutoSize = true;
            this.lblInfo.BackColor = System.Drawing.Color.Transparent;
            this.lblInfo.ForeColor = System.Drawing.Color.FromArgb(54, 158, 213);
            this.lblInfo.Location = new System.Drawing.Point(59, 31);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(0, 12);
            this.lblInfo.TabIndex = 15;
            // 
            // btnOK
            // 
            this.btnOK.BackColor = System.Drawing.Color.FromArgb(229, 244, 251);
            this.btnOK.BackgroundImage = EmotionGraffiti.Properties.Resources.btnYes1;
            this.btnOK.DefaultBgImg = EmotionGraffiti.Properties.Resources.btnYes1;
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.DisenableBgImg = EmotionGraffiti.Properties.Resources.btnbg4;
            this.btnOK.DisenableTextColor = System.Drawing.Color.Gray;
            this.btnOK.FlatAppearance.BorderSize = 0;
            this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOK.Location = new System.Drawing.Point(20, 70);
            this.btnOK.MouseDownBgImg = EmotionGraffiti.Properties.Resources.btnYes3;
            this.btnOK.MouseEnterBgImg = EmotionGraffiti.Properties.Resources.btnYes2;
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(70, 23);
            this.btnOK.Space = 2;
            this.btnOK.TabIndex = 16;
            this.btnOK.TabStop = false;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = false;
            // 
            // tmrShowTips
            // 
            this.tmrShowTips.Interval = 1000;
            this.tmrShowTips.Tick += new System.EventHandler(this.tmrShowTips_Tick);
            // 
            // Dialog
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(229, 244, 251);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(199, 106);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.img);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Dialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "DialogForm";
            this.TopMost = true;
            ((System.ComponentModel.ISupportInitialize)(this.img)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private EmotionGraffiti.Controls.ButtonEx btnCancel;
        private System.Windows.Forms.PictureBox img;
        private System.Windows.Forms.ImageList DialogImage;
        private System.Windows.Forms.Label lblInfo;
        private EmotionGraffiti.Controls.ButtonEx btnOK;
        private System.Windows.Forms.Timer tmrShowTips;
    }
}
