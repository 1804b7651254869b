/*
 * Compares two bitmaps through the native Similarity routine and keeps one score per grid cell.
 * The constructor resizes both inputs to 500 by 500 with Scale and locks their pixels as 24-bit
 * RGB. It then passes both buffers and their strides to the native call, which writes into the
 * pinned scores array. The scores are rounded, and the bits are unlocked before the scaled copies
 * are disposed.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Drawing.Imaging;

namespace SimilarityCs
{
    public class SimilarityCs
    {
        /// <summary>
        /// Both images are stretched to this fixed size, so the native routine gets equal
        /// dimensions whatever the sizes or aspect ratios of the inputs.
        /// </summary>
        private int width = 500;
        private int height = 500;
        public float[] scores;
        private int gridx;
        private int gridy;

        // DLL internal function binding
        [DllImport("Similarity.dll", EntryPoint = "Similarity")]
        private static extern unsafe int Similarity(void* scan1, void* scan2, int width1, int height1, int stride1, int width2, int height2, int stride2, int gridx, int gridy, float* scores);

        public unsafe SimilarityCs(Bitmap image1, Bitmap image2, int gridx, int gridy)
        {
            this.gridx = gridx;
            this.gridy = gridy;
            image1 = Scale(image1, width, height);
            image2 = Scale(image2, width, height);

            BitmapData bitmapData1 = image1.LockBits(new Rectangle(0, 0, image1.Width, image1.Height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
            BitmapData bitmapData2 = image2.LockBits(new Rectangle(0, 0, image2.Width, image2.Height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);

            // gridx * gridy must be at least 1, because taking &scores[0] below throws
            // IndexOutOfRangeException on an empty array.
            scores = new float[gridx * gridy];

            fixed (float* score = &scores[0])
            {
                Similarity(bitmapData1.Scan0.ToPointer(), bitmapData2.Scan0.ToPointer(), bitmapData1.Width, bitmapData1.Height, bitmapData1.Stride, bitmapData2.Width, bitmapData2.Height, bitmapData2.Stride, gridx, gridy, score);
            }
            // round each score to 2 decimal places
            for (int i = 0; i < scores.GetLength(0); i++)
            {
                // For example, 0.8367 becomes 0.84.
                scores[i] = (float) Math.Round(scores[i], 2);
            }
            image1.UnlockBits(bitmapData1);
            image2.UnlockBits(bitmapData2);
            // image1 and image2 are the scaled copies here, not the caller's bitmaps.
            image1.Dispose();
            image2.Dispose();
        }
        public Bitmap Scale(Bitmap bmp, int width, int height)
        {
            Bitmap scaledImg = new Bitmap(width, height);
            Graphics g =Graphics.FromImage(scaledImg);
            // Stretches the whole source bitmap into the target rectangle and ignores its aspect
            // ratio.
            g.DrawImage(bmp, new Rectangle(0, 0, scaledImg.Width, scaledImg.Height), 0, 0, bmp.Width, bmp.Height, GraphicsUnit.Pixel);
            g.Dispose();
            return scaledImg;
        }

    }
}
