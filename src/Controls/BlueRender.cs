/*
 * Custom menu painting in a light-blue and white scheme. BlueRender paints the image margin and
 * the selected menu item light blue and the strip background white, and leaves borders to the base
 * renderer. CustomColorTable supplies a matching palette.
 */
using System.Drawing;
using System.Windows.Forms;

namespace EmotionGraffiti.Controls {
    /// <summary>
    /// A custom menu renderer
    /// </summary>
    public class BlueRender : ToolStripProfessionalRenderer {
        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e) {
            base.OnRenderToolStripBorder(e);
        }

        protected override void OnRenderImageMargin(ToolStripRenderEventArgs e) {
            using (SolidBrush brush = new SolidBrush(Color.FromArgb(204, 233, 251))) {
                // The fill starts at (2, 2) and is 4 pixels shorter than the affected bounds,
                // which leaves a 2-pixel gap above and below the margin.
                e.Graphics.FillRectangle(brush, new Rectangle(2, 2, e.AffectedBounds.Width, e.AffectedBounds.Height - 4));
            }
        }

        protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e) {
            // The base background is never drawn, so the whole strip area becomes plain white.
            using (SolidBrush brush = new SolidBrush(Color.White)) {
                e.Graphics.FillRectangle(brush, e.AffectedBounds);
            }
        }

        protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs e) {
            // Only selected items are filled; the base method is not called, so unselected items
            // show the white strip background.
            if (e.Item.Selected) {
                using (SolidBrush brush = new SolidBrush(Color.FromArgb(204, 233, 251))) {
                    e.Graphics.FillRectangle(brush, e.Item.Bounds);
                }
            }
        }
    }

    /// <summary>
    /// custom color table
    /// </summary>
    public class CustomColorTable : ProfessionalColorTable {
        /// <summary>
        /// All three gradient stops return the same color, so the margin renders as a flat fill
        /// matching BlueRender's margin brush.
        /// </summary>
        public override Color ImageMarginGradientBegin {
            get { return Color.FromArgb(204, 233, 251); }
        }

        public override Color ImageMarginGradientMiddle {
            get { return Color.FromArgb(204, 233, 251); }
        }

        public override Color ImageMarginGradientEnd {
            get { return Color.FromArgb(204, 233, 251); }
        }

        public override Color ToolStripDropDownBackground {
            get {
                return Color.FromArgb(237, 244, 250);
            }
        }

        public override Color MenuItemBorder {
            get {
                return Color.FromArgb(84, 162, 213);
            }
        }

        public override Color MenuBorder {
            get {
                return Color.FromArgb(153, 165, 181);
            }
        }
    }
}
