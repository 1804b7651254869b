/*
 * Shows a grid of per-cell scores over a ReferenceControl child and reports clicks in image
 * coordinates. SetImage sizes and offsets the child so it covers the selected cell plus a margin
 * of neighbouring cells. SetScores puts one label at each cell centre and makes the label pool
 * larger when the grid needs more labels. Clicks on the control or on a label are scaled through
 * the child's picture box and raised by CellsClick, and WndProc asks Windows to send arrow keys
 * and characters to the control.
 */
using System;

namespace Learn_To_Draw {
	public class CellsControl : System.Windows.Forms.UserControl {
		public ReferenceControl referenceControl;
		/// <summary>
		/// Pool of score labels, one per grid cell; it starts at 25 and is only replaced by a
		/// larger array.
		/// </summary>
		System.Windows.Forms.Label[] scoreLabels;
		private System.ComponentModel.Container components = null;

		public CellsControl() {
			// This call is required by the Windows Form Designer.
			InitializeComponent();

			InitializeLabels(25);
		}
		
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null) {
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
		void InitializeComponent() {
			this.referenceControl = new Learn_To_Draw.ReferenceControl();
			this.SuspendLayout();
			// 
			// referenceControl
			// 
			this.referenceControl.Location = new System.Drawing.Point(0, 0);
			this.referenceControl.Name = "referenceControl";
			this.referenceControl.Size = new System.Drawing.Size(250, 250);
			this.referenceControl.TabIndex = 34;
			// 
			// CellsControl
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.referenceControl);
			this.Name = "CellsControl";
			this.Size = new System.Drawing.Size(250, 250);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.CellsControl_MouseUp);
			this.ResumeLayout(false);

		}
		#endregion

		public void SetImage(TabData tab) {
			// Cell size in pixels at the current zoom, e.g. Width 250, scale 1, gridx 5 gives 50.
			int cellSizeX = (int)(Width / tab.scale / tab.gridx);
			int cellSizeY = (int)(Height / tab.scale / tab.gridy);
			// Shifts by the visible area's origin, then moves to the cell minus its margin; with
			// cellx 2, cellMargin 1, origin 0 and 50-pixel cells, the child sits at x 50 and is
			// 150 wide.
			referenceControl.Bounds = new System.Drawing.Rectangle((int)(-tab.showAreaF.Location.X * Width / tab.showAreaF.Width + cellSizeX * (tab.cellx - tab.cellMargin)), (int) (-tab.showAreaF.Location.Y * Height / tab.showAreaF.Height + cellSizeY * (tab.celly - tab.cellMargin)), (int)((1 + 2 * tab.cellMargin) * cellSizeX), (int)((1 + 2 * tab.cellMargin) * cellSizeY));
			referenceControl.SetImage(tab);
		}

		public void SetScores(TabData tab) {
			// Replaces the pool only when the grid has more cells than labels; smaller grids reuse
			// it and the loop at the end hides the surplus.
			if (tab.gridx * tab.gridy > scoreLabels.GetLength(0)) {
				for (int i = 0; i < scoreLabels.GetLength(0); ++i) {
					Controls.Remove(scoreLabels[i]);
					scoreLabels[i].Dispose();
					scoreLabels[i].Font.Dispose();
				}
				InitializeLabels(tab.gridx * tab.gridy);
			}
			for (int i = 0; i < tab.gridx; ++i) {
				for (int j = 0; j < tab.gridy; ++j) {
					// Row-major index into scores and labels: in a 5-wide grid, cell (2,1) is 7.
					int n = i + j * tab.gridx;
					scoreLabels[n].Text = tab.scores[n].ToString();
					scoreLabels[n].Location = new System.Drawing.Point((int)(Width / tab.scale / tab.gridx * (i + 0.5) - scoreLabels[n].Width / 2 - tab.showAreaF.Location.X * Width / tab.scale), (int)(Height / tab.scale / tab.gridy * (j + 0.5) - scoreLabels[n].Height / 2 - tab.showAreaF.Location.Y * Height / tab.scale));
					// Scores of 80 or more show green.
					if (tab.scores[n] >= 80) scoreLabels[n].ForeColor = System.Drawing.Color.Green;
					else scoreLabels[n].ForeColor = System.Drawing.Color.Black;
					scoreLabels[n].Visible = true;
				}
			}
			for (int i = tab.gridx * tab.gridy; i < scoreLabels.GetLength(0); ++i) {
				scoreLabels[i].Visible = false;
			}
		}

		public enum Msg {
			WM_GETDLGCODE			= 135
		}

		public enum DialogCodes {
			DLGC_WANTARROWS			= 0x0001,
			DLGC_WANTTAB			= 0x0002,
			DLGC_WANTALLKEYS		= 0x0004,
			DLGC_WANTMESSAGE		= 0x0004,
			DLGC_HASSETSEL			= 0x0008,
			DLGC_DEFPUSHBUTTON		= 0x0010,
			DLGC_UNDEFPUSHBUTTON	= 0x0020,
			DLGC_RADIOBUTTON		= 0x0040,
			DLGC_WANTCHARS			= 0x0080,
			DLGC_STATIC				= 0x0100,
			DLGC_BUTTON				= 0x2000
		}

		private void CellsControl_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e) {
			// Scales control pixels to image pixels by the ratio of image size to picture box
			// size.
			CellsClick((double)referenceControl.pbxReference.Image.Width * e.X / referenceControl.pbxReference.Width,
				(double)referenceControl.pbxReference.Image.Height * e.Y / referenceControl.pbxReference.Height);
		}

		private void Label_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e) {
			// Label mouse coordinates are relative to the label, so its location is added to get
			// control coordinates before the same scaling.
			int ax = e.X + ((System.Windows.Forms.Label)sender).Location.X, ay = e.Y + ((System.Windows.Forms.Label)sender).Location.Y;
			CellsClick((double)referenceControl.pbxReference.Image.Width * ax / referenceControl.pbxReference.Width,
				(double)referenceControl.pbxReference.Image.Height * ay / referenceControl.pbxReference.Height);
		}

		void InitializeLabels(int n) {
			scoreLabels = new System.Windows.Forms.Label[n];
			for (int i = 0; i < scoreLabels.GetLength(0); ++i) {
				scoreLabels[i] = new System.Windows.Forms.Label();
				scoreLabels[i].Size = new System.Drawing.Size(40, 20);
				scoreLabels[i].AutoSize = true;
				scoreLabels[i].TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
				scoreLabels[i].MouseUp += new System.Windows.Forms.MouseEventHandler(this.Label_MouseUp);
				scoreLabels[i].Font = new System.Drawing.Font("Comic Sans MS", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
				Controls.Add(scoreLabels[i]);
			}
		}

		public delegate void EventHandler(double x, double y);
		public event EventHandler CellsClick;

		#region WM_GETDLGCODE
		protected override void WndProc(ref System.Windows.Forms.Message m) {
			base.WndProc(ref m);

			if (m.Msg == (int)Msg.WM_GETDLGCODE) {
				// Adds the arrow and character flags to whatever the base handler returned, so
				// these keys reach the control instead of being used for dialog navigation.
				m.Result = (System.IntPtr)((int)(DialogCodes.DLGC_WANTARROWS | DialogCodes.DLGC_WANTCHARS) | m.Result.ToInt32());
			}
		}
		#endregion
	}
}
