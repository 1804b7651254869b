/*
 * Reads a purchase link from the registry, and provides a user control that shows a reference
 * picture under a transparent overlay of guide lines. SetBitmap supplies the picture; SetImage,
 * given the same tab data, scales and shifts it so a chosen part fills the control, then redraws
 * the lines. SetMode picks the cursor, and a mouse-up on the overlay raises ReferenceZoomClick
 * with true to zoom in or false to zoom out.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Learn_To_Draw
{
	public class RegNow
	{
		public string RegNowBuyURL = "";

		public RegNow()
		{
			string keyName = @"SOFTWARE\Digital River\SoftwarePassport\Caricature Software\Learn to Draw for Beginners\0";
			Microsoft.Win32.RegistryKey mKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(keyName);
			// The machine-wide hive is tried first and the per-user hive only when that key is
			// absent; if neither exists, or the value is missing, RegNowBuyURL stays empty.
			if (mKey == null)
				mKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(keyName);
			if (mKey != null)
				RegNowBuyURL = (string)mKey.GetValue("BuyURL", "");
		}
	}
	public class ReferenceControl : System.Windows.Forms.UserControl
	{
		public enum Mode
		{
			Regular,ZoomIn,ZoomOut
		}
		public delegate void EventHandler(bool zoomIn);
		private EventHandler m_ReferenceZoomClick;

		public event EventHandler ReferenceZoomClick
		{
			add{m_ReferenceZoomClick += value;}
			remove{m_ReferenceZoomClick -= value;}
		}
		//Reference Control
		private Mode mode;
		CustomCursors cursors;
		public System.Windows.Forms.PictureBox pbxReference;
		public Transparent gridReference;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ReferenceControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// The overlay fills the control and sits in front of the picture box, so it, not the
			// picture, receives the mouse-up that drives zooming.
			gridReference = new Transparent();
			gridReference.Size = new Size(this.Width, this.Height);
			gridReference.Dock = DockStyle.Fill;
			gridReference.Location = new Point(0,0);
			gridReference.MouseUp += new MouseEventHandler(gridReference_MouseUp);
			this.Controls.Add(gridReference);
			gridReference.BringToFront();

			cursors = new CustomCursors();
		}
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.pbxReference = new System.Windows.Forms.PictureBox();
			this.SuspendLayout();
			// 
			// pbxReference
			// 
			this.pbxReference.Location = new System.Drawing.Point(0, 0);
			this.pbxReference.Name = "pbxReference";
			this.pbxReference.Size = new System.Drawing.Size(250, 250);
			this.pbxReference.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pbxReference.TabIndex = 3;
			this.pbxReference.TabStop = false;
			this.Controls.Add(this.pbxReference);
			this.Cursor = Cursors.Default;
			this.Name = "ReferenceControl";
			this.Size = new System.Drawing.Size(250, 250);
			this.ResumeLayout(false);
		}
		#endregion
		public void SetBitmap(TabData tab)
		{
			pbxReference.Image = tab.refBitmap0;
		}
		public void SetImage(TabData tab)
		{			
			// The show area is a fraction of the image; the box is enlarged by its inverse and
			// shifted left and up. With a 250-pixel control and an area starting at 0.25 with
			// width 0.5, the box is 500 pixels wide at x = -125, so the middle half of the image
			// fills the view.
			pbxReference.Bounds = new Rectangle(
				-(int)((tab.referenceShowAreaF.Location.X*this.Width)/(tab.referenceShowAreaF.Width)),
				-(int)((tab.referenceShowAreaF.Location.Y*this.Height)/(tab.referenceShowAreaF.Height)),
				(int)(this.Width/tab.referenceShowAreaF.Width),
				(int)(this.Height/tab.referenceShowAreaF.Height));
			// The old overlay bitmap is disposed before it is replaced, so the overlay must
			// already hold one; the new one matches the control's current size.
			gridReference.bitmap.Dispose();
			gridReference.bitmap = new Bitmap(this.Width, this.Height);
			Graphics graph = Graphics.FromImage(gridReference.bitmap);
			Pen pen = new Pen(Color.LightBlue);
			// The margin is taken as a share of a whole cell, one unit plus a margin on each side:
			// a cellMargin of 0.25 gives m = 0.25 / 1.5 ≈ 0.167, putting lines at 41 and 208
			// pixels on a 250-pixel control.
			float  m = tab.cellMargin/(1f+2f*tab.cellMargin);
			graph.DrawLine(pen, 0, (int)(m*this.Height), this.Width, (int)(m*this.Height));
			graph.DrawLine(pen, (int)(m*Width), 0, (int)(m*Width), this.Height);
			graph.DrawLine(pen, 0, (int)((1-m)*this.Height), this.Width, (int)((1-m)*this.Height));
			graph.DrawLine(pen, (int)((1-m)*Width), 0, (int)((1-m)*Width), this.Height);
			graph.Dispose();
			pen.Dispose();
		}
		public void SetMode(Mode mode)
		{
			this.mode = mode;
			if(mode == Mode.ZoomIn)
				Cursor = cursors.ZoomIn;
			else if(mode == Mode.ZoomOut)
				Cursor = cursors.ZoomOut;
			else
				Cursor = Cursors.Default;
		}
		private void gridReference_MouseUp(object sender, MouseEventArgs e)
		{
			// In Regular mode a click raises nothing.
			if(mode == Mode.ZoomIn)
				m_ReferenceZoomClick(true);
			else if(mode == Mode.ZoomOut)
				m_ReferenceZoomClick(false);
		}
		/// <summary>
		/// Claims the arrow keys as WndProc's WM_GETDLGCODE answer does; Mono sends no such message.
		/// </summary>
		protected override bool IsInputKey(Keys keyData)
		{
			switch (keyData)
			{
				case Keys.Left: case Keys.Right: case Keys.Up: case Keys.Down:
					return true;
			}
			return base.IsInputKey(keyData);
		}
		protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            
            if (m.Msg == (int)Msg.WM_GETDLGCODE)
            {
                // The base result is kept and the arrow and character flags are ORed into it, so
                // the control receives those keys rather than the dialog using them for
                // navigation.
                m.Result = new IntPtr((int)DialogCodes.DLGC_WANTARROWS | (int)DialogCodes.DLGC_WANTCHARS | m.Result.ToInt32());
            }     
        }

		public enum Msg
        {
            WM_GETDLGCODE = 0x0087,
        }

        public enum DialogCodes
        {
            DLGC_WANTARROWS     = 0x0001,
            DLGC_WANTTAB        = 0x0002,
            DLGC_WANTALLKEYS    = 0x0004,
            DLGC_WANTMESSAGE    = 0x0004,
            DLGC_HASSETSEL      = 0x0008,
            DLGC_DEFPUSHBUTTON  = 0x0010,
            DLGC_UNDEFPUSHBUTTON = 0x0020,
            DLGC_RADIOBUTTON    = 0x0040,
            DLGC_WANTCHARS      = 0x0080,
            DLGC_STATIC         = 0x0100,
            DLGC_BUTTON         = 0x2000,
        }

	}	
}
