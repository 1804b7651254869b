using System;

namespace Learn_To_Draw
{
	/// <summary>
	/// The Change User list, removing the chosen user instead; the last user stays.
	/// </summary>
	public class DeleteUser : ChangeUser
	{
		public DeleteUser(Users users) : base(users)
		{
			this.Name = "DeleteUser";
			this.Text = "Delete User";
		}

		protected override void SetUser(int index)
		{
			users.Remove(index);
		}
	}
}
