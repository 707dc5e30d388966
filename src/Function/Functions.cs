/*
 * Static helpers shared across the program: rectangle maths for mouse selections, rounded and
 * capsule outlines, regions cut from bitmaps, screen capture, reading and saving temporary image
 * files, rotation with flipping, a bounding box over layers, and image fitting. They also call, by
 * reflection, into interop assemblies loaded by path for clipboard and upload work. The methods
 * share no state apart from the notice path and one Random. A few build on each other: ReadImage
 * uses ReadImageStream, SaveImage names its file with GetRandomFileName, RoundRectangle falls back
 * to GetCapsule, and GetDragObject starts from CopyDIBToClipboard.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.IO;
using System.Drawing.Imaging;
using System.Windows.Forms;
using EmotionGraffiti.Components;
using System.Reflection;
using EmotionGraffiti.Layers;
using System.Drawing.Drawing2D;

namespace EmotionGraffiti.Function
{
    class Functions
    {

        #region 下载公告
         /// <summary>
         /// Fixed notice file in the application's start folder; each successful download
         /// overwrites it through FileMode.Create.
         /// </summary>
         static internal readonly string ggPath = Path.Combine(Application.StartupPath, "公告.txt"); 

        /// <summary>
        /// 下载远程服务器上的公告
        /// </summary>
        /// <param name="url">网络地址</param>
        /// <returns>true-下载成功，false-下载失败</returns>
         static internal bool DownLoadFile(string url)
         {
             System.Net.WebResponse wr = null;
             bool result = false;
            try
            {
                System.Net.HttpWebRequest webrequest = (System.Net.HttpWebRequest)System.Net.HttpWebRequest.Create(url);
                // The response is requested before the output file is opened, so an address that
                // cannot be reached leaves the old notice file untouched.
                wr = webrequest.GetResponse();
                FileStream fs = new FileStream(ggPath, FileMode.Create);
                System.IO.Stream stream = webrequest.GetResponse().GetResponseStream();
                byte[] bytes = new byte[512];
                int n = 0;
                // Copy loop in 512-byte chunks. The first pass writes zero bytes because n starts
                // at 0, and each later pass writes the chunk read at the end of the pass before.
                // The loop ends when Read returns 0.
                for (; ; )
                {
                    fs.Write(bytes, 0, n);
                    n = stream.Read(bytes, 0, 512); 
                    if (n <= 0)
                        break;
                }
                wr.Close();
                fs.Close();
                stream.Close();
                result = true;
            }
            catch (Exception ex)
            {
                // Any failure, from the request to the file write, only prints the message and
                // returns false.
                Console.Write(ex.Message);
                result = false;
            }
            return result;
         }
        #endregion
        #region 截图窗口根绝鼠标选择的点进行制定图形和位置的计算

        /// <summary>
        /// 在questbox小分类中通过选择的点来确定截取屏幕的图片的位置和大小
        /// </summary>
        /// <param name="points">点坐标（在这里是两个点坐标）</param>
        /// <param name="isStatisticsAllPoint">制定是否是在多个点中计算出最大面积</param>
        /// <returns></returns>
        static internal Rectangle GetArea(ArrayList points, bool isStatisticsAllPoint)
        {
            // The result stays an all-zero rectangle when fewer than two points are given.
            Rectangle rectTemp = new Rectangle();
            if (points != null && points.Count > 1)
            {
                // 获取左上角和右下角点
                Point startPoint = (Point)points[0];
                // The first and last points span the rectangle, and the swaps below make
                // startPoint the top-left corner and endPoint the bottom-right one.
                Point endPoint = (Point)points[points.Count - 1];
                if (startPoint.X > endPoint.X)
                {
                    int temp = startPoint.X;
                    startPoint.X = endPoint.X;
                    endPoint.X = temp;
                }
                if (startPoint.Y > endPoint.Y)
                {
                    int temp = startPoint.Y;
                    startPoint.Y = endPoint.Y;
                    endPoint.Y = temp;
                }
                if (isStatisticsAllPoint)
                {
                    // 根据有效点坐标重新计算起始位置和大小
                    Point pnt;
                    // Only the points between the first and the last are scanned, since those two
                    // already set the corners.
                    for (int i = 1; i < points.Count - 1; ++i)
                    {
                        pnt = (Point)points[i];
                        if (pnt.X < startPoint.X)
                            startPoint.X = pnt.X;
                        if (pnt.Y < startPoint.Y)
                            startPoint.Y = pnt.Y;
                        if (pnt.X > endPoint.X)
                            endPoint.X = pnt.X;
                        if (pnt.Y > endPoint.Y)
                            endPoint.Y = pnt.Y;
                    }
                }
                rectTemp.Location = startPoint;
                // Both corners are inclusive, hence the + 1: points (10, 20) and (5, 30) give
                // location (5, 20) and size 6 x 11.
                rectTemp.Size = new Size(endPoint.X - startPoint.X + 1, endPoint.Y - startPoint.Y + 1);
            }
            return rectTemp;
        }
        #endregion

        #region 统计点区域中订制不同类型的鼠标对象
        /// <summary>
        /// 统计点区域中订制不同类型的鼠标对象
        /// </summary>
        /// <param name="cursorName"></param>
        /// <returns></returns>
        static internal Cursor GetCursor(string cursorName)
        {
            // Any name other than Cross or Pencil gets the default cursor.
            Cursor curTemp = Cursors.Default;
            switch (cursorName)
            {
                case "Cross":
                    Bitmap btmCross = Properties.Resources.CurCross;
                    // The cursor is built from a new icon handle taken from the bitmap, so the
                    // bitmap can be disposed right after.
                    curTemp = new Cursor(btmCross.GetHicon());
                    btmCross.Dispose();
                    break;
                case "Pencil":
                    Bitmap CurPencil = Properties.Resources.CurPencil;
                    curTemp = new Cursor(CurPencil.GetHicon());
                    CurPencil.Dispose();
                    break;
            }
            return curTemp;
        }
        #endregion

        #region 根据起始坐标计算位置和大小
        /// <summary>
        /// 根据起始坐标计算位置和大小
        /// </summary>
        /// <param name="startPointX">起始点坐标X</param>
        /// <param name="startPointY">起始点坐标Y</param>
        /// <param name="endPointX">终点坐标X</param>
        /// <param name="endPointY">终点坐标Y</param>
        /// <returns></returns>
        static internal Rectangle GetRectangleByPoint(int startPointX, int startPointY, int endPointX, int endPointY)
        {
            // Width and height are plain distances with no + 1, unlike GetArea, and the corner
            // takes the smaller coordinate on each axis: (10, 10) to (4, 20) gives (4, 10, 6, 10).
            Rectangle rectTemp = new Rectangle(startPointX, startPointY, Math.Abs(endPointX - startPointX), Math.Abs(endPointY - startPointY));
            if (startPointX > endPointX)
                rectTemp.X = endPointX;
            if (startPointY > endPointY)
                rectTemp.Y = endPointY;
            return rectTemp;
        }
        /// <summary>
        /// 根据起始坐标计算位置和大小
        /// </summary>
        /// <param name="startPoint">起始点坐标</param>
        /// <param name="endPoint">终点坐标</param>
        /// <returns></returns>
        static internal Rectangle GetRectangleByPoint(Point startPoint, Point endPoint)
        {
            return GetRectangleByPoint(startPoint.X, startPoint.Y, endPoint.X, endPoint.Y);
        }

        #endregion

        #region 创建圆角矩形

        static internal GraphicsPath RoundRectangle(Rectangle baseRect, int diameter)
        {
            GraphicsPath path = new GraphicsPath();
            // The argument is doubled, so it acts as the corner radius: 5 makes 10 x 10 arc boxes.
            diameter *= 2;
            // When two radii reach the shorter side, no straight edge would be left, so a capsule
            // or circle is returned instead; radius 20 on a 100 x 40 rectangle is such a case.
            if (diameter >= Math.Min(baseRect.Width, baseRect.Height))
                path = GetCapsule(baseRect);
            else
            {
                Rectangle arc = new Rectangle(baseRect.Location, new Size(diameter, diameter));

                // 在左上角画上扇型
                path.AddArc(arc, 180, 90);

                // 在右上角画上扇型
                arc.X = baseRect.Right - diameter;
                path.AddArc(arc, 270, 90);

                // 在右下角画上扇型
                arc.Y = baseRect.Bottom - diameter;
                path.AddArc(arc, 0, 90);

                // 在左下角画上扇型
                arc.X = baseRect.Left;
                path.AddArc(arc, 90, 90);

                // GraphicsPath joins consecutive arcs with lines, which gives the top, right and
                // bottom edges, and closing the figure adds the left edge back to the first arc.
                path.CloseFigure();
            }
            return path;
        }

        static private GraphicsPath GetCapsule(Rectangle baseRect)
        {
            GraphicsPath path = new GraphicsPath();
            float diameter;
            RectangleF arc;
            try
            {
                // Wider than tall: two half circles whose diameter equals the height. The left one
                // sweeps 180 degrees from 90 and the right one from 270, joined by the top and
                // bottom edges.
                if (baseRect.Width > baseRect.Height)    // 横向
                {
                    diameter = baseRect.Height;
                    SizeF sizeF = new SizeF(diameter, diameter);
                    arc = new RectangleF(baseRect.Location, sizeF);
                    path.AddArc(arc, 90, 180);
                    arc.X = baseRect.Right - diameter;
                    path.AddArc(arc, 270, 180);
                }
                else if (baseRect.Width < baseRect.Height) // 纵向
                {
                    // Taller than wide: the mirror case, with half circles whose diameter equals
                    // the width at the top and bottom.
                    diameter = baseRect.Width;
                    SizeF sizeF = new SizeF(diameter, diameter);
                    arc = new RectangleF(baseRect.Location, sizeF);
                    path.AddArc(arc, 180, 180);
                    arc.Y = baseRect.Bottom - diameter;
                    path.AddArc(arc, 0, 180);
                }
                else  // 正方形，则绘制圆形
                {
                    path.AddEllipse(baseRect);
                }
            }
            catch (Exception)
            {
                // If adding the arcs fails for any reason, the path falls back to an ellipse
                // filling the rectangle.
                path.AddEllipse(baseRect);
            }
            finally
            {
                // This sits in finally, so the figure is closed on both the normal and the
                // fallback path.
                path.CloseFigure();
            }

            return path;
        }
        #endregion

        #region 根据图片获取不透明区域

        static internal unsafe Region GetRegion(Bitmap bitmap, Boolean transparency)
        {
            if (bitmap == null)
            {
                throw new ArgumentNullException("Bitmap", "Bitmap   cannot   be   null!");
            }
            // The colour of the top-left pixel is taken as the key colour for the whole bitmap.
            Color bgcolor = bitmap.GetPixel(0, 0);
            GraphicsUnit units = GraphicsUnit.Pixel;
            RectangleF rectf = bitmap.GetBounds(ref units);
            Rectangle rect = new Rectangle((int)rectf.Left, (int)rectf.Top, (int)rectf.Width, (int)rectf.Height);
            // Packed in ARGB order, which matches how a Format32bppArgb pixel (bytes B, G, R, A)
            // reads as a 32-bit value on little-endian hardware.
            UInt32 colorref = (UInt32)bgcolor.A << 24 | (UInt32)bgcolor.R << 16 | (UInt32)bgcolor.G << 8 | bgcolor.B;
            BitmapData bmpdata = bitmap.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            UInt32* pixel = (UInt32*)bmpdata.Scan0.ToPointer();
            int height = (int)rectf.Height;
            int width = (int)rectf.Width;
            GraphicsPath path = new GraphicsPath();
            for (int y = 0; y < height; y++)
            {
                Byte* p0 = (Byte*)pixel;
                for (int x = 0; x < width; )
                {
                    // Since == binds tighter than ^, this is true when transparency equals whether
                    // the pixel matches the key. With true it collects pixels equal to the key
                    // colour; with false it collects the ones that differ.
                    if (!(transparency ^ *pixel == colorref))
                    {
                        int lengthx = x;
                        while (x < width && !(transparency ^ *pixel == colorref))
                        {
                            x++;
                            pixel++;
                        }
                        // Each run of qualifying pixels becomes a rectangle one row high: pixels 3
                        // to 6 give (3, y, 4, 1).
                        path.AddRectangle(new Rectangle(lengthx, y, x - lengthx, 1));
                    }
                    // Steps past the pixel that ended the run, which is known not to qualify, or
                    // past the current pixel when it did not qualify.
                    x++;
                    pixel++;
                }
                // Each row restarts from its saved start plus Stride, because rows can be padded
                // and the x loop may step past the last pixel.
                pixel = (UInt32*)(p0 + bmpdata.Stride);
            }
            Region region = new Region(path);
            path.Dispose();
            bitmap.UnlockBits(bmpdata);
            return region;
        }
        static internal Region GetRegion(Bitmap bmp, Color transparencyKey)
        {
            int width = bmp.Width;
            int height = bmp.Height;
            // The pixels are copied to a managed array so the scan needs no unsafe code; each row
            // takes Stride bytes of it.
            BitmapData bmpdata = bmp.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            Byte[] data = new byte[bmpdata.Stride * bmpdata.Height];
            System.Runtime.InteropServices.Marshal.Copy(bmpdata.Scan0, data, 0, bmpdata.Stride * bmpdata.Height);
            int i = 0;
            int pos = 0;
            GraphicsPath path = new GraphicsPath();
            for (int h = 0; h < height; h++)
            {
                // i is the byte offset of row h, and pos is the offset of pixel w within it, at 4
                // bytes per pixel.
                i = h * bmpdata.Stride;
                for (int w = 0; w < width; w++)
                {
                    pos = i + w * 4;
                    // Only the alpha byte, at offset 3 of each B, G, R, A pixel, is compared; the
                    // colour channels of the key are ignored.
                    if (data[pos + 3] != transparencyKey.A)
                    {
                        int j = w;
                        for (; j < width; j++)
                        {
                            pos = i + j * 4;
                            if (data[pos + 3] == transparencyKey.A)
                            {
                                break;
                            }
                        }
                        path.AddRectangle(new Rectangle(w, h, j - w, 1));
                        // Jumping to j, then the loop's w++, skips the pixel that ended the run,
                        // whose alpha equals the key's.
                        w = j;
                    }
                }
            }
            bmp.UnlockBits(bmpdata);
            return new Region(path);
        }
        #endregion

        #region 根据列表创建GIF动画

        /// <summary>
        /// 根据列表创建GIF动画
        /// </summary>
        /// <param name="imgList"></param>
        static internal void CreateGIF(List<Image> imgList, string fileName, int delay)
        {
            // The frame order, output file and delay all pass unchanged to GifCreator.
            GifCreator.CreateAnimatedGif(imgList, fileName, delay);
        }
        #endregion

        #region 截图当前屏幕区域
        /// <summary>
        /// 截图当前屏幕区域
        /// </summary>
        /// <param name="rect"></param>
        /// <returns></returns>
        static internal Image CaptureScreenArea(Rectangle rect)
        {
            // The bitmap has the size of rect, and the screen pixels at rect.Location land at its
            // origin; the caller owns the returned bitmap.
            Bitmap bp = new Bitmap(rect.Width, rect.Height);
            using (Graphics g = Graphics.FromImage(bp))
            {
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                g.CopyFromScreen(rect.Location, new Point(0, 0), rect.Size);
                g.Flush();
            }
            return bp;
        }
        #endregion

        #region 读取图片转换为Image 同时删除图片
        /// <summary>
        /// 读取图片转换为Image
        /// </summary>
        /// <param name="filePath">磁盘路径</param>
        /// <returns></returns>
        static internal Image ReadImage(string filePath, bool deleteFile)
        {
            // The image is read from a memory copy of the file, so the file itself is not left
            // open and can be deleted.
            return Image.FromStream(ReadImageStream(filePath, deleteFile));
        }

        static internal MemoryStream ReadImageStream(string filePath, bool deleteFile)
        {
            FileStream fs = null;
            Byte[] imgSource = null;
            MemoryStream imageStream = null;
            try
            {
                // Read access with FileShare.ReadWrite lets the file open while another reader, such as
                // a picture box still loading it, has it open.
                fs = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                int FileLen = (int)fs.Length;
                imgSource = new byte[FileLen];
                fs.Read(imgSource, 0, FileLen);
                imageStream = new MemoryStream(imgSource);
            }
            catch (Exception ex)
            {
                // On any failure the message is printed and null is returned.
                Console.Write(ex.Message);
            }
            finally
            {
                if (fs != null) fs.Close();
                imgSource = null;
                // Deletion sits in finally, so with deleteFile true the file is removed even when
                // reading failed.
                if (deleteFile) File.Delete(filePath);
            }
            return imageStream;
        }
        #endregion

        #region 动态方法

        /// <summary>
        /// 复制到剪贴板
        /// </summary>
        /// <param name="imageLocation"></param>
        static internal void CopyToClipboard(string imageLocation)
        {
            CopyDIBToClipboard(imageLocation);
        }

        /// <summary>
        /// 调用QBoxClipboard
        /// </summary>
        static internal bool CopyDIBToClipboard(string filePath)
        {
            bool res = false;
            try
            {
                // The interop assembly is loaded by path from the start folder, and its class is
                // reached by reflection, so a missing file, type or call failure ends in the catch
                // with a false result.
                Assembly lfile = System.Reflection.Assembly.LoadFrom(Path.Combine(Application.StartupPath, "Interop.QBoxClipboard.dll"));
                Type type = lfile.GetType("QBoxClipboard.clsClipboardClass");
                MethodInfo method = type.GetMethod("CopyPicture");
                if (method != null)
                {
                    object instance = System.Activator.CreateInstance(type);
                    // Success needs both a CopyPicture method that was found and a true return
                    // value from it.
                    if ((bool)method.Invoke(instance, new object[] { filePath }))
                    {
                        res = true;
                    }
                }
            }
            catch (System.Exception ex)
            {
                res = false;
                Console.Write(ex.Message);
            }
            return res;
        }
        /// <summary>
        ///  获取可拖拽的对象
        /// </summary>
        /// <param name="imagePath"></param>
        /// <returns></returns>
        static internal object GetDragObject(String imagePath)
        {
            // The clipboard is cleared first, so the data object taken back holds only what
            // CopyDIBToClipboard has just put there.
            Clipboard.Clear();
            DataObject dataObj = new DataObject();
            if (CopyDIBToClipboard(imagePath))
            {
                // When the copy fails, the drag carries a fresh DataObject with only the custom
                // format added below.
                dataObj = (DataObject)Clipboard.GetDataObject();
            }
            String QQRichTextFomat = @"<QQRichEditFormat><Info version=""1001""></Info><EditElement type=""1"" filepath=""{0}"" shortcut=""""></EditElement></QQRichEditFormat>";
            MemoryStream ms = new MemoryStream();
            String pictemp = String.Format(QQRichTextFomat, imagePath);
            // The fragment embeds imagePath in its filepath attribute, which is the value
            // GetFPathFormQQFmt reads back. It is stored as a stream in the platform's default
            // encoding under the format name given below.
            Byte[] tmpbyte = Encoding.Default.GetBytes(pictemp);
            ms.Write(tmpbyte, 0, tmpbyte.Length);
            dataObj.SetData("QQ_RichEdit_Format", ms);
            return dataObj;
        }


        #endregion

        #region 获取随机文件名
        // One generator for every call, so names asked for within the same millisecond differ.
        static Random random = new Random();
        /// <summary>
        /// 获取随机文件名
        /// </summary>
        /// <returns></returns>
        static internal string GetRandomFileName()
        {
            // Files go in a temp folder under the start folder, which is created on first use.
            string dirpath = Path.Combine(Application.StartupPath, "temp");
            if (!Directory.Exists(dirpath))
            {
                Directory.CreateDirectory(dirpath);
            }
            // The name is the current time to the minute, an underscore, then six random
            // characters. No extension is added, so callers append their own.
            string fileName = Path.Combine(dirpath, DateTime.Now.ToString("yyyyMMddHHmm_"));
            for (int i = 0; i < 6; i++)
            {
                // Random.Next excludes its upper bound, so each character is taken from '_'
                // through 'y'.
                fileName += ((char)random.Next('_', 'z'));
            }
            return fileName;
        }
        #endregion

        #region 获取FPATH
        /// <summary>
        /// 从QQ格式字符串中获得文件路径
        /// </summary>
        /// <param name="qqformatstring"></param>
        /// <returns></returns>
        static internal string GetFPathFormQQFmt(string qqformatstring)
        {
            string res = "";
            // Splitting on double quotes leaves each attribute name in one piece and its value in
            // the next: in filepath="a.gif" the piece " filepath=" is followed by "a.gif". The
            // last match wins, and an empty string comes back when none is found.
            string[] chklist = qqformatstring.Split(new char[] { '"' });
            for (int i = 0; i < chklist.Length; i++)
            {
                if (chklist[i].Trim().ToLower() == "filepath=")
                {
                    res = chklist[i + 1];
                }
            }
            return res;
        }

        #endregion

        #region 根据图层列表计算当前的绘画区域

        /// <summary>
        /// 根据图层列表计算当前的绘画区域
        /// </summary>
        /// <param name="layers"></param>
        /// <returns></returns>
        static internal Rectangle CalcArea(List<Layer> layers, Rectangle baseRect)
        {
            // At least one layer is needed. The start is the first layer's area as it stands, not
            // clipped to baseRect, and each layer's clipped area then widens it.
            Rectangle rect = layers[0].LayerArea;
            Rectangle ariaTemp = System.Drawing.Rectangle.Empty;
            foreach (Layer layer in layers)
            {
                ariaTemp = layer.LayerArea;
                ariaTemp.Intersect(baseRect);
                // A layer wholly outside baseRect leaves nothing to cover; its empty
                // intersection would stand at the origin.
                if (ariaTemp.IsEmpty)
                    continue;
                if (ariaTemp.X < rect.X)
                {
                    // Width is set before X moves because Right is X + Width. For example, rect
                    // (10, 10, 20, 20) with a clipped area at x 0 becomes x 0, width 30, keeping
                    // Right at 30.
                    rect.Width = rect.Right - ariaTemp.X;
                    rect.X = ariaTemp.X;
                }
                if (ariaTemp.Y < rect.Y)
                {
                    rect.Height = rect.Bottom - ariaTemp.Y;
                    rect.Y = ariaTemp.Y;
                }
                // Right and bottom grow after any left or top shift, measured from the new origin.
                if (ariaTemp.Right > rect.Right)
                    rect.Width = ariaTemp.Right - rect.X;
                if (ariaTemp.Bottom > rect.Bottom)
                    rect.Height = ariaTemp.Bottom - rect.Y;
            }
            return rect;
        }
        #endregion

        #region 计算图片区域
        // 计算放置图片的区域
        static internal Rectangle CalcImageArea(Image img, Rectangle baseRect, ContentAlignment align)
        {
            // 缩放图片(图片以原大小放置)
            Rectangle rect = new Rectangle(0, 0, img.Width, img.Height);
            // Images that fit are kept at their own size; only an overflow on either side leads to
            // scaling.
            if (img.Width > baseRect.Width || img.Height > baseRect.Height)
            {
                // The side that is longer relative to baseRect is fitted to it and the other is
                // scaled in proportion using integer division. Example: 200 x 100 in a 100 x 100
                // area gives 100 x 50, and 150 x 120 in a 200 x 100 area gives 125 x 100.
                if (img.Width * baseRect.Height > img.Height * baseRect.Width)
                {
                    rect.Width = baseRect.Width;
                    rect.Height = baseRect.Width * img.Height / img.Width;
                }
                else
                {
                    rect.Height = baseRect.Height;
                    rect.Width = baseRect.Height * img.Width / img.Height;
                }
            }

            // 计算对齐方式
            switch (align)
            {
                // Positions are relative to baseRect's own top-left corner, not to
                // baseRect.Location, and TopLeft or any unlisted value keeps (0, 0). For example,
                // MiddleCenter places 100 x 50 in 100 x 100 at (0, 25).
                case ContentAlignment.MiddleRight:
                    rect.X = baseRect.Width - rect.Width;
                    rect.Y = (baseRect.Height - rect.Height) / 2;
                    break;
                case ContentAlignment.TopCenter:
                    rect.X = (baseRect.Width - rect.Width) / 2;
                    break;
                case ContentAlignment.TopRight:
                    rect.X = baseRect.Width - rect.Width;
                    break;
                case ContentAlignment.MiddleLeft:
                    rect.Y = (baseRect.Height - rect.Height) / 2;
                    break;
                case ContentAlignment.MiddleCenter:
                    rect.X = (baseRect.Width - rect.Width) / 2;
                    rect.Y = (baseRect.Height - rect.Height) / 2;
                    break;
                case ContentAlignment.BottomCenter:
                    rect.X = (baseRect.Width - rect.Width) / 2;
                    rect.Y = baseRect.Height - rect.Height;
                    break;
                case ContentAlignment.BottomLeft:
                    rect.Y = baseRect.Height - rect.Height;
                    break;
                case ContentAlignment.BottomRight:
                    rect.X = baseRect.Width - rect.Width;
                    rect.Y = baseRect.Height - rect.Height;
                    break;

            }
            return rect;
        }
        #endregion

        #region 保存临时图片
        /// <summary>
        /// 将图像保存到临时位置
        /// </summary>
        /// <param name="img"></param>
        /// <returns></returns>
        static internal string SaveImage(Image img)
        {
            // The returned path carries no extension, so the caller must add .gif or .jpg to match
            // the branch taken here.
            string tmpRandomFileName = Functions.GetRandomFileName();
            //动态图片生成GIF
            if (ImageAnimator.CanAnimate(img))
            {
                // Animated images get a .gif name and all others a .jpg name.
                img.Save(tmpRandomFileName + ".gif");
            }
            else
            {
                img.Save(tmpRandomFileName + ".jpg");
            }
            return tmpRandomFileName;
        }
        #endregion

        #region 旋转翻转图片
        /// <summary>
        /// 返回旋转翻转后的32位图片。libgdiplus的RotateFlip在32位图上做不转90度的翻转时不翻转，
        /// 在24位图上旋转会崩溃，所以旋转只在32位的副本上做，水平翻转逐行倒换像素。
        /// </summary>
        static internal Bitmap RotateFlip(Image image, RotateFlipType type)
        {
            // Rotation works on this copy, leaving the caller's image untouched.
            Bitmap result = new Bitmap(image);
            // The low two bits of RotateFlipType give the rotation (none, 90, 180 or 270) and the
            // bit of value 4 gives the horizontal flip. RotateNoneFlipY, for example, is 6 and is
            // done as a 180 turn followed by a reversal of every row.
            result.RotateFlip((RotateFlipType)((int)type & 3));
            if (((int)type & 4) != 0)
            {
                BitmapData data = result.LockBits(new Rectangle(Point.Empty, result.Size), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
                // Holds one row of 32-bit pixels; reversing it as ints keeps each pixel's four
                // bytes together.
                int[] row = new int[result.Width];
                for (int y = 0; y < result.Height; y++)
                {
                    // Rows are addressed by Stride, not Width * 4, since the stride sets where
                    // each row begins.
                    IntPtr line = data.Scan0 + y * data.Stride;
                    System.Runtime.InteropServices.Marshal.Copy(line, row, 0, row.Length);
                    Array.Reverse(row);
                    System.Runtime.InteropServices.Marshal.Copy(row, 0, line, row.Length);
                }
                result.UnlockBits(data);
            }
            return result;
        }
        #endregion

        #region 上传图片到QQ

        /// <summary>
        /// 上传图片到QQ
        /// </summary>
        /// <param name="sourceLocation">图片文件路径</param>
        /// <param name="action">操作</param>
        /// <param name="emotionLocation">目的目录</param>
        static internal string SaveToBox(string sourceLocation, string action, string emotionLocation)
        {
            // An empty result means the call went through; any other value is a fixed message for
            // the user.
            string res = String.Empty;
            try
            {
                Assembly lfile = System.Reflection.Assembly.LoadFrom(Path.Combine(Application.StartupPath, "Interop.QBoxImg.dll"));
                Type type = lfile.GetType("QBoxImg.clsQQBoxPortClass");
                MethodInfo method = type.GetMethod("QQBoxPort");
                // A missing QQBoxPort method is turned into an exception so that it gets the same
                // error message as a load failure.
                if (method != null)
                {
                    method.Invoke(
                        System.Activator.CreateInstance(type), new object[] { sourceLocation, action, emotionLocation });
                }
                else
                    throw new NullReferenceException();

            }
            catch (Exception ex)
            {
                res = "上传出错！" + "\r\n\r\n" + "请检查QQ表情宝盒程序是否正常安装！";
                Console.Write(ex.Message);
            }
            return res;
        }
        #endregion
    }
}
