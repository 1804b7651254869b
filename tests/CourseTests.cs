/*
 * xUnit tests that drive the Learn form through Program helpers, covering course reading,
 * reference fitting, pencil and eraser strokes, fixed widths, zoom, panning and cell choice. Most
 * tests open the form with Open's two numbers, which pick the main tab and page, as the first test
 * checks. They then take the active TabData and assert on its fields after calling event handlers
 * by name. Read writes a course into a fresh temporary folder, builds a TabsControl there and
 * restores the working directory.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Learn_To_Draw;
using Xunit;

namespace LearnToDraw.Tests
{
	public class CourseTests
	{
		[Fact]
		public void Learn_reads_the_course_and_opens_the_saved_tab()
		{
			using (Learn learn = Program.Open(1, 1))
			{
				TabData[][] tabs = (TabData[][])Program.Get(learn, "tabs");
				Assert.Equal(new[] {3, 2}, tabs.Select(t => t.Length));
				Assert.Equal(TabData.Type.Text, tabs[0][0].type);
				Assert.NotNull(tabs[0][0].illBitmap0);
				// Only the first text page has an illustration; entry [1][0] has none.
				Assert.Null(tabs[1][0].illBitmap0);
				Assert.Equal("Triangle", tabs[1][1].title);
				TabsControl tabsControl = (TabsControl)Program.Get(learn, "tabsControl");
				Assert.Equal(1, tabsControl.mainTabId);
				Assert.Equal(1, tabsControl.tabId);
				Assert.True(tabs[1][1].refLoaded && tabs[1][1].drawLoaded);
				Assert.True(((Control)Program.Get(learn, "drawingControl")).Visible);
			}
		}

		static TabData[][] Read(string course)
		{
			string folder = Environment.CurrentDirectory;
			// Each call uses a new folder, and the TabsControl is built while that folder is
			// current, so it reads the exercises.xml written here.
			Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
			try
			{
				// Main tab Lines holds a comment, a text page, a note and an exercise; the test
				// below expects two pages from it, so the comment and the note are not pages.
				File.WriteAllText("exercises.xml", "<course><main_tab title='Lines'><!-- first the text --><tab title='Welcome' text='welcome.rtf'/>"
					+ "<note title='Later'/><tab title='Circle' reference='circle.png'/></main_tab>" + course + "</course>");
				using (TabsControl tabsControl = new TabsControl())
					return tabsControl.tabs;
			}
			finally
			{
				// Restored even when reading throws, so later tests run in the earlier folder.
				Environment.CurrentDirectory = folder;
			}
		}

		[Fact]
		public void Only_the_tabs_read_in_full_get_pages()
		{
			bool told = false;
			// The handler records that a message form appeared and closes it.
			Program.Answer<Form>(message => { told = true; message.Close(); });
			TabData[][] tabs = Read("<main_tab title='Shapes'><tab title='Square' reference='square.png'/></main_tab>");
			Assert.False(told);
			Assert.Equal(new[] {2, 1}, tabs.Select(t => t.Length));
			Assert.Equal("Circle", tabs[0][1].title);

			// a bad number in the second main tab leaves the first
			tabs = Read("<main_tab title='Shapes'><tab title='Square' reference='square.png'/><tab reference='triangle.png' gridx='four'/></main_tab>");
			// gridx='four' is not a number, so a message appears and all of Shapes is dropped,
			// Square included, while Lines keeps its two pages.
			Assert.True(told);
			Assert.Equal(new[] {2}, tabs.Select(t => t.Length));
		}

		[Fact]
		public void An_exercise_fits_its_reference_and_grid()
		{
			using (Learn learn = Program.Open(1, 1))
			{
				TabData tab = Program.Tab(learn);
				// 280 by 280*3/4 = 210 for a 4:3 reference.
				Assert.Equal(new Size(280, 210), tab.origDrawingSize);
				Assert.Equal(new RectangleF(0, 0, 1, 1), tab.showAreaF);
				// 4 columns and 3 rows of cells
				Assert.NotEqual(0, tab.gridBitmap0.GetPixel(70, 35).A);
				// The column line at 280/4 = 70 and the row line at 210/3 = 70 are painted, while
				// (35, 35) inside the first cell stays transparent.
				Assert.NotEqual(0, tab.gridBitmap0.GetPixel(35, 70).A);
				Assert.Equal(0, tab.gridBitmap0.GetPixel(35, 35).A);
				// the open cell (1, 1) and a tenth of a cell around it
				Assert.Equal(0.225f, tab.referenceShowAreaF.X, 3);
				// Y = (1 - 0.1)/3 = 0.3 and the height is 1.2/3 = 0.4, using 3 rows where X uses 4
				// columns.
				Assert.Equal(0.3f, tab.referenceShowAreaF.Y, 3);
				Assert.Equal(0.3f, tab.referenceShowAreaF.Width, 3);
				Assert.Equal(0.4f, tab.referenceShowAreaF.Height, 3);
			}
		}

		static void Stroke(DrawingControl drawing, int x0, int x1, int y)
		{
			// A press at x0, a move every 10 pixels up to x1 and a release at x1, all on row y.
			object grid = Program.Get(drawing, "gridDrawing");
			Program.Call(drawing, "gridDrawing_MouseDown", grid, new MouseEventArgs(MouseButtons.Left, 1, x0, y, 0));
			for (int x = x0; x <= x1; x += 10)
				Program.Call(drawing, "gridDrawing_MouseMove", grid, new MouseEventArgs(MouseButtons.Left, 0, x, y, 0));
			Program.Call(drawing, "gridDrawing_MouseUp", grid, new MouseEventArgs(MouseButtons.Left, 1, x1, y, 0));
		}

		[Fact]
		public void The_pencil_draws_and_the_eraser_removes()
		{
			using (Learn learn = Program.Open(0, 1))
			{
				TabData tab = Program.Tab(learn);
				DrawingControl drawing = DrawingOf(learn);
				Rectangle row = new Rectangle(50, 20, 300, 30);

				Program.Call(learn, "pbxPencil_Click", null, EventArgs.Empty);
				Stroke(drawing, 40, 240, 25);
				Assert.True(Program.Dark(tab.drawBitmap0, row) > 200);
				// Drawing marks the tab unsaved.
				Assert.True(tab.notSaved);

				// the round eraser cursor follows the width
				Control grid = (Control)Program.Get(drawing, "gridDrawing");
				Program.Call(learn, "pbxEraser_Click", null, EventArgs.Empty);
				Assert.Equal(new Size(16, 16), grid.Cursor.Size);
				((ComboBox)Program.Get(learn, "cboEraserWidth")).SelectedIndex = 9;
				// Index 9, the widest eraser, doubles the default 16-pixel cursor to 32.
				Assert.Equal(new Size(32, 32), grid.Cursor.Size);
				// The eraser stroke reaches beyond both ends of the pencil's, so no dark pixel may
				// remain in the band.
				Stroke(drawing, 30, 250, 25);
				Assert.Equal(0, Program.Dark(tab.drawBitmap0, row));
			}
		}

		[Fact]
		public void A_fixed_line_width_hides_the_pencil_width_and_draws_at_it()
		{
			using (Learn learn = Program.Open(0, 2))
			{
				TabData tab = Program.Tab(learn);
				Assert.Equal(4, tab.fixedLineWidth);
				// A fixed width of 4 hides the pencil width box.
				Assert.False(((Control)Program.Get(learn, "cboPencilWidth")).Visible);
				Program.Call(learn, "pbxPencil_Click", null, EventArgs.Empty);
				DrawingOf(learn).SetToolWidth(DrawingControl.Mode.Pencil, 7);
				Stroke(DrawingOf(learn), 40, 240, 25);
				int thickness = Program.Dark(tab.drawBitmap0, new Rectangle(200, 0, 1, 80));
				// Width 7 is asked for, yet the line at x 200 is only 3 to 6 pixels thick, near
				// the fixed 4.
				Assert.InRange(thickness, 3, 6);
			}
		}

		static DrawingControl DrawingOf(Learn learn)
		{
			return (DrawingControl)Program.Get(learn, "drawingControl");
		}

		static void Key(Learn learn, Keys keys)
		{
			Program.Call(learn, "Learn_KeyDown", null, new KeyEventArgs(keys));
		}

		/// <summary>An arrow key as the message loop hands it to the focused control.</summary>
		static void Arrow(Learn learn, Keys keys)
		{
			// Walks down the active controls to the innermost one, which is where the key goes.
			Control focused = learn.ActiveControl;
			while (focused is ContainerControl && ((ContainerControl)focused).ActiveControl != null)
				focused = ((ContainerControl)focused).ActiveControl;
			// 0x100 is WM_KEYDOWN, with the key code in wParam.
			Message m = Message.Create(focused.Handle, 0x100, (IntPtr)(int)keys, IntPtr.Zero);
			// Only keys the control asks for reach WndProc, as in the message loop.
			if (focused.PreProcessControlMessage(ref m) == PreProcessControlState.MessageNeeded)
				Program.Call(focused, "WndProc", m);
		}

		[Fact]
		public void Zoom_stops_at_the_whole_picture_and_at_the_least_part()
		{
			using (Learn learn = Program.Open(0, 1))
			{
				TabData tab = Program.Tab(learn);
				Key(learn, Keys.Control | Keys.Oemplus);
				Assert.Equal(0.8, tab.scale, 3);
				// One Ctrl+plus gives scale 0.8, so 400 * 0.8 = 320 pixels are shown.
				Assert.Equal(new Rectangle(0, 0, 320, 320), tab.showArea);
				for (int i = 0; i < 20; i++)
					Key(learn, Keys.Control | Keys.Oemplus);
				// Zooming in stops at 40 pixels, a tenth of the 400-pixel reference.
				Assert.Equal(40, tab.showArea.Width);
				for (int i = 0; i < 20; i++)
					Key(learn, Keys.Control | Keys.OemMinus);
				Assert.Equal(new Rectangle(0, 0, 400, 400), tab.showArea);
				Assert.Equal(1, tab.scale, 3);
			}
		}

		[Fact]
		public void Panning_stops_at_the_edges()
		{
			using (Learn learn = Program.Open(0, 1))
			{
				TabData tab = Program.Tab(learn);
				Arrow(learn, Keys.Right);
				// At scale 1 the whole picture is shown, so moving right does nothing.
				Assert.Equal(Point.Empty, tab.showArea.Location);
				Key(learn, Keys.Control | Keys.Oemplus);
				Arrow(learn, Keys.Right);
				// With 320 of 400 pixels shown, one arrow step moves 7 pixels.
				Assert.Equal(new Point(7, 0), tab.showArea.Location);
				for (int i = 0; i < 20; i++)
				{
					Program.Call(learn, "pbxRight_Click", null, EventArgs.Empty);
					Program.Call(learn, "pbxDown_Click", null, EventArgs.Empty);
				}
				// Panning stops at 400 - 320 = 80 each way, which is 0.2 as a fraction.
				Assert.Equal(new Point(80, 80), tab.showArea.Location);
				Assert.Equal(new PointF(0.2f, 0.2f), tab.showAreaF.Location);
				for (int i = 0; i < 20; i++)
					Arrow(learn, Keys.Left);
				Assert.Equal(0, tab.showArea.X);
			}
		}

		[Fact]
		public void A_click_on_the_cells_view_opens_that_cell()
		{
			using (Learn learn = Program.Open(1, 1))
			{
				TabData tab = Program.Tab(learn);
				CellsControl cells = (CellsControl)Program.Get(learn, "cellsControl");
				// 7/8 of the width and 1/6 of the height fall in column 3 of 4 and row 0 of 3.
				Program.Call(cells, "CellsControl_MouseUp", null, new MouseEventArgs(MouseButtons.Left, 1, cells.Width * 7 / 8, cells.Height / 6, 0));
				Assert.Equal(3, tab.cellx);
				Assert.Equal(0, tab.celly);
				Assert.Equal(2.9f / 4, tab.referenceShowAreaF.X, 3);
				// Y = -0.1/3 is negative, because the margin reaches above the picture.
				Assert.Equal(-0.1f / 3, tab.referenceShowAreaF.Y, 3);
			}
		}
	}
}
