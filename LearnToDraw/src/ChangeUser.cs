/*
 * Fills a list box with each user's name in Users order, so a list index is also a Users index,
 * and preselects the first. OK or a double-click hands the chosen index to SetUser and then writes
 * the list to storage; DeleteUser overrides SetUser to remove instead of select.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Learn_To_Draw
{
	/// <summary>
	/// Lists the users; the chosen one becomes the active user.
	/// </summary>
	public class ChangeUser : System.Windows.Forms.Form
	{
		protected Users users;

		private System.Windows.Forms.ListBox lstUsers;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		public ChangeUser(Users users)
		{
			InitializeComponent();
			this.users = users;
			for(int i = 0; i < users.Count; i++)
				lstUsers.Items.Add(users.Item(i).GetName());
			// Needs at least one user, because index 0 must exist in the list.
			lstUsers.SelectedIndex = 0;
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.lstUsers = new System.Windows.Forms.ListBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lstUsers
			// 
			this.lstUsers.BackColor = System.Drawing.Color.WhiteSmoke;
			this.lstUsers.ItemHeight = 17;
			this.lstUsers.Location = new System.Drawing.Point(16, 16);
			this.lstUsers.Name = "lstUsers";
			this.lstUsers.Size = new System.Drawing.Size(224, 140);
			this.lstUsers.TabIndex = 0;
			this.lstUsers.DoubleClick += new System.EventHandler(this.btnOK_Click);
			// 
			// btnOK
			// 
			this.btnOK.BackColor = System.Drawing.Color.FromArgb(255, 204, 0);
			this.btnOK.Location = new System.Drawing.Point(48, 168);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 25);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.BackColor = System.Drawing.Color.FromArgb(255, 204, 0);
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(136, 168);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 25);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			// 
			// ChangeUser
			// 
			this.AcceptButton = this.btnOK;
			this.BackColor = System.Drawing.Color.FromArgb(249, 223, 130);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(256, 208);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.lstUsers);
			this.Font = new System.Drawing.Font("Comic Sans MS", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ChangeUser";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Change User";
			this.ResumeLayout(false);
		}
		#endregion

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// -1 means nothing is chosen; then the dialog only closes.
			if(lstUsers.SelectedIndex >= 0)
			{
				SetUser(lstUsers.SelectedIndex);
				users.ToStorage();
			}
			Close();
		}

		protected virtual void SetUser(int index)
		{
			users.Select(index);
		}
	}
}
