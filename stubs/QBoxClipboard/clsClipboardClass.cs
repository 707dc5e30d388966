// Stand-in for Interop.QBoxClipboard.dll, the chat program's emoticon box helper that puts a
// picture file on the clipboard ready to paste. Here it puts the picture on the program's own
// clipboard.
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace QBoxClipboard
{
    public class clsClipboardClass
    {
        public bool CopyPicture(string filePath)
        {
            if (!File.Exists(filePath))
                return false;
            Bitmap bitmap;
            using (Image image = Image.FromFile(filePath))
            {
                bitmap = new Bitmap(image);
            }
            Clipboard.SetDataObject(new DataObject(bitmap), true);
            return true;
        }
    }
}
