/*
 * Shows fixed usage text in a read-only scrolling box, and OK or Enter closes it. The text is set
 * in InitializeComponent, so changing it means editing that method.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Learn_To_Draw
{
	/// <summary>
	/// Tells how the program is used.
	/// </summary>
	public class frmHelp : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox txtHelp;
		private System.Windows.Forms.Button btnOK;

		public frmHelp()
		{
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.txtHelp = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// txtHelp
			// 
			this.txtHelp.BackColor = System.Drawing.Color.WhiteSmoke;
			this.txtHelp.Location = new System.Drawing.Point(16, 16);
			this.txtHelp.Multiline = true;
			this.txtHelp.Name = "txtHelp";
			this.txtHelp.ReadOnly = true;
			this.txtHelp.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtHelp.Size = new System.Drawing.Size(424, 296);
			this.txtHelp.TabStop = false;
			this.txtHelp.TabIndex = 0;
			this.txtHelp.Text = "Tabs: the upper tabs choose a lesson and the lower tabs its pages. A text page is read, an exercise is drawn.\r\n\r\n" +
				"Reference and cells: on an exercise the left view shows the open cell of the reference picture, with guide lines at its borders. Click another cell in the left view to open it. Draw the same lines in the drawing area on the right, over its cell grid.\r\n\r\n" +
				"Pencil and eraser: choose the tool with its button, and its width in the box below it (pencil 1 to 7, eraser 1 to 10). Some exercises draw at a fixed width.\r\n\r\n" +
				"Zoom: choose zoom in or zoom out, then click the drawing or the reference. Ctrl with + or - zooms around the open cell.\r\n\r\n" +
				"Arrows: the arrow buttons and the arrow keys move the part of the drawing that is shown.\r\n\r\n" +
				"Update Score: scores each cell of your drawing against the reference (green from 80), and shows the open cell's score, the drawing's score and the course progress.\r\n\r\n" +
				"Save keeps your drawing. Clear All erases it, once you say yes.\r\n\r\n" +
				"Users: the User menu adds, changes, renames and deletes learners. Each learner has their own drawings and scores.";
			// 
			// btnOK
			// 
			this.btnOK.BackColor = System.Drawing.Color.FromArgb(255, 204, 0);
			this.btnOK.Location = new System.Drawing.Point(190, 328);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 25);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// frmHelp
			// 
			this.AcceptButton = this.btnOK;
			this.BackColor = System.Drawing.Color.FromArgb(249, 223, 130);
			this.ClientSize = new System.Drawing.Size(456, 368);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.txtHelp);
			this.Font = new System.Drawing.Font("Comic Sans MS", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmHelp";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Help";
			this.ResumeLayout(false);
		}
		#endregion

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			Close();
		}
	}
}
