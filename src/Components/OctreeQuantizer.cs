/*
 * Reduces an image to at most 256 colours with an octree and returns an 8bpp indexed bitmap.
 * Quantize copies the pixels out as 32-bit ARGB and feeds every pixel with nonzero alpha into the
 * tree. After each insert it merges nodes until the leaf count is within the limit. The surviving
 * leaves become the palette, each coloured with the average of the pixels it absorbed, and a
 * second walk down the same tree maps each pixel to its leaf's index. root, reducibleNodes and
 * leafCount are rebuilt at the start of every Quantize call, so an instance can be reused but not
 * shared across concurrent calls.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace EmotionGraffiti.Components
{
    /// <summary>
    /// 八叉树颜色量化，把图片转换为8位索引色位图
    /// </summary>
    public class OctreeQuantizer
    {
        /// <summary>
        /// 八叉树节点
        /// </summary>
        private class Node
        {
            public bool IsLeaf;
            public int PixelCount;
            /// <summary>
            /// Red, Green and Blue hold channel sums, not averages; FillPalette divides them by
            /// PixelCount.
            /// </summary>
            public int Red;
            public int Green;
            public int Blue;
            /// <summary>
            /// Set by FillPalette and read back by GetPaletteIndex.
            /// </summary>
            public int PaletteIndex;
            public Node[] Children = new Node[8];
            /// <summary>
            /// Links nodes of the same depth into the stack that Reduce pops from.
            /// </summary>
            public Node NextReducible;
        }

        private int maxColors;
        private int maxColorBits;
        private Node root;
        /// <summary>
        /// One stack per non-leaf depth, 0 to maxColorBits - 1; the head is the most recently
        /// created node at that depth.
        /// </summary>
        private Node[] reducibleNodes;
        /// <summary>
        /// Count of current leaves, kept in step by CreateNode and Reduce.
        /// </summary>
        private int leafCount;

        /// <summary>
        /// 最大颜色数和八叉树深度（位数）
        /// </summary>
        public OctreeQuantizer(int maxColors, int maxColorBits)
        {
            this.maxColors = maxColors;
            this.maxColorBits = maxColorBits;
        }

        /// <summary>
        /// 量化图片，返回8位索引色位图
        /// </summary>
        public Bitmap Quantize(Image source)
        {
            int width = source.Width;
            int height = source.Height;
            Rectangle bounds = new Rectangle(0, 0, width, height);

            // 读取32位ARGB像素
            int[] pixels = new int[width * height];
            using (Bitmap copy = new Bitmap(source))
            {
                BitmapData sourceData = copy.LockBits(bounds, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                for (int y = 0; y < height; y++)
                {
                    // Rows are copied one at a time because Stride can be wider than width × 4
                    // bytes.
                    Marshal.Copy(sourceData.Scan0 + y * sourceData.Stride, pixels, y * width, width);
                }
                copy.UnlockBits(sourceData);
            }

            // 完全透明的像素统一映射到一个透明的调色板项
            bool hasTransparent = false;
            foreach (int pixel in pixels)
            {
                // Only fully transparent pixels (alpha 0) count here; partly transparent pixels
                // are treated as opaque and lose their alpha.
                if ((pixel & unchecked((int)0xFF000000)) == 0)
                {
                    hasTransparent = true;
                    break;
                }
            }
            // One palette slot is reserved for transparency; e.g. maxColors 256 with a transparent
            // pixel leaves 255 for colours.
            int colorLimit = Math.Min(maxColors, hasTransparent ? 255 : 256);

            // 建立八叉树，叶子数超过上限时合并最深层的节点
            leafCount = 0;
            reducibleNodes = new Node[maxColorBits];
            root = CreateNode(0);
            foreach (int pixel in pixels)
            {
                if ((pixel & unchecked((int)0xFF000000)) != 0)
                {
                    AddColor(pixel);
                    while (leafCount > colorLimit)
                    {
                        // Each merge lowers the leaf count, so the loop ends once enough subtrees
                        // have collapsed.
                        Reduce();
                    }
                }
            }

            Bitmap output = new Bitmap(width, height, PixelFormat.Format8bppIndexed);

            // 生成调色板
            ColorPalette palette = output.Palette;
            int paletteCount = 0;
            FillPalette(root, palette.Entries, ref paletteCount);
            // Leaves take indices 0 to paletteCount - 1, so the transparent entry goes right after
            // them.
            int transparentIndex = paletteCount;
            if (hasTransparent)
            {
                palette.Entries[transparentIndex] = Color.FromArgb(0, 0, 0, 0);
            }
            output.Palette = palette;

            // 写入索引数据
            BitmapData outputData = output.LockBits(bounds, ImageLockMode.WriteOnly, PixelFormat.Format8bppIndexed);
            byte[] row = new byte[width];
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    int pixel = pixels[y * width + x];
                    if ((pixel & unchecked((int)0xFF000000)) == 0)
                    {
                        row[x] = (byte)transparentIndex;
                    }
                    else
                    {
                        row[x] = (byte)GetPaletteIndex(pixel);
                    }
                }
                // Uses the same per-row copy as the read, to respect the output stride.
                Marshal.Copy(row, 0, outputData.Scan0 + y * outputData.Stride, width);
            }
            output.UnlockBits(outputData);

            return output;
        }

        /// <summary>
        /// 创建节点，最深层为叶子，其余加入可合并链表
        /// </summary>
        private Node CreateNode(int level)
        {
            Node node = new Node();
            node.IsLeaf = level == maxColorBits;
            if (node.IsLeaf)
            {
                leafCount++;
            }
            else
            {
                // Pushed onto the head, so Reduce merges the newest node at a depth first.
                node.NextReducible = reducibleNodes[level];
                reducibleNodes[level] = node;
            }
            return node;
        }

        /// <summary>
        /// 计算颜色在某一层的子节点序号
        /// </summary>
        private static int ChildIndex(int pixel, int level)
        {
            // Takes bit (7 - level) of red, green and blue as a 3-bit index; e.g. R=0x80, G=0x40,
            // B=0xC0 gives 0b101 = 5 at level 0 and 0b011 = 3 at level 1. The tree therefore reads
            // bits 7 down to 8 - maxColorBits of each channel.
            int shift = 7 - level;
            return (((pixel >> (16 + shift)) & 1) << 2)
                | (((pixel >> (8 + shift)) & 1) << 1)
                | ((pixel >> shift) & 1);
        }

        /// <summary>
        /// 把颜色加入八叉树
        /// </summary>
        private void AddColor(int pixel)
        {
            Node node = root;
            int level = 0;
            // Stops at the first leaf, which may be a merged node above full depth, so later
            // colours in that region add into it.
            while (!node.IsLeaf)
            {
                int index = ChildIndex(pixel, level);
                level++;
                if (node.Children[index] == null)
                {
                    node.Children[index] = CreateNode(level);
                }
                node = node.Children[index];
            }
            node.PixelCount++;
            node.Red += (pixel >> 16) & 0xFF;
            node.Green += (pixel >> 8) & 0xFF;
            node.Blue += pixel & 0xFF;
        }

        /// <summary>
        /// 合并最深层最近加入的节点的子节点
        /// </summary>
        private void Reduce()
        {
            int level = maxColorBits - 1;
            // The deepest level with pending nodes is chosen, so fine detail is merged before
            // coarse detail.
            while (reducibleNodes[level] == null)
            {
                level--;
            }
            Node node = reducibleNodes[level];
            reducibleNodes[level] = node.NextReducible;

            int childCount = 0;
            for (int i = 0; i < 8; i++)
            {
                Node child = node.Children[i];
                if (child != null)
                {
                    node.PixelCount += child.PixelCount;
                    node.Red += child.Red;
                    node.Green += child.Green;
                    node.Blue += child.Blue;
                    node.Children[i] = null;
                    childCount++;
                }
            }
            node.IsLeaf = true;
            // n leaf children collapse into one leaf; e.g. three children lower the count by 2.
            leafCount -= childCount - 1;
        }

        /// <summary>
        /// 遍历叶子节点生成调色板
        /// </summary>
        private static void FillPalette(Node node, Color[] entries, ref int count)
        {
            if (node.IsLeaf)
            {
                node.PaletteIndex = count;
                // Integer average of the absorbed pixels; PixelCount is at least one, because a
                // leaf is created only on the path of a pixel that is then counted.
                entries[count++] = Color.FromArgb(node.Red / node.PixelCount,
                    node.Green / node.PixelCount, node.Blue / node.PixelCount);
                return;
            }
            // Children are visited in index order 0–7, which fixes the palette order.
            foreach (Node child in node.Children)
            {
                if (child != null)
                {
                    FillPalette(child, entries, ref count);
                }
            }
        }

        /// <summary>
        /// 查找颜色对应的调色板序号
        /// </summary>
        private int GetPaletteIndex(int pixel)
        {
            Node node = root;
            int level = 0;
            // Every opaque pixel was inserted, and merging only turns nodes into leaves, so this
            // walk always ends at an existing leaf.
            while (!node.IsLeaf)
            {
                node = node.Children[ChildIndex(pixel, level)];
                level++;
            }
            return node.PaletteIndex;
        }
    }
}
