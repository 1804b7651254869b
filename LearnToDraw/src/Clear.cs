/*
 * Asks whether to clear the drawing. Yes sets the public clearMe and closes; No, Escape or closing
 * the window leaves it false, so the caller reads clearMe once the dialog returns.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Learn_To_Draw
{
	/// <summary>
	/// Asks before the whole drawing is cleared; clearMe is true only when the learner confirms.
	/// </summary>
	public class Clear : System.Windows.Forms.Form
	{
		public bool clearMe = false;

		private System.Windows.Forms.Label lblQuestion;
		private System.Windows.Forms.Button btnYes;
		private System.Windows.Forms.Button btnNo;

		public Clear()
		{
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.lblQuestion = new System.Windows.Forms.Label();
			this.btnYes = new System.Windows.Forms.Button();
			this.btnNo = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblQuestion
			// 
			this.lblQuestion.Location = new System.Drawing.Point(16, 16);
			this.lblQuestion.Name = "lblQuestion";
			this.lblQuestion.Size = new System.Drawing.Size(224, 32);
			this.lblQuestion.TabIndex = 0;
			this.lblQuestion.Text = "Clear the whole drawing?";
			// 
			// btnYes
			// 
			this.btnYes.BackColor = System.Drawing.Color.FromArgb(255, 204, 0);
			this.btnYes.Location = new System.Drawing.Point(48, 56);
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
			this.btnNo.Location = new System.Drawing.Point(136, 56);
			this.btnNo.Name = "btnNo";
			this.btnNo.Size = new System.Drawing.Size(75, 25);
			this.btnNo.TabIndex = 2;
			this.btnNo.Text = "No";
			// 
			// Clear
			// 
			this.BackColor = System.Drawing.Color.FromArgb(249, 223, 130);
			this.CancelButton = this.btnNo;
			this.ClientSize = new System.Drawing.Size(256, 96);
			this.Controls.Add(this.btnNo);
			this.Controls.Add(this.btnYes);
			this.Controls.Add(this.lblQuestion);
			this.Font = new System.Drawing.Font("Comic Sans MS", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Clear";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Clear All";
			this.ResumeLayout(false);
		}
		#endregion

		private void btnYes_Click(object sender, System.EventArgs e)
		{
			clearMe = true;
			Close();
		}
	}
}
