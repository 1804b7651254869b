using System;

namespace Learn_To_Draw
{
	/// <summary>
	/// The New User dialog, giving the active user the name instead; an empty name leaves it as
	/// it is.
	/// </summary>
	public class RenameUser : AddUser
	{
		public RenameUser(Users users) : base(users)
		{
			this.Name = "RenameUser";
			this.Text = "Rename User";
			txtName.Text = users.Item(0).GetName();
		}

		protected override void SetName(string name)
		{
			users.Rename(0, name);
		}
	}
}
