using System.Drawing;
using System.Windows.Forms;

namespace Learn_To_Draw
{
	public class Transparent : Panel
	{
		public System.Drawing.Bitmap bitmap;

		public Transparent()
		{
			bitmap = new Bitmap(1, 1);
		}

		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams cp = base.CreateParams;
				// 0x20 is WS_EX_TRANSPARENT, so controls underneath are painted first and show
				// through this panel.
				cp.ExStyle |= 0x20;

				return cp;
			}
		}

		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
			//don't paint background or it would create a black color
			// Mono's X11 windows ignore WS_EX_TRANSPARENT, so there the visible siblings below
			// this panel are drawn here, the lowest first, and the panel is drawn again whenever
			// one of them is.
			if(System.Type.GetType("Mono.Runtime") != null && Parent != null)
				for(int i = Parent.Controls.Count - 1; i > Parent.Controls.GetChildIndex(this); i--)
				{
					Control below = Parent.Controls[i];
					below.Invalidated -= new InvalidateEventHandler(Below_Invalidated);
					below.Invalidated += new InvalidateEventHandler(Below_Invalidated);
					if(below.Visible && below.Bounds.IntersectsWith(Bounds))
					{
						Bitmap belowBitmap = new Bitmap(below.Width, below.Height);
						below.DrawToBitmap(belowBitmap, new Rectangle(0, 0, below.Width, below.Height));
						pevent.Graphics.DrawImage(belowBitmap, below.Left - Left, below.Top - Top);
						belowBitmap.Dispose();
					}
				}
		}

		private void Below_Invalidated(object sender, InvalidateEventArgs e)
		{
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
                        // The bitmap is stretched to fill the whole panel whatever its size.
                        e.Graphics.DrawImage(bitmap, new Rectangle(0, 0, this.Width, this.Height), 0, 0, bitmap.Width, bitmap.Height, GraphicsUnit.Pixel);
		}
	}
}
