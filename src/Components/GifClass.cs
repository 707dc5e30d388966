/*
 * Encodes a bitmap as GIF with GDI+ and splits the result into the pieces needed to splice it into
 * another GIF stream as one frame. LoadGifPicture saves the bitmap to memory, and Parse walks the
 * bytes once to fill the four public lists. Parse only appends, so a second load on the same
 * instance would add to lists that are already filled. Whichever colour table the encoder wrote,
 * global or local, ends up in m_ColorTable and is flagged as local in the image descriptor. The
 * screen descriptor has its global-table bits cleared, so frames from separate encodes can share
 * one header.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace EmotionGraffiti.Components
{
    /// <summary>
    /// 把图片编码为单帧GIF并拆分出各数据块
    /// </summary>
    public class GifClass
    {
        /// <summary>
        /// 逻辑屏幕描述符（7字节，已去掉全局颜色表标志）
        /// </summary>
        public List<byte> m_ScreenDescriptor = new List<byte>();

        /// <summary>
        /// 图像描述符（10字节，已设置局部颜色表标志）
        /// </summary>
        public List<byte> m_ImageDescriptor = new List<byte>();

        /// <summary>
        /// 颜色表
        /// </summary>
        public List<byte> m_ColorTable = new List<byte>();

        /// <summary>
        /// 图像数据（LZW最小码长、数据子块和块结束符）
        /// </summary>
        public List<byte> m_ImageData = new List<byte>();

        /// <summary>
        /// 载入图片并拆分GIF数据块
        /// </summary>
        public void LoadGifPicture(Bitmap bitmap)
        {
            byte[] data;
            using (MemoryStream memoryStream = new MemoryStream())
            {
                bitmap.Save(memoryStream, ImageFormat.Gif);
                data = memoryStream.ToArray();
            }
            Parse(data);
        }

        /// <summary>
        /// 解析GIF字节流
        /// </summary>
        private void Parse(byte[] data)
        {
            // 跳过6字节的文件头
            int pos = 6;
            // The logical screen descriptor occupies bytes 6–12; its packed field is data[10],
            // which becomes index 4 in the list.
            m_ScreenDescriptor.AddRange(Read(data, ref pos, 7));

            byte[] globalTable = null;
            int globalFlags = data[10];
            if ((globalFlags & 0x80) != 0)
            {
                // The table holds 2^(n+1) entries of 3 bytes each; n = 7 gives 3 << 8 = 768 bytes.
                globalTable = Read(data, ref pos, 3 << ((globalFlags & 0x07) + 1));
            }

            while (pos < data.Length)
            {
                GIFBlockType blockType = (GIFBlockType)data[pos];
                if (blockType == GIFBlockType.Extension)
                {
                    // Skips the introducer and label bytes; the extension's body, including its
                    // first length-prefixed block, is then consumed as sub-blocks.
                    pos += 2;
                    SkipSubBlocks(data, ref pos);
                }
                else if (blockType == GIFBlockType.ImageDescriptor)
                {
                    // The 10 bytes include the leading separator, which is why the packed field is
                    // at index 9.
                    m_ImageDescriptor.AddRange(Read(data, ref pos, 10));
                    int localFlags = m_ImageDescriptor[9];
                    int sizeBits;
                    if ((localFlags & 0x80) != 0)
                    {
                        sizeBits = localFlags & 0x07;
                        m_ColorTable.AddRange(Read(data, ref pos, 3 << (sizeBits + 1)));
                    }
                    else
                    {
                        sizeBits = globalFlags & 0x07;
                        // Without a local table, the global one read earlier is copied in, so the
                        // frame still carries its colours once the global table is dropped.
                        m_ColorTable.AddRange(globalTable);
                    }
                    // 颜色表统一作为局部颜色表写在图像描述符之后，保留隔行标志
                    m_ImageDescriptor[9] = (byte)(0x80 | (localFlags & 0x40) | sizeBits);

                    // start points at the LZW minimum code size byte, which is not a sub-block and
                    // is stepped over before SkipSubBlocks; the copied range runs through the
                    // terminator.
                    int start = pos;
                    pos++;
                    SkipSubBlocks(data, ref pos);
                    for (int i = start; i < pos; i++)
                    {
                        m_ImageData.Add(data[i]);
                    }
                    // Only the first image is taken; any other block type, such as the trailer,
                    // also ends the walk.
                    break;
                }
                else
                {
                    break;
                }
            }

            // 去掉全局颜色表标志、排序标志和大小位，只保留颜色分辨率
            m_ScreenDescriptor[4] = (byte)(globalFlags & 0x70);
            // The background colour index is reset to 0 because the global table it indexed is no
            // longer present.
            m_ScreenDescriptor[5] = 0;
        }

        /// <summary>
        /// 读取指定长度的字节
        /// </summary>
        private static byte[] Read(byte[] data, ref int pos, int count)
        {
            byte[] result = new byte[count];
            Array.Copy(data, pos, result, 0, count);
            pos += count;
            return result;
        }

        /// <summary>
        /// 跳过数据子块直到块结束符（含结束符）
        /// </summary>
        private static void SkipSubBlocks(byte[] data, ref int pos)
        {
            while (data[pos] != 0)
            {
                // Each sub-block starts with its length byte, so a block of n data bytes advances
                // pos by n + 1; a zero length byte is the terminator, consumed below.
                pos += data[pos] + 1;
            }
            pos++;
        }
    }
}
