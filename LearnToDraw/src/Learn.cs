/*
 * Runs the main window of a drawing course and wires its tab list, cell-grid view, drawing
 * surface, toolbar and menus to per-tab TabData objects that hold bitmaps, grid position, zoom
 * state and scores. Picking a tab disposes the loaded bitmaps, loads the new tab's data for the
 * active user (always users.Item(0)) and lays out either image controls or a text page. Drawing
 * edits, zoom, moves and score updates all work on tabs[mainTabId][tabId], so those two fields
 * must always name a loaded, non-null tab. Drawings and scores are written under the user's folder
 * in My Documents, and resizing rescales every control from a layout captured once at load.
 */
namespace Learn_To_Draw
{
  using System;
  using System.Drawing;
  using System.ComponentModel;
  using System.Windows.Forms;
  using System.IO;
  using GrayIris.Utilities;
  using SimilarityCs;
  using License = License.License;

  /// <summary>
  /// Learn.cs
  /// Drawing for beginners.
  /// </summary>
  public partial class Learn : System.Windows.Forms.Form
  {
    /// <summary>
    /// Window message ids this form checks in WndProc.
    /// </summary>
    public enum Msg : int
    {
	    WM_GETDLGCODE = 0x0087,
    }
		
    /// <summary>
    /// Flags that can be combined into the WM_GETDLGCODE result; WndProc ORs two of them into the
    /// default answer.
    /// </summary>
    public enum DialogCodes : int 
    { 
	    DLGC_WANTARROWS = 0x0001,     /* Control wants arrow keys */ 
	    DLGC_WANTTAB = 0x0002,          /* Control wants tab keys */ 
	    DLGC_WANTALLKEYS = 0x0004,    /* Control wants all keys (raw WM_KEYDOWN/UP mesages) */ 
	    DLGC_WANTMESSAGE = 0x0004,    /* Control wants raw WM_KEYDOWN/UP messages (same as DLGC_WANTALLKEYS) */ 
	    DLGC_HASSETSEL = 0x0008,        /* EM_SETSEL messages */ 
	    DLGC_DEFPUSHBUTTON = 0x0010,    /* Default pushbutton */ 
	    DLGC_UNDEFPUSHBUTTON = 0x0020,  /* Non-default pushbutton */ 
	    DLGC_RADIOBUTTON = 0x0040,      /* Radio button */ 
	    DLGC_WANTCHARS = 0x0080,        /* WM_CHAR messages */ 
	    DLGC_STATIC = 0x0100,           /* Static item: don't include */ 
	    DLGC_BUTTON = 0x2000,           /* Button item: can be checked */  
    } 
    
    /// <summary>
    /// Learner profiles; Item(0) is the active learner in every handler, and ToStorage persists
    /// changes.
    /// </summary>
    Users users;
    /// <summary>
    /// Default purchase address. The constructor replaces it when the license helper reports a
    /// nonempty one, and the Buy License item and the expired form use it.
    /// </summary>
    private string myLicenseURL = "http://www.vendor.example/products/license.html";
    /// <summary>
    /// Passed to License.CheckTrial as the trial allowance in lblUpdateScore_Click.
    /// </summary>
    private short TrialContours = 50;
    /// <summary>
    /// Form size divided by the designer size, updated on resize. Because MinimumSize equals the
    /// designer size, it is at least 1 once resizing is enabled.
    /// </summary>
    private float currentScaleX = 1;
    private float currentScaleY = 1;
    /// <summary>
    /// Current pencil width in pixels, set from the combo box as SelectedIndex + 1.
    /// </summary>
    private int pencilWidth = 2;
    /// <summary>
    /// Eraser width as chosen in the combo box. It is divided by the tab's scale before being
    /// passed to SetMode.
    /// </summary>
    private int eraserWidth = 2;
    /// <summary>
    /// Pixels of drawing control moved per arrow key or arrow button. MoveXY converts them to
    /// bitmap pixels.
    /// </summary>
    private int moveStep = 5;
    /// <summary>
    /// Zoom factor passed to TabData.Zoom when zooming in. Zooming out passes its inverse, 1/0.8 =
    /// 1.25.
    /// </summary>
    private double zoomStep = 0.8;	
    private double initialWidth = 1;
    private double initialHeight = 1;
    /// <summary>
    /// Designer-time outer size of the form. The layout captured in origLayout is expressed in
    /// these units.
    /// </summary>
    private int formDesignerWidth = 640;
    private int formDesignerHeight = 480;
    /// <summary>
    /// Share of image exercises scoring 80 or more, rounded to two decimals by DisplayProgress. The
    /// trial check reads it.
    /// </summary>
    private float progress = 0;
    /// <summary>
    /// The same jagged array tabsControl holds, indexed [mainTabId][tabId]. Entries can be null and
    /// are skipped in the loops.
    /// </summary>
    private TabData[][] tabs;
    /// <summary>
    /// Stays false until Learn_Load fills origLayout, so SizeChanged events raised during
    /// InitializeComponent do not index an empty layout.
    /// </summary>
    private bool canResize = false;
    /// <summary>
    /// Indices of the open tab, kept in step with tabsControl and saved to the learner profile.
    /// </summary>
    private int mainTabId;
    private int tabId;
    /// <summary>
    /// Designer-scale bounds of each control, indexed like this.Controls. The order of Controls
    /// must not change after Load or the indices no longer match.
    /// </summary>
    private Rectangle[] origLayout;

    // Toolbar
    private PictureBox pbxSave;
    private PictureBox pbxZoomIn;
    private PictureBox pbxZoomOut;
    private PictureBox pbxPencil;
    private PictureBox pbxEraser;
    private PictureBox pbxLeft;
    private PictureBox pbxRight;
    private PictureBox pbxDown;
    private PictureBox pbxUp;

    // Main controls
    private CellsControl cellsControl;
    private FlatComboBox cboPencilWidth;
    private FlatComboBox cboEraserWidth;
    private MainMenu mainMenu1;
    private MenuItem menuItem1;
    private MenuItem menuItem2;
    private MenuItem menuItem3;
    private MenuItem menuItem4;
    private PictureBox pbxClearAll;
    private DrawingControl drawingControl;
    private Label lblCourseProgress;
    private Label lblDrawingProgress;
    private Label lblCellProgress;
    private MenuItem menuItem5;
    private MenuItem menuItem6;
    private MenuItem menuItem7;
    private MenuItem menuItem8;
    private Label lblUser;
    private Label lblUpdateScore;
    private Label lblOpenCell;
    private Label lblDrawing;
    private ProgressBar pgbProgress;

    // Course controls
    private RichTextBox rtbText;
    private PictureBox pbxIllustration;

    private TabsControl tabsControl;
    private MenuItem menuItem9;
    private MenuItem menuItem10;
    private MenuItem menuItem11;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;
  
    /// <summary>
    /// Profiles are loaded before InitializeComponent, but lblUser can only be filled after it
    /// because the label is created there. The combo boxes are added after the designer controls,
    /// so Learn_Load captures them in origLayout too.
    /// </summary>
    public Learn()
    {
      // Reads the stored learner profiles; users.Item(0) is used as the current learner from here
      // on.
      users = Users.FromStorage();

      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();
      lblUser.Text = "User " + users.Item(0).GetName();
      InitializeComboBoxes();
      // Double buffering with all painting in WM_PAINT reduces flicker when the scaled controls
      // redraw.
      SetStyle(ControlStyles.DoubleBuffer | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true); 

	    // Custom events from the child controls come in here. Tab clicks, drawing-surface zoom
	    // clicks, cell clicks and reference zoom clicks each call back into this form.
	    tabsControl.OnClicked += new TabsControl.EventHandler(tabsControl_Click);
	    tabs = tabsControl.tabs;
      drawingControl.ZoomClick += new DrawingControl.EventHandler(this.zoomDrawingControl_Click);
      cellsControl.CellsClick += new CellsControl.EventHandler(this.changeCellsControl_Click);
      cellsControl.referenceControl.ReferenceZoomClick += new ReferenceControl.EventHandler(this.referenceZoom_Click);
      // Set the product details for "License" object

	    License.CompanyName = Application.CompanyName;
	    License.ProductName = Application.ProductName;
	    License.Key1 = 0x1B;
	    License.Key2 = 0x1C;
	    License.Key3 = 0x1D;

	    // Check the regnow license values
      RegNow regnowLicense = new RegNow();
      // A nonempty purchase address from the license helper overrides the default in myLicenseURL.
      if (regnowLicense.RegNowBuyURL != "")
				myLicenseURL = regnowLicense.RegNowBuyURL;
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // components is only created by the designer when needed, so it can be null here.
      if(disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

		#region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Learn));
			this.pbxZoomIn = new System.Windows.Forms.PictureBox();
			this.pbxSave = new System.Windows.Forms.PictureBox();
			this.pbxZoomOut = new System.Windows.Forms.PictureBox();
			this.pbxPencil = new System.Windows.Forms.PictureBox();
			this.pbxEraser = new System.Windows.Forms.PictureBox();
			this.pbxLeft = new System.Windows.Forms.PictureBox();
			this.pbxRight = new System.Windows.Forms.PictureBox();
			this.pbxDown = new System.Windows.Forms.PictureBox();
			this.pbxUp = new System.Windows.Forms.PictureBox();
			this.cellsControl = new CellsControl();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.menuItem8 = new System.Windows.Forms.MenuItem();
			this.menuItem7 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.menuItem9 = new System.Windows.Forms.MenuItem();
			this.menuItem10 = new System.Windows.Forms.MenuItem();
			this.menuItem11 = new System.Windows.Forms.MenuItem();
			this.pbxClearAll = new System.Windows.Forms.PictureBox();
			this.drawingControl = new DrawingControl();
			this.lblCourseProgress = new System.Windows.Forms.Label();
			this.lblDrawingProgress = new System.Windows.Forms.Label();
			this.lblCellProgress = new System.Windows.Forms.Label();
			this.lblUser = new System.Windows.Forms.Label();
			this.lblUpdateScore = new System.Windows.Forms.Label();
			this.lblOpenCell = new System.Windows.Forms.Label();
			this.lblDrawing = new System.Windows.Forms.Label();
			this.pgbProgress = new System.Windows.Forms.ProgressBar();
			this.rtbText = new System.Windows.Forms.RichTextBox();
			this.pbxIllustration = new System.Windows.Forms.PictureBox();
			this.tabsControl = new TabsControl();
			this.SuspendLayout();
			// 
			// pbxZoomIn
			// 
			this.pbxZoomIn.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.pbxZoomIn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pbxZoomIn.Image = ((System.Drawing.Image)(resources.GetObject("pbxZoomIn.Image")));
			this.pbxZoomIn.Location = new System.Drawing.Point(424, 386);
			this.pbxZoomIn.Name = "pbxZoomIn";
			this.pbxZoomIn.Size = new System.Drawing.Size(20, 18);
			this.pbxZoomIn.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pbxZoomIn.TabIndex = 20;
			this.pbxZoomIn.TabStop = false;
			this.pbxZoomIn.Click += new System.EventHandler(this.pbxZoomIn_Click);
			// 
			// pbxSave
			// 
			this.pbxSave.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.pbxSave.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pbxSave.Image = ((System.Drawing.Image)(resources.GetObject("pbxSave.Image")));
			this.pbxSave.Location = new System.Drawing.Point(509, 386);
			this.pbxSave.Name = "pbxSave";
			this.pbxSave.Size = new System.Drawing.Size(18, 18);
			this.pbxSave.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pbxSave.TabIndex = 34;
			this.pbxSave.TabStop = false;
			this.pbxSave.Click += new System.EventHandler(this.pbxSave_Click);
			this.pbxSave.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pbxSave_MouseUp);
			this.pbxSave.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pbxSave_MouseDown);
			// 
			// pbxZoomOut
			// 
			this.pbxZoomOut.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.pbxZoomOut.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pbxZoomOut.Image = ((System.Drawing.Image)(resources.GetObject("pbxZoomOut.Image")));
			this.pbxZoomOut.Location = new System.Drawing.Point(448, 386);
			this.pbxZoomOut.Name = "pbxZoomOut";
			this.pbxZoomOut.Size = new System.Drawing.Size(20, 18);
			this.pbxZoomOut.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pbxZoomOut.TabIndex = 35;
			this.pbxZoomOut.TabStop = false;
			this.pbxZoomOut.Click += new System.EventHandler(this.pbxZoomOut_Click);
			// 
			// pbxPencil
			// 
			this.pbxPencil.BackColor = System.Drawing.SystemColors.Control;
			this.pbxPencil.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pbxPencil.Image = ((System.Drawing.Image)(resources.GetObject("pbxPencil.Image")));
			this.pbxPencil.Location = new System.Drawing.Point(368, 386);
			this.pbxPencil.Name = "pbxPencil";
			this.pbxPencil.Size = new System.Drawing.Size(10, 25);
			this.pbxPencil.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pbxPencil.TabIndex = 36;
			this.pbxPencil.TabStop = false;
			this.pbxPencil.Click += new System.EventHandler(this.pbxPencil_Click);
			// 
			// pbxEraser
			// 
			this.pbxEraser.BackColor = System.Drawing.SystemColors.Control;
			this.pbxEraser.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pbxEraser.Image = ((System.Drawing.Image)(resources.GetObject("pbxEraser.Image")));
			this.pbxEraser.Location = new System.Drawing.Point(400, 386);
			this.pbxEraser.Name = "pbxEraser";
			this.pbxEraser.Size = new System.Drawing.Size(10, 25);
			this.pbxEraser.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pbxEraser.TabIndex = 39;
			this.pbxEraser.TabStop = false;
			this.pbxEraser.Click += new System.EventHandler(this.pbxEraser_Click);
			// 
			// pbxLeft
			// 
			this.pbxLeft.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.pbxLeft.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pbxLeft.Image = ((System.Drawing.Image)(resources.GetObject("pbxLeft.Image")));
			this.pbxLeft.Location = new System.Drawing.Point(475, 394);
			this.pbxLeft.Name = "pbxLeft";
			this.pbxLeft.Size = new System.Drawing.Size(12, 9);
			this.pbxLeft.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pbxLeft.TabIndex = 41;
			this.pbxLeft.TabStop = false;
			this.pbxLeft.Click += new System.EventHandler(this.pbxLeft_Click);
			this.pbxLeft.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pbxLeft_MouseUp);
			this.pbxLeft.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pbxLeft_MouseDown);
			// 
			// pbxRight
			// 
			this.pbxRight.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.pbxRight.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pbxRight.Image = ((System.Drawing.Image)(resources.GetObject("pbxRight.Image")));
			this.pbxRight.Location = new System.Drawing.Point(488, 394);
			this.pbxRight.Name = "pbxRight";
			this.pbxRight.Size = new System.Drawing.Size(12, 9);
			this.pbxRight.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pbxRight.TabIndex = 42;
			this.pbxRight.TabStop = false;
			this.pbxRight.Click += new System.EventHandler(this.pbxRight_Click);
			this.pbxRight.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pbxRight_MouseUp);
			this.pbxRight.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pbxRight_MouseDown);
			// 
			// pbxDown
			// 
			this.pbxDown.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.pbxDown.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pbxDown.Image = ((System.Drawing.Image)(resources.GetObject("pbxDown.Image")));
			this.pbxDown.Location = new System.Drawing.Point(483, 402);
			this.pbxDown.Name = "pbxDown";
			this.pbxDown.Size = new System.Drawing.Size(9, 12);
			this.pbxDown.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pbxDown.TabIndex = 43;
			this.pbxDown.TabStop = false;
			this.pbxDown.Click += new System.EventHandler(this.pbxDown_Click);
			this.pbxDown.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pbxDown_MouseUp);
			this.pbxDown.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pbxDown_MouseDown);
			// 
			// pbxUp
			// 
			this.pbxUp.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.pbxUp.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pbxUp.Image = ((System.Drawing.Image)(resources.GetObject("pbxUp.Image")));
			this.pbxUp.Location = new System.Drawing.Point(483, 386);
			this.pbxUp.Name = "pbxUp";
			this.pbxUp.Size = new System.Drawing.Size(9, 12);
			this.pbxUp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pbxUp.TabIndex = 44;
			this.pbxUp.TabStop = false;
			this.pbxUp.Click += new System.EventHandler(this.pbxUp_Click);
			this.pbxUp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pbxUp_MouseUp);
			this.pbxUp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pbxUp_MouseDown);
			// 
			// cellsControl
			// 
			this.cellsControl.BackColor = System.Drawing.Color.WhiteSmoke;
			this.cellsControl.Location = new System.Drawing.Point(16, 96);
			this.cellsControl.Name = "cellsControl";
			this.cellsControl.Size = new System.Drawing.Size(280, 280);
			this.cellsControl.TabIndex = 47;
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this.menuItem1,
			this.menuItem2,
			this.menuItem9});
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 0;
			this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this.menuItem5,
			this.menuItem6,
			this.menuItem8,
			this.menuItem7});
			this.menuItem1.Text = "User";
			// 
			// menuItem5
			// 
			this.menuItem5.Index = 0;
			this.menuItem5.Text = "New User";
			this.menuItem5.Click += new System.EventHandler(this.menuItem5_Click);
			// 
			// menuItem6
			// 
			this.menuItem6.Index = 1;
			this.menuItem6.Text = "Change User";
			this.menuItem6.Click += new System.EventHandler(this.menuItem6_Click);
			// 
			// menuItem8
			// 
			this.menuItem8.Index = 2;
			this.menuItem8.Text = "Rename User";
			this.menuItem8.Click += new System.EventHandler(this.menuItem8_Click);
			// 
			// menuItem7
			// 
			this.menuItem7.Index = 3;
			this.menuItem7.Text = "Delete User";
			this.menuItem7.Click += new System.EventHandler(this.menuItem7_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 1;
			this.menuItem2.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this.menuItem3,
			this.menuItem4});
			this.menuItem2.Text = "License";
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 0;
			this.menuItem3.Text = "Buy License";
			this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 1;
			this.menuItem4.Text = "Enter License Number";
			this.menuItem4.Click += new System.EventHandler(this.menuItem4_Click);
			// 
			// menuItem9
			// 
			this.menuItem9.Index = 2;
			this.menuItem9.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this.menuItem10,
			this.menuItem11});
			this.menuItem9.Text = "Help";
			// 
			// menuItem10
			// 
			this.menuItem10.Index = 0;
			this.menuItem10.Text = "Help";
			this.menuItem10.Click += new System.EventHandler(this.menuItem10_Click);
			// 
			// menuItem11
			// 
			this.menuItem11.Index = 1;
			this.menuItem11.Text = "About";
			this.menuItem11.Click += new System.EventHandler(this.menuItem11_Click);
			// 
			// pbxClearAll
			// 
			this.pbxClearAll.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.pbxClearAll.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pbxClearAll.Image = ((System.Drawing.Image)(resources.GetObject("pbxClearAll.Image")));
			this.pbxClearAll.Location = new System.Drawing.Point(539, 386);
			this.pbxClearAll.Name = "pbxClearAll";
			this.pbxClearAll.Size = new System.Drawing.Size(12, 18);
			this.pbxClearAll.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pbxClearAll.TabIndex = 50;
			this.pbxClearAll.TabStop = false;
			this.pbxClearAll.Click += new System.EventHandler(this.pbxClearAll_Click);
			this.pbxClearAll.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pbxClearAll_MouseUp);
			this.pbxClearAll.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pbxClearAll_MouseDown);
			// 
			// drawingControl
			// 
			this.drawingControl.Location = new System.Drawing.Point(320, 96);
			this.drawingControl.Name = "drawingControl";
			this.drawingControl.Size = new System.Drawing.Size(280, 280);
			this.drawingControl.TabIndex = 52;
			// 
			// lblCourseProgress
			// 
			this.lblCourseProgress.Font = new System.Drawing.Font("Comic Sans MS", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblCourseProgress.ForeColor = System.Drawing.Color.Black;
			this.lblCourseProgress.Location = new System.Drawing.Point(344, 8);
			this.lblCourseProgress.Name = "lblCourseProgress";
			this.lblCourseProgress.Size = new System.Drawing.Size(152, 48);
			this.lblCourseProgress.TabIndex = 53;
			this.lblCourseProgress.Text = "Course Progress 0%";
			this.lblCourseProgress.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblCourseProgress.SizeChanged += new System.EventHandler(this.lblCourseProgress_SizeChanged);
			// 
			// lblDrawingProgress
			// 
			this.lblDrawingProgress.BackColor = System.Drawing.Color.FromArgb(249, 223, 130);
			this.lblDrawingProgress.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblDrawingProgress.Font = new System.Drawing.Font("Comic Sans MS", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblDrawingProgress.ForeColor = System.Drawing.Color.Black;
			this.lblDrawingProgress.Location = new System.Drawing.Point(256, 64);
			this.lblDrawingProgress.Name = "lblDrawingProgress";
			this.lblDrawingProgress.Size = new System.Drawing.Size(40, 25);
			this.lblDrawingProgress.TabIndex = 54;
			this.lblDrawingProgress.Text = "0";
			this.lblDrawingProgress.SizeChanged += new System.EventHandler(this.lblDrawingProgress_SizeChanged);
			// 
			// lblCellProgress
			// 
			this.lblCellProgress.BackColor = System.Drawing.Color.FromArgb(249, 223, 130);
			this.lblCellProgress.Font = new System.Drawing.Font("Comic Sans MS", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblCellProgress.ForeColor = System.Drawing.Color.Black;
			this.lblCellProgress.Location = new System.Drawing.Point(120, 64);
			this.lblCellProgress.Name = "lblCellProgress";
			this.lblCellProgress.Size = new System.Drawing.Size(48, 25);
			this.lblCellProgress.TabIndex = 55;
			this.lblCellProgress.Text = "0";
			this.lblCellProgress.SizeChanged += new System.EventHandler(this.lblCellProgress_SizeChanged);
			// 
			// lblUser
			// 
			this.lblUser.BackColor = System.Drawing.Color.FromArgb(249, 223, 130);
			this.lblUser.Font = new System.Drawing.Font("Comic Sans MS", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblUser.ForeColor = System.Drawing.Color.Black;
			this.lblUser.Location = new System.Drawing.Point(16, 384);
			this.lblUser.Name = "lblUser";
			this.lblUser.Size = new System.Drawing.Size(144, 25);
			this.lblUser.TabIndex = 61;
			this.lblUser.Text = "User";
			this.lblUser.SizeChanged += new System.EventHandler(this.lblUser_SizeChanged);
			// 
			// lblUpdateScore
			// 
			this.lblUpdateScore.BackColor = System.Drawing.Color.FromArgb(255, 204, 0);
			this.lblUpdateScore.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblUpdateScore.Font = new System.Drawing.Font("Comic Sans MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblUpdateScore.Location = new System.Drawing.Point(168, 384);
			this.lblUpdateScore.Name = "lblUpdateScore";
			this.lblUpdateScore.Size = new System.Drawing.Size(100, 20);
			this.lblUpdateScore.TabIndex = 62;
			this.lblUpdateScore.Text = "Update Score";
			this.lblUpdateScore.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblUpdateScore.Click += new System.EventHandler(this.lblUpdateScore_Click);
			this.lblUpdateScore.SizeChanged += new System.EventHandler(this.lblUpdateScore_SizeChanged);
			this.lblUpdateScore.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lblUpdateScore_MouseUp);
			this.lblUpdateScore.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblUpdateScore_MouseDown);
			// 
			// lblOpenCell
			// 
			this.lblOpenCell.BackColor = System.Drawing.Color.FromArgb(249, 223, 130);
			this.lblOpenCell.Font = new System.Drawing.Font("Comic Sans MS", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblOpenCell.ForeColor = System.Drawing.Color.Black;
			this.lblOpenCell.Location = new System.Drawing.Point(16, 64);
			this.lblOpenCell.Name = "lblOpenCell";
			this.lblOpenCell.Size = new System.Drawing.Size(112, 25);
			this.lblOpenCell.TabIndex = 63;
			this.lblOpenCell.Text = "Open Cell Score";
			this.lblOpenCell.SizeChanged += new System.EventHandler(this.lblOpenCell_SizeChanged);
			// 
			// lblDrawing
			// 
			this.lblDrawing.BackColor = System.Drawing.Color.FromArgb(249, 223, 130);
			this.lblDrawing.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblDrawing.Font = new System.Drawing.Font("Comic Sans MS", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblDrawing.ForeColor = System.Drawing.Color.Black;
			this.lblDrawing.Location = new System.Drawing.Point(168, 64);
			this.lblDrawing.Name = "lblDrawing";
			this.lblDrawing.Size = new System.Drawing.Size(96, 25);
			this.lblDrawing.TabIndex = 64;
			this.lblDrawing.Text = "Drawing Score";
			this.lblDrawing.SizeChanged += new System.EventHandler(this.lblDrawing_SizeChanged);
			// 
			// pgbProgress
			// 
			this.pgbProgress.Location = new System.Drawing.Point(320, 64);
			this.pgbProgress.Name = "pgbProgress";
			this.pgbProgress.Size = new System.Drawing.Size(280, 10);
			this.pgbProgress.Step = 1;
			this.pgbProgress.TabIndex = 65;
			// 
			// rtbText
			// 
			this.rtbText.BackColor = System.Drawing.Color.WhiteSmoke;
			this.rtbText.Location = new System.Drawing.Point(16, 72);
			this.rtbText.Name = "rtbText";
			this.rtbText.Size = new System.Drawing.Size(280, 304);
			this.rtbText.TabIndex = 66;
			this.rtbText.Text = "";
			// 
			// pbxIllustration
			// 
			this.pbxIllustration.BackColor = System.Drawing.Color.White;
			this.pbxIllustration.Location = new System.Drawing.Point(376, 160);
			this.pbxIllustration.Name = "pbxIllustration";
			this.pbxIllustration.Size = new System.Drawing.Size(168, 152);
			this.pbxIllustration.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pbxIllustration.TabIndex = 67;
			this.pbxIllustration.TabStop = false;
			// 
			// tabsControl
			// 
			this.tabsControl.Location = new System.Drawing.Point(8, 8);
			this.tabsControl.Name = "tabsControl";
			this.tabsControl.Size = new System.Drawing.Size(296, 408);
			this.tabsControl.TabIndex = 68;
			// 
			// Learn
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.FromArgb(224, 223, 227);
			this.ClientSize = new System.Drawing.Size(632, 446);
			this.Controls.Add(this.pbxIllustration);
			this.Controls.Add(this.lblUpdateScore);
			this.Controls.Add(this.lblUser);
			this.Controls.Add(this.lblDrawingProgress);
			this.Controls.Add(this.lblCellProgress);
			this.Controls.Add(this.lblDrawing);
			this.Controls.Add(this.lblOpenCell);
			this.Controls.Add(this.cellsControl);
			this.Controls.Add(this.rtbText);
			this.Controls.Add(this.pgbProgress);
			this.Controls.Add(this.pbxClearAll);
			this.Controls.Add(this.pbxUp);
			this.Controls.Add(this.pbxDown);
			this.Controls.Add(this.pbxRight);
			this.Controls.Add(this.pbxLeft);
			this.Controls.Add(this.pbxEraser);
			this.Controls.Add(this.pbxPencil);
			this.Controls.Add(this.pbxZoomOut);
			this.Controls.Add(this.pbxSave);
			this.Controls.Add(this.pbxZoomIn);
			this.Controls.Add(this.drawingControl);
			this.Controls.Add(this.lblCourseProgress);
			this.Controls.Add(this.tabsControl);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.Menu = this.mainMenu1;
			this.MinimumSize = new System.Drawing.Size(640, 480);
			this.Name = "Learn";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Learn to Draw for Beginners";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Learn_KeyDown);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.Learn_Closing);
			this.SizeChanged += new System.EventHandler(this.Learn_SizeChanged);
			this.Load += new System.EventHandler(this.Learn_Load);
			this.ResumeLayout(false);

		}
		#endregion

    /// <summary>
    /// The main entry point for the application.
    /// </summary>
    [STAThread]
    static void Main() 
    {
      // WinForms needs the STA thread that [STAThread] sets up; Run blocks until this form closes.
      Application.Run(new Learn());
    }

    /// <summary>
    /// Builds the two width combo boxes in code rather than in InitializeComponent. The pencil box
    /// offers 1 to 7 and the eraser box 1 to 10, and the selected index + 1 becomes the width.
    /// </summary>
    private void InitializeComboBoxes()
    {
      cboPencilWidth = new FlatComboBox();
      cboEraserWidth = new FlatComboBox();
      // 
      // cboPencilWidth
      // 
      this.cboPencilWidth.Location = new System.Drawing.Point(355, 412);
      this.cboPencilWidth.Name = "cboPencilWidth";
      this.cboPencilWidth.Size = new System.Drawing.Size(30, 20);
      this.cboPencilWidth.SelectedIndexChanged += new System.EventHandler(this.cboPencilWidth_SelectedIndexChanged);
      this.cboPencilWidth.Items.AddRange(new object[] {
				"1",
				"2",
				"3",
				"4",
				"5",
				"6",
				"7"});
      this.cboPencilWidth.TabIndex = 53;
      this.cboPencilWidth.Text = "Pencil Width";
      this.cboPencilWidth.Name = "cboPencilWidth";
      // DropDownList stops typed input, so SelectedIndex always maps to a listed width.
      this.cboPencilWidth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cboPencilWidth.MaxDropDownItems = 7;
      // 
      // cboEraserWidth
      // 
      this.cboEraserWidth.Location = new System.Drawing.Point(395, 412);
      this.cboEraserWidth.Name = "cboEraserWidth";
      this.cboEraserWidth.Size = new System.Drawing.Size(30, 20);
      this.cboEraserWidth.SelectedIndexChanged += new System.EventHandler(this.cboEraserWidth_SelectedIndexChanged);
      this.cboEraserWidth.Items.AddRange(new object[] {
				"1",
				"2",
				"3",
				"4",
				"5",
				"6",
				"7",
				"8",
				"9",
				"10"});
      this.cboEraserWidth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cboEraserWidth.MaxDropDownItems = 10;
      // 
      // Learn
      // 
      this.Controls.Add(this.cboPencilWidth);
      this.Controls.Add(this.cboEraserWidth);
    }

	  /// <summary>
	  /// Captures the layout, then restores the learner's last tab. LoadData has to run before
	  /// SetTab, because SetTab reads the tab's bitmaps and sizes.
	  /// </summary>
	  private void Learn_Load(object sender, System.EventArgs e)
	  {
	    // origLayout is kept at the designer size, whatever size the form opens at
	    origLayout = new Rectangle[this.Controls.Count];
	    // The form may already be larger than the designer size here. Each bound is therefore
	    // multiplied by designer size / current size; for example, left 480 on a 960-wide form
	    // gives 480*640/960 = 320.
	    for (int i=0; i<this.Controls.Count; i++)
	      origLayout[i] = new Rectangle(this.Controls[i].Left*formDesignerWidth/this.Width, this.Controls[i].Top*formDesignerHeight/this.Height, this.Controls[i].Width*formDesignerWidth/this.Width, this.Controls[i].Height*formDesignerHeight/this.Height);
	    canResize = true;

	    // Opens the tab the active learner had open last
	    mainTabId = users.Item(0).GetMainTabId();
	    tabId = users.Item(0).GetTabId();
	    tabsControl.SelectTab(mainTabId, tabId);
	    tabs[mainTabId][tabId].LoadData(mainTabId, tabId, users.Item(0));
	    SetTab(mainTabId, tabId);
	  }

	  /// <summary>
	  /// Places each control at its origLayout position times the current scale. For a 960x720 form
	  /// the scale is 1.5, so bounds (320,96,280,280) become (480,144,420,420).
	  /// </summary>
	  private void Learn_SizeChanged(object sender, System.EventArgs e)
	  {
	    if (canResize)
	    {
		    currentScaleX = (float)this.Width/formDesignerWidth;
		    currentScaleY = (float)this.Height/formDesignerHeight;
		    // The two square image controls use the smaller scale on both axes so they keep their
		    // aspect ratio. On 960x600 the scale is min(1.5,1.25) = 1.25, and a 280-wide
		    // origDrawingSize becomes 350.
		    float minScale = Math.Min(currentScaleX, currentScaleY);
		    for (int i=0; i<this.Controls.Count; i++)
		    {
	        if (this.Controls[i].Name == "drawingControl" || this.Controls[i].Name == "cellsControl")
	        {
			      // Control.Scale multiplies the current size, so the factor divides by the
			      // current width to land exactly on origDrawingSize times minScale.
			      this.Controls[i].Scale(minScale*tabs[mainTabId][tabId].origDrawingSize.Width/this.Controls[i].Width, minScale*tabs[mainTabId][tabId].origDrawingSize.Height/this.Controls[i].Height);
			      this.Controls[i].Location = new Point((int)(currentScaleX*origLayout[i].Location.X), (int)(currentScaleY*origLayout[i].Location.Y));
	        }
	        else
			      this.Controls[i].Bounds = new Rectangle((int)(currentScaleX*origLayout[i].Location.X), (int)(currentScaleY*origLayout[i].Location.Y), (int)(currentScaleX*origLayout[i].Width), (int)(currentScaleY*origLayout[i].Height));
		    }
	    }
	    // Keeps the illustration's aspect ratio at its scaled width. With width 168 and a 400x300
	    // bitmap, the height becomes 168*300/400 = 126.
	    if (tabs[mainTabId][tabId].illBitmap0 != null)
	    {
		    pbxIllustration.Size = new Size(pbxIllustration.Width, pbxIllustration.Width*tabs[mainTabId][tabId].illBitmap0.Height/tabs[mainTabId][tabId].illBitmap0.Width);
	    }
	  }

	  /// <summary>
	  /// CleanUp runs while mainTabId and tabId still name the old tab, and only then are the new
	  /// ids read from tabsControl. The chosen tab is then written to the profile and stored, so
	  /// Learn_Load reopens it next time.
	  /// </summary>
	  protected void tabsControl_Click()
	  {
	    CleanUp();

		  mainTabId = tabsControl.mainTabId;
		  tabId = tabsControl.tabId;	

		  tabs[mainTabId][tabId].LoadData(mainTabId, tabId, users.Item(0));
		  SetTab(mainTabId, tabId);

		  // Save the tab for user profile
		  users.Item(0).SetTabIds(mainTabId, tabId);
		  users.ToStorage();		
	  }

	  /// <summary>
	  /// Switches the window between an image exercise (cell grid, drawing surface, score labels)
	  /// and a text page (rich text plus an optional illustration).
	  /// </summary>
	  private void SetTab(int mainTabId, int tabId)
	  {
	    if (tabs[mainTabId][tabId].type == TabData.Type.Image)
	    {
	      // The reference overlay stays hidden while the cell view is resized and reloaded, and is
	      // shown again at the end.
	      cellsControl.referenceControl.Visible = false;
	      cellsControl.Visible = true;
		    lblOpenCell.Visible = true;
		    lblDrawing.Visible = true;
		    lblDrawingProgress.Visible = true;
		    lblCellProgress.Visible = true;
		    lblUpdateScore.Visible = true;
		    rtbText.Visible = false;
		    pbxIllustration.Visible = false;
	      float minScale = Math.Min(currentScaleX, currentScaleY);
	      // Both image controls are sized to origDrawingSize times the smaller current scale,
	      // matching what Learn_SizeChanged produces.
	      drawingControl.Bounds = new Rectangle(drawingControl.Location.X, drawingControl.Location.Y, (int)(tabs[mainTabId][tabId].origDrawingSize.Width*minScale), (int)(tabs[mainTabId][tabId].origDrawingSize.Height*minScale));
	      cellsControl.Bounds =   new Rectangle(cellsControl.Location.X,   cellsControl.Location.Y,   (int)(tabs[mainTabId][tabId].origDrawingSize.Width*minScale), (int)(tabs[mainTabId][tabId].origDrawingSize.Height*minScale));
		    cellsControl.referenceControl.SetBitmap(tabs[mainTabId][tabId]);
	      cellsControl.SetImage(tabs[mainTabId][tabId]);
	      cellsControl.SetScores(tabs[mainTabId][tabId]);
	      drawingControl.SetImage(tabs[mainTabId][tabId]);
		    drawingControl.Visible = true;
		    DisplayProgress();
		    cellsControl.referenceControl.Visible = true;
	    }
	    else
	    {
		    cellsControl.Visible = false;
		    lblOpenCell.Visible = false;
		    lblDrawing.Visible = false;
		    lblDrawingProgress.Visible = false;
		    lblCellProgress.Visible = false;
		    lblUpdateScore.Visible = false;
		    drawingControl.Visible = false;
		    // txtFile is loaded into the rich text box as a file path.
		    rtbText.LoadFile(tabs[mainTabId][tabId].txtFile);
		    rtbText.Visible = true;
		    if (tabs[mainTabId][tabId].illBitmap0 != null)
		    {
			    pbxIllustration.Image = tabs[mainTabId][tabId].illBitmap0;
			    pbxIllustration.Visible = true;
		    }
		    else
			    pbxIllustration.Visible = false;
	    }	
	    // A positive fixedLineWidth hides the pencil width selector, so the learner cannot pick a
	    // width for that tab.
	    if (tabs[mainTabId][tabId].fixedLineWidth > 0)
	    {
		    cboPencilWidth.Visible = false;
	    }
	    else
		    cboPencilWidth.Visible = true;
	    this.Refresh();
	    // Focus goes to the cell view after every tab change.
	    cellsControl.Focus();
	  }

	  private void pbxSave_Click(object sender, System.EventArgs e)
	  {
	    this.Save(mainTabId, tabId);
	  }

	  /// <summary>
	  /// Writes the open drawing as &lt;mainTabId&gt;.&lt;tabId&gt;.jpeg and its cell scores, one
	  /// per line, to a matching .txt file under My Documents/Learn to Draw/&lt;user id&gt;. Both
	  /// files are overwritten. Missing folders are created first. Nothing is written for a tab
	  /// without a drawing bitmap, and notSaved is cleared only after both files are written.
	  /// </summary>
	  private void Save(int mainTabId, int tabId)
	  {
	    string myFolder = System.Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
		    string appFolder = "Learn to Draw";
		    string userFolder = users.Item(0).GetId();
		    DirectoryInfo dirinfo = new DirectoryInfo(Path.Combine(myFolder, appFolder));
		    if (!dirinfo.Exists)
			    dirinfo.Create();
		    dirinfo = new DirectoryInfo(Path.Combine(myFolder, appFolder, userFolder));
		    if (!dirinfo.Exists)
			    dirinfo.Create();
		    // Tab 2 of main tab 1 becomes "1.2", giving 1.2.jpeg and 1.2.txt.
		    string appId = mainTabId + "." + tabId;
		    if (tabs[mainTabId][tabId].drawBitmap0 != null)
		    {
			    tabs[mainTabId][tabId].drawBitmap0.Save(Path.Combine(myFolder, appFolder, userFolder, appId + ".jpeg"), System.Drawing.Imaging.ImageFormat.Jpeg);
			    TextWriter tw = new StreamWriter(Path.Combine(myFolder, appFolder, userFolder, appId + ".txt"), false);
			    for (int i=0; i<tabs[mainTabId][tabId].scores.GetLength(0); i++)
			    {
				    tw.WriteLine(tabs[mainTabId][tabId].scores[i]);
			    }
			    tw.Close();
			    tabs[mainTabId][tabId].notSaved = false;
		    }
	  }

	  /// <summary>
	  /// A click on the drawing surface zooms around the clicked point using the surface's current
	  /// mode. Zoom ignores the click unless that mode is ZoomIn or ZoomOut.
	  /// </summary>
	  private void zoomDrawingControl_Click(double x, double y)
	  {
		  Zoom(drawingControl.GetMode(), x, y);
	  }

	  /// <summary>
	  /// Converts a click on the cell view into grid cell indices, using showArea's offset into the
	  /// reference bitmap. With gridx 4, a 400-wide reference, x 150 and offset 0: floor(4*150/400)
	  /// = 1. The cell view and progress labels are refreshed only when the cell actually changes.
	  /// </summary>
	  private void changeCellsControl_Click(double x, double y)
	  {
		  int cellx = (int)Math.Floor(tabs[mainTabId][tabId].gridx*(x+tabs[mainTabId][tabId].showArea.Location.X)/tabs[mainTabId][tabId].refBitmap0.Width);
		  int celly = (int)Math.Floor(tabs[mainTabId][tabId].gridy*(y+tabs[mainTabId][tabId].showArea.Location.Y)/tabs[mainTabId][tabId].refBitmap0.Height);
		  if (cellx != tabs[mainTabId][tabId].cellx || celly != tabs[mainTabId][tabId].celly)
		  {
			  tabs[mainTabId][tabId].ChangeCell(cellx, celly);
			  cellsControl.referenceControl.Visible = false;
			  cellsControl.SetImage(tabs[mainTabId][tabId]);
			  cellsControl.referenceControl.Visible = true;
			  DisplayProgress();
		  }
	  }

	  /// <summary>
	  /// Zooms around the centre of the open cell in drawing-bitmap pixels. With a 400-wide bitmap,
	  /// gridx 4 and cellx 1, x = 400*1.5/4 = 150.
	  /// </summary>
	  private void referenceZoom_Click(bool zoomIn)
	  {
		  double x = tabs[mainTabId][tabId].drawBitmap0.Width*(tabs[mainTabId][tabId].cellx+0.5)/tabs[mainTabId][tabId].gridx;
		  double y = tabs[mainTabId][tabId].drawBitmap0.Height*(tabs[mainTabId][tabId].celly+0.5)/tabs[mainTabId][tabId].gridy;
		  if (zoomIn)
			  Zoom(DrawingControl.Mode.ZoomIn, x, y);
		  else
			  Zoom(DrawingControl.Mode.ZoomOut, x, y);
	  }

	  /// <summary>
	  /// Applies a zoom to image tabs only; text tabs ignore it. After the tab's view changes, both
	  /// controls redraw and the cell scores are shown again.
	  /// </summary>
	  private void Zoom(DrawingControl.Mode mode, double x, double y)
	  {
	    if (tabs[mainTabId][tabId].type == TabData.Type.Image)
	    {
		    if (mode == DrawingControl.Mode.ZoomIn)
		    {
				  tabs[mainTabId][tabId].Zoom(mainTabId, tabId, zoomStep, x, y);
		    }
		    else if (mode == DrawingControl.Mode.ZoomOut)
		    {
				  tabs[mainTabId][tabId].Zoom(mainTabId, tabId, 1/zoomStep, x, y);
		    }

			  drawingControl.SetImage(tabs[mainTabId][tabId]);
			  drawingControl.Refresh();
	      cellsControl.referenceControl.Visible = false;
			  cellsControl.SetImage(tabs[mainTabId][tabId]);
	      cellsControl.referenceControl.Visible = true;
			  cellsControl.SetScores(tabs[mainTabId][tabId]);

			  // The eraser works in bitmap pixels, so its width is divided again by the new scale.
			  // Width 4 at scale 0.5 becomes 8.
			  if (drawingControl.GetMode() == DrawingControl.Mode.Eraser)
			  {
					drawingControl.SetMode(DrawingControl.Mode.Eraser, (int)(drawingControl.GetToolWidth()/tabs[mainTabId][tabId].scale));
			  }
	    }
	  }

	  /// <summary>
	  /// Converts a move in control pixels into bitmap pixels before panning. With a 560-wide
	  /// bitmap shown in a 280-wide control, moveStep 5 becomes 10. Integer division can round
	  /// small steps down to 0.
	  /// </summary>
	  private void MoveXY(int x, int y)
	  {
	    if (tabs[mainTabId][tabId].type == TabData.Type.Image)
	    {
	      tabs[mainTabId][tabId].Move(x*tabs[mainTabId][tabId].drawBitmap0.Width/drawingControl.Width, y*tabs[mainTabId][tabId].drawBitmap0.Height/drawingControl.Height);
	      drawingControl.SetImage(tabs[mainTabId][tabId]);
	      drawingControl.Refresh();
	      cellsControl.SetImage(tabs[mainTabId][tabId]);
	      cellsControl.SetScores(tabs[mainTabId][tabId]);
	    }
	  }

	  /// <summary>
	  /// Switches both the drawing surface and the reference view to zoom-in mode. The four tool
	  /// icons are swapped so only the active tool shows its Active image, and each icon is loaded
	  /// from an embedded resource next to this type.
	  /// </summary>
	  private void pbxZoomIn_Click(object sender, System.EventArgs e)
	  {
	    drawingControl.SetMode(DrawingControl.Mode.ZoomIn, 0);
	    cellsControl.referenceControl.SetMode(ReferenceControl.Mode.ZoomIn);
	    pbxZoomIn.Image = new Bitmap(typeof(Learn), "ZoomInActive.jpg");
	    pbxZoomOut.Image = new Bitmap(typeof(Learn), "ZoomOut.jpg");
	    pbxPencil.Image = new Bitmap(typeof(Learn), "Pencil.jpg");
	    pbxEraser.Image = new Bitmap(typeof(Learn), "Eraser.jpg");
	  }

	  private void pbxZoomOut_Click(object sender, System.EventArgs e)
	  {
	    drawingControl.SetMode(DrawingControl.Mode.ZoomOut, 0);
	    cellsControl.referenceControl.SetMode(ReferenceControl.Mode.ZoomOut);
	    pbxZoomIn.Image = new Bitmap(typeof(Learn), "ZoomIn.jpg");
	    pbxZoomOut.Image = new Bitmap(typeof(Learn), "ZoomOutActive.jpg");
	    pbxPencil.Image = new Bitmap(typeof(Learn), "Pencil.jpg");
	    pbxEraser.Image = new Bitmap(typeof(Learn), "Eraser.jpg");
	  }

	  /// <summary>
	  /// SetMode and SetToolWidth both receive the remembered pencil width, so the choice made in
	  /// the combo box carries over when returning to the pencil.
	  /// </summary>
	  private void pbxPencil_Click(object sender, System.EventArgs e)
	  {
	    drawingControl.SetMode(DrawingControl.Mode.Pencil, pencilWidth);
	    cellsControl.referenceControl.SetMode(ReferenceControl.Mode.Regular);
	    drawingControl.SetToolWidth(DrawingControl.Mode.Pencil, pencilWidth);
	    pbxPencil.Image = new Bitmap(typeof(Learn), "PencilActive.jpg");
	    pbxEraser.Image = new Bitmap(typeof(Learn), "Eraser.jpg");
	    pbxZoomIn.Image = new Bitmap(typeof(Learn), "ZoomIn.jpg");
	    pbxZoomOut.Image = new Bitmap(typeof(Learn), "ZoomOut.jpg");
	  }

	  /// <summary>
	  /// The tool width stays the unscaled choice, while the mode gets it divided by the tab's
	  /// current scale.
	  /// </summary>
	  private void pbxEraser_Click(object sender, System.EventArgs e)
	  {
	    drawingControl.SetToolWidth(DrawingControl.Mode.Eraser, eraserWidth);
	    drawingControl.SetMode(DrawingControl.Mode.Eraser, (int)(eraserWidth/tabs[mainTabId][tabId].scale));
	    cellsControl.referenceControl.SetMode(ReferenceControl.Mode.Regular);
	    pbxEraser.Image = new Bitmap(typeof(Learn), "EraserActive.jpg");
	    pbxPencil.Image = new Bitmap(typeof(Learn), "Pencil.jpg");
	    pbxZoomIn.Image = new Bitmap(typeof(Learn), "ZoomIn.jpg");
	    pbxZoomOut.Image = new Bitmap(typeof(Learn), "ZoomOut.jpg");
	  }

	  /// <summary>
	  /// KeyPreview is on, so the form sees keys before child controls. Ctrl+= and Ctrl+- zoom
	  /// around the open cell's centre, and the arrow keys pan by moveStep.
	  /// </summary>
	  private void Learn_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
	  {
      if (e.Control && e.KeyCode == Keys.Oemplus)
      {
	      if (tabs[mainTabId][tabId].type == TabData.Type.Image)
	      {
		      double x = tabs[mainTabId][tabId].drawBitmap0.Width*(tabs[mainTabId][tabId].cellx+0.5)/tabs[mainTabId][tabId].gridx;
		      double y = tabs[mainTabId][tabId].drawBitmap0.Height*(tabs[mainTabId][tabId].celly+0.5)/tabs[mainTabId][tabId].gridy;
					Zoom(DrawingControl.Mode.ZoomIn, x, y);
	      }
      }
      else if (e.Control && e.KeyCode == Keys.OemMinus)
      {
	      if (tabs[mainTabId][tabId].type == TabData.Type.Image)
	      {
		      double x = tabs[mainTabId][tabId].drawBitmap0.Width*(tabs[mainTabId][tabId].cellx+0.5)/tabs[mainTabId][tabId].gridx;
		      double y = tabs[mainTabId][tabId].drawBitmap0.Height*(tabs[mainTabId][tabId].celly+0.5)/tabs[mainTabId][tabId].gridy;
					Zoom(DrawingControl.Mode.ZoomOut, x, y);
	      }
      }
      else if (e.KeyCode == Keys.Up)
      {
	      MoveXY(0, -moveStep);
      }
      else if (e.KeyCode == Keys.Down)
      {
	      MoveXY(0, moveStep);
      }
      else if (e.KeyCode == Keys.Left)
      {
	      MoveXY(-moveStep, 0);
      }
      else if (e.KeyCode == Keys.Right)
      {
	      MoveXY(moveStep, 0);
      }
      // Every key is marked handled, including the ones not matched above.
      e.Handled = true;		
	  }

	  private void pbxUp_Click(object sender, System.EventArgs e)
	  {
	    MoveXY(0, -moveStep);
	  }

	  private void pbxDown_Click(object sender, System.EventArgs e)
	  {
	    MoveXY(0, moveStep);
	  }

	  private void pbxLeft_Click(object sender, System.EventArgs e)
	  {
	    MoveXY(-moveStep, 0);
	  }

	  private void pbxRight_Click(object sender, System.EventArgs e)
	  {
	    MoveXY(moveStep, 0);
	  }

	  /// <summary>
	  /// Index 0 is width 1. The width is also applied right away if the pencil is the active tool.
	  /// </summary>
	  private void cboPencilWidth_SelectedIndexChanged(object sender, System.EventArgs e)
	  {
	    pencilWidth = cboPencilWidth.SelectedIndex+1;
	    if (drawingControl.GetMode() == DrawingControl.Mode.Pencil)
	      drawingControl.SetToolWidth(DrawingControl.Mode.Pencil, pencilWidth);
	  }

	  /// <summary>
	  /// Applies the new eraser width only while the eraser is active. The width is divided by the
	  /// tab's scale as in pbxEraser_Click.
	  /// </summary>
	  private void cboEraserWidth_SelectedIndexChanged(object sender, System.EventArgs e)
	  {
	    eraserWidth = cboEraserWidth.SelectedIndex+1;
	    if (drawingControl.GetMode() == DrawingControl.Mode.Eraser)
	    {
		    drawingControl.SetToolWidth(DrawingControl.Mode.Eraser, eraserWidth);
		    drawingControl.SetMode(DrawingControl.Mode.Eraser, (int)(eraserWidth/tabs[mainTabId][tabId].scale));
	    }
	  }

	  /// <summary>
	  /// Press and release swap the button image between its Active and normal resource as visual
	  /// feedback. The same pattern repeats for Clear All and the four arrows.
	  /// </summary>
	  private void pbxSave_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
	  {
	    pbxSave.Image = new Bitmap(typeof(Learn), "SaveActive.jpg");
	  }

	  private void pbxSave_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
	  {
	    pbxSave.Image = new Bitmap(typeof(Learn), "Save.jpg");
	  }

	  private void pbxClearAll_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
	  {
	    pbxClearAll.Image = new Bitmap(typeof(Learn), "ClearAllActive.jpg");
	  }

	  private void pbxClearAll_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
	  {
	    pbxClearAll.Image = new Bitmap(typeof(Learn), "ClearAll.jpg");
	  }

	  private void pbxLeft_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
	  {
	    pbxLeft.Image = new Bitmap(typeof(Learn), "ArrowLeftActive.jpg");
	  }

	  private void pbxLeft_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
	  {
	    pbxLeft.Image = new Bitmap(typeof(Learn), "ArrowLeft.jpg");
	  }

	  private void pbxRight_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
	  {
	    pbxRight.Image = new Bitmap(typeof(Learn), "ArrowRightActive.jpg");
	  }

	  private void pbxRight_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
	  {
	    pbxRight.Image = new Bitmap(typeof(Learn), "ArrowRight.jpg");
	  }

	  private void pbxDown_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
	  {
	    pbxDown.Image = new Bitmap(typeof(Learn), "ArrowDownActive.jpg");
	  }

	  private void pbxDown_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
	  {
	    pbxDown.Image = new Bitmap(typeof(Learn), "ArrowDown.jpg");
	  }

	  private void pbxUp_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
	  {
	    pbxUp.Image = new Bitmap(typeof(Learn), "ArrowUpActive.jpg");
	  }

	  private void pbxUp_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
	  {
	    pbxUp.Image = new Bitmap(typeof(Learn), "ArrowUp.jpg");
	  }

	  /// <summary>
	  /// Only image tabs can be cleared. The Clear dialog's clearMe decides, and a cleared drawing
	  /// is marked unsaved so closing asks to save it.
	  /// </summary>
	  private void pbxClearAll_Click(object sender, System.EventArgs e)
	  {
	    if (tabs[mainTabId][tabId].type == TabData.Type.Image)
	    {
		    Clear clear = new Clear();
		    clear.ShowDialog();
		    if (clear.clearMe == true)
		    {
			    tabs[mainTabId][tabId].ClearAll();
			    tabs[mainTabId][tabId].notSaved = true;
			    drawingControl.Refresh();
		    }
	    }
	  }

	  /// <summary>
	  /// Change User: saves the current tab first. The drawing is reloaded only if a different
	  /// learner is now first in users.
	  /// </summary>
	  private void menuItem6_Click(object sender, System.EventArgs e)
	  {
		  this.Save(mainTabId, tabId);		
		  string userId = users.Item(0).GetId();
		  ChangeUser changeUser = new ChangeUser(users);
		  changeUser.ShowDialog();
		  if (userId != users.Item(0).GetId())
			  LoadUser(users);
	  }

	  /// <summary>
	  /// New User: saves, then reloads the drawing for whoever the add dialog left as
	  /// users.Item(0).
	  /// </summary>
	  private void menuItem5_Click(object sender, System.EventArgs e)
	  {
		  this.Save(mainTabId, tabId);
		  AddUser addUser = new AddUser(users);
		  addUser.ShowDialog();
		  LoadUser(users);
	  }

	  /// <summary>
	  /// Delete User: reloads only when the active learner's id changed. This handler does not save
	  /// first.
	  /// </summary>
	  private void menuItem7_Click(object sender, System.EventArgs e)
	  {
		  string userId = users.Item(0).GetId();
		  DeleteUser deleteUser = new DeleteUser(users);
		  deleteUser.ShowDialog();
		  if (userId != users.Item(0).GetId())
			  LoadUser(users);
	  }

	  /// <summary>
	  /// Rename only affects the name, so just the label is refreshed.
	  /// </summary>
	  private void menuItem8_Click(object sender, System.EventArgs e)
	  {
		  RenameUser renameUser = new RenameUser(users);
		  renameUser.ShowDialog();
		  lblUser.Text = "User " + users.Item(0).GetName();
	  }

	  /// <summary>
	  /// Drops the current drawing bitmap and resets drawLoaded so LoadDrawing reads the new
	  /// learner's drawing. The scale is reset before SetTab redraws.
	  /// </summary>
	  private void LoadUser(Users users)
	  {
		  lblUser.Text = "User " + users.Item(0).GetName();
		  if (tabs[mainTabId][tabId].drawBitmap0 != null)
		  {
			  tabs[mainTabId][tabId].drawBitmap0 = null;
			  tabs[mainTabId][tabId].drawLoaded = false;
		  }
		  tabs[mainTabId][tabId].LoadDrawing(mainTabId, tabId, users.Item(0));
		  tabs[mainTabId][tabId].ResetScale();
		  SetTab(mainTabId, tabId);		
	  }

	  /// <summary>
	  /// SizeChanged fires when Learn_SizeChanged sets new bounds, after currentScaleX is updated.
	  /// The font becomes 9 times that scale, for example 13.5 pt at 1.5. The other label handlers
	  /// do the same.
	  /// </summary>
	  private void lblCellProgress_SizeChanged(object sender, System.EventArgs e)
	  {
	    lblCellProgress.Font = new System.Drawing.Font("Comic Sans MS", 9*currentScaleX, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
	  }

	  private void lblDrawingProgress_SizeChanged(object sender, System.EventArgs e)
	  {
	    lblDrawingProgress.Font = new System.Drawing.Font("Comic Sans MS", 9*currentScaleX, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
	  }

	  private void lblUser_SizeChanged(object sender, System.EventArgs e)
	  {
	    lblUser.Font = new System.Drawing.Font("Comic Sans MS", 9*currentScaleX, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
	  }

	  private void lblCourseProgress_SizeChanged(object sender, System.EventArgs e)
	  {
	    lblCourseProgress.Font = new System.Drawing.Font("Comic Sans MS", 9*currentScaleX, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
	  }

	  /// <summary>
	  /// Unsaved changes on the open tab trigger the Save dialog. saveMe writes the files, and
	  /// cancel keeps the form open by setting e.Cancel.
	  /// </summary>
	  private void Learn_Closing(object sender, System.ComponentModel.CancelEventArgs e)
	  {
	    if (tabs[mainTabId][tabId].notSaved)
	    {
		    Save saveDlg = new Save();
		    saveDlg.ShowDialog();
		    if (saveDlg.saveMe)
			    this.Save(mainTabId, tabId);
		    if(saveDlg.cancel)
			    e.Cancel = true;
	    }
	  }

	  private void lblUpdateScore_SizeChanged(object sender, System.EventArgs e)
	  {
	    lblUpdateScore.Font = new System.Drawing.Font("Comic Sans MS", 9*currentScaleX, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
	  }

	  /// <summary>
	  /// Press and release swap between the light and strong yellow so the label looks like a
	  /// pressed button.
	  /// </summary>
	  private void lblUpdateScore_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
	  {
	    lblUpdateScore.BackColor = Color.FromArgb(249, 223, 130);
	  }

	  private void lblUpdateScore_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
	  {
	    lblUpdateScore.BackColor = Color.FromArgb(255, 204, 0);
	  }

	  /// <summary>
	  /// Scores the drawing when a license is valid, or when the trial check passes while course
	  /// progress is under 0.079. SimilarityCs compares the score reference bitmap with the drawing
	  /// cell by cell over the gridx by gridy grid. Its scores replace the tab's, are averaged into
	  /// the tab score and written to the .txt file at once. The drawing itself still needs saving.
	  /// </summary>
	  private void lblUpdateScore_Click(object sender, System.EventArgs e)
	  {
      if (License.CheckLicense() || (License.CheckTrial(this.TrialContours) && this.progress < 0.079))
      {
		    SimilarityCs scs = new SimilarityCs(tabs[mainTabId][tabId].scoreRefBitmap0, tabs[mainTabId][tabId].drawBitmap0, tabs[mainTabId][tabId].gridx, tabs[mainTabId][tabId].gridy);
		    // Copies as many entries as SimilarityCs produced into the tab's existing scores
		    // array, which must be at least that long.
		    Array.Copy(scs.scores, tabs[mainTabId][tabId].scores, scs.scores.GetLength(0));
		    tabs[mainTabId][tabId].AverageScores();
		    tabs[mainTabId][tabId].notSaved = true;
		    cellsControl.SetScores(tabs[mainTabId][tabId]);

        string myFolder = System.Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
		    string appFolder = "Learn to Draw";
		    string userFolder = users.Item(0).GetId();
		    string appId = mainTabId + "." + tabId;
		    DirectoryInfo dirinfo = new DirectoryInfo(Path.Combine(myFolder, appFolder));
		    if (!dirinfo.Exists)
			    dirinfo.Create();
		    dirinfo = new DirectoryInfo(Path.Combine(myFolder, appFolder, userFolder));
		    if (!dirinfo.Exists)
			    dirinfo.Create();
		    TextWriter tw = new StreamWriter(Path.Combine(myFolder, appFolder, userFolder, appId + ".txt"), false);
		    for (int i=0; i<tabs[mainTabId][tabId].scores.GetLength(0); i++)
		    {
		      tw.WriteLine(tabs[mainTabId][tabId].scores[i]);
		    }
		    tw.Close();

		    DisplayProgress();
	    }
  	  else
	    {
		    // Expired count dude !
        frmExpired frm = new frmExpired(this.myLicenseURL);
		    frm.Show();
	    }

      // This check runs after either branch and adds a trial use when the tab's score is above 30.
      if (tabs[mainTabId][tabId].score > 30)
        License.AddTrial();
	  }

	  /// <summary>
	  /// The base class answers first, and two flags are ORed into its result. DLGC_WANTARROWS
	  /// keeps arrow keys from being used for dialog navigation so they reach Learn_KeyDown, and
	  /// DLGC_WANTCHARS asks for character messages.
	  /// </summary>
	  protected override void WndProc(ref Message m)
	  {
	    base.WndProc(ref m);
	    if (m.Msg == (int)Msg.WM_GETDLGCODE)
	      m.Result = new IntPtr((int)(DialogCodes.DLGC_WANTARROWS | DialogCodes.DLGC_WANTCHARS) | m.Result.ToInt32());
	  }

	private void lblDrawing_SizeChanged(object sender, System.EventArgs e)
	{
	  lblDrawing.Font = new System.Drawing.Font("Comic Sans MS", 9*currentScaleX, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
	}

	private void lblOpenCell_SizeChanged(object sender, System.EventArgs e)
	{
	  lblOpenCell.Font = new System.Drawing.Font("Comic Sans MS", 9*currentScaleX, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
	}

	/// <summary>
	/// Shows the open cell's score and the drawing score, green at 80 or more. It then recomputes
	/// course progress over every image tab.
	/// </summary>
	private void DisplayProgress()
	{
	  // scores is stored row by row, so the open cell's entry is at cellx + celly * gridx.
	  // 80 or more shows in green.
	  if (tabs[mainTabId][tabId].scores[tabs[mainTabId][tabId].cellx+tabs[mainTabId][tabId].celly*tabs[mainTabId][tabId].gridx] >= 80)
      lblCellProgress.ForeColor = Color.Green;
    else
	    lblCellProgress.ForeColor = Color.Black;
	  lblCellProgress.Text = tabs[mainTabId][tabId].scores[tabs[mainTabId][tabId].cellx+tabs[mainTabId][tabId].celly*tabs[mainTabId][tabId].gridx].ToString();

  	if (tabs[mainTabId][tabId].score >= 80)
	    lblDrawingProgress.ForeColor = Color.Green;
    else
	    lblDrawingProgress.ForeColor = Color.Black;
	  lblDrawingProgress.Text = tabs[mainTabId][tabId].score.ToString();

	  progress = 0;
	  int exercises = 0;
	  for (int i=0; i<tabs.GetLength(0); i++)
	  {
      for (int j=0; j<tabs[i].GetLength(0); j++)
      {
        if (tabs[i][j] != null)
        {
          if (tabs[i][j].type == TabData.Type.Image)
          {
	          // Load from file the cell scores of unvisited cells
	          if (tabs[i][j].AverageScores() == 0)
		          tabs[i][j].LoadScores(i, j, users.Item(0));
	          // Calculate the course's progress
            if (tabs[i][j].score >= 80)
              progress += 1;
            exercises++;
          }
        }
      }    
	  }
	  // The count becomes a fraction and is rounded to two places. For 1 of 3 exercises at 80 or
	  // more, 0.3333 becomes 0.33, shown as 33% with the bar at 33.
	  progress /= exercises;
	  progress = (float)System.Math.Round(progress, 2);
	  lblCourseProgress.Text = "Course Progress " + Math.Round(100*progress) + "%";
  	pgbProgress.Value = (int)(100*progress);
	}

	/// <summary>
	/// Goes over every tab: saves when notSaved is set, disposes the drawing, reference, score
	/// reference and grid bitmaps, and clears drawLoaded and refLoaded so LoadData reloads them.
	/// The Save call uses the mainTabId and tabId fields, not i and j.
	/// </summary>
	private void CleanUp()
	{
	  for (int i=0; i<tabs.GetLength(0); i++)
	  {
      for (int j=0; j<tabs[i].GetLength(0); j++)
      {
        if (tabs[i][j] != null)
        {
          if (tabs[i][j].drawBitmap0 != null)
          {
            if (tabs[i][j].notSaved)
              this.Save(mainTabId, tabId);
            tabs[i][j].drawBitmap0.Dispose();
          }
  		    if (tabs[i][j].refBitmap0 != null)
	  		    tabs[i][j].refBitmap0.Dispose();
          if (tabs[i][j].scoreRefBitmap0 != null)
            tabs[i][j].scoreRefBitmap0.Dispose();
          if (tabs[i][j].gridBitmap0 != null)
            tabs[i][j].gridBitmap0.Dispose();
          tabs[i][j].drawLoaded = false;
          tabs[i][j].refLoaded = false;
        }
      }
	  }
	}

	  /// <summary>
	  /// About and Help open modeless, while Enter License Number is modal.
	  /// </summary>
	  private void menuItem11_Click(object sender, System.EventArgs e)
	  {
		  frmAbout frm = new frmAbout();
		  frm.Show();		
	  }

	  private void menuItem10_Click(object sender, System.EventArgs e)
	  {
		  frmHelp frm = new frmHelp();
		  frm.Show();
	  }

    private void menuItem4_Click(object sender, System.EventArgs e)
    {
      frmLicense frm = new frmLicense();
      frm.ShowDialog();
    }

    /// <summary>
    /// Opens the purchase address with the system's default handler. If that throws, the address is
    /// shown in a message box instead.
    /// </summary>
    private void menuItem3_Click(object sender, System.EventArgs e)
    {
	    try
	    {
		    System.Diagnostics.Process.Start(this.myLicenseURL);
	    }
	    catch
	    {
		    MessageBox.Show("The license for this product can be purchased at " + this.myLicenseURL);
	    }		
    }
}
}
