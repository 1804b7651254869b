/*
 * Checks the user dialogs and how Users are stored. Type and Choose fill a dialog's name box or
 * list selection and press OK. The menu test adds a learner, switches back and renames one,
 * checking the window's label, the user stored first, and whether the tab's drawing follows the
 * active learner. Other tests check that an empty name adds nobody and that Delete User keeps the
 * last learner. They also check that storage keeps names, ids and saved tabs, with the selected
 * user first.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Learn_To_Draw;
using Xunit;

namespace LearnToDraw.Tests
{
	public class UsersTests
	{
		static void Type(Form dialog, string name)
		{
			((TextBox)Program.Get(dialog, "txtName")).Text = name;
			Program.Press(dialog, "btnOK");
		}

		static void Choose(Form dialog, int index)
		{
			((ListBox)Program.Get(dialog, "lstUsers")).SelectedIndex = index;
			Program.Press(dialog, "btnOK");
		}

		[Fact]
		public void New_Change_and_Rename_User_switch_the_learner_and_the_drawing()
		{
			Rectangle stroke = new Rectangle(40, 40, 50, 50);
			using (Learn learn = Program.Open(0, 1))
			{
				Users users = (Users)Program.Get(learn, "users");
				Label label = (Label)Program.Get(learn, "lblUser");
				string first = users.Item(0).GetName();
				Program.Draw(Program.Tab(learn).drawBitmap0, stroke);
				Program.Tab(learn).notSaved = true;

				Program.Answer<AddUser>(dialog => Type(dialog, "Anna"));
				Program.Call(learn, "menuItem5_Click", null, EventArgs.Empty);
				Assert.Equal("User Anna", label.Text);
				Assert.Equal("Anna", Users.FromStorage().Item(0).GetName());
				// The new learner starts with an empty drawing, so the stroke is gone.
				Assert.Equal(0, Program.Dark(Program.Tab(learn).drawBitmap0, stroke));

				// Choosing the list's last entry brings back the first learner, and that learner's
				// stroke must reappear.
				Program.Answer<ChangeUser>(dialog => Choose(dialog, users.Count - 1));
				Program.Call(learn, "menuItem6_Click", null, EventArgs.Empty);
				Assert.Equal("User " + first, label.Text);
				Assert.Equal(first, Users.FromStorage().Item(0).GetName());
				Assert.True(Program.Dark(Program.Tab(learn).drawBitmap0, stroke) > 0);

				Program.Answer<RenameUser>(dialog => Type(dialog, "Ben"));
				Program.Call(learn, "menuItem8_Click", null, EventArgs.Empty);
				Assert.Equal("User Ben", label.Text);
				Assert.Equal("Ben", Users.FromStorage().Item(0).GetName());
			}
		}

		[Fact]
		public void An_empty_name_adds_nobody()
		{
			Users users = Users.FromStorage();
			int count = users.Count;
			AddUser dialog = new AddUser(users);
			dialog.Show();
			Type(dialog, "");
			// Both the in-memory list and the stored list must keep their old count.
			Assert.Equal(count, users.Count);
			Assert.Equal(count, Users.FromStorage().Count);
		}

		[Fact]
		public void Delete_User_removes_the_chosen_learner_but_never_the_last()
		{
			Users users = new Users();
			users.Add(new User("Anna"));
			users.Add(new User("Ben"));
			DeleteUser dialog = new DeleteUser(users);
			dialog.Show();
			Choose(dialog, 0);
			Assert.Equal("Ben", Users.FromStorage().Item(0).GetName());
			Assert.Single(Users.FromStorage());

			// With one learner left, a second delete must leave that learner stored.
			dialog = new DeleteUser(users);
			dialog.Show();
			Choose(dialog, 0);
			Assert.Equal("Ben", Users.FromStorage().Item(0).GetName());
		}

		[Fact]
		public void Stored_users_keep_their_names_ids_and_saved_tabs()
		{
			Users users = new Users();
			users.Add(new User("Anna", "ABC234", 1, 1));
			users.Add(new User("Ben"));
			// Selecting index 1 puts that user first in storage, as the checks below show.
			users.Select(1);
			users.ToStorage();
			Users stored = Users.FromStorage();
			Assert.Equal(2, stored.Count);
			Assert.Equal("Ben", stored.Item(0).GetName());
			Assert.Equal(users.Item(0).GetId(), stored.Item(0).GetId());
			Assert.Equal("ABC234", stored.Item(1).GetId());
			Assert.Equal(1, stored.Item(1).GetMainTabId());
			Assert.Equal(1, stored.Item(1).GetTabId());

			// A tab character in a name comes back from storage as a space.
			users.Rename(0, "Ben\tBrown");
			users.ToStorage();
			Assert.Equal("Ben Brown", Users.FromStorage().Item(0).GetName());
			Assert.Equal("ABC234", Users.FromStorage().Item(1).GetId());
		}
	}
}
