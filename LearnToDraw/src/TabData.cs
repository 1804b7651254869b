/*
 * Loads an exercise's reference pictures from the resources beside Images.Images. From the first
 * picture it derives the drawing area's size, a transparent grid overlay and the visible reference
 * region. LoadReference runs once, guarded by refLoaded, and it must run before SetReferenceArea,
 * which reads refBitmap0; until then ResetScale does nothing.
 */
using System;
using System.Drawing;

namespace Learn_To_Draw
{
	public partial class TabData
	{
		public void LoadReference(int i, int j)
		{
			if(!refLoaded)
			{
				refBitmap0 = new Bitmap(typeof(Images.Images), refFile);
				scoreRefBitmap0 = new Bitmap(typeof(Images.Images), scoreRefFile);

				// The drawing area is the designer size fitted to the reference's proportions.
				if(refBitmap0.Width >= refBitmap0.Height)
					origDrawingSize = new Size(formDesignerDrawingSize, formDesignerDrawingSize*refBitmap0.Height/refBitmap0.Width);
				else
					origDrawingSize = new Size(formDesignerDrawingSize*refBitmap0.Width/refBitmap0.Height, formDesignerDrawingSize);

				// The cell lines on a transparent bitmap, laid over the drawing.
				gridBitmap0 = new Bitmap(origDrawingSize.Width, origDrawingSize.Height);
				Graphics g = Graphics.FromImage(gridBitmap0);
				Pen pen = new Pen(Color.LightBlue);
				// Only the inner lines are drawn, 1 to gridx - 1; with gridx 4 and width 280 they
				// fall at x 70, 140 and 210.
				for(int k = 1; k < gridx; k++)
					g.DrawLine(pen, k*gridBitmap0.Width/gridx, 0, k*gridBitmap0.Width/gridx, gridBitmap0.Height);
				for(int k = 1; k < gridy; k++)
					g.DrawLine(pen, 0, k*gridBitmap0.Height/gridy, gridBitmap0.Width, k*gridBitmap0.Height/gridy);
				pen.Dispose();
				g.Dispose();

				refLoaded = true;
				ResetScale();
				SetReferenceArea();
			}
		}

		public void SetReferenceArea()
		{
			// The open cell widened by cellMargin of a cell on every side.
			referenceShowAreaF = new RectangleF((cellx - cellMargin)/gridx, (celly - cellMargin)/gridy, (1 + 2*cellMargin)/gridx, (1 + 2*cellMargin)/gridy);
			// The same region in reference pixels, truncated by the int casts.
			referenceShowArea = new Rectangle((int)(referenceShowAreaF.X*refBitmap0.Width), (int)(referenceShowAreaF.Y*refBitmap0.Height), (int)(referenceShowAreaF.Width*refBitmap0.Width), (int)(referenceShowAreaF.Height*refBitmap0.Height));
		}

		public void ResetScale()
		{
			if(refLoaded)
			{
				scale = 1;
				// Shows the whole picture, both in pixels and as the unit square.
				showArea = new Rectangle(0, 0, refBitmap0.Width, refBitmap0.Height);
				showAreaF = new RectangleF(0, 0, 1, 1);
			}
		}
	}
}
