/*
 * Attaches to a control and lets the user move or resize one layer by dragging its selection frame
 * or one of eight handles. Active hooks the control's mouse and paint events once and sets the
 * target layer; Deactivate unhooks them. While no button is held, hovering picks a cursor and a
 * handle kind through CheckCursor. Dragging then edits the working rectangle adjustRect, while
 * layerBounds keeps the committed one. On mouse up, any difference is recorded as a move or resize
 * action and written to the layer's LayerArea.
 */
using System;
using System.Windows.Forms;
using System.Drawing;


namespace EmotionGraffiti.Layers
{
	public sealed class LayerTarcker
	{
		/// <summary>
		/// Side length in pixels of each handle square, also used to pull the right and bottom
		/// handles inside the rectangle.
		/// </summary>
		private const int OFFSET = 5;		//跟踪矩形的偏移量
		/// <summary>
		/// Index meanings: 0 top middle, 1 right middle, 2 bottom middle, 3 left middle, 4 top
		/// left, 5 bottom left, 6 top right, 7 bottom right; CheckCursor relies on this order.
		/// </summary>
		private Rectangle[] tarckerRec;		//跟踪矩形
		private Control targetControl;		//Control类型的目标控件，用于控制跟踪个拖动
		/// <summary>
		/// Set by CheckCursor while hovering and read by OnMouseMove while dragging, so the handle
		/// that acts is the one under the pointer when the button went down.
		/// </summary>
		private RESIZE_BORDER rsBorder;		//鼠标形状
		private Layer tarckerLayer;			//跟踪层
		/// <summary>
		/// Saved only on the first activation; CheckCursor returns it outside the layer, and
		/// Deactivate restores it.
		/// </summary>
		private Cursor currentCursor;		//当前控件的鼠标指针
		private bool actived = false;		//跟踪标记
		private bool leftMouseDown=false;	//鼠标左键是否按下
		private Point moveStartPoint;		//鼠标起始位置（拖动时用到） 
		private Rectangle adjustRect;		//调整矩形 
		private Rectangle layerBounds;		//跟踪层的矩形

		public LayerTarcker(Control ctrl)	
		{
			this.tarckerRec=new Rectangle[8];
			this.targetControl=ctrl;
			
		}
		public void Active(Layer layer)
		{
			this.tarckerLayer=layer;//指定跟踪层
			// Both rectangles restart from the layer's current area, so each drag begins from the
			// layer's present bounds, even when switching to another layer.
			this.adjustRect = layerBounds = tarckerLayer.LayerArea;

			InitTrackerRects(layerBounds);
		
			
			// The flag keeps handlers from being attached twice, which would run every event
			// twice.
			if (!this.actived)		//如果跟踪函数没被启用
			{
				//保存当前控件的鼠标指针
				this.currentCursor = this.targetControl.Cursor;
				//添加事件
				this.targetControl.MouseDown += new MouseEventHandler(this.OnMouseDown);
				this.targetControl.MouseMove += new MouseEventHandler(this.OnMouseMove);
				this.targetControl.MouseUp += new MouseEventHandler(this.OnMouseUp);
				this.targetControl.Paint += new PaintEventHandler(this.OnPaint);
			}
			this.targetControl.Invalidate();
			this.actived = true;	//添加跟踪函数后将激活变量置真
		}

		

		// 关闭跟踪功能
		public void Deactivate()
		{	
			// Removal with new delegates works because delegates compare equal when they share the
			// same target and method.
			if (this.actived)		//如果激活有效的话则进行以下操作
			{
				//移去事件（同上，但是用"-"代替"+"）
				this.targetControl.MouseDown -= new MouseEventHandler(this.OnMouseDown);
				this.targetControl.MouseMove -= new MouseEventHandler(this.OnMouseMove);
				this.targetControl.MouseUp -= new MouseEventHandler(this.OnMouseUp);
				this.targetControl.Paint -= new PaintEventHandler(this.OnPaint);
				//还原当前控件的鼠标指针
				this.targetControl.Cursor = this.currentCursor;
			}
			this.targetControl.Invalidate();
			this.actived = false;	//将激活变量置假
		}

		
		// 左键在控件区域内左键按下（注意按下不等于单击，按下是单击开始）
		private void OnMouseDown(object sender, MouseEventArgs e)
		{
			// Only the left button starts a drag; OnMouseUp ends it for any button.
			if (e.Button == MouseButtons.Left)		//按下左键的话
			{
				this.leftMouseDown = true;		//点击左键真
				this.moveStartPoint = e.Location;	//记录点击坐标
			}
		}


		//在控件区域内，控件区域内按下左键并且拖动鼠标
		private void OnMouseMove(object sender, MouseEventArgs e)
		{	
			if (this.leftMouseDown == true)		//按下鼠标左键情况下的鼠标移动
			{
				// Cursors.Default is what hover leaves outside the layer when the control's saved
				// cursor was the default, so such a press does nothing.
				if (this.targetControl.Cursor == Cursors.Default)	//当鼠标指针位置为跟踪框之外的时候
				{
					return;		//什么都不做
				}
				switch (this.rsBorder)		//rsBorder判断点击了矩形的八个跟踪块的哪一个，rsBorder见 CheckCursor函数
				{
					//点击不是选择的跟踪块，即点击的事矩形部分
					case RESIZE_BORDER.RB_NONE:
						Point newLocation = this.adjustRect.Location; 
						// The rectangle moves by the pointer's change since the last event; for
						// example, a rectangle at (10,10) with the pointer going from (50,50) to
						// (53,48) moves to (13,8) before clamping.
						newLocation.Offset(e.X - this.moveStartPoint.X, e.Y - this.moveStartPoint.Y);
						//对adjustRect重新赋值
						adjustRect.Location = changeLocation(newLocation);	//新的 adjustRect
						//被选矩形拖动
						this.moveStartPoint = e.Location;//改变控制条坐标到新鼠标位置
						break;
					//点击的上面的跟踪块
					case RESIZE_BORDER.RB_TOP:
						MoveTop(e.Y);
						break;
					//点击的右边的跟踪块
					case RESIZE_BORDER.RB_RIGHT:
						MoveRight(e.X);
						break;
					//点击的下面的跟踪块
					case RESIZE_BORDER.RB_BOTTOM:
						MoveBottom(e.Y);
						break;
					//点击的左边的跟踪块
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
				}
				this.targetControl.Invalidate();
			}
			else		//无按下情况下的鼠标移动
			{
				// Hover testing uses LayerArea, which still holds the committed rectangle.
				this.targetControl.Cursor = this.CheckCursor(tarckerLayer.LayerArea, e.Location);		//根据区域来判断鼠标是否移动到跟踪框中
			}
		}


		//鼠标左键是否释放
		private void OnMouseUp(object sender, MouseEventArgs e)	
		{
			
			this.leftMouseDown = false;	//鼠标左键开关

			// Same size means a pure move; for example, a 100x80 rectangle shifted from (10,10) to
			// (30,10) gives a MoveAction, while dragging its width to 120 gives a ResizeAction.
			if (layerBounds != adjustRect)
			{
				if (layerBounds.Size == adjustRect.Size)
				{
					new EmotionGraffiti.Actions.MoveAction(tarckerLayer, layerBounds.Location, adjustRect.Location);
				}
				else 
	            {
	                new EmotionGraffiti.Actions.ResizeAction(tarckerLayer, layerBounds, adjustRect);
	            }
				// Commit only after the action has captured the old values.
				layerBounds = adjustRect;
				tarckerLayer.LayerArea = layerBounds;
				
			}
			//通知控件重绘
			this.targetControl.Invalidate();
			return;
			
		}

		// 重绘跟踪图
		private void OnPaint(object sender, PaintEventArgs pe)
		{
			Graphics g = pe.Graphics;		//初始化Graphics 。GDI绘图图面
			// 保存绘图目标的当前状态。
			System.Drawing.Drawing2D.GraphicsState gState = g.Save();

			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
			// 绘制跟踪图
			DrawAdjustFrame(tarckerLayer.LayerArea, g);
		
			if (leftMouseDown)		// 如果鼠标左键按下，拖动矩形，则使用虚线矩形表示
			{
				ControlPaint.DrawFocusRectangle(g, this.adjustRect);
			}
			g.Restore(gState);	// 恢复以前保存的绘图图面。
		}

		//改变位置
		private Point changeLocation(Point NowLocation)
		{
			// Clamps a moved rectangle inside the control using the committed size; for example,
			// with a control 300 wide, width 100 and X 250, X becomes 200.
			if (NowLocation.X < 0)
				NowLocation.X = 0;
			if (NowLocation.Y < 0)
				NowLocation.Y = 0;


			if (NowLocation.X + layerBounds.Width > targetControl.Width) 
				NowLocation.X = targetControl.Width - layerBounds.Width;
			if (NowLocation.Y + layerBounds.Height > targetControl.Height) 
				NowLocation.Y =  targetControl.Height - layerBounds.Height;
			

			
			return NowLocation;	//当矩形移动到边框上的时候，返回当前位置
		}

		private void MoveTop(int pointY)
		{
			// Y moves by the pointer delta while Height changes by the opposite amount, so the
			// bottom edge stays fixed; Y 50, Height 40, start 50 and pointer 45 give Y 45, Height
			// 45, bottom 90.
			if (pointY < adjustRect.Bottom && pointY >=0)
			{
				adjustRect.Y += (pointY - this.moveStartPoint.Y);
				adjustRect.Height += (this.moveStartPoint.Y - pointY);
				
				moveStartPoint.Y = pointY;		//更新moveStartPoint变量
			}
		}

		private void MoveRight(int pointX)
		{
			// Only the width grows, by the pointer delta, while the pointer stays right of the
			// left edge and inside the control.
			if (pointX > adjustRect.X && pointX < targetControl.Width)
			{
				adjustRect.Width	+= pointX - moveStartPoint.X;
				moveStartPoint.X = pointX;		//更新moveStartPoint变量

			}
		}

		private void MoveBottom(int pointY)
		{
			// Height grows by the delta only while the pointer is below the top edge and inside
			// the control.
			if (pointY < targetControl.Height && pointY > adjustRect.Y)
			{
				adjustRect.Height += (pointY - moveStartPoint.Y);
				moveStartPoint.Y = pointY;		//更新moveStartPoint变量
				
			}
		}

		private void MoveLeft(int pointX)
		{
			// Mirrors MoveTop horizontally, keeping the right edge fixed; if the guard fails, the
			// start point is not updated, so the skipped motion is applied once the pointer is
			// back in range.
			if (pointX >= 0 && pointX < adjustRect.Right)
			{
				adjustRect.X += (pointX - moveStartPoint.X);
				adjustRect.Width += (moveStartPoint.X - pointX);
				
				moveStartPoint.X = pointX;		//更新moveStartPoint变量
				
			}
		}

		public void DrawSelectionGhostRect(Rectangle rc, Graphics g)
		{
			ControlPaint.DrawBorder(g, rc, Color.Black, ButtonBorderStyle.Solid);

		}

		public void DrawAdjustFrame(Rectangle rc, Graphics g)	//跟据变量的坐标绘制拖动框
		{
			// Handles are recomputed from the rectangle on every paint, so hover tests use the
			// handles of the last painted area.
			this.InitTrackerRects(rc);

			// 先绘制一个表示被选择元素的矩形。
			DrawSelectionGhostRect(rc, g);

			// 绘制跟踪矩形。
			DrawSelectionTrackers(rc, g);

		}

		//初始化变量
		//依据变量tarckerRec(rectangle类型)绘制图形
		//跟踪矩形的Logation是按照Left,Center,Right、Up,Middle,Down的形式 *(Location[0],Location[3])*，用数组表示
		public void InitTrackerRects(Rectangle rc)
		{
			
			Size sz = new Size(OFFSET, OFFSET);
			// Three x positions (left, centred, right minus OFFSET) and three y positions; for rc
			// (10,20,100,40), x gives 10, 57, 105 and y gives 20, 37, 55.
			int[] Location = new int[] { rc.Left, rc.Left + (rc.Width - OFFSET) / 2, rc.Right - OFFSET,
										rc.Top, rc.Top + (rc.Height - OFFSET) / 2, rc.Bottom - OFFSET };

			//通过tarckerRec变量的实际设置边框上八个黑体点的坐标




			tarckerRec[4] = new Rectangle(new Point(Location[0], Location[3]), sz);//左上
			tarckerRec[0] = new Rectangle(new Point(Location[1], Location[3]), sz);//中上
			tarckerRec[6] = new Rectangle(new Point(Location[2], Location[3]), sz);//右上
			tarckerRec[3] = new Rectangle(new Point(Location[0], Location[4]), sz);//左中
			tarckerRec[1] = new Rectangle(new Point(Location[2], Location[4]), sz);//右中
			tarckerRec[5] = new Rectangle(new Point(Location[0], Location[5]), sz);//左下
			tarckerRec[2] = new Rectangle(new Point(Location[1], Location[5]), sz);//中下
			tarckerRec[7] = new Rectangle(new Point(Location[2], Location[5]), sz);//右下
		}

		//画图形（画出上面的选定矩形的黑色小方块）
		public void DrawSelectionTrackers(Rectangle rc, Graphics g)
		{
			using (Brush brush = new SolidBrush(Color.FromArgb(67, 99, 138)))
			{
				g.FillRectangles(brush, tarckerRec);

			}
		}


		//判断鼠标形状（判断当为左上、上方、右上、右方、左下、下方、右下、左方的时候，鼠标分别为什么样式）
		private Cursor CheckCursor(Rectangle rc, Point pt)
		{
			// Outside the layer, rsBorder keeps its previous value. Every handle lies inside rc,
			// so the handles are tested first, and any other point inside counts as the body.
			if (!rc.Contains(pt))
			{
				return this.currentCursor;
			}
			else if (tarckerRec[0].Contains(pt))
			{
				this.rsBorder = RESIZE_BORDER.RB_TOP;
				return Cursors.SizeNS;
			}
			else if (tarckerRec[1].Contains(pt))
			{
				this.rsBorder = RESIZE_BORDER.RB_RIGHT;
				return Cursors.SizeWE;
			}
			else if (tarckerRec[2].Contains(pt))
			{
				this.rsBorder = RESIZE_BORDER.RB_BOTTOM;
				return Cursors.SizeNS;
			}
			else if (tarckerRec[3].Contains(pt))
			{
				this.rsBorder = RESIZE_BORDER.RB_LEFT;
				return Cursors.SizeWE;
			}
			else if (tarckerRec[4].Contains(pt))
			{
				this.rsBorder = RESIZE_BORDER.RB_LEFTTOP;
				return Cursors.SizeNWSE;
			}
			else if (tarckerRec[5].Contains(pt))
			{
				this.rsBorder = RESIZE_BORDER.RB_LEFTBOTTOM;
				return Cursors.SizeNESW;
			}
			else if (tarckerRec[6].Contains(pt))
			{
				this.rsBorder = RESIZE_BORDER.RB_RIGHTTOP;
				return Cursors.SizeNESW;
			}
			else if (tarckerRec[7].Contains(pt))
			{
				this.rsBorder = RESIZE_BORDER.RB_RIGHTBOTTOM;
				return Cursors.SizeNWSE;
			}
			else
			{
				this.rsBorder = RESIZE_BORDER.RB_NONE;
				return Cursors.SizeAll;
			}
		}
	}
	}
