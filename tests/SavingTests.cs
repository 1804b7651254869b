/*
 * Drives the Learn window through reflection to test saving. A saved drawing is written as a JPEG
 * in the learner's folder under My Documents and comes back after switching tabs. Clear All wipes
 * the bitmap only when its dialog is confirmed. Closing with unsaved strokes opens the Save
 * dialog, which either cancels the close or saves the file. Program.Answer must be armed before
 * each call that opens a dialog, because the answer runs from that dialog's own message loop.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using Learn_To_Draw;
using Xunit;

namespace LearnToDraw.Tests
{
	public class SavingTests
	{
		/// <summary>
		/// The 60 by 20 block covers 1200 pixels, so the check after the tab change needs more than
		/// 1080 of them dark.
		/// </summary>
		static readonly Rectangle Stroke = new Rectangle(100, 100, 60, 20);

		[Fact]
		public void A_saved_drawing_comes_back_after_a_tab_change()
		{
			using (Learn learn = Program.Open(0, 2))
			{
				TabsControl tabsControl = (TabsControl)Program.Get(learn, "tabsControl");
				Program.Draw(Program.Tab(learn).drawBitmap0, Stroke);
				Program.Call(learn, "pbxSave_Click", null, EventArgs.Empty);
				string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "Learn to Draw", Users.FromStorage().Item(0).GetId());
				// The file name matches the main tab and tab ids, 0 and 2, that the window was
				// opened on.
				Assert.True(File.Exists(Path.Combine(folder, "0.2.jpeg")));
				Assert.False(Program.Tab(learn).notSaved);

				tabsControl.SelectTab(0, 1);
				Assert.Equal(1, (int)Program.Get(learn, "tabId"));
				tabsControl.SelectTab(0, 2);
				TabData tab = Program.Tab(learn);
				Assert.True(Program.Dark(tab.drawBitmap0, Stroke) > Stroke.Width * Stroke.Height * 9 / 10);
				// An untouched area must have no dark pixels, so the restore cannot have darkened
				// the whole bitmap.
				Assert.Equal(0, Program.Dark(tab.drawBitmap0, new Rectangle(200, 200, 60, 20)));
			}
		}

		[Fact]
		public void Clear_All_clears_only_when_confirmed()
		{
			using (Learn learn = Program.Open(0, 1))
			{
				TabData tab = Program.Tab(learn);
				Program.Draw(tab.drawBitmap0, Stroke);
				// Answering No keeps the stroke, and the tab is not marked unsaved.
				Program.Answer<Clear>(clear => Program.Press(clear, "btnNo"));
				Program.Call(learn, "pbxClearAll_Click", null, EventArgs.Empty);
				Assert.True(Program.Dark(tab.drawBitmap0, Stroke) > 0);
				Assert.False(tab.notSaved);

				Program.Answer<Clear>(clear => Program.Press(clear, "btnYes"));
				Program.Call(learn, "pbxClearAll_Click", null, EventArgs.Empty);
				Assert.Equal(0, Program.Dark(tab.drawBitmap0, Stroke));
				Assert.True(tab.notSaved);
				tab.notSaved = false;
			}
		}

		[Fact]
		public void Closing_with_unsaved_strokes_asks_to_stay_or_save()
		{
			using (Learn learn = Program.Open(1, 1))
			{
				TabData tab = Program.Tab(learn);
				Program.Draw(tab.drawBitmap0, Stroke);
				tab.notSaved = true;
				string drawing = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "Learn to Draw", Users.FromStorage().Item(0).GetId(), "1.1.jpeg");

				CancelEventArgs closing = new CancelEventArgs();
				// Cancel must keep the window open and write no file.
				Program.Answer<Save>(save => Program.Press(save, "btnCancel"));
				Program.Call(learn, "Learn_Closing", null, closing);
				Assert.True(closing.Cancel);
				Assert.False(File.Exists(drawing));

				closing = new CancelEventArgs();
				Program.Answer<Save>(save => Program.Press(save, "btnYes"));
				Program.Call(learn, "Learn_Closing", null, closing);
				Assert.False(closing.Cancel);
				Assert.True(File.Exists(drawing));
				Assert.False(tab.notSaved);
			}
		}
	}
}
