/*
 * Builds the program's mouse cursors once, when the object is constructed, and exposes them as
 * public fields. Each shape is drawn with GDI+ onto a scratch bitmap. The bitmap goes to
 * MakeCursor, and is disposed only after the cursor has been made from it. MakeCursor picks a
 * route by runtime: on Mono it packs the pixels into an in-memory one-bit cursor file, and
 * elsewhere it asks the bitmap for an icon handle. The eraser loop runs through widths 1 to
 * maxEraserWidth, and AssignEraser routes each cursor into its numbered field.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Learn_To_Draw
{
    /// <summary>
    /// Builds every drawing cursor once, in the constructor: a pencil, zoom-in and zoom-out
    /// magnifiers, and one round eraser for each width. Each cursor is made from a drawn bitmap
    /// through MakeCursor.
    /// </summary>
    public class CustomCursors
    {

        /// <summary>
        /// Drawn as an outlined pencil whose tip sits at the centre of a 64 by 64 bitmap, so the
        /// tip becomes the hot spot.
        /// </summary>
        public Cursor Pencil;
        /// <summary>
        /// A 32 by 32 magnifier with a plus sign; the lens centre (16, 16) is the bitmap centre and
        /// so the hot spot.
        /// </summary>
        public Cursor ZoomIn;
        /// <summary>
        /// The same magnifier as ZoomIn with only the horizontal bar, giving a minus sign.
        /// </summary>
        public Cursor ZoomOut;
        /// <summary>
        /// EraserN holds the cursor for an eraser circle N pixels across, for N from 1 to 100. Each
        /// is set by AssignEraser during construction; a field stays null only if the loop never
        /// reaches its width.
        /// </summary>
        public Cursor Eraser1;
        public Cursor Eraser2;
        public Cursor Eraser3;
        public Cursor Eraser4;
        public Cursor Eraser5;
        public Cursor Eraser6;
        public Cursor Eraser7;
        public Cursor Eraser8;
        public Cursor Eraser9;
        public Cursor Eraser10;
        public Cursor Eraser11;
        public Cursor Eraser12;
        public Cursor Eraser13;
        public Cursor Eraser14;
        public Cursor Eraser15;
        public Cursor Eraser16;
        public Cursor Eraser17;
        public Cursor Eraser18;
        public Cursor Eraser19;
        public Cursor Eraser20;
        public Cursor Eraser21;
        public Cursor Eraser22;
        public Cursor Eraser23;
        public Cursor Eraser24;
        public Cursor Eraser25;
        public Cursor Eraser26;
        public Cursor Eraser27;
        public Cursor Eraser28;
        public Cursor Eraser29;
        public Cursor Eraser30;
        public Cursor Eraser31;
        public Cursor Eraser32;
        public Cursor Eraser33;
        public Cursor Eraser34;
        public Cursor Eraser35;
        public Cursor Eraser36;
        public Cursor Eraser37;
        public Cursor Eraser38;
        public Cursor Eraser39;
        public Cursor Eraser40;
        public Cursor Eraser41;
        public Cursor Eraser42;
        public Cursor Eraser43;
        public Cursor Eraser44;
        public Cursor Eraser45;
        public Cursor Eraser46;
        public Cursor Eraser47;
        public Cursor Eraser48;
        public Cursor Eraser49;
        public Cursor Eraser50;
        public Cursor Eraser51;
        public Cursor Eraser52;
        public Cursor Eraser53;
        public Cursor Eraser54;
        public Cursor Eraser55;
        public Cursor Eraser56;
        public Cursor Eraser57;
        public Cursor Eraser58;
        public Cursor Eraser59;
        public Cursor Eraser60;
        public Cursor Eraser61;
        public Cursor Eraser62;
        public Cursor Eraser63;
        public Cursor Eraser64;
        public Cursor Eraser65;
        public Cursor Eraser66;
        public Cursor Eraser67;
        public Cursor Eraser68;
        public Cursor Eraser69;
        public Cursor Eraser70;
        public Cursor Eraser71;
        public Cursor Eraser72;
        public Cursor Eraser73;
        public Cursor Eraser74;
        public Cursor Eraser75;
        public Cursor Eraser76;
        public Cursor Eraser77;
        public Cursor Eraser78;
        public Cursor Eraser79;
        public Cursor Eraser80;
        public Cursor Eraser81;
        public Cursor Eraser82;
        public Cursor Eraser83;
        public Cursor Eraser84;
        public Cursor Eraser85;
        public Cursor Eraser86;
        public Cursor Eraser87;
        public Cursor Eraser88;
        public Cursor Eraser89;
        public Cursor Eraser90;
        public Cursor Eraser91;
        public Cursor Eraser92;
        public Cursor Eraser93;
        public Cursor Eraser94;
        public Cursor Eraser95;
        public Cursor Eraser96;
        public Cursor Eraser97;
        public Cursor Eraser98;
        public Cursor Eraser99;
        public Cursor Eraser100;

        /// <summary>
        /// Read only by the constructor's loop, and field initialisers run before the constructor
        /// body, so the loop sees 100 unless the initialiser changes. Assigning a new value after
        /// construction rebuilds no cursors.
        /// </summary>
        public int maxEraserWidth = 100;

        public CustomCursors()
        {


            // A new Bitmap of this size starts fully transparent, so every pixel the path does not
            // touch stays see-through. On Mono those pixels land in the AND mask.
            Bitmap pencilBmp = new Bitmap(64, 64);
            Graphics g = Graphics.FromImage(pencilBmp);
            Pen p = new Pen(Color.Black);
            System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath();
            // The six segments form a closed outline running from the tip at (32, 32) up and to
            // the right toward the top-right corner, ending back at the tip.
            gp.AddLine(32, 32, 38, 19);
            gp.AddLine(38, 19, 57, 0);
            gp.AddLine(57, 0, 59, 0);
            gp.AddLine(59, 0, 64, 5);
            gp.AddLine(64, 5, 44, 25);
            gp.AddLine(44, 25, 32, 32);
            // Only the outline is stroked, not filled, so the pencil's body shows whatever lies
            // beneath the cursor.
            g.DrawPath(p, gp);
            Pencil = MakeCursor(pencilBmp);
            // The path, pen, graphics and bitmap are released only after MakeCursor has returned.
            // The Graphics and Pen variables are then reused for the next shapes.
            gp.Dispose();
            p.Dispose();
            g.Dispose();
            pencilBmp.Dispose();

            Bitmap zoomInBmp = new Bitmap(32, 32);
            g = Graphics.FromImage(zoomInBmp);
            p = new Pen(Color.Black);
            g.DrawLine(p, 10, 16, 22, 16);
            g.DrawLine(p, 16, 10, 16, 22);
            g.DrawLine(p, 22, 22, 32, 32);
            g.DrawEllipse(p, 8, 8, 16, 16);
            ZoomIn = MakeCursor(zoomInBmp);
            p.Dispose();
            g.Dispose();
            zoomInBmp.Dispose();

            Bitmap zoomOutBmp = new Bitmap(32, 32);
            g = Graphics.FromImage(zoomOutBmp);
            p = new Pen(Color.Black);
            // Same lens and handle as ZoomIn; leaving out the vertical bar is the only difference.
            g.DrawLine(p, 10, 16, 22, 16);
            g.DrawLine(p, 22, 22, 32, 32);
            g.DrawEllipse(p, 8, 8, 16, 16);
            ZoomOut = MakeCursor(zoomOutBmp);
            p.Dispose();
            g.Dispose();
            zoomOutBmp.Dispose();

            // One pen and one white brush serve all eraser widths; they are disposed after the
            // loop ends.
            p = new Pen(Color.Black);
            SolidBrush sb = new SolidBrush(Color.White);

            // Widths start at 1, so a zero-size ellipse is never drawn, and they stop at
            // maxEraserWidth inclusive.
            for (int i = 1; i <= maxEraserWidth; i++)
            {
                // The side is the smallest multiple of 16 that is at least i + 10, which leaves a
                // margin around the circle. For example, i = 6 gives 16 / 16 = 1, so the side is
                // 16. i = 7 gives 17 / 16 rounded up to 2, so 32. i = 100 gives 110 / 16 = 6.875,
                // rounded up to 7, so 112, which still fits the single-byte size fields of the
                // Mono cursor header.
                int side = (int)Math.Ceiling((i + 10) / 16.0f) * 16;
                Bitmap bmp = new Bitmap(side, side);
                g = Graphics.FromImage(bmp);
                // Integer halving centres the circle: for side = 32 and i = 7 the top-left corner is
                // 16 - 3 = 13, so the circle spans 13 to 20. Odd widths therefore sit half a pixel
                // off centre. Fill comes before the outline so the white interior does not paint
                // over the black edge.
                g.FillEllipse(sb, side / 2 - i / 2, side / 2 - i / 2, i, i);
                g.DrawEllipse(p, side / 2 - i / 2, side / 2 - i / 2, i, i);
                g.Dispose();
                // The cursor is made inside AssignEraser before the bitmap is disposed on the
                // next line, so this call must stay ahead of that Dispose.
                AssignEraser(i, bmp);
                bmp.Dispose();
            }

            p.Dispose();
            sb.Dispose();

        }

        /// <summary>
        /// A cursor showing bmp with its hot spot at the centre. Mono can't make an X cursor from
        /// the handle GetHicon gives, so there the bitmap goes in as a one-bit .cur stream: a
        /// transparent pixel is set in the AND mask, a light one in the XOR bits, rows bottom up.
        /// </summary>
        private static Cursor MakeCursor(Bitmap bmp)
        {
            // Type.GetType returns a type for this name only when running on Mono, so a null
            // result selects the icon-handle route.
            if (Type.GetType("Mono.Runtime") == null)
                return new Cursor(bmp.GetHicon());

            // Each one-bit row is padded to a whole number of 4-byte words. A 32-pixel row needs
            // (32 + 31) / 32 * 4 = 4 bytes. A 48-pixel row needs 79 / 32 * 4 = 8 bytes, since its
            // 6 bytes are padded to 8. The 112-pixel eraser needs 16 bytes.
            int stride = (bmp.Width + 31) / 32 * 4;
            byte[] xor = new byte[stride * bmp.Height];
            byte[] and = new byte[stride * bmp.Height];
            for (int y = 0; y < bmp.Height; y++)
                for (int x = 0; x < bmp.Width; x++)
                {
                    Color c = bmp.GetPixel(x, y);
                    // The row is flipped because the stored rows run bottom up: for a height of
                    // 32, y = 0 maps to row 31. Pixel x lives in byte x / 8 at bit 0x80 >> (x %
                    // 8), so the leftmost pixel takes the high bit. For x = 10 that is byte 1,
                    // mask 0x20.
                    int i = (bmp.Height - 1 - y) * stride + x / 8;
                    // Pixels with alpha below 128 are treated as transparent. Because of the
                    // else-if, a pixel gets at most one of the two bits: AND alone shows the
                    // screen, XOR alone gives palette colour 1 (white), and neither gives colour 0
                    // (black).
                    if (c.A < 128)
                        and[i] |= (byte)(0x80 >> (x % 8));
                    else if (c.GetBrightness() > 0.5)
                        xor[i] |= (byte)(0x80 >> (x % 8));
                }

            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            System.IO.BinaryWriter w = new System.IO.BinaryWriter(stream);
            // the file header and its one entry
            w.Write((short)0); w.Write((short)2); w.Write((short)1);
            // Width and height are stored as single bytes, followed by a colour count of 2 and a
            // reserved zero byte.
            w.Write((byte)bmp.Width); w.Write((byte)bmp.Height); w.Write((byte)2); w.Write((byte)0);
            // In a cursor entry these two fields are the hot spot; half the size puts it at the
            // centre, for example (16, 16) for a 32-pixel magnifier.
            w.Write((short)(bmp.Width / 2)); w.Write((short)(bmp.Height / 2));
            // Image size in bytes: a 40-byte header, two 4-byte palette entries, and both masks. A
            // 32 by 32 image gives 40 + 8 + 128 + 128 = 304. The offset of 22 equals the 6-byte
            // file header plus this 16-byte entry, so the image follows directly.
            w.Write(40 + 8 + xor.Length + and.Length); w.Write(22);
            // the bitmap header, black and white, then the bits
            w.Write(40); w.Write(bmp.Width); w.Write(2 * bmp.Height); w.Write((short)1); w.Write((short)1);
            // No compression, an unstated image size, and no resolution, followed by two palette
            // colours used with no important-colour count.
            w.Write(0); w.Write(0); w.Write(0); w.Write(0); w.Write(2); w.Write(0);
            // BinaryWriter writes little-endian, so these become the byte sequences 00 00 00 00
            // for black at index 0 and FF FF FF 00 for white at index 1.
            w.Write(0x000000); w.Write(0xFFFFFF);
            // The XOR bits must come first and the AND mask second, matching the doubled height
            // declared above.
            w.Write(xor); w.Write(and);
            // The writer has left the position at the end, so the stream is rewound for Cursor to
            // read from the first header byte.
            stream.Position = 0;
            return new Cursor(stream);
        }

        /// <summary>
        /// Stores the cursor made from bmp into the field EraserI. The caller still owns bmp and
        /// disposes it afterwards.
        /// </summary>
        private void AssignEraser(int i,Bitmap bmp){
            // A width outside 1 to 100 matches no case, so MakeCursor is not called and no field
            // changes.
            switch(i){
                case 1:
                    Eraser1 = MakeCursor(bmp);
                    break;
                case 2:
                    Eraser2 = MakeCursor(bmp);
                    break;
                case 3:
                    Eraser3 = MakeCursor(bmp);
                    break;
                case 4:
                    Eraser4 = MakeCursor(bmp);
                    break;
                case 5:
                    Eraser5 = MakeCursor(bmp);
                    break;
                case 6:
                    Eraser6 = MakeCursor(bmp);
                    break;
                case 7:
                    Eraser7 = MakeCursor(bmp);
                    break;
                case 8:
                    Eraser8 = MakeCursor(bmp);
                    break;
                case 9:
                    Eraser9 = MakeCursor(bmp);
                    break;
                case 10:
                    Eraser10 = MakeCursor(bmp);
                    break;
                case 11:
                    Eraser11 = MakeCursor(bmp);
                    break;
                case 12:
                    Eraser12 = MakeCursor(bmp);
                    break;
                case 13:
                    Eraser13 = MakeCursor(bmp);
                    break;
                case 14:
                    Eraser14 = MakeCursor(bmp);
                    break;
                case 15:
                    Eraser15 = MakeCursor(bmp);
                    break;
                case 16:
                    Eraser16 = MakeCursor(bmp);
                    break;
                case 17:
                    Eraser17 = MakeCursor(bmp);
                    break;
                case 18:
                    Eraser18 = MakeCursor(bmp);
                    break;
                case 19:
                    Eraser19 = MakeCursor(bmp);
                    break;
                case 20:
                    Eraser20 = MakeCursor(bmp);
                    break;
                case 21:
                    Eraser21 = MakeCursor(bmp);
                    break;
                case 22:
                    Eraser22 = MakeCursor(bmp);
                    break;
                case 23:
                    Eraser23 = MakeCursor(bmp);
                    break;
                case 24:
                    Eraser24 = MakeCursor(bmp);
                    break;
                case 25:
                    Eraser25 = MakeCursor(bmp);
                    break;
                case 26:
                    Eraser26 = MakeCursor(bmp);
                    break;
                case 27:
                    Eraser27 = MakeCursor(bmp);
                    break;
                case 28:
                    Eraser28 = MakeCursor(bmp);
                    break;
                case 29:
                    Eraser29 = MakeCursor(bmp);
                    break;
                case 30:
                    Eraser30 = MakeCursor(bmp);
                    break;
                case 31:
                    Eraser31 = MakeCursor(bmp);
                    break;
                case 32:
                    Eraser32 = MakeCursor(bmp);
                    break;
                case 33:
                    Eraser33 = MakeCursor(bmp);
                    break;
                case 34:
                    Eraser34 = MakeCursor(bmp);
                    break;
                case 35:
                    Eraser35 = MakeCursor(bmp);
                    break;
                case 36:
                    Eraser36 = MakeCursor(bmp);
                    break;
                case 37:
                    Eraser37 = MakeCursor(bmp);
                    break;
                case 38:
                    Eraser38 = MakeCursor(bmp);
                    break;
                case 39:
                    Eraser39 = MakeCursor(bmp);
                    break;
                case 40:
                    Eraser40 = MakeCursor(bmp);
                    break;
                case 41:
                    Eraser41 = MakeCursor(bmp);
                    break;
                case 42:
                    Eraser42 = MakeCursor(bmp);
                    break;
                case 43:
                    Eraser43 = MakeCursor(bmp);
                    break;
                case 44:
                    Eraser44 = MakeCursor(bmp);
                    break;
                case 45:
                    Eraser45 = MakeCursor(bmp);
                    break;
                case 46:
                    Eraser46 = MakeCursor(bmp);
                    break;
                case 47:
                    Eraser47 = MakeCursor(bmp);
                    break;
                case 48:
                    Eraser48 = MakeCursor(bmp);
                    break;
                case 49:
                    Eraser49 = MakeCursor(bmp);
                    break;
                case 50:
                    Eraser50 = MakeCursor(bmp);
                    break;
                case 51:
                    Eraser51 = MakeCursor(bmp);
                    break;
                case 52:
                    Eraser52 = MakeCursor(bmp);
                    break;
                case 53:
                    Eraser53 = MakeCursor(bmp);
                    break;
                case 54:
                    Eraser54 = MakeCursor(bmp);
                    break;
                case 55:
                    Eraser55 = MakeCursor(bmp);
                    break;
                case 56:
                    Eraser56 = MakeCursor(bmp);
                    break;
                case 57:
                    Eraser57 = MakeCursor(bmp);
                    break;
                case 58:
                    Eraser58 = MakeCursor(bmp);
                    break;
                case 59:
                    Eraser59 = MakeCursor(bmp);
                    break;
                case 60:
                    Eraser60 = MakeCursor(bmp);
                    break;
                case 61:
                    Eraser61 = MakeCursor(bmp);
                    break;
                case 62:
                    Eraser62 = MakeCursor(bmp);
                    break;
                case 63:
                    Eraser63 = MakeCursor(bmp);
                    break;
                case 64:
                    Eraser64 = MakeCursor(bmp);
                    break;
                case 65:
                    Eraser65 = MakeCursor(bmp);
                    break;
                case 66:
                    Eraser66 = MakeCursor(bmp);
                    break;
                case 67:
                    Eraser67 = MakeCursor(bmp);
                    break;
                case 68:
                    Eraser68 = MakeCursor(bmp);
                    break;
                case 69:
                    Eraser69 = MakeCursor(bmp);
                    break;
                case 70:
                    Eraser70 = MakeCursor(bmp);
                    break;
                case 71:
                    Eraser71 = MakeCursor(bmp);
                    break;
                case 72:
                    Eraser72 = MakeCursor(bmp);
                    break;
                case 73:
                    Eraser73 = MakeCursor(bmp);
                    break;
                case 74:
                    Eraser74 = MakeCursor(bmp);
                    break;
                case 75:
                    Eraser75 = MakeCursor(bmp);
                    break;
                case 76:
                    Eraser76 = MakeCursor(bmp);
                    break;
                case 77:
                    Eraser77 = MakeCursor(bmp);
                    break;
                case 78:
                    Eraser78 = MakeCursor(bmp);
                    break;
                case 79:
                    Eraser79 = MakeCursor(bmp);
                    break;
                case 80:
                    Eraser80 = MakeCursor(bmp);
                    break;
                case 81:
                    Eraser81 = MakeCursor(bmp);
                    break;
                case 82:
                    Eraser82 = MakeCursor(bmp);
                    break;
                case 83:
                    Eraser83 = MakeCursor(bmp);
                    break;
                case 84:
                    Eraser84 = MakeCursor(bmp);
                    break;
                case 85:
                    Eraser85 = MakeCursor(bmp);
                    break;
                case 86:
                    Eraser86 = MakeCursor(bmp);
                    break;
                case 87:
                    Eraser87 = MakeCursor(bmp);
                    break;
                case 88:
                    Eraser88 = MakeCursor(bmp);
                    break;
                case 89:
                    Eraser89 = MakeCursor(bmp);
                    break;
                case 90:
                    Eraser90 = MakeCursor(bmp);
                    break;
                case 91:
                    Eraser91 = MakeCursor(bmp);
                    break;
                case 92:
                    Eraser92 = MakeCursor(bmp);
                    break;
                case 93:
                    Eraser93 = MakeCursor(bmp);
                    break;
                case 94:
                    Eraser94 = MakeCursor(bmp);
                    break;
                case 95:
                    Eraser95 = MakeCursor(bmp);
                    break;
                case 96:
                    Eraser96 = MakeCursor(bmp);
                    break;
                case 97:
                    Eraser97 = MakeCursor(bmp);
                    break;
                case 98:
                    Eraser98 = MakeCursor(bmp);
                    break;
                case 99:
                    Eraser99 = MakeCursor(bmp);
                    break;
                // 100 is the highest case, matching the default maxEraserWidth. Any larger width
                // produces no cursor unless a field and a case are added for it.
                case 100:
                    Eraser100 = MakeCursor(bmp);
                    break;
            }
        }        
    }
}
