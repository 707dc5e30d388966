/*
 * Builds an animated GIF by writing a GIF89a header followed by the frame pieces GifClass extracts
 * from each image. Only the first image contributes the logical screen descriptor, which is
 * followed once by the looping extension. Every frame then gets its own graphic control extension
 * with the same delay and brings its own local colour table. The stream ends with the trailer
 * byte.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace EmotionGraffiti.Components
{
    /// <summary>
    /// 生成GIF动画
    /// </summary>
    public class GifCreator
    {
        /// <summary>
        /// GIF动画中的一帧
        /// </summary>
        public class GifFrame
        {
            private Image image;
            private int delay;

            /// <summary>
            /// 帧图片和延时（毫秒）
            /// </summary>
            public GifFrame(Image image, int delay)
            {
                this.image = image;
                this.delay = delay;
            }

            /// <summary>
            /// 帧图片
            /// </summary>
            public Image Image
            {
                get { return image; }
            }

            /// <summary>
            /// 帧延时（毫秒）
            /// </summary>
            public int Delay
            {
                get { return delay; }
            }
        }

        /// <summary>
        /// 生成无限循环的NETSCAPE2.0应用扩展块
        /// </summary>
        public static byte[] CreateLoopBlock()
        {
            // Application extension whose sub-block (length 0x03, id 0x01) sets a loop count of 0,
            // which players treat as repeat forever; the final 0x00 ends the block.
            return new byte[]
            {
                (byte)GIFBlockType.Extension, 0xFF, 0x0B,
                (byte)'N', (byte)'E', (byte)'T', (byte)'S', (byte)'C', (byte)'A', (byte)'P', (byte)'E',
                (byte)'2', (byte)'.', (byte)'0',
                0x03, 0x01, 0x00, 0x00,
                0x00
            };
        }

        /// <summary>
        /// 生成图形控制扩展块，延时单位为百分之一秒
        /// </summary>
        public static byte[] CreateGraphicControlExtensionBlock(int delay)
        {
            // A packed byte of 0 means no transparency flag and no disposal method; the delay is
            // stored little-endian, so 300 becomes 0x2C, 0x01; then comes the transparent index
            // byte and the block terminator.
            return new byte[]
            {
                (byte)GIFBlockType.Extension, 0xF9, 0x04,
                0x00,
                (byte)(delay & 0xFF), (byte)((delay >> 8) & 0xFF),
                0x00,
                0x00
            };
        }

        /// <summary>
        /// 根据图片列表生成GIF动画文件，延时单位为毫秒
        /// </summary>
        public static void CreateAnimatedGif(List<Image> images, string fileName, int delay)
        {
            // FileMode.Create overwrites any existing file of that name.
            using (BinaryWriter binWriter = new BinaryWriter(new FileStream(fileName, FileMode.Create, FileAccess.ReadWrite)))
            {
                byte[] header = { (byte)'G', (byte)'I', (byte)'F', (byte)'8', (byte)'9', (byte)'a' };
                binWriter.Write(header);

                for (int i = 0; i < images.Count; i++)
                {
                    GifClass gif = new GifClass();
                    // Each image is encoded on its own, so each frame carries its own palette.
                    gif.LoadGifPicture(new Bitmap(images[i]));
                    if (i == 0)
                    {
                        binWriter.Write(gif.m_ScreenDescriptor.ToArray());
                        binWriter.Write(CreateLoopBlock());
                    }
                    // Converts milliseconds to hundredths of a second with integer division: 150
                    // ms becomes 15, and anything under 10 ms becomes 0.
                    binWriter.Write(CreateGraphicControlExtensionBlock(delay / 10));
                    binWriter.Write(gif.m_ImageDescriptor.ToArray());
                    binWriter.Write(gif.m_ColorTable.ToArray());
                    binWriter.Write(gif.m_ImageData.ToArray());
                }

                binWriter.Write((byte)GIFBlockType.Trailer);
            }
        }
    }
}
