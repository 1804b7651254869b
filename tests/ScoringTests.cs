/*
 * Checks SimilarityCs scores on drawn images and how Learn uses them. Scores come back as one
 * value per grid cell, from 0 to 100, at index column plus row times the number of columns. Other
 * tests fill a tab's scores by hand to check the progress labels. They also trace half the
 * reference to check Update Score and its score file. Once the trial is used up, the expired
 * dialog must show and the scores must stay unchanged, even after the window is reopened.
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
	public class ScoringTests
	{
		/// <summary>
		/// Draws a 280-pixel circle on a white 400 by 400 bitmap, shifted right and down by offset,
		/// with the given pen width.
		/// </summary>
		static Bitmap Circle(int offset, float width)
		{
			Bitmap bitmap = new Bitmap(400, 400);
			Graphics g = Graphics.FromImage(bitmap);
			g.Clear(Color.White);
			g.DrawEllipse(new Pen(Color.Black, width), 60 + offset, 60 + offset, 280, 280);
			g.Dispose();
			return bitmap;
		}

		static float[] Scores(Bitmap reference, Bitmap drawing, int gridx, int gridy)
		{
			return new SimilarityCs.SimilarityCs(reference, drawing, gridx, gridy).scores;
		}

		[Fact]
		public void A_close_tracing_scores_high_and_a_loose_one_lower()
		{
			Bitmap reference = Circle(0, 4);
			// A 4 by 3 grid gives 12 cells. A 3-pixel shift keeps every cell between 80 and 100,
			// while a 20-pixel shift must lower the average by more than 20.
			float[] close = Scores(reference, Circle(3, 2), 4, 3);
			float[] loose = Scores(reference, Circle(20, 2), 4, 3);
			Assert.Equal(12, close.Length);
			Assert.All(close, s => Assert.InRange(s, 80, 100));
			Assert.True(loose.Average() < close.Average() - 20);
		}

		[Fact]
		public void Blank_cells_score_100_and_a_stroke_against_a_blank_cell_0()
		{
			Bitmap blank = new Bitmap(300, 200);
			Graphics g = Graphics.FromImage(blank);
			g.Clear(Color.White);
			g.Dispose();
			Assert.All(Scores(blank, blank, 3, 2), s => Assert.Equal(100, s));

			Bitmap stroke = (Bitmap)blank.Clone();
			Program.Draw(stroke, new Rectangle(220, 150, 40, 4));
			float[] scores = Scores(blank, stroke, 3, 2);
			// The stroke spans x 220 to 260 and y 150 to 154. In a 300 by 200 image split 3 by 2,
			// the cells are 100 by 100, so this is column 2, row 1, index 5.
			Assert.Equal(0, scores[2 + 1 * 3]);
			// Index 2 is column 2 of row 0, which is blank in both images, so it scores 100.
			Assert.Equal(100, scores[2]);
			// The reverse case, a stroke in the reference against a blank drawing, also scores 0.
			Assert.Equal(0, Scores(stroke, blank, 3, 2)[5]);
		}

		[Fact]
		public void Progress_shows_the_open_cells_score_and_the_course_in_percent()
		{
			using (Learn learn = Program.Open(1, 1))
			{
				TabData[][] tabs = (TabData[][])Program.Get(learn, "tabs");
				// of the three exercises, the circle and the triangle are passed
				foreach (TabData tab in new[] {tabs[0][1], tabs[0][2], tabs[1][1]})
					for (int k = 0; k < tab.scores.Length; k++)
						tab.scores[k] = tab == tabs[0][2] ? 10 : 80 + k;
				// The expected cell label 86 equals 80 plus index 6. The course label expects 67%
				// because two of the three exercises pass, and 2 of 3 rounds to 67.
				tabs[1][1].ChangeCell(2, 1);
				Program.Call(learn, "DisplayProgress");
				Assert.Equal("86", ((Label)Program.Get(learn, "lblCellProgress")).Text);
				Assert.Equal("Course Progress 67%", ((Label)Program.Get(learn, "lblCourseProgress")).Text);
			}
		}

		[Fact]
		public void Update_Score_scores_the_drawing_until_the_trial_is_used_up()
		{
			float[] scored;
			string scoreFile;
			using (Learn learn = Program.Open(0, 1))
			{
				TabData tab = Program.Tab(learn);
				// the left half of the reference traced
				Graphics g = Graphics.FromImage(tab.drawBitmap0);
				g.DrawImage(tab.refBitmap0, new Rectangle(0, 0, 200, 400), new Rectangle(0, 0, 200, 400), GraphicsUnit.Pixel);
				g.Dispose();
				Program.Call(learn, "lblUpdateScore_Click", null, EventArgs.Empty);
				scored = (float[])tab.scores.Clone();
				// On a 5-column grid, cells 5 and 16 fall in the traced left half and cell 14 in
				// the untraced right half.
				Assert.InRange(scored[0 + 1 * 5], 80, 100);
				Assert.InRange(scored[1 + 3 * 5], 80, 100);
				Assert.Equal(0, scored[4 + 2 * 5]);
				Assert.Equal(scored[1 + 1 * 5].ToString(), ((Label)Program.Get(learn, "lblCellProgress")).Text);
				Assert.Equal(tab.score.ToString(), ((Label)Program.Get(learn, "lblDrawingProgress")).Text);
				scoreFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "Learn to Draw", Users.FromStorage().Item(0).GetId(), "0.1.txt");
				// The score file holds one score per line, in cell order.
				Assert.Equal(scored.Select(s => s.ToString()), File.ReadAllLines(scoreFile));
				Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f is frmExpired);

				// Adds trials until CheckTrial reports the TrialContours limit as reached, so the
				// next update must be refused.
				while (License.License.CheckTrial((short)Program.Get(learn, "TrialContours")))
					License.License.AddTrial();
				Graphics.FromImage(tab.drawBitmap0).DrawImage(tab.refBitmap0, 0, 0);
				Program.Call(learn, "lblUpdateScore_Click", null, EventArgs.Empty);
				Form expired = Application.OpenForms.Cast<Form>().Single(f => f is frmExpired);
				expired.Close();
				// The refused update leaves the scores exactly as the first update set them.
				Assert.Equal(scored, tab.scores);
				tab.notSaved = false;
			}
			using (Learn learn = Program.Open(0, 1))
			{
				// A fresh window reads the stored scores back unchanged.
				Assert.Equal(scored, Program.Tab(learn).scores);
			}
		}
	}
}
