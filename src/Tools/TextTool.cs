/*
 * Places and edits text layers on a canvas through a borderless multiline TextBox overlaid on it.
 * Activate hooks the canvas click, paint and end-edit events and creates the box. A left click
 * opens the box at the pointer; a right click over a text layer hides that layer and loads its
 * text and style into the box. The next click, an end-edit event or Deactivate commits through
 * CheckEdit. OnPaint draws a dashed frame around the open box, and ResizeTextBox fits the box to
 * its text on each change.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Collections.Generic;
using EmotionGraffiti.Layers;
using EmotionGraffiti.Controls;

namespace EmotionGraffiti.Tools {
	public class TextTool : Tool {
		private Color backColor = Color.Transparent;

		private Font txtFont;
		private StringFormat textFormat;
		private Color foreColor;
		private bool isAntiAlias;

		private TextBox txtBox;

		private Layer editLayer;

		public TextTool() { }

		public TextTool(Canvas canvas) : this() {
			TargetCanvas = canvas;
			textFormat = StringFormat.GenericDefault;
		}

		public Font TxtFont {
			get { return txtFont; }
			// This setter, like ForeColor and BackColor, writes to txtBox, so it needs Activate to
			// have created the box first.
			set {
				txtFont = value;
				txtBox.Font = txtFont;
                ResizeTextBox();
			}
		}

		public StringFormat TextFormat {
			get { return textFormat; }
			set { textFormat = value; }
		}

		public Color ForeColor {
			get { return foreColor; }
			set {
				foreColor = value;
				txtBox.ForeColor = foreColor;
			}
		}

		public Color BackColor {
			get { return backColor; }
			set {
				backColor = value;
				// The transparent color is kept for the layer, but the box itself shows white in
				// that case.
				if (backColor != Color.Transparent) {
					txtBox.BackColor = backColor;
				} else {
					txtBox.BackColor = Color.White;
				}
			}
		}

		public bool AntiAlias {
			get { return isAntiAlias; }
			set { isAntiAlias = value; }
		}

		public delegate void BeginEditEvent(EventArgs e);

		public event BeginEditEvent BeginEdit;

		private void OnTextChanged(object sender, EventArgs e) {
            ResizeTextBox();
		}

		private void ResizeTextBox() {
            using (Graphics g = txtBox.CreateGraphics()) {
                // Blank text is measured as a single space, so the box keeps a nonzero size for
                // the caret.
                if (txtBox.Text.Trim() == string.Empty) {
                    Size size = TextRenderer.MeasureText(" ", txtBox.Font);
                    txtBox.ClientSize = size;
                } else {
                    Size size = TextRenderer.MeasureText(txtBox.Text, txtBox.Font);
                    txtBox.ClientSize = size;
                }
            }

            // The repaint moves the dashed frame from OnPaint to the new box size.
            TargetCanvas.Invalidate();
		}

		private void InitTextBox() {
			txtBox = new TextBox();
            txtBox.Visible = false;
			txtBox.TextChanged += new EventHandler(OnTextChanged);
            txtBox.Size = TextRenderer.MeasureText(" ", txtBox.Font);

			// A failure to set the IME mode is only written to the console, so setup continues.
			try {
				txtBox.ImeMode = ImeMode.OnHalf;
			} catch(Exception e) {
				Console.Write(e.Message);
			}

			txtBox.Font = txtFont;
			txtBox.Multiline = true;
            txtBox.BorderStyle = BorderStyle.None;
			txtBox.BackColor = Color.White;
			txtBox.ForeColor = foreColor;
		}

		public override void Activate() {			
			TargetCanvas.MouseClick += new MouseEventHandler(OnMouseClick);
			TargetCanvas.Paint += new PaintEventHandler(OnPaint);
            TargetCanvas.EndEdit += new Canvas.EndEditEvent(OnEndEdit);
			TargetCanvas.Cursor = Cursors.IBeam;

			InitTextBox();
			TargetCanvas.Controls.Add(txtBox);
		}

        private void OnEndEdit(EventArgs e) {
            CheckEdit();
        }

		public override void Deactivate() {
            // Pending text is committed before the events are unhooked; the box is disposed, and
            // the next Activate builds a new one.
            CheckEdit();

            TargetCanvas.MouseClick -= new MouseEventHandler(OnMouseClick);
            TargetCanvas.Paint -= new PaintEventHandler(OnPaint);
            TargetCanvas.EndEdit -= new Canvas.EndEditEvent(OnEndEdit);
			TargetCanvas.Cursor = Cursors.Default;
			TargetCanvas.Controls.Remove(txtBox);
			txtBox.Dispose();
		}

		/// <summary>
		/// Returns true when an open box was committed, which makes OnMouseClick treat that click
		/// as closing the box. In edit mode, blank text removes the layer.
		/// </summary>
		private bool CheckEdit() {
			if (txtBox.Visible) {
				if (txtBox.Text.Trim() != string.Empty) {
					if (editLayer != null) {	// edit mode
						TextLayer layer = editLayer as TextLayer;
						layer.Text = txtBox.Text;
						layer.TxtFont = txtFont;
						layer.ForeColor = foreColor;
						layer.BackColor = backColor;
						layer.LayerArea = txtBox.Bounds;
						layer.Hide = false;
					} else {					// insert mode
						TextLayer layer = new TextLayer(txtBox.Text, txtFont, foreColor, backColor);
						layer.LayerArea = txtBox.Bounds;
                        TargetCanvas.AddLayer(layer);
					}
				} else {
					if (editLayer != null) {
						TargetCanvas.RemoveLayer(editLayer);
					}
				}
				// Blank text is cleared too, so the next box opens empty.
				txtBox.Text = "";
				editLayer = null;
				txtBox.Visible = false;

				// The canvas is marked unsaved whenever a box closes, even when a blank new box
				// added nothing.
				TargetCanvas.Saved = false;
				return true;
			} else {
				editLayer = null;
				return false;
			}
		}

		private void OnMouseClick(object sender, MouseEventArgs e) {
			if (CheckEdit()) {
				return;
			}

			if (e.Button == MouseButtons.Left) {
				Point p = e.Location;
				// The box is raised by half its height, so the text line centers on the click;
				// with a 20-pixel box, the top sits 10 pixels above the pointer.
				p.Offset(0, -txtBox.Height / 2);
				txtBox.Location = p;
				txtBox.Font = txtFont;
				txtBox.ForeColor = foreColor;
				txtBox.Visible = true;
                txtBox.Focus();
				TargetCanvas.Invalidate();
			} else if (e.Button == MouseButtons.Right) {	// in order to edit existing layer
				// editLayer stays set even for a non-text layer, but the box stays hidden, so the
				// next CheckEdit takes its else branch and clears it.
				editLayer = TargetCanvas.GetLayerByPoint(e.Location);
				if (editLayer != null && editLayer.Type == LayerType.TEXT) {
					TextLayer layer = editLayer as TextLayer;
					layer.Hide = true;
					txtBox.Text = layer.Text;
					txtBox.Location = layer.LayerArea.Location;
					txtBox.Size = layer.LayerArea.Size;
					// Going through the properties, rather than the fields, also updates the box
					// and refits its size.
					TxtFont = layer.TxtFont;
					ForeColor = layer.ForeColor;
					BackColor = layer.BackColor;
					txtBox.Visible = true;
					txtBox.Focus();
				}
			}

			// BeginEdit fires on every click that gets here, including right clicks that find no
			// text layer.
			if (BeginEdit != null) {
				BeginEdit(EventArgs.Empty);
			}
		}

		private void OnPaint(object sender, PaintEventArgs e) {
			if (txtBox.Visible) {
				Rectangle rect = txtBox.Bounds;
				rect.Inflate(1, 1);
				Pen pen = new Pen(Color.Gray);
				pen.DashStyle = DashStyle.Dash;
				pen.DashOffset = 5.0f;
                e.Graphics.DrawRectangle(pen, rect);

                pen.Dispose();
			}
		}
	}
}
