/*
 * Lets the user move and resize a rectangle on a control with the mouse, like a rubber-band
 * tracker. Active hooks mouse and paint handlers and sets two rectangles: sourceRectangle, the
 * committed bounds painted with eight handles and hit-tested, and adjustRect, changed while the
 * left button is held. Hovering picks a cursor and drag mode (rsBorder) from the handle under the
 * pointer. Dragging moves or resizes adjustRect by the pointer's step since the last event.
 * Release copies adjustRect into sourceRectangle and raises BoundChanged if they differ.
 * Deactivate unhooks and restores the cursor.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace EmotionGraffiti.Tools
{
    /// <summary>	
    /// 类：	RectTarcker
    /// 描述：	实现一个选择框追踪器，类似于win32的rubber追踪器
    /// 
    ///	    RectTarcker track = new RectTarcker(panel1);
    ///	    track.Active(frmMovePic.ImageRectangle);//激活追踪器，当然你也可以提前自己先设置好Bounds属性
    ///	    track.Deactivate();//停止追踪器的追踪功能
    ///
    /// 版本：3.0
    /// </summary>
    public sealed class RectTarcker
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="ctrl"></param>
        public RectTarcker(Control ctrl)
        {
            // Eight handle rectangles, where the index fixes the role CheckCursor gives each: 0
            // top, 1 right, 2 bottom, 3 left, 4 left-top, 5 left-bottom, 6 right-top, 7
            // right-bottom.
            this.tarckerRec = new Rectangle[8];
            this.targetControl = ctrl;
        }

        /// <summary>
        /// 获取或者设置一个值表示是否锁定大小
        /// </summary>
        public bool LockSize
        {
            get { return this.lockSize; }
            set { this.lockSize = value; }
        }

        /// <summary>
        /// 重置选框大小
        /// </summary>
        /// <param name="baseRect"></param>
        public void Active(Rectangle baseRect)
        {
            // Both rectangles start equal, so a release without a drag raises no BoundChanged.
            // Handles are laid out now so hovering can hit-test before the first paint.
            this.adjustRect = this.sourceRectangle = baseRect;
            InitTrackerRects(baseRect);
            // Handlers are attached only on the first activation. Calling Active again just resets
            // the bounds and repaints, so no handler is added twice.
            if (!this.actived)
            {
                // The control's cursor at this moment later marks the pointer as outside the
                // frame, and Deactivate puts it back.
                this.currentCursor = this.targetControl.Cursor;
                this.targetControl.MouseDown += new MouseEventHandler(OnMouseDown);
                this.targetControl.MouseMove += new MouseEventHandler(OnMouseMove);
                this.targetControl.MouseUp += new MouseEventHandler(OnMouseUp);
                this.targetControl.Paint += new PaintEventHandler(OnPaint);
            }
            this.actived = true;
            this.targetControl.Invalidate();
        }

        /// <summary>
        /// 关闭追踪
        /// </summary>
        public void Deactivate()
        {
            if (this.actived == true)
            {
                // New delegates remove the ones added in Active because delegates compare equal by
                // target and method.
                this.targetControl.MouseDown -= new MouseEventHandler(OnMouseDown);
                this.targetControl.MouseMove -= new MouseEventHandler(OnMouseMove);
                this.targetControl.MouseUp -= new MouseEventHandler(OnMouseUp);
                this.targetControl.Paint -= new PaintEventHandler(OnPaint);
                this.targetControl.Cursor = this.currentCursor;
            }
            this.actived = false;
            this.targetControl.Invalidate();
        }

        private void OnMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.leftMouseDown = true;
                // Reference point for the first step of a drag; the move and resize code advances
                // it as the pointer goes.
                this.moveStartPoint = new Point(e.X,e.Y);
            }
        }

        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (this.leftMouseDown)
            {
                // The remembered cursor means the press began outside the frame, so nothing is
                // dragged.
                if (this.targetControl.Cursor == this.currentCursor)
                {
                    return;
                }
                // CheckCursor set rsBorder on the last hover before the press. It is not updated
                // while the button is held, so one handle drives the whole drag.
                switch(this.rsBorder)
                {
                    case RESIZE_BORDER.RB_NONE:
                        Point NowLocation = this.adjustRect.Location;
                        // Offsets by the step since the last event, then clamps. With adjustRect
                        // at (10,10), start (50,50) and pointer (55,48), the new location is
                        // (15,8).
                        NowLocation.Offset(e.X-this.moveStartPoint.X,e.Y-this.moveStartPoint.Y);
                        this.adjustRect.Location = this.changeLocation(NowLocation);            
                        // Resetting the reference point keeps the next offset incremental rather
                        // than cumulative.
                        this.moveStartPoint = new Point(e.X,e.Y);
                        break;
                    case RESIZE_BORDER.RB_TOP:
                        MoveTop(e.Y);
                        break;
                    case RESIZE_BORDER.RB_RIGHT:
                        MoveRight(e.X);
                        break;
                    case RESIZE_BORDER.RB_BOTTOM:
                        MoveBottom(e.Y);
                        break;
                    case RESIZE_BORDER.RB_LEFT:                    
                        MoveLeft(e.X);
                        break;
                    case RESIZE_BORDER.RB_LEFTTOP:   
                        MoveLeft(e.X);
                        MoveTop(e.Y);
                        break;
                    case RESIZE_BORDER.RB_LEFTBOTTOM:   
                        MoveLeft(e.X);
                        MoveBottom(e.Y);
                        break;
                    case RESIZE_BORDER.RB_RIGHTTOP:  
                        MoveRight(e.X);
                        MoveTop(e.Y);
                        break;
                    case RESIZE_BORDER.RB_RIGHTBOTTOM:      
                        MoveRight(e.X);
                        MoveBottom(e.Y);
                        break;
                    default:
                        break;
                }                
                // Repaints so OnPaint shows the dragged rectangle as a focus rectangle.
                this.targetControl.Invalidate();
            }
            else 
            {
				// Hit-tests against the committed rectangle; CheckCursor also sets rsBorder for
				// the next drag.
				this.targetControl.Cursor = this.CheckCursor(this.sourceRectangle, new Point(e.X,e.Y));
            }
            
        }

        private void OnMouseUp(object sender,MouseEventArgs e)
        {
            this.leftMouseDown = false;
            // Only a real change is committed, so listeners hear of each new bounds once, and the
            // event receives the committed rectangle.
            if (this.sourceRectangle != this.adjustRect)
            {
                this.sourceRectangle = this.adjustRect;
                if (this.BoundChanged != null)
                {
                    this.BoundChanged(new BoundsChangedEventArgs(this.sourceRectangle));
                }
            }
            this.targetControl.Invalidate();
        }

        private void OnPaint(object sender, PaintEventArgs pe)
        {
            var g = pe.Graphics;
            GraphicsState backup = g.Save();
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
            // DrawAdjustFrame also recomputes the handles from the committed rectangle, so hit
            // tests follow sourceRectangle rather than the rectangle being dragged.
            this.DrawAdjustFrame(this.sourceRectangle, g);
            if (this.leftMouseDown == true)
            {
                ControlPaint.DrawFocusRectangle(g, this.adjustRect);
            }
            g.Restore(backup);
        }

        /// <summary>
        /// Clamps a proposed top-left so the moved rectangle stays within the control's width and
        /// height. It uses the committed size, which a move drag leaves unchanged. With control
        /// width 200, rectangle width 80 and proposed X 150, X becomes 120.
        /// </summary>
        private Point changeLocation(Point NowLocation)
        {
            if (NowLocation.X < 0)
            {
                NowLocation.X = 0;
            }
            if (NowLocation.Y < 0)
            {
                NowLocation.Y = 0;
            }
            if (NowLocation.X + this.sourceRectangle.Width > this.targetControl.Width)
            {
                NowLocation.X = this.targetControl.Width - this.sourceRectangle.Width;
            }
            if (NowLocation.Y + this.sourceRectangle.Height > this.targetControl.Height)
            {
                NowLocation.Y =  this.targetControl.Height - this.sourceRectangle.Height;
            }
            return NowLocation;
        }

        private void MoveTop(int pointY)
        {           
            // Only a pointer between the control's top and the current bottom is applied;
            // otherwise the rectangle and reference point stay as they are.
            if (pointY < this.adjustRect.Bottom && pointY >= 0)
            {
                // Y and Height change by opposite amounts so the bottom edge stays put. Y 20,
                // Height 50, start 20 and pointer 30 give Y 30 and Height 40, with the bottom
                // still at 70.
                this.adjustRect.Y += pointY - this.moveStartPoint.Y;
                this.adjustRect.Height += this.moveStartPoint.Y-pointY;
                this.moveStartPoint.Y = pointY;
            }
        }

        private void MoveRight(int pointX)
        {
            // The left edge stays fixed and only the width grows by the step. This happens only
            // while the pointer is right of the left edge and inside the control width.
            if (pointX > this.adjustRect.X && pointX < this.targetControl.Width)
            {
                this.adjustRect.Width += pointX - this.moveStartPoint.X;
                this.moveStartPoint.X = pointX;
            }
        }

        private void MoveBottom(int pointY)
        {
            // Mirrors MoveRight vertically: the top stays fixed and the height follows the pointer
            // while it is below the top and inside the control height.
            if (pointY < this.targetControl.Height && pointY > this.adjustRect.Y)
            {
                this.adjustRect.Height += pointY - this.moveStartPoint.Y;
                this.moveStartPoint.Y = pointY;
            }
        }

        private void MoveLeft(int pointX)
        {
            // Like MoveTop along X: X and Width change by opposite amounts so the right edge stays
            // fixed.
            if (pointX >= 0 && pointX < this.adjustRect.Right)
            {
                this.adjustRect.X += pointX - this.moveStartPoint.X;
                this.adjustRect.Width += this.moveStartPoint.X - pointX;
                this.moveStartPoint.X = pointX;
            }
        }

        /// <summary>
        /// 画选择框的外框
        /// </summary>
        /// <param name="rc">矩形大小</param>
        /// <param name="g">Graphics对象</param>
        /// <remarks>rc是传入的与输入设备相关的逻辑坐标</remarks>
        public void DrawSelectionGhostRect(Rectangle rc, Graphics g)
        {
            ControlPaint.DrawBorder(g, rc, Color.Black, ButtonBorderStyle.Solid);
        }
        /// <summary>
        /// 画追踪框
        /// </summary>
        /// <param name="rc"></param>
        /// <param name="g"></param>
        public void DrawAdjustFrame(Rectangle rc, Graphics g)
        {
            this.InitTrackerRects(rc);
            this.DrawSelectionGhostRect(rc, g);
            this.DrawSelectionTrackers(rc, g);
        }

        /// <summary>
        /// 初始化选择块角上的控制点矩形
        /// </summary>
        /// <param name="rc"></param>
        public void InitTrackerRects(Rectangle rc)
        {
            var size = new Size(this.m_nOffset, this.m_nOffset);
            // Three x positions (left edge, centered, right-aligned) and three y positions for
            // square handles of side m_nOffset. For rc (0,0,100,50) with side 6, x is 0, 47, 94
            // and y is 0, 22, 44.
            int[] pt = new int[]{rc.X,rc.X+(rc.Width-this.m_nOffset)/2,(rc.X+rc.Width-this.m_nOffset),
                                 rc.Y,rc.Y+(rc.Height-this.m_nOffset)/2,(rc.Y+rc.Height-this.m_nOffset)};
			
            // Indices follow the roles CheckCursor tests, not the drawing order.
            this.tarckerRec[4] = new Rectangle(new Point(pt[0],pt[3]), size);
            this.tarckerRec[0] = new Rectangle(new Point(pt[1],pt[3]), size);
            this.tarckerRec[6] = new Rectangle(new Point(pt[2],pt[3]), size);

            this.tarckerRec[3] = new Rectangle(new Point(pt[0],pt[4]), size);
            this.tarckerRec[1] = new Rectangle(new Point(pt[2],pt[4]), size);

            this.tarckerRec[5] = new Rectangle(new Point(pt[0],pt[5]), size);
            this.tarckerRec[2] = new Rectangle(new Point(pt[1],pt[5]), size);
            this.tarckerRec[7] = new Rectangle(new Point(pt[2],pt[5]), size);
        }
        /// <summary>
        /// 画选择块角上的控制点矩形
        /// </summary>
        public void DrawSelectionTrackers(Rectangle rc, Graphics g)
        {
            using (Brush solidBrush = new SolidBrush(Color.FromArgb(67,99,138)))
            {
                g.FillRectangles(solidBrush, this.tarckerRec);
                foreach(Rectangle r in tarckerRec)
                {
                    ControlPaint.DrawBorder(g, r, Color.White, ButtonBorderStyle.Solid);
                }
            }
        }
        /// <summary>
        /// 设置当点在一个点处，鼠标的形状（并且进行缩放）
        /// </summary>
        /// <param name="rc"></param>
        /// <param name="pt"></param>
        /// <returns></returns>
        private Cursor CheckCursor(Rectangle rc, Point pt)
        {
            // Outside the frame the remembered cursor is returned and rsBorder is left as it was;
            // OnMouseMove treats that cursor as nothing to drag.
            if (!rc.Contains(pt))
            {
                return this.currentCursor;
            }
            // With the size locked the handles are ignored, and any press inside moves the whole
            // frame.
            if(this.lockSize)
            {
                    this.rsBorder = RESIZE_BORDER.RB_NONE;
                    return Cursors.SizeAll;
            }
            if (this.tarckerRec[0].Contains(pt))
            {
                this.rsBorder = RESIZE_BORDER.RB_TOP;
                return Cursors.SizeNS;
            }
            if (this.tarckerRec[1].Contains(pt))
            {
                this.rsBorder = RESIZE_BORDER.RB_RIGHT;
                return Cursors.SizeWE;
            }
            if (this.tarckerRec[2].Contains(pt))
            {
                this.rsBorder = RESIZE_BORDER.RB_BOTTOM;
                return Cursors.SizeNS;
            }
            if (this.tarckerRec[3].Contains(pt))
            {
                this.rsBorder = RESIZE_BORDER.RB_LEFT;
                return Cursors.SizeWE;
            }
            if (this.tarckerRec[4].Contains(pt))
            {
                this.rsBorder = RESIZE_BORDER.RB_LEFTTOP;
                return Cursors.SizeNWSE;
            }
            if (this.tarckerRec[5].Contains(pt))
            {
                this.rsBorder = RESIZE_BORDER.RB_LEFTBOTTOM;
                return Cursors.SizeNESW;
            }
            if (this.tarckerRec[6].Contains(pt))
            {
                this.rsBorder = RESIZE_BORDER.RB_RIGHTTOP;
                return Cursors.SizeNESW;
            }
            if (this.tarckerRec[7].Contains(pt))
            {
                this.rsBorder = RESIZE_BORDER.RB_RIGHTBOTTOM;
                return Cursors.SizeNWSE;
            }
            // Inside the frame but on no handle, a drag moves the frame.
            this.rsBorder = RESIZE_BORDER.RB_NONE;
            return Cursors.SizeAll;
        }

        internal delegate void BoundChangedEvent(BoundsChangedEventArgs be); 
        /// <summary>
        /// Raised from OnMouseUp only, after a drag changed the bounds.
        /// </summary>
        internal event BoundChangedEvent BoundChanged;

        // Data
        private Rectangle[] tarckerRec;
        private Control targetControl;
        private RESIZE_BORDER rsBorder;
        /// <summary>
        /// Side length of each square handle in pixels.
        /// </summary>
        private int m_nOffset = 6;
        private Cursor currentCursor;
        private bool lockSize;
        private bool actived;
        private bool leftMouseDown;
        private Point moveStartPoint;
        /// <summary>
        /// Rectangle changed during a drag; it becomes the committed one on release.
        /// </summary>
        private Rectangle adjustRect;
        /// <summary>
        /// Committed bounds, which are painted with handles, hit-tested and reported by
        /// BoundChanged.
        /// </summary>
        private Rectangle sourceRectangle;
    }

    /// <summary>
    /// 类：	BoundsChangedEventArgs
    /// 描述：	BoundsChangedEventHandler事件所要提供的事件参数
    ///			内部使用，不开放报给用户
    /// </summary>
    internal class BoundsChangedEventArgs : System.EventArgs
    {
        /// <summary>
        /// 提供给RectTracker的事件参数
        /// </summary>
        /// <param name="rect">选择框相对于画布的Bounds</param>
        internal BoundsChangedEventArgs(Rectangle rect)
        {
            this.bounds = rect;
        }

        public Rectangle Bounds
        {
            get { return this.bounds; }
        }

        private Rectangle bounds;
    }
}
