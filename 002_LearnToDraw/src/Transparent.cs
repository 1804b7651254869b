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
		}

		protected override void OnPaint(PaintEventArgs e)
		{
                        // The bitmap is stretched to fill the whole panel whatever its size.
                        e.Graphics.DrawImage(bitmap, new Rectangle(0, 0, this.Width, this.Height), 0, 0, bitmap.Width, bitmap.Height, GraphicsUnit.Pixel);
		}
	}
}
