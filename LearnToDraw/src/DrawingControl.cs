/*
 * A user control for drawing freehand strokes on a bitmap held by a TabData, with a Transparent
 * overlay on top that receives all mouse input. While the button is down, each stroke is painted
 * straight onto the screen through graph and also recorded in myPath, in control coordinates. On
 * mouse up the path is scaled to bitmap pixels and drawn into the tab's bitmap, and the tab is
 * flagged as not saved. SetImage must be called before any mouse input, since every handler reads
 * tab and the picture box image. In the zoom modes a click is instead reported through ZoomClick
 * in bitmap pixel coordinates.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace Learn_To_Draw
{
	public class DrawingControl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.PictureBox pbxDrawing;
		/// <summary>
		/// Overlay with the same bounds as pbxDrawing; it sits in front of the picture box and owns
		/// the mouse handlers.
		/// </summary>
		private Transparent gridDrawing;
		private System.ComponentModel.Container components = null;
		
		public delegate void EventHandler(double x, double y);	
		private EventHandler zoomClickHandler;
		public event EventHandler ZoomClick { add { zoomClickHandler += value; } remove { zoomClickHandler -= value; } }
		
		public enum Mode { Pencil, Eraser, ZoomIn, ZoomOut }
		private Mode mode;
		private CustomCursors cursors;
		
		/// <summary>
		/// Current stroke in picture-box coordinates; it is replaced on each mouse down and copied
		/// and scaled on mouse up.
		/// </summary>
		GraphicsPath myPath;
		/// <summary>
		/// Pen and brush paint the live stroke on screen; filePen draws the finished stroke into
		/// the bitmap. All are owned here and released in Dispose.
		/// </summary>
		Pen pen;
		Brush brush;
		Pen filePen;
		double toolWidth;
		/// <summary>
		/// Screen Graphics on the picture box; it is recreated on resize and at the start of each
		/// stroke.
		/// </summary>
		Graphics graph;
		bool mouseDown;
		bool graphSet;
		
		/// <summary>
		/// Set by SetImage; its bitmap, scale, fixed line width and notSaved flag drive every
		/// stroke.
		/// </summary>
		TabData tab;
		
		public DrawingControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			
			pbxDrawing.BackColor = Color.White;
			graph = pbxDrawing.CreateGraphics();
			graph.SmoothingMode = SmoothingMode.AntiAlias;
			graphSet = false;
			
			// The overlay gets the picture box's size and location and is brought to the front so
			// it, not the picture box, receives the clicks wired below.
			gridDrawing = new Transparent();
			gridDrawing.Size = pbxDrawing.Size;
			gridDrawing.Location = pbxDrawing.Location;
			Controls.Add(gridDrawing);
			gridDrawing.MouseUp += new System.Windows.Forms.MouseEventHandler(this.gridDrawing_MouseUp);
			gridDrawing.MouseMove += new System.Windows.Forms.MouseEventHandler(this.gridDrawing_MouseMove);
			gridDrawing.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gridDrawing_MouseDown);
			gridDrawing.BringToFront();
			
			mouseDown = false;
			cursors = new CustomCursors();
			pen = new Pen(Color.Black, 1F);
			brush = new SolidBrush(Color.Black);
			filePen = new Pen(Color.Black, 1F);
			
			// Starts in pencil mode with a tool width of 2; the width argument of SetMode only
			// matters for the eraser.
			SetMode(Mode.Pencil, 0);
			SetToolWidth(Mode.Pencil, 2D);
		}
		
		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
				// The screen Graphics, pens and brush were created by this control, so it disposes
				// them here.
				graph.Dispose();
				pen.Dispose();
				brush.Dispose();
				filePen.Dispose();
			}
			base.Dispose(disposing);
		}
		
		private void InitializeComponent()
		{
			this.pbxDrawing = new System.Windows.Forms.PictureBox();
			this.SuspendLayout();
			// 
			// pbxDrawing
			// 
			this.pbxDrawing.Location = new System.Drawing.Point(0, 0);
			this.pbxDrawing.Name = "pbxDrawing";
			this.pbxDrawing.Size = new System.Drawing.Size(280, 280);
			this.pbxDrawing.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pbxDrawing.TabIndex = 4;
			this.pbxDrawing.TabStop = false;
			this.Controls.Add(this.pbxDrawing);
			// 
			// DrawingControl
			// 
			this.Name = "DrawingControl";
			this.Size = new System.Drawing.Size(280, 280);
			this.SizeChanged += new System.EventHandler(this.DrawingControl_SizeChanged);
			this.ResumeLayout(false);
		}
		
		private void gridDrawing_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			mouseDown = false;
			if (mode == Mode.Pencil || mode == Mode.Eraser) {
				if (myPath != null && pbxDrawing.Image != null) {
					Graphics bitmapGraphics = Graphics.FromImage(pbxDrawing.Image);
					bitmapGraphics.SmoothingMode = SmoothingMode.AntiAlias;
					Matrix scaleMatrix = new Matrix();
					// The picture box stretches its image, so this maps box coordinates to image
					// pixels. For example, a 560-pixel-wide image in a 280-wide box gives a factor
					// of 2.
					scaleMatrix.Scale((float)pbxDrawing.Image.Width / pbxDrawing.Width,
						(float)pbxDrawing.Image.Height / pbxDrawing.Height);
					// The clone is transformed so myPath stays in screen coordinates.
					GraphicsPath outPath = (GraphicsPath)myPath.Clone();
					outPath.Transform(scaleMatrix);
					int width;
					// A fixed width only applies while the file pen is black, i.e. in pencil mode;
					// the white eraser always uses the scaled tool width.
					if (tab.fixedLineWidth > 0 && filePen.Color == Color.Black) {
						width = tab.fixedLineWidth;
					} else {
						// Converts the tool width into bitmap pixels. For example, toolWidth 2
						// with a 560 image, a 280 box and scale 0.5 gives 2*560/280/0.5 = 8. A
						// result below 1 is clamped to 1.
						width = (int)(toolWidth * 
						            pbxDrawing.Image.Width / pbxDrawing.Width / tab.scale);
						if (width < 1) {
							width = 1;
						}
					}
					filePen.Width = width;
					bitmapGraphics.DrawPath(filePen, outPath);
					// A filled circle at every path point rounds the joints and ends of thick
					// lines. width / 2 is integer division, so width 5 starts each circle 2 pixels
					// left of and above the point.
					foreach (PointF pp in outPath.PathPoints) {
						bitmapGraphics.FillEllipse(brush, pp.X - width / 2,
						                       pp.Y - width / 2, width, width);
					}
					bitmapGraphics.Dispose();
					outPath.Dispose();
					scaleMatrix.Dispose();
					// Only strokes that actually reached the bitmap mark the tab as changed.
					tab.notSaved = true;
				}
			} else if (mode == Mode.ZoomIn || mode == Mode.ZoomOut) {
				// The click is converted to image pixels. For example, e.X 140 in a 560-wide box
				// over a 280-wide image reports x = 70.
				zoomClickHandler((double)pbxDrawing.Image.Width * e.X / pbxDrawing.Width, 
				  (double)pbxDrawing.Image.Height * e.Y / pbxDrawing.Height);
			}
			// Repaints the overlay after the stroke or zoom.
			gridDrawing.Refresh();
		}
		
		private void gridDrawing_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (mode == Mode.Pencil || mode == Mode.Eraser) {
				// graphSet is never set to true, so every stroke gets a new
				// screen Graphics. That keeps it in step with the current box bounds after
				// SetImage moves the box.
				if (!graphSet) {
					// The old screen Graphics is released before a new one is taken from the
					// picture box.
					graph.Dispose();
					graph = pbxDrawing.CreateGraphics();
					graph.SmoothingMode = SmoothingMode.AntiAlias;
				}
				mouseDown = true;
				if (myPath != null) {
					myPath.Dispose();
				}
				myPath = new GraphicsPath();
				// A zero-length line gives the new path a last point, which MouseMove extends
				// from.
				myPath.AddLine(e.X, e.Y, e.X, e.Y);
				int width;
				if (tab.fixedLineWidth > 0 && filePen.Color == Color.Black) {
					// The fixed width is given in bitmap pixels and is converted to screen pixels
					// with integer arithmetic. For example, 3 * 280 / 560 = 1. Smaller results are
					// clamped to 1 below.
					width = tab.fixedLineWidth * pbxDrawing.Width / pbxDrawing.Image.Width;
				} else {
					// Without a fixed width, the on-screen width is the tool width divided by the
					// tab scale, truncated.
					width = (int)(toolWidth / tab.scale);
				}
				if (width < 1) {
					width = 1;
				}
				// Paints a dot at once, so a click without movement still shows a mark.
				graph.FillEllipse(brush, e.X - width / 2, e.Y - width / 2, width, width);
			}
		}
		
		private void gridDrawing_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (mouseDown) {
				if (mode == Mode.Pencil || mode == Mode.Eraser) {
					int width;
					// The width is worked out the same way as in MouseDown, so the live stroke
					// keeps one width.
					if (tab.fixedLineWidth > 0 && filePen.Color == Color.Black) {
						width = tab.fixedLineWidth * pbxDrawing.Width / pbxDrawing.Image.Width;
					} else {
						width = (int)(toolWidth / tab.scale);
					}
					if (width < 1) {
						width = 1;
					}
					pen.Width = width;
					graph.FillEllipse(brush, e.X - width / 2, e.Y - width / 2, width, width);
					if (myPath != null) {
						// The segment from the path's last point to the cursor is drawn on screen,
						// then added to the path so the next move continues from here.
						graph.DrawLine(pen, myPath.GetLastPoint(), new System.Drawing.Point(e.X, e.Y));
						myPath.AddLine(myPath.GetLastPoint(), new System.Drawing.Point(e.X, e.Y));
					} else {
						myPath = new GraphicsPath();
						myPath.AddLine(e.X, e.Y, e.X, e.Y);
					}
				}
			}
		}
		
		private void DrawingControl_SizeChanged(object sender, System.EventArgs e)
		{
			// A screen Graphics is tied to the surface it was created for, so it is rebuilt when
			// the control's size changes.
			graph.Dispose();
			graph = pbxDrawing.CreateGraphics();
		}
		
		public void SetImage(TabData tab)
		{
			this.tab = tab;
			// Places the picture box so that the tab's visible area fills the control. For
			// example, with a 280-wide control, showAreaF X 0.25 and width 0.5, the box spans 560
			// pixels starting at -140.
			Rectangle rect = new Rectangle((int)-(tab.showAreaF.Location.X * Width / tab.showAreaF.Width),
			                               (int)-(tab.showAreaF.Location.Y * Height / tab.showAreaF.Height),
			                               (int)(Width / tab.showAreaF.Width),
			                               (int)(Height / tab.showAreaF.Height));
			pbxDrawing.Image = tab.drawBitmap0;
			pbxDrawing.Bounds = rect;
			// The overlay gets the tab's grid bitmap and the same bounds, so the grid stays over
			// the drawing.
			gridDrawing.bitmap = tab.gridBitmap0;
			gridDrawing.Bounds = rect;
		}
		
		public void SetMode(Mode mode, int width)
		{
			this.mode = mode;
			if (mode == Mode.Pencil) {
				pen.Color = Color.Black;
				// brush is typed as Brush, so a colour change replaces it, and the old one is
				// disposed first.
				brush.Dispose();
				brush = new SolidBrush(Color.Black);
				filePen.Color = Color.Black;
				gridDrawing.Cursor = cursors.Pencil;
			} else if (mode == Mode.ZoomIn) {
				gridDrawing.Cursor = cursors.ZoomIn;
			} else if (mode == Mode.ZoomOut) {
				gridDrawing.Cursor = cursors.ZoomOut;
			} else if (mode == Mode.Eraser) {
				// The eraser paints in white with the same stroke code as the pencil, so erasing
				// simply draws the background colour.
				pen.Color = Color.White;
				brush.Dispose();
				brush = new SolidBrush(Color.White);
				filePen.Color = Color.White;
				SetEraserCursor(width);
			}
		}
		
		public Mode GetMode()
		{
			return mode;
		}
		
		public void SetToolWidth(Mode mode, double width)
		{
			// The mode argument is not used; the single width applies to both pencil and eraser.
			toolWidth = width;
		}
		
		public double GetToolWidth()
		{
			return toolWidth;
		}
		
		public void SetEraserCursor(int width)
		{
			// Widths 1 to 100 each select their own eraser cursor. Any other value, including 0,
			// negatives and anything above 100, falls through to the width-100 cursor.
			switch (width) {
				case 1: gridDrawing.Cursor = cursors.Eraser1; break;
				case 2: gridDrawing.Cursor = cursors.Eraser2; break;
				case 3: gridDrawing.Cursor = cursors.Eraser3; break;
				case 4: gridDrawing.Cursor = cursors.Eraser4; break;
				case 5: gridDrawing.Cursor = cursors.Eraser5; break;
				case 6: gridDrawing.Cursor = cursors.Eraser6; break;
				case 7: gridDrawing.Cursor = cursors.Eraser7; break;
				case 8: gridDrawing.Cursor = cursors.Eraser8; break;
				case 9: gridDrawing.Cursor = cursors.Eraser9; break;
				case 10: gridDrawing.Cursor = cursors.Eraser10; break;
				case 11: gridDrawing.Cursor = cursors.Eraser11; break;
				case 12: gridDrawing.Cursor = cursors.Eraser12; break;
				case 13: gridDrawing.Cursor = cursors.Eraser13; break;
				case 14: gridDrawing.Cursor = cursors.Eraser14; break;
				case 15: gridDrawing.Cursor = cursors.Eraser15; break;
				case 16: gridDrawing.Cursor = cursors.Eraser16; break;
				case 17: gridDrawing.Cursor = cursors.Eraser17; break;
				case 18: gridDrawing.Cursor = cursors.Eraser18; break;
				case 19: gridDrawing.Cursor = cursors.Eraser19; break;
				case 20: gridDrawing.Cursor = cursors.Eraser20; break;
				case 21: gridDrawing.Cursor = cursors.Eraser21; break;
				case 22: gridDrawing.Cursor = cursors.Eraser22; break;
				case 23: gridDrawing.Cursor = cursors.Eraser23; break;
				case 24: gridDrawing.Cursor = cursors.Eraser24; break;
				case 25: gridDrawing.Cursor = cursors.Eraser25; break;
				case 26: gridDrawing.Cursor = cursors.Eraser26; break;
				case 27: gridDrawing.Cursor = cursors.Eraser27; break;
				case 28: gridDrawing.Cursor = cursors.Eraser28; break;
				case 29: gridDrawing.Cursor = cursors.Eraser29; break;
				case 30: gridDrawing.Cursor = cursors.Eraser30; break;
				case 31: gridDrawing.Cursor = cursors.Eraser31; break;
				case 32: gridDrawing.Cursor = cursors.Eraser32; break;
				case 33: gridDrawing.Cursor = cursors.Eraser33; break;
				case 34: gridDrawing.Cursor = cursors.Eraser34; break;
				case 35: gridDrawing.Cursor = cursors.Eraser35; break;
				case 36: gridDrawing.Cursor = cursors.Eraser36; break;
				case 37: gridDrawing.Cursor = cursors.Eraser37; break;
				case 38: gridDrawing.Cursor = cursors.Eraser38; break;
				case 39: gridDrawing.Cursor = cursors.Eraser39; break;
				case 40: gridDrawing.Cursor = cursors.Eraser40; break;
				case 41: gridDrawing.Cursor = cursors.Eraser41; break;
				case 42: gridDrawing.Cursor = cursors.Eraser42; break;
				case 43: gridDrawing.Cursor = cursors.Eraser43; break;
				case 44: gridDrawing.Cursor = cursors.Eraser44; break;
				case 45: gridDrawing.Cursor = cursors.Eraser45; break;
				case 46: gridDrawing.Cursor = cursors.Eraser46; break;
				case 47: gridDrawing.Cursor = cursors.Eraser47; break;
				case 48: gridDrawing.Cursor = cursors.Eraser48; break;
				case 49: gridDrawing.Cursor = cursors.Eraser49; break;
				case 50: gridDrawing.Cursor = cursors.Eraser50; break;
				case 51: gridDrawing.Cursor = cursors.Eraser51; break;
				case 52: gridDrawing.Cursor = cursors.Eraser52; break;
				case 53: gridDrawing.Cursor = cursors.Eraser53; break;
				case 54: gridDrawing.Cursor = cursors.Eraser54; break;
				case 55: gridDrawing.Cursor = cursors.Eraser55; break;
				case 56: gridDrawing.Cursor = cursors.Eraser56; break;
				case 57: gridDrawing.Cursor = cursors.Eraser57; break;
				case 58: gridDrawing.Cursor = cursors.Eraser58; break;
				case 59: gridDrawing.Cursor = cursors.Eraser59; break;
				case 60: gridDrawing.Cursor = cursors.Eraser60; break;
				case 61: gridDrawing.Cursor = cursors.Eraser61; break;
				case 62: gridDrawing.Cursor = cursors.Eraser62; break;
				case 63: gridDrawing.Cursor = cursors.Eraser63; break;
				case 64: gridDrawing.Cursor = cursors.Eraser64; break;
				case 65: gridDrawing.Cursor = cursors.Eraser65; break;
				case 66: gridDrawing.Cursor = cursors.Eraser66; break;
				case 67: gridDrawing.Cursor = cursors.Eraser67; break;
				case 68: gridDrawing.Cursor = cursors.Eraser68; break;
				case 69: gridDrawing.Cursor = cursors.Eraser69; break;
				case 70: gridDrawing.Cursor = cursors.Eraser70; break;
				case 71: gridDrawing.Cursor = cursors.Eraser71; break;
				case 72: gridDrawing.Cursor = cursors.Eraser72; break;
				case 73: gridDrawing.Cursor = cursors.Eraser73; break;
				case 74: gridDrawing.Cursor = cursors.Eraser74; break;
				case 75: gridDrawing.Cursor = cursors.Eraser75; break;
				case 76: gridDrawing.Cursor = cursors.Eraser76; break;
				case 77: gridDrawing.Cursor = cursors.Eraser77; break;
				case 78: gridDrawing.Cursor = cursors.Eraser78; break;
				case 79: gridDrawing.Cursor = cursors.Eraser79; break;
				case 80: gridDrawing.Cursor = cursors.Eraser80; break;
				case 81: gridDrawing.Cursor = cursors.Eraser81; break;
				case 82: gridDrawing.Cursor = cursors.Eraser82; break;
				case 83: gridDrawing.Cursor = cursors.Eraser83; break;
				case 84: gridDrawing.Cursor = cursors.Eraser84; break;
				case 85: gridDrawing.Cursor = cursors.Eraser85; break;
				case 86: gridDrawing.Cursor = cursors.Eraser86; break;
				case 87: gridDrawing.Cursor = cursors.Eraser87; break;
				case 88: gridDrawing.Cursor = cursors.Eraser88; break;
				case 89: gridDrawing.Cursor = cursors.Eraser89; break;
				case 90: gridDrawing.Cursor = cursors.Eraser90; break;
				case 91: gridDrawing.Cursor = cursors.Eraser91; break;
				case 92: gridDrawing.Cursor = cursors.Eraser92; break;
				case 93: gridDrawing.Cursor = cursors.Eraser93; break;
				case 94: gridDrawing.Cursor = cursors.Eraser94; break;
				case 95: gridDrawing.Cursor = cursors.Eraser95; break;
				case 96: gridDrawing.Cursor = cursors.Eraser96; break;
				case 97: gridDrawing.Cursor = cursors.Eraser97; break;
				case 98: gridDrawing.Cursor = cursors.Eraser98; break;
				case 99: gridDrawing.Cursor = cursors.Eraser99; break;
				case 100: default: gridDrawing.Cursor = cursors.Eraser100; break;
			}
		}
	}
}
