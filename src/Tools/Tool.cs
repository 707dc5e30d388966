/*
 * Shared base for tools that draw on a Canvas. HookCanvas clears the canvas's active layer,
 * attaches the mouse handlers plus a caller's paint handler and sets the tool's cursor.
 * UnhookCanvas detaches them and restores the default cursor. While hooked, a left-button press
 * starts a stroke in StartPoint and TracePoints, each move while held appends to it and sets
 * EndPoint, and release ends it. AddDrawnLayer turns a drawing callback into an image layer on the
 * canvas.
 */
using System.Collections;
using System.Windows.Forms;
using System.Drawing;

using EmotionGraffiti.Controls;
using EmotionGraffiti.Layers;

namespace EmotionGraffiti.Tools
{
  /// <summary>
  /// Base class for drawing tools
  /// </summary>
  public abstract class Tool
  {
	/// <summary>
	/// When the tool changes the icon is changed to reflect the current selection.
	/// </summary>
	public abstract void Activate();

	/// <summary>
	/// When the instrument isn't active the icon is removed.
	/// </summary>
	public abstract void Deactivate();

    protected Canvas TargetCanvas;
    protected ArrayList TracePoints;
    protected Point StartPoint;
    protected Point EndPoint;
    protected bool LeftButtonDown;

    protected virtual void OnMouseDown(object sender, MouseEventArgs e)
    {
        if (e.Button == MouseButtons.Left)
        {
            this.LeftButtonDown = true;
            // The list is reused across strokes. Each press clears it, so it holds one stroke
            // whose first point is the start.
            if (this.TracePoints == null)
            {
                this.TracePoints = new ArrayList();
            }
            else
            {
                this.TracePoints.Clear();
            }
            this.StartPoint = e.Location;
            // EndPoint stays empty until the first move, so a click without movement leaves it at
            // (0,0).
            this.EndPoint = Point.Empty;
            this.TracePoints.Add(this.StartPoint);
        }
    }

    protected virtual void OnMouseMove(object sender, MouseEventArgs e)
    {
        if (this.LeftButtonDown)
        {
            this.EndPoint = e.Location;
            this.TracePoints.Add(this.EndPoint);
        }
    }

    protected virtual void OnMouseUp(object sender, MouseEventArgs e)
    {
        if (this.LeftButtonDown == true)
        {
            this.LeftButtonDown = false;
        }
    }

    /// <summary>
    /// 取消画布上的选中，把鼠标和绘制事件挂到画布上并换上工具的鼠标指针
    /// </summary>
    protected void HookCanvas(PaintEventHandler paint, Cursor cursor)
    {
        TargetCanvas.ActiveLayer(null);
        TargetCanvas.MouseDown += new MouseEventHandler(OnMouseDown);
        TargetCanvas.MouseMove += new MouseEventHandler(OnMouseMove);
        TargetCanvas.MouseUp += new MouseEventHandler(OnMouseUp);
        TargetCanvas.Paint += paint;
        TargetCanvas.Cursor = cursor;
    }

    /// <summary>
    /// 把area四边各放宽margin后画出的内容做成一张图片，作为图层加入画布
    /// </summary>
    protected void AddDrawnLayer(Rectangle area, int margin, System.Action<Graphics> draw)
    {
        // Inflate grows each side by margin, so area (10,10,40,20) with margin 2 becomes
        // (8,8,44,24).
        area.Inflate(margin, margin);
        Bitmap image = new Bitmap(area.Width, area.Height);
        using (Graphics g = Graphics.FromImage(image))
        {
            // The shift lets draw use canvas coordinates: canvas point (8,8) lands at the bitmap
            // origin.
            g.TranslateTransform(-area.X, -area.Y);
            draw(g);
        }
        ImageLayer layer = new ImageLayer(image, LayerType.IMAGE);
        layer.LayerArea = area;
        TargetCanvas.AddLayer(layer);
    }

    /// <summary>
    /// 从画布上摘下HookCanvas挂上的事件，恢复默认鼠标指针
    /// </summary>
    protected void UnhookCanvas(PaintEventHandler paint)
    {
        TargetCanvas.MouseDown -= new MouseEventHandler(OnMouseDown);
        TargetCanvas.MouseMove -= new MouseEventHandler(OnMouseMove);
        TargetCanvas.MouseUp -= new MouseEventHandler(OnMouseUp);
        // The paint handler is removed only if it equals the one given to HookCanvas.
        TargetCanvas.Paint -= paint;
        TargetCanvas.Cursor = Cursors.Default;
    }
  }
}
