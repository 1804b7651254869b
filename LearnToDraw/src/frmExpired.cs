/*
 * Shows a trial-ended notice with the given address as a link. Clicking the link passes the
 * address to Process.Start, and if that throws, the address is shown in a message box instead; OK
 * or Enter closes the dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Learn_To_Draw
{
	/// <summary>
	/// Shown when scoring is refused: the trial has ended, and a licence can be bought at url.
	/// </summary>
	public class frmExpired : System.Windows.Forms.Form
	{
		/// <summary>
		/// Kept for the click handler; the link shows the same string as its text.
		/// </summary>
		private string url;

		private System.Windows.Forms.Label lblExpired;
		private System.Windows.Forms.LinkLabel lnkBuy;
		private System.Windows.Forms.Button btnOK;

		public frmExpired(string url)
		{
			InitializeComponent();
			this.url = url;
			lnkBuy.Text = url;
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.lblExpired = new System.Windows.Forms.Label();
			this.lnkBuy = new System.Windows.Forms.LinkLabel();
			this.btnOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblExpired
			// 
			this.lblExpired.Location = new System.Drawing.Point(16, 16);
			this.lblExpired.Name = "lblExpired";
			this.lblExpired.Size = new System.Drawing.Size(344, 48);
			this.lblExpired.TabIndex = 0;
			this.lblExpired.Text = "Your trial has ended. To go on scoring your drawings, buy a license at:";
			// 
			// lnkBuy
			// 
			this.lnkBuy.AutoSize = true;
			this.lnkBuy.Location = new System.Drawing.Point(16, 64);
			this.lnkBuy.Name = "lnkBuy";
			this.lnkBuy.Size = new System.Drawing.Size(344, 24);
			this.lnkBuy.TabIndex = 1;
			this.lnkBuy.TabStop = true;
			this.lnkBuy.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkBuy_LinkClicked);
			// 
			// btnOK
			// 
			this.btnOK.BackColor = System.Drawing.Color.FromArgb(255, 204, 0);
			this.btnOK.Location = new System.Drawing.Point(152, 96);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 25);
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// frmExpired
			// 
			this.AcceptButton = this.btnOK;
			this.BackColor = System.Drawing.Color.FromArgb(249, 223, 130);
			this.ClientSize = new System.Drawing.Size(376, 136);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.lnkBuy);
			this.Controls.Add(this.lblExpired);
			this.Font = new System.Drawing.Font("Comic Sans MS", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmExpired";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Trial Ended";
			this.ResumeLayout(false);
		}
		#endregion

		private void lnkBuy_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				// Opens the address with the shell's default handler, as Buy License does. If that
				// fails, the address is shown as text instead.
				System.Diagnostics.Process.Start(this.url);
			}
			catch
			{
				MessageBox.Show("The license for this product can be purchased at " + this.url);
			}
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			Close();
		}
	}
}
