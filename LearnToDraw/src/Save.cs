/*
 * A three-way closing prompt whose answer the caller reads from two public flags after the dialog
 * closes. Yes sets saveMe, Cancel or Escape sets cancel, and No or closing the window sets
 * neither.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Learn_To_Draw
{
	/// <summary>
	/// Asks on closing whether the unsaved drawing is saved: saveMe to save, cancel to stay open,
	/// neither to close without saving.
	/// </summary>
	public class Save : System.Windows.Forms.Form
	{
		public bool saveMe = false;
		/// <summary>
		/// The two flags are never both set, because each button closes right after setting its
		/// own.
		/// </summary>
		public bool cancel = false;

		private System.Windows.Forms.Label lblQuestion;
		private System.Windows.Forms.Button btnYes;
		private System.Windows.Forms.Button btnNo;
		private System.Windows.Forms.Button btnCancel;

		public Save()
		{
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.lblQuestion = new System.Windows.Forms.Label();
			this.btnYes = new System.Windows.Forms.Button();
			this.btnNo = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblQuestion
			// 
			this.lblQuestion.Location = new System.Drawing.Point(16, 16);
			this.lblQuestion.Name = "lblQuestion";
			this.lblQuestion.Size = new System.Drawing.Size(264, 32);
			this.lblQuestion.TabIndex = 0;
			this.lblQuestion.Text = "Save the changes to your drawing?";
			// 
			// btnYes
			// 
			this.btnYes.BackColor = System.Drawing.Color.FromArgb(255, 204, 0);
			this.btnYes.Location = new System.Drawing.Point(24, 56);
			this.btnYes.Name = "btnYes";
			this.btnYes.Size = new System.Drawing.Size(75, 25);
			this.btnYes.TabIndex = 1;
			this.btnYes.Text = "Yes";
			this.btnYes.Click += new System.EventHandler(this.btnYes_Click);
			// 
			// btnNo
			// 
			this.btnNo.BackColor = System.Drawing.Color.FromArgb(255, 204, 0);
			this.btnNo.DialogResult = System.Windows.Forms.DialogResult.No;
			this.btnNo.Location = new System.Drawing.Point(112, 56);
			this.btnNo.Name = "btnNo";
			this.btnNo.Size = new System.Drawing.Size(75, 25);
			this.btnNo.TabIndex = 2;
			this.btnNo.Text = "No";
			// 
			// btnCancel
			// 
			this.btnCancel.BackColor = System.Drawing.Color.FromArgb(255, 204, 0);
			this.btnCancel.Location = new System.Drawing.Point(200, 56);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 25);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// Save
			// 
			this.BackColor = System.Drawing.Color.FromArgb(249, 223, 130);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(296, 96);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnNo);
			this.Controls.Add(this.btnYes);
			this.Controls.Add(this.lblQuestion);
			this.Font = new System.Drawing.Font("Comic Sans MS", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Save";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Save";
			this.ResumeLayout(false);
		}
		#endregion

		private void btnYes_Click(object sender, System.EventArgs e)
		{
			saveMe = true;
			Close();
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			cancel = true;
			Close();
		}
	}
}
