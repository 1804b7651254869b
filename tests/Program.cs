using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Learn_To_Draw;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace LearnToDraw.Tests
{
	/// <summary>
	/// Reaches the program's own members, opens Learn on a tab, and answers its dialogs.
	/// </summary>
	static class Program
	{
		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		public static object Get(object o, string name)
		{
			for (Type t = o.GetType(); ; t = t.BaseType)
				if (t.GetField(name, Members) != null)
					return t.GetField(name, Members).GetValue(o);
		}

		public static object Call(object o, string name, params object[] args)
		{
			return o.GetType().GetMethod(name, Members).Invoke(o, args);
		}

		/// <summary>Learn, started as Main starts it, with the active user's saved tab set first.</summary>
		public static Learn Open(int mainTabId, int tabId)
		{
			Users users = Users.FromStorage();
			users.Item(0).SetTabIds(mainTabId, tabId);
			users.ToStorage();
			Learn learn = new Learn();
			learn.Show();
			Application.DoEvents();
			return learn;
		}

		public static TabData Tab(Learn learn)
		{
			return ((TabData[][])Get(learn, "tabs"))[(int)Get(learn, "mainTabId")][(int)Get(learn, "tabId")];
		}

		public static void Draw(Bitmap bitmap, Rectangle area)
		{
			Graphics g = Graphics.FromImage(bitmap);
			g.FillRectangle(Brushes.Black, area);
			g.Dispose();
		}

		public static int Dark(Bitmap bitmap, Rectangle area)
		{
			int dark = 0;
			for (int x = area.Left; x < area.Right; x++)
				for (int y = area.Top; y < area.Bottom; y++)
					if (bitmap.GetPixel(x, y).GetBrightness() < 0.5)
						dark++;
			return dark;
		}

		/// <summary>Once a dialog of type T shows, act on it (from the dialog's own message loop).</summary>
		public static void Answer<T>(Action<T> act) where T : Form
		{
			Timer timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				foreach (Form form in Application.OpenForms)
					if (form is T && form.Visible)
					{
						timer.Stop();
						act((T)form);
						return;
					}
			};
			timer.Start();
		}

		public static void Press(Form form, string button)
		{
			((Button)Get(form, button)).PerformClick();
		}
	}
}
