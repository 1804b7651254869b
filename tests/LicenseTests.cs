/*
 * Checks that the license dialog turns down a formatted number and an empty one, stays open with a
 * "not accepted" message, and leaves no valid license behind.
 */
using System;
using System.Windows.Forms;
using Learn_To_Draw;
using Xunit;

namespace LearnToDraw.Tests
{
	public class LicenseTests
	{
		[Fact]
		public void Enter_License_Number_refuses_every_number()
		{
			foreach (string number in new[] {"1B1C-1D00-4242", ""})
			{
				using (frmLicense dialog = new frmLicense())
				{
					dialog.Show();
					((TextBox)Program.Get(dialog, "txtNumber")).Text = number;
					Program.Press(dialog, "btnOK");
					Assert.True(dialog.Visible);
					Assert.Contains("not accepted", ((Label)Program.Get(dialog, "lblMessage")).Text);
				}
			}
			Assert.False(License.License.CheckLicense());
		}
	}
}
