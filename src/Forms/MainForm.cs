/*
 * Main window of a doodle-style emoticon editor. The user builds layers on emotionCanvas with
 * tools chosen from the tool box, then previews, applies, copies or saves the result. Edits reach
 * the form through the canvas history events, which clear saved. Preview, Apply and Save-to-box
 * export the canvas twice to the temp folder and set saved again. They keep one exported path in
 * tempFilePath and re-read the other export into imgStream. Screen capture works by minimizing the
 * window, so SizeChanged performs the capture. After the window is shown, a rotating link label
 * starts and is refilled by a background download.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using EmotionGraffiti.Actions;
using EmotionGraffiti.Components;
using static EmotionGraffiti.Components.GifCreator;
using EmotionGraffiti.Function;
using EmotionGraffiti.Tools;
using EmotionGraffiti.Properties;
using EmotionGraffiti.Layers;

namespace EmotionGraffiti.Forms
{
    /// <summary>
    /// 涂鸦表情主窗口。
    /// </summary>
    public class MainForm : NoborderForm
    {
        /// <summary>
        /// Container for the timers, context menus and tooltip created with it; Dispose releases
        /// them through this container.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Label label4;
        private ToolStripButton tsBtnEllipse;
        private Controls.ButtonEx btnOK;
        private ToolStripButton tsBtnRotate;
        private Controls.ButtonEx btnCapture;
        private ToolStripButton tsBtnRoundRec;
        private LinkLabel lkLblad;
        private ToolStripButton tsBtnRectangle;
        private Label label2;
        private Label label1;
        private Controls.ButtonEx btnExit;
        private ToolStripButton tsBtnLine;
        private ToolStripMenuItem tsmiSaveAs;
        private Controls.ButtonEx btnMin;
        private Controls.ButtonEx btnApply;
        private Controls.BubblePanl bubblePanl1;
        private Controls.TextSettingPanl textSettingPanl1;
        private ToolStripMenuItem tsmiSave;
        private ContextMenuStrip cmSave;
        private Controls.PointSettingPanl pointSettingPanl1;
        private Controls.SharpSettingPanl sharpSettingPanl1;
        private ToolStripMenuItem tsmiFlipV;
        private ToolStripButton tsBtnBrush;
        private Controls.MenuBar menu;
        private ToolStripButton tsBtnOpen;
        private ToolStripButton tsBtnSave;
        private ToolStripButton tsBtnRec;
        private ToolStripButton tsBtnCapture;
        private ToolStripButton tsBtnUndo;
        private ToolStripButton tsBtnRedo;
        private ToolStripButton tsBtnPreview;
        private ToolStripMenuItem tsmiFlipH;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem tsmiRotate180;
        private ContextMenuStrip cmRotate;
        private ToolStripMenuItem tsmiRotateL90;
        private ToolStripMenuItem tsmiRotateR90;
        private ToolStripButton tsBtnBubble;
        private ToolStripButton tsBtnText;
        private ToolStripButton tsBtnSelect;
        private ToolStripButton tsBtnPencil;
        private Controls.ToolBox tools;
        private Timer tmrAd;
        private ToolTip toolTip1;
        private ToolStripMenuItem tsmiSaveToBox;
        private BackgroundWorker backgroundWorker1;
        private Controls.Canvas emotionCanvas;
        private Timer tmrCheckCon;

        /// <summary>
        /// True while tempFilePath and imgStream match the canvas. Both history handlers and a new
        /// recording clear it. Preview, Apply and Save-to-box set it after their exports.
        /// </summary>
        private bool saved = false;
        /// <summary>
        /// Path last loaded by SetImage. While it is non-empty, Save overwrites it after
        /// confirmation. A recording clears it, so the next Save asks for a path.
        /// </summary>
        private string openFilePath = string.Empty;
        private string tempFilePath = string.Empty;//当前编辑表情的缓存路径
        /// <summary>
        /// Every read goes through copyMemoryStream, so each Image built from it gets its own
        /// stream and this field can be replaced later.
        /// </summary>
        private MemoryStream imgStream;//保存当前编辑表情的内存流.

        /// <summary>
        /// The tool whose Activate ran last. ToolItem_Click deactivates it before creating the next
        /// tool.
        /// </summary>
        private Tool currentTool;
        /// <summary>
        /// Set by btnCapture_Click and read once by MainForm_SizeChanged, which resets it before
        /// restoring the window.
        /// </summary>
        private bool isCapture = false;
        /// <summary>
        /// Each entry is "label text|link", split on the first two parts by tmrAd_Tick. It is
        /// created in MainForm_Shown and refilled when the download finishes.
        /// </summary>
        private List<String> URLList;
        private string strURL = string.Empty;
        private int currentIndex = 0;//当前光幕URL
        private bool isConnection = false;//是否被连接

        /// <summary>
        /// Native capture routine. MainForm_SizeChanged calls it with IntPtr.Zero and looks on the
        /// clipboard for a bitmap only when it returns true.
        /// </summary>
        [DllImport("CameraDll.dll", EntryPoint = "CameraSubArea", CallingConvention = CallingConvention.StdCall)]
        private static extern bool CameraSubArea(IntPtr handle);

        /// <summary>
        /// Steps run in a fixed order. The controls are built first. Then the preview picture box
        /// is lifted onto the form, and the history and layer events are hooked. The bubble tool is
        /// selected last, because PerformItemClick runs ToolItem_Click, which needs the panels and
        /// the canvas to exist.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();

            //使菜单具有visual指定的颜色样式
            cmRotate.Renderer = new ToolStripProfessionalRenderer(new Controls.CustomColorTable());
            cmSave.Renderer = new ToolStripProfessionalRenderer(new Controls.CustomColorTable());

            //把预览窗口放到最上面
            this.Controls.Add(bubblePanl1.picPreview);
            bubblePanl1.picPreview.BringToFront();

            //添加撤销和重做事件
            emotionCanvas.CanvasHistory.HistoryChanged +=
                new ActionHistory.HistoryChangedEvent(OnHistoryChanged);
            //添加撤销和重做事件
            emotionCanvas.CanvasHistory.HistoryUndoRedo +=
                new ActionHistory.HistoryUndoRedoEvent(OnHistoryUndoRedo);
            //添加移动乱图层时启动/禁用保存按钮
            emotionCanvas.LayerRemoved += new Controls.Canvas.LayerRemovedEvent(OnLayerRemoved); 
            //默认激活气泡工具
            tools.PerformItemClick(tsBtnBubble);
        }

        /// <summary>
        /// Releases the designer container, which owns the timers and menus, then lets the base
        /// form dispose the controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and lays out all controls. The Text values of the menu and tool buttons ("open",
        /// "save", "select", "bubble" and so on) are the keys that MenuItem_Click and
        /// ToolItem_Click switch on, so renaming them changes dispatch. Save, Undo, Redo, Preview,
        /// OK and Apply start disabled. The four settings panels overlap at the same spot below the
        /// canvas. KeyPreview is on so MainForm_KeyDown sees shortcut keys first. The download
        /// retry timer is configured here but not started.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.label4 = new Label();
            this.tsBtnEllipse = new ToolStripButton();
            this.btnOK = new Controls.ButtonEx();
            this.tsBtnRotate = new ToolStripButton();
            this.btnCapture = new Controls.ButtonEx();
            this.tsBtnRoundRec = new ToolStripButton();
            this.lkLblad = new LinkLabel();
            this.tsBtnRectangle = new ToolStripButton();
            this.label2 = new Label();
            this.label1 = new Label();
            this.btnExit = new Controls.ButtonEx();
            this.tsBtnLine = new ToolStripButton();
            this.tsmiSaveAs = new ToolStripMenuItem();
            this.btnMin = new Controls.ButtonEx();
            this.btnApply = new Controls.ButtonEx();
            this.bubblePanl1 = new Controls.BubblePanl();
            this.textSettingPanl1 = new Controls.TextSettingPanl();
            this.tsmiSave = new ToolStripMenuItem();
            this.cmSave = new ContextMenuStrip(this.components);
            this.tsmiSaveToBox = new ToolStripMenuItem();
            this.pointSettingPanl1 = new Controls.PointSettingPanl();
            this.sharpSettingPanl1 = new Controls.SharpSettingPanl();
            this.tsmiFlipV = new ToolStripMenuItem();
            this.tsBtnBrush = new ToolStripButton();
            this.menu = new Controls.MenuBar();
            this.tsBtnOpen = new ToolStripButton();
            this.tsBtnSave = new ToolStripButton();
            this.tsBtnRec = new ToolStripButton();
            this.tsBtnCapture = new ToolStripButton();
            this.tsBtnUndo = new ToolStripButton();
            this.tsBtnRedo = new ToolStripButton();
            this.tsBtnPreview = new ToolStripButton();
            this.tsmiFlipH = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.tsmiRotate180 = new ToolStripMenuItem();
            this.cmRotate = new ContextMenuStrip(this.components);
            this.tsmiRotateL90 = new ToolStripMenuItem();
            this.tsBtnBubble = new ToolStripButton();
            this.tsBtnText = new ToolStripButton();
            this.tsBtnSelect = new ToolStripButton();
            this.tsBtnPencil = new ToolStripButton();
            this.tools = new Controls.ToolBox();
            this.tmrAd = new Timer(this.components);
            this.emotionCanvas = new Controls.Canvas();
            this.toolTip1 = new ToolTip(this.components);
            this.backgroundWorker1 = new BackgroundWorker();
            this.tmrCheckCon = new Timer(this.components);
            this.tsmiRotateR90 = new ToolStripMenuItem();
            this.cmSave.SuspendLayout();
            this.menu.SuspendLayout();
            this.cmRotate.SuspendLayout();
            this.tools.SuspendLayout();
            this.SuspendLayout();
            // 
            // tsmiRotateR90
            // 
            this.tsmiRotateR90.AutoSize = false;
            this.tsmiRotateR90.Image = Resources.rotater;
            this.tsmiRotateR90.Name = "tsmiRotateR90";
            this.tsmiRotateR90.Padding = new Padding(0);
            this.tsmiRotateR90.ShowShortcutKeys = false;
            this.tsmiRotateR90.Size = new Size(136, 20);
            this.tsmiRotateR90.Text = "顺时针旋转90度";
            this.tsmiRotateR90.Click += new EventHandler(this.tsmiRotateR90_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = Color.Transparent;
            this.label4.Location = new Point(18, 315);
            this.label4.Name = "label4";
            this.label4.Size = new Size(29, 12);
            this.label4.TabIndex = 33;
            this.label4.Text = "属性";
            // 
            // tsBtnEllipse
            // 
            this.tsBtnEllipse.AutoSize = false;
            this.tsBtnEllipse.AutoToolTip = false;
            this.tsBtnEllipse.CheckOnClick = true;
            this.tsBtnEllipse.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsBtnEllipse.Image = Resources.ellipse;
            this.tsBtnEllipse.ImageTransparentColor = Color.Magenta;
            this.tsBtnEllipse.Margin = new Padding(2);
            this.tsBtnEllipse.Name = "tsBtnEllipse";
            this.tsBtnEllipse.Size = new Size(22, 20);
            this.tsBtnEllipse.Tag = "ellipse";
            this.tsBtnEllipse.Text = "ellipse";
            this.tsBtnEllipse.ToolTipText = "圆形工具";
            // 
            // btnOK
            // 
            this.btnOK.BackColor = Color.Transparent;
            this.btnOK.BackgroundImage = Resources.OK1;
            this.btnOK.BackgroundImageLayout = ImageLayout.None;
            this.btnOK.DefaultBgImg = Resources.OK1;
            this.btnOK.DisenableBgImg = Resources.OK1;
            this.btnOK.DisenableTextColor = Color.Gray;
            this.btnOK.Enabled = false;
            this.btnOK.FlatAppearance.BorderSize = 0;
            this.btnOK.FlatStyle = FlatStyle.Flat;
            this.btnOK.Location = new Point(7, 29);
            this.btnOK.MouseDownBgImg = Resources.OK3;
            this.btnOK.MouseEnterBgImg = Resources.OK2;
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(48, 35);
            this.btnOK.Space = 2;
            this.btnOK.TabIndex = 34;
            this.btnOK.TabStop = false;
            this.toolTip1.SetToolTip(this.btnOK, "复制并退出涂鸦表情");
            this.btnOK.UseVisualStyleBackColor = false;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // tsBtnRotate
            // 
            this.tsBtnRotate.AutoSize = false;
            this.tsBtnRotate.AutoToolTip = false;
            this.tsBtnRotate.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsBtnRotate.Image = Resources.rotate;
            this.tsBtnRotate.ImageTransparentColor = Color.Magenta;
            this.tsBtnRotate.Margin = new Padding(2);
            this.tsBtnRotate.Name = "tsBtnRotate";
            this.tsBtnRotate.Size = new Size(22, 20);
            this.tsBtnRotate.Tag = "rotate";
            this.tsBtnRotate.Text = "rotate";
            this.tsBtnRotate.ToolTipText = "对选中图层进行旋转";
            // 
            // btnCapture
            // 
            this.btnCapture.BackgroundImage = Resources.cmdDefault;
            this.btnCapture.DefaultBgImg = Resources.cmdDefault;
            this.btnCapture.DisenableBgImg = null;
            this.btnCapture.DisenableTextColor = Color.Gray;
            this.btnCapture.Image = Resources.cmbCap;
            this.btnCapture.Location = new Point(161, 29);
            this.btnCapture.MouseDownBgImg = Resources.cmdbg2;
            this.btnCapture.MouseEnterBgImg = Resources.cmdbg;
            this.btnCapture.Name = "btnCapture";
            this.btnCapture.Size = new Size(34, 35);
            this.btnCapture.Space = 2;
            this.btnCapture.TabIndex = 35;
            this.btnCapture.Text = "buttonEx1";
            this.toolTip1.SetToolTip(this.btnCapture, "截取当前屏幕区域");
            this.btnCapture.UseVisualStyleBackColor = false;
            this.btnCapture.Click += new EventHandler(this.btnCapture_Click);
            // 
            // tsBtnRoundRec
            // 
            this.tsBtnRoundRec.AutoSize = false;
            this.tsBtnRoundRec.AutoToolTip = false;
            this.tsBtnRoundRec.CheckOnClick = true;
            this.tsBtnRoundRec.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsBtnRoundRec.Image = Resources.roundrec;
            this.tsBtnRoundRec.ImageTransparentColor = Color.Magenta;
            this.tsBtnRoundRec.Margin = new Padding(2);
            this.tsBtnRoundRec.Name = "tsBtnRoundRec";
            this.tsBtnRoundRec.Size = new Size(22, 20);
            this.tsBtnRoundRec.Tag = "roundRec";
            this.tsBtnRoundRec.Text = "roundRec";
            this.tsBtnRoundRec.ToolTipText = "圆矩形工具";
            // 
            // lkLblad
            // 
            this.lkLblad.ActiveLinkColor = Color.FromArgb(0, 102, 204);
            this.lkLblad.AutoEllipsis = true;
            this.lkLblad.BackColor = Color.Transparent;
            this.lkLblad.LinkBehavior = LinkBehavior.HoverUnderline;
            this.lkLblad.LinkColor = Color.FromArgb(0, 102, 204);
            this.lkLblad.Location = new Point(67, 315);
            this.lkLblad.Name = "lkLblad";
            this.lkLblad.Size = new Size(175, 14);
            this.lkLblad.TabIndex = 36;
            this.lkLblad.TabStop = true;
            this.lkLblad.Text = "QQ表情宝盒，QQ表情随心用";
            this.lkLblad.VisitedLinkColor = Color.FromArgb(0, 102, 204);
            this.lkLblad.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lkLblad_LinkClicked);
            this.lkLblad.MouseEnter += new EventHandler(this.lkLblad_MouseEnter);
            this.lkLblad.MouseLeave += new EventHandler(this.lkLblad_MouseLeave);
            // 
            // tsBtnRectangle
            // 
            this.tsBtnRectangle.AutoSize = false;
            this.tsBtnRectangle.AutoToolTip = false;
            this.tsBtnRectangle.CheckOnClick = true;
            this.tsBtnRectangle.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsBtnRectangle.Image = Resources.rec;
            this.tsBtnRectangle.ImageTransparentColor = Color.Magenta;
            this.tsBtnRectangle.Margin = new Padding(2);
            this.tsBtnRectangle.Name = "tsBtnRectangle";
            this.tsBtnRectangle.Size = new Size(22, 20);
            this.tsBtnRectangle.Tag = "rectangle";
            this.tsBtnRectangle.Text = "rectangle";
            this.tsBtnRectangle.ToolTipText = "矩形工具";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = Color.Transparent;
            this.label2.Font = new Font("宋体", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.label2.ForeColor = Color.FromArgb(84, 162, 213);
            this.label2.Location = new Point(249, 234);
            this.label2.Name = "label2";
            this.label2.Size = new Size(44, 12);
            this.label2.TabIndex = 27;
            this.label2.Text = "帮助：";
            // 
            // label1
            // 
            this.label1.BackColor = Color.Transparent;
            this.label1.ForeColor = Color.FromArgb(84, 162, 213);
            this.label1.Location = new Point(249, 251);
            this.label1.Name = "label1";
            this.label1.Size = new Size(54, 138);
            this.label1.TabIndex = 26;
            this.label1.Text = "点击OK复制表情并关闭窗口或点击应用按钮后复制表情然后在对话框中粘贴。";
            this.label1.UseCompatibleTextRendering = true;
            // 
            // btnExit
            // 
            this.btnExit.BackgroundImage = Resources.colse1;
            this.btnExit.DefaultBgImg = Resources.colse1;
            this.btnExit.DisenableBgImg = null;
            this.btnExit.DisenableTextColor = Color.Gray;
            this.btnExit.FlatAppearance.BorderSize = 0;
            this.btnExit.FlatStyle = FlatStyle.Flat;
            this.btnExit.Location = new Point(283, 5);
            this.btnExit.MouseDownBgImg = Resources.colse3;
            this.btnExit.MouseEnterBgImg = Resources.colse2;
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new Size(18, 18);
            this.btnExit.Space = 2;
            this.btnExit.TabIndex = 25;
            this.btnExit.TabStop = false;
            this.btnExit.Click += new EventHandler(this.btnExit_Click);
            // 
            // tsBtnLine
            // 
            this.tsBtnLine.AutoSize = false;
            this.tsBtnLine.AutoToolTip = false;
            this.tsBtnLine.CheckOnClick = true;
            this.tsBtnLine.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsBtnLine.Image = Resources.Line;
            this.tsBtnLine.ImageTransparentColor = Color.Magenta;
            this.tsBtnLine.Margin = new Padding(2);
            this.tsBtnLine.Name = "tsBtnLine";
            this.tsBtnLine.Size = new Size(22, 20);
            this.tsBtnLine.Tag = "line";
            this.tsBtnLine.Text = "line";
            this.tsBtnLine.ToolTipText = "柔化直线";
            // 
            // tsmiSaveAs
            // 
            this.tsmiSaveAs.Image = Resources.cmSaveAs;
            this.tsmiSaveAs.Name = "tsmiSaveAs";
            this.tsmiSaveAs.ShortcutKeys = Keys.B | Keys.Control;
            this.tsmiSaveAs.Size = new Size(157, 22);
            this.tsmiSaveAs.Text = "另存为";
            this.tsmiSaveAs.Click += new EventHandler(this.tsmiSaveAs_Click);
            // 
            // btnMin
            // 
            this.btnMin.BackgroundImage = Resources.minsize1;
            this.btnMin.DefaultBgImg = Resources.minsize1;
            this.btnMin.DisenableBgImg = null;
            this.btnMin.DisenableTextColor = Color.Gray;
            this.btnMin.FlatAppearance.BorderSize = 0;
            this.btnMin.FlatStyle = FlatStyle.Flat;
            this.btnMin.Location = new Point(265, 5);
            this.btnMin.MouseDownBgImg = Resources.minsize3;
            this.btnMin.MouseEnterBgImg = Resources.minsize2;
            this.btnMin.Name = "btnMin";
            this.btnMin.Size = new Size(18, 18);
            this.btnMin.Space = 2;
            this.btnMin.TabIndex = 24;
            this.btnMin.TabStop = false;
            this.btnMin.Click += new EventHandler(this.btnMin_Click);
            // 
            // btnApply
            // 
            this.btnApply.BackColor = Color.FromArgb(236, 246, 255);
            this.btnApply.BackgroundImage = Resources.btnApply1;
            this.btnApply.BackgroundImageLayout = ImageLayout.None;
            this.btnApply.DefaultBgImg = Resources.btnApply1;
            this.btnApply.DisenableBgImg = Resources.btnApply4;
            this.btnApply.DisenableTextColor = Color.Gray;
            this.btnApply.Enabled = false;
            this.btnApply.FlatAppearance.BorderSize = 0;
            this.btnApply.FlatStyle = FlatStyle.Flat;
            this.btnApply.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.btnApply.ForeColor = Color.Red;
            this.btnApply.Location = new Point(251, 201);
            this.btnApply.MouseDownBgImg = Resources.btnApply3;
            this.btnApply.MouseEnterBgImg = Resources.btnApply2;
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new Size(48, 19);
            this.btnApply.Space = 2;
            this.btnApply.TabIndex = 23;
            this.btnApply.TabStop = false;
            this.btnApply.UseVisualStyleBackColor = false;
            this.btnApply.Click += new EventHandler(this.btnApply_Click);
            // 
            // bubblePanl1
            // 
            this.bubblePanl1.BackColor = Color.Transparent;
            this.bubblePanl1.Location = new Point(7, 332);
            this.bubblePanl1.Name = "bubblePanl1";
            this.bubblePanl1.Size = new Size(234, 57);
            this.bubblePanl1.TabIndex = 31;
            // 
            // textSettingPanl1
            // 
            this.textSettingPanl1.BackColor = Color.Transparent;
            this.textSettingPanl1.Location = new Point(6, 332);
            this.textSettingPanl1.Name = "textSettingPanl1";
            this.textSettingPanl1.Size = new Size(234, 57);
            this.textSettingPanl1.TabIndex = 28;
            this.textSettingPanl1.Tool = null;
            // 
            // tsmiSave
            // 
            this.tsmiSave.Image = Resources.cmSave;
            this.tsmiSave.Name = "tsmiSave";
            this.tsmiSave.ShortcutKeys = Keys.S | Keys.Control;
            this.tsmiSave.Size = new Size(157, 22);
            this.tsmiSave.Text = "保存";
            this.tsmiSave.Click += new EventHandler(this.tsmiSave_Click);
            // 
            // cmSave
            // 
            this.cmSave.Items.AddRange(new ToolStripItem[] {
            this.tsmiSave,
            this.tsmiSaveAs,
            this.tsmiSaveToBox});
            this.cmSave.Name = "cmSave";
            this.cmSave.Size = new Size(158, 70);
            // 
            // tsmiSaveToBox
            // 
            this.tsmiSaveToBox.Image = Resources.savetoBox;
            this.tsmiSaveToBox.Name = "tsmiSaveToBox";
            this.tsmiSaveToBox.Size = new Size(157, 22);
            this.tsmiSaveToBox.Text = "保存为新表情";
            this.tsmiSaveToBox.Click += new EventHandler(this.tsmiSaveToBox_Click);
            // 
            // pointSettingPanl1
            // 
            this.pointSettingPanl1.BackColor = Color.Transparent;
            this.pointSettingPanl1.Location = new Point(6, 332);
            this.pointSettingPanl1.Name = "pointSettingPanl1";
            this.pointSettingPanl1.Size = new Size(234, 57);
            this.pointSettingPanl1.TabIndex = 29;
            this.pointSettingPanl1.Tool = null;
            // 
            // sharpSettingPanl1
            // 
            this.sharpSettingPanl1.BackColor = Color.Transparent;
            this.sharpSettingPanl1.Location = new Point(6, 332);
            this.sharpSettingPanl1.Name = "sharpSettingPanl1";
            this.sharpSettingPanl1.Size = new Size(234, 57);
            this.sharpSettingPanl1.TabIndex = 30;
            this.sharpSettingPanl1.Tool = null;
            // 
            // tsmiFlipV
            // 
            this.tsmiFlipV.AutoSize = false;
            this.tsmiFlipV.Image = Resources.flipv;
            this.tsmiFlipV.Name = "tsmiFlipV";
            this.tsmiFlipV.Padding = new Padding(0);
            this.tsmiFlipV.ShowShortcutKeys = false;
            this.tsmiFlipV.Size = new Size(136, 20);
            this.tsmiFlipV.Text = "垂直翻转";
            this.tsmiFlipV.Click += new EventHandler(this.tsmiFlipV_Click);
            // 
            // tsBtnBrush
            // 
            this.tsBtnBrush.AutoSize = false;
            this.tsBtnBrush.AutoToolTip = false;
            this.tsBtnBrush.CheckOnClick = true;
            this.tsBtnBrush.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsBtnBrush.Image = Resources.brush;
            this.tsBtnBrush.ImageTransparentColor = Color.Magenta;
            this.tsBtnBrush.Margin = new Padding(2);
            this.tsBtnBrush.Name = "tsBtnBrush";
            this.tsBtnBrush.Size = new Size(22, 20);
            this.tsBtnBrush.Tag = "brush";
            this.tsBtnBrush.Text = "brush";
            this.tsBtnBrush.ToolTipText = "柔化线条";
            // 
            // menu
            // 
            this.menu.AutoSize = false;
            this.menu.BackColor = Color.Transparent;
            this.menu.CanOverflow = false;
            this.menu.Dock = DockStyle.None;
            this.menu.GripStyle = ToolStripGripStyle.Hidden;
            this.menu.ImageScalingSize = new Size(23, 28);
            this.menu.Items.AddRange(new ToolStripItem[] {
            this.tsBtnOpen,
            this.tsBtnSave,
            this.tsBtnRec,
            this.tsBtnCapture,
            this.tsBtnUndo,
            this.tsBtnRedo,
            this.tsBtnPreview});
            this.menu.Location = new Point(55, 29);
            this.menu.Name = "menu";
            this.menu.Size = new Size(246, 35);
            this.menu.TabIndex = 21;
            this.menu.Text = "menuBar1";
            this.menu.ItemClicked += new ToolStripItemClickedEventHandler(this.MenuItem_Click);
            // 
            // tsBtnOpen
            // 
            this.tsBtnOpen.AutoSize = false;
            this.tsBtnOpen.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsBtnOpen.Image = Resources.cmbOpen;
            this.tsBtnOpen.ImageTransparentColor = Color.Magenta;
            this.tsBtnOpen.Margin = new Padding(1, 1, 0, 2);
            this.tsBtnOpen.Name = "tsBtnOpen";
            this.tsBtnOpen.Size = new Size(34, 35);
            this.tsBtnOpen.Tag = "";
            this.tsBtnOpen.Text = "open";
            this.tsBtnOpen.ToolTipText = "打开一个表情";
            // 
            // tsBtnSave
            // 
            this.tsBtnSave.AutoSize = false;
            this.tsBtnSave.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsBtnSave.Enabled = false;
            this.tsBtnSave.Image = Resources.cmbSave;
            this.tsBtnSave.ImageTransparentColor = Color.Magenta;
            this.tsBtnSave.Margin = new Padding(1, 1, 0, 2);
            this.tsBtnSave.Name = "tsBtnSave";
            this.tsBtnSave.Size = new Size(34, 35);
            this.tsBtnSave.Tag = "";
            this.tsBtnSave.Text = "save";
            this.tsBtnSave.ToolTipText = "保存当前编辑区的表情";
            // 
            // tsBtnRec
            // 
            this.tsBtnRec.AutoSize = false;
            this.tsBtnRec.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsBtnRec.Image = Resources.cmbRec;
            this.tsBtnRec.ImageTransparentColor = Color.Magenta;
            this.tsBtnRec.Margin = new Padding(1, 1, 0, 2);
            this.tsBtnRec.Name = "tsBtnRec";
            this.tsBtnRec.Size = new Size(34, 35);
            this.tsBtnRec.Tag = "";
            this.tsBtnRec.Text = "record";
            this.tsBtnRec.ToolTipText = "拍摄录像会清空编辑区内容！";
            // 
            // tsBtnCapture
            // 
            this.tsBtnCapture.AutoSize = false;
            this.tsBtnCapture.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsBtnCapture.Image = Resources.cmbCap;
            this.tsBtnCapture.ImageTransparentColor = Color.Magenta;
            this.tsBtnCapture.Margin = new Padding(1, 1, 0, 2);
            this.tsBtnCapture.Name = "tsBtnCapture";
            this.tsBtnCapture.Size = new Size(34, 35);
            this.tsBtnCapture.Text = "capture";
            // 
            // tsBtnUndo
            // 
            this.tsBtnUndo.AutoSize = false;
            this.tsBtnUndo.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsBtnUndo.Enabled = false;
            this.tsBtnUndo.Image = Resources.cmbUndo;
            this.tsBtnUndo.ImageTransparentColor = Color.Magenta;
            this.tsBtnUndo.Margin = new Padding(1, 1, 0, 2);
            this.tsBtnUndo.Name = "tsBtnUndo";
            this.tsBtnUndo.Size = new Size(34, 35);
            this.tsBtnUndo.Tag = "";
            this.tsBtnUndo.Text = "undo";
            this.tsBtnUndo.ToolTipText = "撤销之前的动作";
            // 
            // tsBtnRedo
            // 
            this.tsBtnRedo.AutoSize = false;
            this.tsBtnRedo.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsBtnRedo.Enabled = false;
            this.tsBtnRedo.Image = Resources.cmbRedo;
            this.tsBtnRedo.ImageTransparentColor = Color.Magenta;
            this.tsBtnRedo.Margin = new Padding(1, 1, 0, 2);
            this.tsBtnRedo.Name = "tsBtnRedo";
            this.tsBtnRedo.Size = new Size(34, 35);
            this.tsBtnRedo.Tag = "";
            this.tsBtnRedo.Text = "redo";
            this.tsBtnRedo.ToolTipText = "重做撤销的动作";
            // 
            // tsBtnPreview
            // 
            this.tsBtnPreview.AutoSize = false;
            this.tsBtnPreview.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsBtnPreview.Enabled = false;
            this.tsBtnPreview.Image = Resources.cmbPreview;
            this.tsBtnPreview.ImageTransparentColor = Color.Magenta;
            this.tsBtnPreview.Margin = new Padding(1, 1, 0, 2);
            this.tsBtnPreview.Name = "tsBtnPreview";
            this.tsBtnPreview.Size = new Size(34, 35);
            this.tsBtnPreview.Tag = "";
            this.tsBtnPreview.Text = "preview";
            this.tsBtnPreview.ToolTipText = "预览当前表情";
            // 
            // tsmiFlipH
            // 
            this.tsmiFlipH.AutoSize = false;
            this.tsmiFlipH.Image = Resources.fliph;
            this.tsmiFlipH.Name = "tsmiFlipH";
            this.tsmiFlipH.Padding = new Padding(0);
            this.tsmiFlipH.ShowShortcutKeys = false;
            this.tsmiFlipH.Size = new Size(136, 20);
            this.tsmiFlipH.Text = "水平翻转";
            this.tsmiFlipH.Click += new EventHandler(this.tsmiFlipH_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.ForeColor = SystemColors.ControlText;
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(133, 6);
            // 
            // tsmiRotate180
            // 
            this.tsmiRotate180.AutoSize = false;
            this.tsmiRotate180.Image = Resources.rotate180;
            this.tsmiRotate180.Name = "tsmiRotate180";
            this.tsmiRotate180.Padding = new Padding(0);
            this.tsmiRotate180.ShowShortcutKeys = false;
            this.tsmiRotate180.Size = new Size(136, 20);
            this.tsmiRotate180.Text = "旋转180度";
            this.tsmiRotate180.Click += new EventHandler(this.tsmiRotate180_Click);
            // 
            // cmRotate
            // 
            this.cmRotate.AutoSize = false;
            this.cmRotate.BackColor = Color.FromArgb(237, 244, 250);
            this.cmRotate.Items.AddRange(new ToolStripItem[] {
            this.tsmiRotateL90,
            this.tsmiRotateR90,
            this.tsmiRotate180,
            this.toolStripSeparator1,
            this.tsmiFlipH,
            this.tsmiFlipV});
            this.cmRotate.Name = "contextMenuStrip1";
            this.cmRotate.ShowItemToolTips = false;
            this.cmRotate.Size = new Size(137, 110);
            // 
            // tsmiRotateL90
            // 
            this.tsmiRotateL90.AutoSize = false;
            this.tsmiRotateL90.Image = Resources.rotatel;
            this.tsmiRotateL90.Name = "tsmiRotateL90";
            this.tsmiRotateL90.Padding = new Padding(0, 1, 0, 0);
            this.tsmiRotateL90.ShowShortcutKeys = false;
            this.tsmiRotateL90.Size = new Size(136, 20);
            this.tsmiRotateL90.Text = "逆时针旋转90度";
            this.tsmiRotateL90.Click += new EventHandler(this.tsmiRotateL90_Click);
            // 
            // tsBtnBubble
            // 
            this.tsBtnBubble.AutoSize = false;
            this.tsBtnBubble.AutoToolTip = false;
            this.tsBtnBubble.CheckOnClick = true;
            this.tsBtnBubble.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsBtnBubble.Image = Resources.bubble;
            this.tsBtnBubble.ImageTransparentColor = Color.Magenta;
            this.tsBtnBubble.Margin = new Padding(2);
            this.tsBtnBubble.Name = "tsBtnBubble";
            this.tsBtnBubble.Size = new Size(22, 20);
            this.tsBtnBubble.Tag = "bubble";
            this.tsBtnBubble.Text = "bubble";
            this.tsBtnBubble.ToolTipText = "点击属性区气泡缩略图添加\r\n用鼠标移动和缩放尺寸。";
            // 
            // tsBtnText
            // 
            this.tsBtnText.AutoSize = false;
            this.tsBtnText.AutoToolTip = false;
            this.tsBtnText.CheckOnClick = true;
            this.tsBtnText.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsBtnText.Image = Resources.text;
            this.tsBtnText.ImageTransparentColor = Color.Magenta;
            this.tsBtnText.Margin = new Padding(2);
            this.tsBtnText.Name = "tsBtnText";
            this.tsBtnText.Size = new Size(22, 20);
            this.tsBtnText.Tag = "text";
            this.tsBtnText.Text = "text";
            this.tsBtnText.ToolTipText = "右键单击已输入的文字可重新编辑内容。";
            // 
            // tsBtnSelect
            // 
            this.tsBtnSelect.AutoSize = false;
            this.tsBtnSelect.CheckOnClick = true;
            this.tsBtnSelect.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsBtnSelect.Image = Resources.select;
            this.tsBtnSelect.ImageTransparentColor = Color.Magenta;
            this.tsBtnSelect.Margin = new Padding(2);
            this.tsBtnSelect.Name = "tsBtnSelect";
            this.tsBtnSelect.Size = new Size(22, 20);
            this.tsBtnSelect.Tag = "select";
            this.tsBtnSelect.Text = "select";
            this.tsBtnSelect.ToolTipText = "选中对象进行移动和尺寸缩放\r\nDel键删除对象。";
            // 
            // tsBtnPencil
            // 
            this.tsBtnPencil.AutoSize = false;
            this.tsBtnPencil.AutoToolTip = false;
            this.tsBtnPencil.CheckOnClick = true;
            this.tsBtnPencil.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsBtnPencil.Image = Resources.pencil;
            this.tsBtnPencil.ImageTransparentColor = Color.Magenta;
            this.tsBtnPencil.Margin = new Padding(2);
            this.tsBtnPencil.Name = "tsBtnPencil";
            this.tsBtnPencil.Size = new Size(22, 20);
            this.tsBtnPencil.Tag = "pencil";
            this.tsBtnPencil.Text = "pencil";
            this.tsBtnPencil.ToolTipText = "实线线条";
            // 
            // tools
            // 
            this.tools.AutoSize = false;
            this.tools.BackColor = Color.Transparent;
            this.tools.CanOverflow = false;
            this.tools.Dock = DockStyle.None;
            this.tools.GripStyle = ToolStripGripStyle.Hidden;
            this.tools.Items.AddRange(new ToolStripItem[] {
            this.tsBtnSelect,
            this.tsBtnBubble,
            this.tsBtnText,
            this.tsBtnPencil,
            this.tsBtnBrush,
            this.tsBtnLine,
            this.tsBtnEllipse,
            this.tsBtnRectangle,
            this.tsBtnRoundRec,
            this.tsBtnRotate});
            this.tools.LayoutStyle = ToolStripLayoutStyle.Flow;
            this.tools.Location = new Point(249, 70);
            this.tools.Name = "tools";
            this.tools.Padding = new Padding(0);
            this.tools.Size = new Size(52, 118);
            this.tools.TabIndex = 22;
            this.tools.ItemClicked += new ToolStripItemClickedEventHandler(this.ToolItem_Click);
            // 
            // tmrAd
            // 
            this.tmrAd.Interval = 5000;
            this.tmrAd.Tick += new EventHandler(this.tmrAd_Tick);
            // 
            // emotionCanvas
            // 
            this.emotionCanvas.AllowDrop = true;
            this.emotionCanvas.BackColor = Color.White;
            this.emotionCanvas.BlockSize = 6;
            this.emotionCanvas.BorderColor = Color.FromArgb(202, 216, 232);
            this.emotionCanvas.EmotionImage = null;
            this.emotionCanvas.ForeColor = Color.Silver;
            this.emotionCanvas.Location = new Point(7, 70);
            this.emotionCanvas.Name = "emotionCanvas";
            this.emotionCanvas.Saved = true;
            this.emotionCanvas.ShowBorder = false;
            this.emotionCanvas.ShowDefaultBackImage = false;
            this.emotionCanvas.Size = new Size(234, 234);
            this.emotionCanvas.TabIndex = 37;
            this.emotionCanvas.DragDrop += new DragEventHandler(this.emotionCanvas_DragDrop);
            this.emotionCanvas.DragEnter += new DragEventHandler(this.emotionCanvas_DragEnter);
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.DoWork += new DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // tmrCheckCon
            // 
            this.tmrCheckCon.Interval = 2000;
            this.tmrCheckCon.Tick += new EventHandler(this.tmrCheckCon_Tick);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackgroundImage = Resources.mainbg;
            this.ClientSize = new Size(308, 400);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lkLblad);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnCapture);
            this.Controls.Add(this.btnMin);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.menu);
            this.Controls.Add(this.tools);
            this.Controls.Add(this.emotionCanvas);
            this.Controls.Add(this.bubblePanl1);
            this.Controls.Add(this.textSettingPanl1);
            this.Controls.Add(this.pointSettingPanl1);
            this.Controls.Add(this.sharpSettingPanl1);
            this.DoubleBuffered = true;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "MainForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "涂鸦表情 1.0";
            this.Paint += new PaintEventHandler(this.MainForm_Paint);
            this.SizeChanged += new EventHandler(this.MainForm_SizeChanged);
            this.Shown += new EventHandler(this.MainForm_Shown);
            this.FormClosed += new FormClosedEventHandler(this.MainForm_FormClosed);
            this.KeyDown += new KeyEventHandler(this.MainForm_KeyDown);
            this.cmSave.ResumeLayout(false);
            this.menu.ResumeLayout(false);
            this.menu.PerformLayout();
            this.cmRotate.ResumeLayout(false);
            this.tools.ResumeLayout(false);
            this.tools.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// When the canvas removes a layer, the four output buttons stay enabled only while some
        /// layer remains; removing the last layer disables them all.
        /// </summary>
        private void OnLayerRemoved(EventArgs e)
        {
            ChangeButtonState(emotionCanvas.LayerList.Count>0);
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so every control exists before SetImage
        /// fills the canvas.
        /// </summary>
        public MainForm(string filePath)
            : this()
        {
            SetImage(filePath);
        }

        /// <summary>
        /// Loads a file as the canvas base image and enables the output buttons. The saved flag is
        /// left as it was.
        /// </summary>
        public void SetImage(string filePath)
        {
            //记住当前打开表情文件路径，如果以后用户选择“另存”则让用户选择保存路径，否则以该路径作为保存路径（即覆盖原表情）。
            openFilePath = filePath;
            imgStream = Functions.ReadImageStream(filePath,false);
            // Image.FromStream needs its stream to stay alive as long as the image, so the canvas
            // image gets a private copy and imgStream stays free to be replaced.
            emotionCanvas.EmotionImage = Image.FromStream(copyMemoryStream(imgStream));
            ChangeButtonState(true);
        }

        /// <summary>
        /// 更改保存，应用，预览，确定按钮状态
        /// </summary>
        /// <param name="enable"></param>
        private void ChangeButtonState(bool enable)
        {
            tsBtnSave.Enabled = enable;
            tsBtnPreview.Enabled = enable;
            btnOK.Enabled = enable;
            btnApply.Enabled = enable;
        }

        /// <summary>
        /// Returns an independent stream holding the same bytes, so several images can be built
        /// from one buffer without sharing a stream position.
        /// </summary>
        private MemoryStream copyMemoryStream(MemoryStream stream)
        {
            MemoryStream newStream = new MemoryStream();
            // WriteTo copies the whole buffer, whatever the source's current position is. The copy
            // is rewound so an image can be read from its start.
            stream.WriteTo(newStream);
            newStream.Position = 0;
            return newStream;
        }

        /// <summary>
        /// 保存到文件
        /// </summary>
        /// <returns></returns>
        private bool SaveFile()
        {
            emotionCanvas.UpdateAllEdit();

            SaveFileDialog fileDialog = new SaveFileDialog();
            fileDialog.Title = "保存表情";
            fileDialog.Filter = "GIF图像(*.gif)|*.gif|JPEG图像(*.jpg)|*.jpg|BMP图像(*.bmp)|*.bmp|PNG图像(*.png)|*.png";
            fileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            if (fileDialog.ShowDialog() == DialogResult.OK)
            {
                return Save(fileDialog.FileName, true);
            }
            return false;
        }

        /// <summary>
        /// 保存到指定路径
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="checkExt"></param>
        /// <returns>false-文件没有写成</returns>
        private bool Save(string filePath, bool checkExt)
        {
            string ext = ".gif";

            if (checkExt)
            {
                ext = Path.GetExtension(filePath).ToLower();
            }

            // Every branch below reads frameList[0], so this relies on GetFrameList returning at
            // least one frame.
            List<GifFrame> frameList = emotionCanvas.GetFrameList(true);

            switch (ext)
            {
                case ".gif":
                    // Several frames make an animation, written by ProcessGifDialog. A single
                    // frame is written as a still GIF.
                    if (frameList.Count > 1)
                    {
                        ProcessGifDialog dialog = new ProcessGifDialog(frameList, filePath);
                        // Abort means the file could not be written, so no success may follow.
                        if (dialog.ShowDialog() == DialogResult.Abort)
                        {
                            Dialog.Show("文件保存失败！", DialogType.INFORMATION, this);
                            return false;
                        }
                    }
                    else
                    {
                        // A still GIF is first reduced to a palette by the octree quantizer, built
                        // with 255 and 8, and the quantized bitmap is what gets saved.
                        OctreeQuantizer quantizer = new OctreeQuantizer(255, 8);
                        Bitmap quantizedImage = quantizer.Quantize(frameList[0].Image);
                        quantizedImage.Save(filePath, ImageFormat.Gif);
                    }
                    break;
                case ".bmp":
                    // BMP, JPEG and PNG are single-image formats here, so only the first frame is
                    // written; later animation frames are dropped.
                    SaveImage(frameList[0].Image, filePath, ImageFormat.Bmp);
                    break;
                case ".jpg":
                case ".jpeg":
                    SaveImage(frameList[0].Image, filePath, ImageFormat.Jpeg);
                    break;
                case ".png":
                    SaveImage(frameList[0].Image, filePath, ImageFormat.Png);
                    break;
            }
            return true;
        }

        /// <summary>
        /// 在临时目录保存当前编辑的表情，使用随机文件名；
        /// 并返回保存的文件名。
        /// 多于一帧时保存为GIF动画，只有一帧就保存为静止表情。
        /// </summary>
        /// <returns></returns>
        private string SaveTempImage(bool hasWater)
        {
            emotionCanvas.UpdateAllEdit();
            string fileName = Functions.GetRandomFileName();

            List<GifFrame> frameList = emotionCanvas.GetFrameList(hasWater);

            if (frameList.Count > 1)
            {
                fileName = fileName + ".gif";
                ProcessGifDialog dialog = new ProcessGifDialog(frameList, fileName);
                dialog.ShowDialog();
            }
            else
            {
                fileName = fileName + ".jpg";
                SaveImage(frameList[0].Image, fileName, ImageFormat.Jpeg);
            }

            return fileName;
        }

        /// <summary>
        /// 保存图像
        /// </summary>
        /// <param name="img">内存中的图像</param>
        /// <param name="savePath">保存路径</param>
        /// <param name="format">图像格式</param>
        private void SaveImage(Image img, string savePath, ImageFormat format)
        {
            if (format == ImageFormat.Png)
            {
                img.Save(savePath, format);
            }
            else
            {
                using (Bitmap baseBit = new Bitmap(img))
                {
                    using (Graphics g = Graphics.FromImage(baseBit))
                    {
                        g.Clear(Color.White);
                        g.DrawImage(img, new Point(0, 0));
                    }
                    baseBit.Save(savePath, format);
                }
            }
        }

        #region event handler
        /// <summary>
        /// Dispatches on the clicked item's Text, which must match the strings set in
        /// InitializeComponent.
        /// </summary>
        private void MenuItem_Click(object sender, ToolStripItemClickedEventArgs e)
        {
            menu.Focus();
            switch (e.ClickedItem.Text)
            {
                case "open":
                    // Unsaved work triggers a prompt. The open dialog follows whether or not the
                    // save went through or was cancelled.
                    if (!emotionCanvas.Saved)
                    {
                        if (Dialog.Show("表情未保存，是否保存？", DialogType.QUERY, this) == DialogResult.OK)
                        {
                            SaveFile();
                        }
                    }
                    OpenFileDialog dialog = new OpenFileDialog();
                    dialog.Title = "选择表情文件";
                    dialog.DefaultExt = "gif";
                    dialog.Filter = "图像文件|*.gif;*.jpg;*.jpeg;*.bmp;*.png|GIF图像|*.gif|JPEG图像|*.jpg;*.jpeg|BMP位图|*.bmp|PNG图像|*.png";
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        SetImage(dialog.FileName);
                    }
                    break;
                case "save":
                    // Item bounds are relative to the menu strip, so the strip's offset is added
                    // before converting to screen coordinates; the save menu then opens right
                    // under the button.
                    cmSave.Show(this.PointToScreen(new Point(e.ClickedItem.Bounds.Left + menu.Left, e.ClickedItem.Bounds.Bottom + menu.Top)));
                    break;
                case "record":
                    DirectX.Capture.Filters filter;
                    try
                    {
                        // Building the filter collection enumerates capture devices. A failure
                        // here is reported as a missing camera and ends the handler.
                        filter = new DirectX.Capture.Filters();
                    }
                    catch(Exception ex)
                    {
                        Console.Write(ex.Message);
                        Dialog.Show("未找到视频设备，请检查连接是否正常！", DialogType.INFORMATION, this);
                        return;
                    }

                    if (filter != null)
                    {
                        // Always records from the first video input device in the list.
                        RecordForm recordForm = new RecordForm(filter.VideoInputDevices[0]);
                        if (recordForm.ShowDialog() == DialogResult.OK)
                        {
                            switch (recordForm.CapType)//获取拍摄图像或者录像
                            {
                                case CaptureType.GRABSHOT:
                                    // A snapshot becomes a new image layer centred on the canvas;
                                    // for example, a 160-pixel-wide image on the 234-pixel canvas
                                    // gets x = (234 - 160) / 2 = 37.
                                    ImageLayer layer = new ImageLayer(recordForm.CaptureImage);
                                    int x = (emotionCanvas.Width - layer.LayerImage.Width) / 2;
                                    int y = (emotionCanvas.Width - layer.LayerImage.Height) / 2;
                                    layer.LayerArea = new Rectangle(new Point(x, y), layer.LayerImage.Size);
                                    layer.Type = LayerType.IMAGE;
                                    emotionCanvas.AddLayer(layer);
                                    break;
                                case CaptureType.RECORD:
                                    // A recording replaces the whole base image instead of adding
                                    // a layer. The result counts as unsaved and no longer tied to
                                    // an opened file.
                                    emotionCanvas.EmotionImage = recordForm.CaptureImage;
                                    saved = false;
                                    openFilePath = string.Empty;
                                    break;
                            }
                        }
                    }
                    break;
                case "undo":
                    emotionCanvas.CanvasHistory.Undo();
                    break;
                case "redo":
                    emotionCanvas.CanvasHistory.Redo();
                    break;
                case "preview":
                    // An open edit is committed first, so it clears saved and shows in the preview.
                    emotionCanvas.UpdateAllEdit();
                    // When nothing changed since the last export, the cached stream and temp file
                    // are shown again without re-exporting.
                    if (saved)
                    {
                        PreviewForm.Show(Image.FromStream(copyMemoryStream(imgStream)), tempFilePath);
                    }
                    else
                    {
                        if (emotionCanvas.LayerList.Count > 0)//有图层才预览，不然不预览.
                        {
                            // Two exports are made: the one passed true becomes the previewed temp
                            // file, and the one passed false is read back into imgStream. Both
                            // happen before saved is set.
                            tempFilePath = SaveTempImage(true);
                            imgStream = Functions.ReadImageStream(SaveTempImage(false), true);
                            saved = true;
                            PreviewForm.Show(Image.FromStream(copyMemoryStream(imgStream)), tempFilePath);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Commits edits, and when needed exports the canvas as Preview does. The exported image
        /// then becomes the new canvas base image, and the temp file path goes to the clipboard for
        /// pasting.
        /// </summary>
        private void btnApply_Click(object sender, System.EventArgs e)
        {
            // An open edit is committed first, so it clears saved and is applied too.
            emotionCanvas.UpdateAllEdit();
            if (saved)
            {
                // With no new change there is nothing further to apply, so Apply is disabled until
                // the history marks the canvas unsaved again.
                btnApply.Enabled = false;
                emotionCanvas.EmotionImage = Image.FromStream(copyMemoryStream(imgStream));
            }
            else 
            {
                if (emotionCanvas.LayerList.Count > 0)//有图层才粘贴表情,不然不应用.
                {
                    tempFilePath = SaveTempImage(true);
                    imgStream = Functions.ReadImageStream(SaveTempImage(false),true);
                    saved = true;
                    emotionCanvas.EmotionImage = Image.FromStream(copyMemoryStream(imgStream));
                }
            }

            // Save becomes available after an apply even if no layers existed.
            tsBtnSave.Enabled = true;

            Functions.CopyToClipboard(tempFilePath);
            Dialog.Show("你现在可以在聊天框中粘贴表情了！",1500,this);
        }

        /// <summary>
        /// Exports only when the canvas changed since the last export, copies the temp file path to
        /// the clipboard and closes. MainForm_FormClosed then deletes every temp file except
        /// tempFilePath, so the copied file survives.
        /// </summary>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            // An open edit is committed first, so it clears saved and is copied too.
            emotionCanvas.UpdateAllEdit();
            if (!saved)
            {
                tempFilePath = SaveTempImage(true);
            }
            Functions.CopyToClipboard(tempFilePath);
            Dialog.Show("表情复制成功！",2000, this);
            this.Close();
        }

        /// <summary>
        /// A loaded file is overwritten in place after confirmation, and its own extension picks
        /// the format. Otherwise the user is asked for a path.
        /// </summary>
        private void tsmiSave_Click(object sender, EventArgs e)
        {
            if (openFilePath != string.Empty)
            {
                if (Dialog.Show("是否覆盖原文件？", DialogType.QUERY,this) == DialogResult.OK)
                {
                    if (Save(openFilePath, true))
                        Dialog.Show("文件保存成功！", 800, this);
                }
            }
            else
            {
                if (SaveFile())
                {
                    Dialog.Show("文件保存成功！", 800, this);
                }
            }
        }

        private void tsmiSaveAs_Click(object sender, EventArgs e)
        {
            if (SaveFile())
            {
                Dialog.Show("文件保存成功！", 800, this);
            }
        }

        /// <summary>
        /// Stores the current emoticon in the box through Functions.SaveToBox, re-exporting first
        /// when the canvas changed.
        /// </summary>
        private void tsmiSaveToBox_Click(object sender, EventArgs e)
        {
            // An open edit is committed first; it clears saved, so the box gets it too.
            emotionCanvas.UpdateAllEdit();
            string tip = string.Empty;

            if (saved)
            {
                 tip = Functions.SaveToBox("涂鸦", "新建", tempFilePath);
            }
            else 
            {
                if (emotionCanvas.LayerList.Count > 0)//有图层才保存表情,不然不应用.
                {
                    tempFilePath = SaveTempImage(true);
                    imgStream = Functions.ReadImageStream(SaveTempImage(false), true);
                    saved = true;
                    tip = Functions.SaveToBox("涂鸦", "新建", tempFilePath);
                }
            }
            // An empty tip after a store is taken as success, and the canvas is reloaded from
            // imgStream. With nothing stored (no layers) nothing is reloaded.
            if (tip != string.Empty)
            {
                Dialog.Show(tip, DialogType.INFORMATION, this);
            }
            else if (saved)
            {
                emotionCanvas.EmotionImage = Image.FromStream(copyMemoryStream(imgStream));
            }
        }
        /// <summary>
        /// 处理工具栏单击动作
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">参数</param>
        private void ToolItem_Click(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem.Text == "rotate")
            {
                cmRotate.Show(this.PointToScreen(new Point(e.ClickedItem.Bounds.Left + tools.Left,
                    e.ClickedItem.Bounds.Bottom + tools.Top)));
                return;
            }

            if (currentTool != null)
                currentTool.Deactivate();

            switch (e.ClickedItem.Text)
            {
                case "select":
                    SelectTool selectTool = new SelectTool(emotionCanvas);
                    selectTool.Activate();
                    currentTool = selectTool;
                    break;
                case "bubble":
                    BubbleTool bubbleTool = new BubbleTool(emotionCanvas, bubblePanl1);
                    bubbleTool.Activate();
                    currentTool = bubbleTool;
                    break;
                case "text":
                    TextTool textTool = new TextTool(emotionCanvas);
                    textTool.Activate();
                    currentTool = textTool;
                    textSettingPanl1.Tool = textTool;
                    break;
                case "pencil":
                    PencilTool pencilTool = new PencilTool(emotionCanvas);
                    pencilTool.Activate();
                    currentTool = pencilTool;
                    pointSettingPanl1.Tool = pencilTool;
                    pointSettingPanl1.SetLineSize(1);
                    break;
                case "brush":
                    BrushTool brushTool = new BrushTool(emotionCanvas);
                    brushTool.Activate();
                    currentTool = brushTool;
                    pointSettingPanl1.Tool = brushTool;
                    pointSettingPanl1.SetLineSize(5);
                    break;
                case "line":
                    LineTool lineTool = new LineTool(emotionCanvas);
                    lineTool.Activate();
                    currentTool = lineTool;
                    pointSettingPanl1.Tool = lineTool;
                    pointSettingPanl1.SetLineSize(1);
                    break;
                case "rectangle":
                    RectangleTool rectangleTool = new RectangleTool(emotionCanvas);
                    rectangleTool.Activate();
                    currentTool = rectangleTool;
                    sharpSettingPanl1.Tool = rectangleTool;
                    break;
                case "ellipse":
                    EllipseTool ellipseTool = new EllipseTool(emotionCanvas);
                    ellipseTool.Activate();
                    currentTool = ellipseTool;
                    sharpSettingPanl1.Tool = ellipseTool;
                    break;
                case "roundRec":
                    RoundRectangleTool roundRectangleTool = new RoundRectangleTool(emotionCanvas);
                    roundRectangleTool.Activate();
                    currentTool = roundRectangleTool;
                    sharpSettingPanl1.Tool = roundRectangleTool;
                    break;

            }

            // The select tool has no drawing settings, so all four settings panels are disabled
            // for it and re-enabled for any other tool.
            if (currentTool is SelectTool)
            {
                pointSettingPanl1.Enabled = false;
                sharpSettingPanl1.Enabled = false;
                textSettingPanl1.Enabled = false;
                bubblePanl1.Enabled = false;
            }
            else
            {
                pointSettingPanl1.Enabled = true;
                sharpSettingPanl1.Enabled = true;
                textSettingPanl1.Enabled = true;
                bubblePanl1.Enabled = true;
            }
        }

        private void tsmiRotateL90_Click(object sender, EventArgs e)
        {
            // Rotate values in RotateFlipType turn clockwise, so 270 degrees clockwise gives the
            // 90-degree counter-clockwise turn this item offers.
            RotateFlip(RotateFlipType.Rotate270FlipNone);
        }

        private void tsmiRotateR90_Click(object sender, EventArgs e)
        {
            RotateFlip(RotateFlipType.Rotate90FlipNone);
        }

        private void tsmiRotate180_Click(object sender, EventArgs e)
        {
            RotateFlip(RotateFlipType.Rotate180FlipNone);
        }

        private void tsmiFlipH_Click(object sender, EventArgs e)
        {
            // RotateNoneFlipX mirrors left to right, as the item text "水平翻转" (horizontal) says.
            RotateFlip(RotateFlipType.RotateNoneFlipX);
        }

        private void tsmiFlipV_Click(object sender, EventArgs e)
        {
            // Rotate180FlipX gives the same result as RotateNoneFlipY, an upside-down mirror, as the
            // item text "垂直翻转" (vertical) says.
            RotateFlip(RotateFlipType.Rotate180FlipX);
        }

        /// <summary>
        /// Applies to the active layer only when it is an image, text, bubble or emoticon layer;
        /// other layer types are left untouched. The action is executed, then recorded in the
        /// canvas history so Undo can reverse it, and the canvas is repainted.
        /// </summary>
        private void RotateFlip(RotateFlipType rotateFlipType)
        {
            if (emotionCanvas.ActivedLayer != null)
            {
                switch (emotionCanvas.ActivedLayer.Type)
                {
                    case LayerType.IMAGE:
                    case LayerType.TEXT:
                    case LayerType.BUBBLE:
                    case LayerType.EMOTION:
                        ICommand action = new RotateAction(
                            emotionCanvas.ActivedLayer, rotateFlipType);
                        action.Execute();
                        emotionCanvas.CanvasHistory.InsertAction(action);
                        emotionCanvas.Invalidate();
                        break;
                }
            }
        }



        /// <summary>
        /// 截图工具
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCapture_Click(object sender, EventArgs e)
        {
            isCapture = true;
            this.WindowState = FormWindowState.Minimized;
        }

        /// <summary>
        /// 发生某个操作时的事件处理函数
        /// </summary>
        /// <param name="he">HistoryChangedEventArgs: 参数</param>
        private void OnHistoryChanged(HistoryChangedEventArgs he)
        {
            tsBtnUndo.Enabled = he.CanUndo;
            tsBtnRedo.Enabled = he.CanRedo;
            saved = false;
            ChangeButtonState(emotionCanvas.LayerList.Count > 0);
        }

        /// <summary>
        /// 发生撤销或重做操作时的事件处理函数
        /// </summary>
        /// <param name="he">HistoryUndoRedoEventArgs: 参数</param>
        private void OnHistoryUndoRedo(HistoryUndoRedoEventArgs he)
        {
            tsBtnUndo.Enabled = he.CanUndo;
            tsBtnRedo.Enabled = he.CanRedo;
            saved = false;
            ChangeButtonState(emotionCanvas.LayerList.Count > 0);
        }



        private void btnExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnMin_Click(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Minimized;
        }
        #endregion

        #region 拖拽表情
        /// <summary>
        /// 对拖放过来的数据进行处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void emotionCanvas_DragDrop(object sender, DragEventArgs e)
        {

            string fileName = string.Empty;

            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                fileName = ((string[])e.Data.GetData(DataFormats.FileDrop))[0];
            }
            else if (e.Data.GetDataPresent("QQ_RichEdit_Format"))
            {
                MemoryStream ms = e.Data.GetData("QQ_RichEdit_Format", true) as MemoryStream;
                byte[] data = new byte[ms.Length];
                ms.Read(data, 0, data.Length);
                string qqFormat = Encoding.Default.GetString(data);
                ms.Close();

                fileName = Functions.GetFPathFormQQFmt(qqFormat);
            }

            if (fileName != string.Empty)
            {
                SetImage(fileName);
            }

        }

        /// <summary>
        /// 对拖入的数据类型进行验证
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void emotionCanvas_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string fileName = ((string[])e.Data.GetData(DataFormats.FileDrop))[0];
                string ext = Path.GetExtension(fileName).ToLower();

                if (ext == ".gif" || ext == ".jpg" || ext == ".jpeg" || ext == ".bmp" || ext == ".png")
                    e.Effect = DragDropEffects.Copy | DragDropEffects.Link;
            }
            else if (e.Data.GetDataPresent("QQ_RichEdit_Format"))
            {
                e.Effect = DragDropEffects.Copy;
            }
        }

        #endregion

        /// <summary>
        /// Paints the caption itself: the window icon scaled to 16x16 at (9, 6) and the window text
        /// in bold at (30, 8).
        /// </summary>
        private void MainForm_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            g.InterpolationMode = InterpolationMode.High;
            using (Bitmap iconBit = Icon.ToBitmap())
                g.DrawImage(iconBit, new Rectangle(9, 6, 16, 16), new Rectangle(0, 0, iconBit.Width, iconBit.Height), GraphicsUnit.Pixel);

            using (SolidBrush brush = new SolidBrush(Color.FromArgb(58, 70, 85)))
            using (Font font = new System.Drawing.Font(this.Font.FontFamily, this.Font.Size, FontStyle.Bold))
                g.DrawString(this.Text, font, brush, new PointF(30, 8));
        }

        /// <summary>
        /// Runs the capture started by btnCapture_Click. A captured bitmap found on the clipboard
        /// is added as a layer fitted to the canvas by CalcImageArea and centred. isCapture is
        /// cleared before the window is restored, because restoring raises SizeChanged again and
        /// would otherwise capture twice.
        /// </summary>
        private void MainForm_SizeChanged(object sender, EventArgs e)
        {
            if (isCapture)
            {
                if (CameraSubArea(IntPtr.Zero))
                {
                    IDataObject iData = Clipboard.GetDataObject();
                    if (iData.GetDataPresent("System.Drawing.Bitmap", true))
                    {
                        Image img = iData.GetData("System.Drawing.Bitmap") as Bitmap;
                        ImageLayer layer = new ImageLayer(img);
                        layer.LayerArea = Functions.CalcImageArea(img, new Rectangle(0, 0, emotionCanvas.Width, emotionCanvas.Height), ContentAlignment.MiddleCenter);
                        emotionCanvas.AddLayer(layer);
                    }
                }
                isCapture = false;
                this.WindowState = FormWindowState.Normal;
            }
        }


        #region
        /// <summary>
        /// KeyPreview routes keys here first. Ctrl+S and Ctrl+B act as Save and Save As, but only
        /// while the Save button is enabled.
        /// </summary>
        private void MainForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && tsBtnSave.Enabled)
            {
                switch (e.KeyCode)
                {
                    case Keys.S:
                        tsmiSave_Click(sender, EventArgs.Empty);
                        break;
                    case Keys.B:
                        tsmiSaveAs_Click(sender, EventArgs.Empty);
                        break;
                }
            }
        }

        /// <summary>
        /// Clears the temp folder except the file whose path may still be on the clipboard, then
        /// ends the whole application.
        /// </summary>
        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            string tempPath = Path.Combine(Application.StartupPath, "temp");
            if (Directory.Exists(tempPath))
            {
                string[] files = Directory.GetFiles(tempPath);
                foreach (string file in files)
                {
                    if (file != tempFilePath)
                        File.Delete(file);
                }
            }
            Application.Exit();
        }
        #endregion


        /// <summary>
        /// Only an absolute http or https link is handed to the shell; anything else is ignored.
        /// </summary>
        private void lkLblad_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Uri uri;
            if (Uri.TryCreate(strURL, UriKind.Absolute, out uri)
                && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
            {
                Process.Start(strURL);
            }
        }

        /// <summary>
        /// Rotation pauses while the pointer is over the link, so the text and the link it opens
        /// stay paired.
        /// </summary>
        private void lkLblad_MouseEnter(object sender, EventArgs e)
        {
            tmrAd.Stop();
        }

        private void lkLblad_MouseLeave(object sender, EventArgs e)
        {
            tmrAd.Start();
        }

        /// <summary>
        /// Shows the next "text|link" entry and wraps the index: with two entries it goes 0, 1, 0,
        /// and so on.
        /// </summary>
        private void tmrAd_Tick(object sender, EventArgs e)
        {
            string[] strArr = URLList[currentIndex].Split('|');
            lkLblad.Text = strArr[0];
            strURL = strArr[1];
            currentIndex++;
            if (currentIndex == URLList.Count)
                currentIndex = 0;
        }

        #region DownLoad
        /// <summary>
        /// Runs on a worker thread and stores whether the download succeeded.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            isConnection = Functions.DownLoadFile("http://www.sticker-portal.example/box/TuYaGG.txt");
        }

        /// <summary>
        /// BackgroundWorker raises this on the UI thread. The timer is stopped while the list is
        /// rebuilt from the comma-separated file, so "a|x,b|y" becomes two entries, and it restarts
        /// from the first entry.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (File.Exists(Functions.ggPath))
            {
                tmrAd.Stop();
                StreamReader sr = new StreamReader(Functions.ggPath, System.Text.Encoding.Default);
                string strData = sr.ReadToEnd();
                string[] strArr = strData.Split(',');
                URLList.Clear();
                currentIndex = 0;
                foreach (string s in strArr)
                {
                    URLList.Add(s);
                }
                sr.Close();
                if (URLList.Count > 0)
                    tmrAd.Start();
            }
        }
        #endregion

        /// <summary>
        /// Toggling TopMost brings the window to the front without keeping it on top. Temp files
        /// left from earlier runs are deleted, with failures only logged. The link rotation then
        /// starts with two built-in entries while the download runs.
        /// </summary>
        private void MainForm_Shown(object sender, EventArgs e)
        {
            this.TopMost = true;
            this.Activate();
            this.TopMost = false;

            //删除激活遗留下的缓存
            string dirPath = Path.Combine(Application.StartupPath, "temp");
            if (Directory.Exists(dirPath)) 
            {
                try
                {
                    string[] filesPath = Directory.GetFiles(dirPath);
                    foreach (string path in filesPath)
                    {
                        File.Delete(path);
                    }
                }
                catch (Exception ex) 
                {
                    Console.Write(ex.Message);
                }
            }


            URLList = new List<string>();
            URLList.Add("欢迎使用表情涂鸦1.0|http://www.sticker-portal.example");
            URLList.Add("QQ表情宝盒，QQ表情随心用|http://www.sticker-portal.example");
            tmrAd.Start();
            backgroundWorker1.RunWorkerAsync();
            
        }

        /// <summary>
        /// Each tick starts another download run through the same background worker.
        /// </summary>
        private void tmrCheckCon_Tick(object sender, EventArgs e)
        {
            this.backgroundWorker1.RunWorkerAsync();
        }
    }
}
