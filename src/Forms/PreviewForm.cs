/*
 * A modal preview dialog that shows an image, either loaded asynchronously from a location or
 * passed in directly, and copies it when the picture is clicked. The static Show methods build the
 * form, show it modally and dispose of it once it closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using EmotionGraffiti.Controls;
using EmotionGraffiti.Function;

namespace EmotionGraffiti.Forms
{
    public partial class PreviewForm :NoborderForm
    {
        public PreviewForm()
        {
            InitializeComponent();
           
        }
        public PreviewForm(string imgLocation) :this()
        {
            this.imageFilePath = imgLocation;
            // Setting ImageLocation starts the load; the loading label stays visible until
            // LoadCompleted hides it.
            pictureBox1.ImageLocation = imgLocation;
        }

        public PreviewForm(Image sourceImage, string imgPath):this()
        {
            this.imageFilePath = imgPath;
            this.label1.Visible = false;
            pictureBox1.Image = sourceImage;
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        public static void Show(string imageLocation)
        {
            using (PreviewForm preView = new PreviewForm(imageLocation))
                preView.ShowDialog();
        }

        public static void Show(Image sourceImage, string imgPath)
        {
            using (PreviewForm preView = new PreviewForm(sourceImage, imgPath))
                preView.ShowDialog();
        }


        private string imageFilePath = string.Empty;
        
        private void pictureBox1_LoadCompleted(object sender, AsyncCompletedEventArgs e)
        {
            this.label1.Visible = false;
        }

        private void pictureBox1_Click(object sender, EventArgs e)
        {
            // Copies using the stored path, not the displayed Image; with the parameterless
            // constructor that path stays empty.
            Functions.CopyToClipboard(imageFilePath);     //复制表情到剪切板
            Dialog.Show("表情复制成功！", 1000,this);
        }
    }
}
