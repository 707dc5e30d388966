using EmotionGraffiti.Controls;

namespace EmotionGraffiti.Forms
{
    partial class RecordForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
                player.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RecordForm));
            this.progressControl1 = new EmotionGraffiti.Controls.ProgressControl();
            this.btnExit = new EmotionGraffiti.Controls.ButtonEx();
            this.btnCamera = new EmotionGraffiti.Controls.ButtonEx();
            this.btnCapture = new EmotionGraffiti.Controls.ButtonEx();
            this.btnStop = new EmotionGraffiti.Controls.ButtonEx();
            this.btnOK = new EmotionGraffiti.Controls.ButtonEx();
            this.bgRecordWorker = new System.ComponentModel.BackgroundWorker();
            this.picCap = new System.Windows.Forms.PictureBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnReRec = new EmotionGraffiti.Controls.ButtonEx();
            this.processGifControl1 = new EmotionGraffiti.Controls.ProcessGifControl();
            ((System.ComponentModel.ISupportInitialize)(this.picCap)).BeginInit();
            this.SuspendLayout();
            // 
            // progressControl1
            // 
            this.progressControl1.LabelColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(70)))), ((int)(((byte)(85)))));
            this.progressControl1.LabelText = "剩余：6秒";
            this.progressControl1.Location = new System.Drawing.Point(8, 276);
            this.progressControl1.Margin = new System.Windows.Forms.Padding(4);
            this.progressControl1.Maximum = 100;
            this.progressControl1.Minimum = 0;
            this.progressControl1.Name = "progressControl1";
            this.progressControl1.ShowLabel = true;
            this.progressControl1.Size = new System.Drawing.Size(158, 15);
            this.progressControl1.Style = EmotionGraffiti.Controls.ProgressStyle.Blocks;
            this.progressControl1.TabIndex = 0;
            this.progressControl1.Value = 52;
            this.progressControl1.Visible = false;
            // 
            // btnExit
            // 
            this.btnExit.BackgroundImage = global::EmotionGraffiti.Properties.Resources.colse1;
            this.btnExit.DefaultBgImg = global::EmotionGraffiti.Properties.Resources.colse1;
            this.btnExit.DisenableBgImg = null;
            this.btnExit.DisenableTextColor = System.Drawing.Color.Gray;
            this.btnExit.FlatAppearance.BorderSize = 0;
            this.btnExit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExit.Location = new System.Drawing.Point(224, 5);
            this.btnExit.MouseDownBgImg = global::EmotionGraffiti.Properties.Resources.colse3;
            this.btnExit.MouseEnterBgImg = global::EmotionGraffiti.Properties.Resources.colse2;
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(18, 18);
            this.btnExit.Space = 2;
            this.btnExit.TabIndex = 6;
            this.btnExit.UseVisualStyleBackColor = false;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // btnCamera
            // 
            this.btnCamera.BackgroundImage = global::EmotionGraffiti.Properties.Resources.btnrec1;
            this.btnCamera.DefaultBgImg = global::EmotionGraffiti.Properties.Resources.btnrec1;
            this.btnCamera.DisenableBgImg = global::EmotionGraffiti.Properties.Resources.btnbg4;
            this.btnCamera.DisenableTextColor = System.Drawing.Color.Gray;
            this.btnCamera.FlatAppearance.BorderSize = 0;
            this.btnCamera.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCamera.Location = new System.Drawing.Point(142, 272);
            this.btnCamera.MouseDownBgImg = global::EmotionGraffiti.Properties.Resources.btnrec3;
            this.btnCamera.MouseEnterBgImg = global::EmotionGraffiti.Properties.Resources.btnrec2;
            this.btnCamera.Name = "btnCamera";
            this.btnCamera.Size = new System.Drawing.Size(70, 23);
            this.btnCamera.Space = 2;
            this.btnCamera.TabIndex = 7;
            this.btnCamera.Text = " 录像";
            this.btnCamera.UseMnemonic = false;
            this.btnCamera.UseVisualStyleBackColor = false;
            this.btnCamera.Click += new System.EventHandler(this.btnCamera_Click);
            // 
            // btnCapture
            // 
            this.btnCapture.BackgroundImage = global::EmotionGraffiti.Properties.Resources.btnCap1;
            this.btnCapture.DefaultBgImg = global::EmotionGraffiti.Properties.Resources.btnCap1;
            this.btnCapture.DisenableBgImg = global::EmotionGraffiti.Properties.Resources.btnbg4;
            this.btnCapture.DisenableTextColor = System.Drawing.Color.Gray;
            this.btnCapture.FlatAppearance.BorderColor = System.Drawing.Color.LightSteelBlue;
            this.btnCapture.FlatAppearance.BorderSize = 0;
            this.btnCapture.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCapture.Location = new System.Drawing.Point(38, 272);
            this.btnCapture.MouseDownBgImg = global::EmotionGraffiti.Properties.Resources.btnCap3;
            this.btnCapture.MouseEnterBgImg = global::EmotionGraffiti.Properties.Resources.btnCap2;
            this.btnCapture.Name = "btnCapture";
            this.btnCapture.Size = new System.Drawing.Size(70, 23);
            this.btnCapture.Space = 2;
            this.btnCapture.TabIndex = 8;
            this.btnCapture.Text = " 拍照";
            this.btnCapture.UseVisualStyleBackColor = false;
            this.btnCapture.Click += new System.EventHandler(this.btnCapture_Click);
            // 
            // btnStop
            // 
            this.btnStop.BackgroundImage = global::EmotionGraffiti.Properties.Resources.btnStop1;
            this.btnStop.DefaultBgImg = global::EmotionGraffiti.Properties.Resources.btnStop1;
            this.btnStop.DisenableBgImg = global::EmotionGraffiti.Properties.Resources.btnbg4;
            this.btnStop.DisenableTextColor = System.Drawing.Color.Gray;
            this.btnStop.FlatAppearance.BorderSize = 0;
            this.btnStop.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnStop.Location = new System.Drawing.Point(171, 272);
            this.btnStop.MouseDownBgImg = global::EmotionGraffiti.Properties.Resources.btnStop3;
            this.btnStop.MouseEnterBgImg = global::EmotionGraffiti.Properties.Resources.btnStop2;
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(70, 23);
            this.btnStop.Space = 2;
            this.btnStop.TabIndex = 9;
            this.btnStop.Text = " 停止";
            this.btnStop.UseVisualStyleBackColor = false;
            this.btnStop.Visible = false;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // btnOK
            // 
            this.btnOK.BackgroundImage = global::EmotionGraffiti.Properties.Resources.btnOk1;
            this.btnOK.DefaultBgImg = global::EmotionGraffiti.Properties.Resources.btnOk1;
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.DisenableBgImg = global::EmotionGraffiti.Properties.Resources.btnbg4;
            this.btnOK.DisenableTextColor = System.Drawing.Color.Gray;
            this.btnOK.FlatAppearance.BorderSize = 0;
            this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOK.Location = new System.Drawing.Point(142, 272);
            this.btnOK.MouseDownBgImg = global::EmotionGraffiti.Properties.Resources.btnOk3;
            this.btnOK.MouseEnterBgImg = global::EmotionGraffiti.Properties.Resources.btnOk2;
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(70, 23);
            this.btnOK.Space = 2;
            this.btnOK.TabIndex = 11;
            this.btnOK.Text = "完成";
            this.toolTip1.SetToolTip(this.btnOK, "建议您对图片进行裁剪缩小体积以方便传送");
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // bgRecordWorker
            // 
            this.bgRecordWorker.WorkerReportsProgress = true;
            this.bgRecordWorker.WorkerSupportsCancellation = true;
            this.bgRecordWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgRecordWorker_DoWork);
            this.bgRecordWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgRecordWorker_RunWorkerCompleted);
            this.bgRecordWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgRecordWorker_ProgressChanged);
            // 
            // picCap
            // 
            this.picCap.BackColor = System.Drawing.Color.Transparent;
            this.picCap.Location = new System.Drawing.Point(7, 30);
            this.picCap.Name = "picCap";
            this.picCap.Size = new System.Drawing.Size(234, 234);
            this.picCap.TabIndex = 12;
            this.picCap.TabStop = false;
            this.toolTip1.SetToolTip(this.picCap, "双击裁切图像并返回主窗体");
            this.picCap.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.picCap_MouseDoubleClick);
            this.picCap.Paint += new System.Windows.Forms.PaintEventHandler(this.picCap_Paint);
            // 
            // btnReRec
            // 
            this.btnReRec.BackgroundImage = global::EmotionGraffiti.Properties.Resources.btnReCap1;
            this.btnReRec.DefaultBgImg = global::EmotionGraffiti.Properties.Resources.btnReCap1;
            this.btnReRec.DisenableBgImg = global::EmotionGraffiti.Properties.Resources.btnbg4;
            this.btnReRec.DisenableTextColor = System.Drawing.Color.Gray;
            this.btnReRec.Location = new System.Drawing.Point(38, 272);
            this.btnReRec.MouseDownBgImg = global::EmotionGraffiti.Properties.Resources.btnReCap3;
            this.btnReRec.MouseEnterBgImg = global::EmotionGraffiti.Properties.Resources.btnReCap2;
            this.btnReRec.Name = "btnReRec";
            this.btnReRec.Size = new System.Drawing.Size(70, 23);
            this.btnReRec.Space = 2;
            this.btnReRec.TabIndex = 13;
            this.btnReRec.Text = "buttonEx1";
            this.btnReRec.UseVisualStyleBackColor = true;
            this.btnReRec.Click += new System.EventHandler(this.btnReRec_Click);
            // 
            // processGifControl1
            // 
            this.processGifControl1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(244)))), ((int)(((byte)(251)))));
            this.processGifControl1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(130)))), ((int)(((byte)(145)))), ((int)(((byte)(166)))));
            this.processGifControl1.InfoColor = System.Drawing.Color.FromArgb(((int)(((byte)(117)))), ((int)(((byte)(158)))), ((int)(((byte)(202)))));
            this.processGifControl1.Location = new System.Drawing.Point(37, 124);
            this.processGifControl1.Name = "processGifControl1";
            this.processGifControl1.Size = new System.Drawing.Size(176, 64);
            this.processGifControl1.TabIndex = 14;
            this.processGifControl1.Visible = false;
            // 
            // RecordForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::EmotionGraffiti.Properties.Resources.recordBg;
            this.ClientSize = new System.Drawing.Size(248, 302);
            this.Controls.Add(this.processGifControl1);
            this.Controls.Add(this.btnReRec);
            this.Controls.Add(this.btnCapture);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.picCap);
            this.Controls.Add(this.btnCamera);
            this.Controls.Add(this.btnStop);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.progressControl1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "RecordForm";
            this.Text = "Camera";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.RecordForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.picCap)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion


        private ProgressControl progressControl1;
        private ButtonEx btnExit;
        private ButtonEx btnCamera;
        private ButtonEx btnCapture;
        private ButtonEx btnStop;
        private ButtonEx btnOK;
        private System.ComponentModel.BackgroundWorker bgRecordWorker;
        private System.Windows.Forms.PictureBox picCap;
        private System.Windows.Forms.ToolTip toolTip1;
        private ButtonEx btnReRec;
        private ProcessGifControl processGifControl1;
    }
}
