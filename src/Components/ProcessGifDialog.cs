/*
 * Borderless progress dialog that, once shown, hands the frames to its ProcessGifControl for
 * writing and closes itself when that control reports completion.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace EmotionGraffiti.Components
{
    /// <summary>
    /// 把多帧图像写成GIF动画时显示进度的对话框，写完后自动关闭。
    /// </summary>
    public partial class ProcessGifDialog : Form
    {
        private List<Image> images = new List<Image>();
        private string fileName;
        private int delay;

        public ProcessGifDialog(List<GifCreator.GifFrame> frameList, string fileName)
        {
            InitializeComponent();
            foreach (GifCreator.GifFrame frame in frameList)
            {
                images.Add(frame.Image);
            }
            this.fileName = fileName;
            // Only the first frame's delay is used, and it applies to every frame; an empty list
            // throws here.
            this.delay = frameList[0].Delay;
        }

        private void ProcessGifDialog_Shown(object sender, EventArgs e)
        {
            processGifControl1.StartProcessAsync(images, fileName, delay);
        }

        /// <summary>
        /// e is cast to AsyncCompletedEventArgs, so the control must raise the event with that
        /// type.
        /// </summary>
        private void processGifControl1_ProcessFinished(EventArgs e)
        {
            // 写文件出错时以 Abort 关闭，调用者据此知道文件没有写成。
            if (((AsyncCompletedEventArgs)e).Error != null)
            {
                this.DialogResult = DialogResult.Abort;
            }
            this.Close();
        }
    }
}
