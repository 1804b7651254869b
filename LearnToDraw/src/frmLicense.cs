/*
 * Passes the typed number to License.Register. If it is accepted the dialog closes; otherwise it
 * stays open with a red message, so another number can be tried. Cancel or Escape closes it
 * without registering.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Learn_To_Draw
{
	/// <summary>
	/// Hands the licence number that is typed in to the licence component, and says so when it is
	/// not accepted.
	/// </summary>
	public class frmLicense : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblNumber;
		private System.Windows.Forms.TextBox txtNumber;
		private System.Windows.Forms.Label lblMessage;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		public frmLicense()
		{
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.lblNumber = new System.Windows.Forms.Label();
			this.txtNumber = new System.Windows.Forms.TextBox();
			this.lblMessage = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblNumber
			// 
			this.lblNumber.Location = new System.Drawing.Point(16, 16);
			this.lblNumber.Name = "lblNumber";
			this.lblNumber.Size = new System.Drawing.Size(112, 24);
			this.lblNumber.TabIndex = 0;
			this.lblNumber.Text = "License Number";
			// 
			// txtNumber
			// 
			this.txtNumber.Location = new System.Drawing.Point(128, 16);
			this.txtNumber.Name = "txtNumber";
			this.txtNumber.Size = new System.Drawing.Size(176, 24);
			this.txtNumber.TabIndex = 1;
			this.txtNumber.Text = "";
			// 
			// lblMessage
			// 
			this.lblMessage.ForeColor = System.Drawing.Color.DarkRed;
			this.lblMessage.Location = new System.Drawing.Point(16, 48);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new System.Drawing.Size(288, 24);
			this.lblMessage.TabIndex = 2;
			// 
			// btnOK
			// 
			this.btnOK.BackColor = System.Drawing.Color.FromArgb(255, 204, 0);
			this.btnOK.Location = new System.Drawing.Point(80, 80);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 25);
			this.btnOK.TabIndex = 3;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.BackColor = System.Drawing.Color.FromArgb(255, 204, 0);
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(168, 80);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 25);
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "Cancel";
			// 
			// frmLicense
			// 
			this.AcceptButton = this.btnOK;
			this.BackColor = System.Drawing.Color.FromArgb(249, 223, 130);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(320, 120);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.lblMessage);
			this.Controls.Add(this.txtNumber);
			this.Controls.Add(this.lblNumber);
			this.Font = new System.Drawing.Font("Comic Sans MS", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmLicense";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Enter License Number";
			this.ResumeLayout(false);
		}
		#endregion

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// Enter also runs this, as btnOK is the AcceptButton.
			if(License.License.Register(txtNumber.Text))
				Close();
			else
				lblMessage.Text = "This license number was not accepted.";
		}
	}
}
