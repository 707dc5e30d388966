/*
 * Shows an image in a PictureBox that fills the control inside its 3 px padding, and picks the
 * display mode each time an image is assigned.
 */
using System.Drawing;
using System.Windows.Forms;


namespace EmotionGraffiti.Controls
{
    /// <summary>
    /// 画像表示用コントール
    /// </summary>
    public partial class ImageView : UserControl
    {
        #region メンバ変数
        /// <summary>
        /// 画像
        /// </summary>
        private Image img = null;
        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ImageView()
        {
            InitializeComponent();
        }
        #endregion

        #region プロパティ
        /// <summary>
        /// 画像
        /// </summary>
        public Image Img
        {
            get { return img; }
            set
            {
                img = value;
                if (img != null)
                {
                    //表示するイメージの方が大きなければ
                    if (img.Width > picImage.Width || img.Height > picImage.Height)
                    {
                        picImage.SizeMode = PictureBoxSizeMode.Zoom;
                    }
                    else
                    {
                        picImage.SizeMode = PictureBoxSizeMode.CenterImage;
                    }
                }
                picImage.Image = img;
            }
        }
        #endregion
    }
}
