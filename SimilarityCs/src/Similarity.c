/* Similarity: scores how well the drawn strokes of one picture match those of a scoring
 * reference, cell by cell. Each picture is 24-bit rows of stride bytes. scores receives
 * gridx * gridy values from 0 to 100, cell (i, j) at i + j * gridx. */
#include <stdlib.h>

#define NEAR 6 /* pixels a stroke may stray from the reference and still count */

/* 1 where the pixel is dark, sampled at the first picture's size */
static void dark_mask(const unsigned char *scan, int width, int height, int stride, int w, int h, unsigned char *mask)
{
	for (int y = 0; y < h; y++)
		for (int x = 0; x < w; x++) {
			const unsigned char *p = scan + (long)(y * height / h) * stride + (x * width / w) * 3;
			mask[y * w + x] = p[0] + p[1] + p[2] < 3 * 128;
		}
}

/* summed area table of the mask, (w + 1) x (h + 1) */
static void integrate(const unsigned char *mask, int w, int h, int *sum)
{
	for (int x = 0; x <= w; x++)
		sum[x] = 0;
	for (int y = 1; y <= h; y++) {
		int row = 0;
		sum[y * (w + 1)] = 0;
		for (int x = 1; x <= w; x++) {
			row += mask[(y - 1) * w + x - 1];
			sum[y * (w + 1) + x] = sum[(y - 1) * (w + 1) + x] + row;
		}
	}
}

/* whether any dark pixel lies within NEAR pixels of (x, y) */
static int near(const int *sum, int w, int h, int x, int y)
{
	int x0 = x - NEAR < 0 ? 0 : x - NEAR, x1 = x + NEAR + 1 > w ? w : x + NEAR + 1;
	int y0 = y - NEAR < 0 ? 0 : y - NEAR, y1 = y + NEAR + 1 > h ? h : y + NEAR + 1;
	return sum[y1 * (w + 1) + x1] - sum[y0 * (w + 1) + x1] - sum[y1 * (w + 1) + x0] + sum[y0 * (w + 1) + x0] > 0;
}

int Similarity(void *scan1, void *scan2, int width1, int height1, int stride1, int width2, int height2, int stride2, int gridx, int gridy, float *scores)
{
	int w = width1, h = height1;
	unsigned char *ref = malloc((size_t)w * h), *drawn = malloc((size_t)w * h);
	int *refSum = malloc(sizeof(int) * (w + 1) * (h + 1)), *drawnSum = malloc(sizeof(int) * (w + 1) * (h + 1));

	dark_mask(scan1, width1, height1, stride1, w, h, ref);
	dark_mask(scan2, width2, height2, stride2, w, h, drawn);
	integrate(ref, w, h, refSum);
	integrate(drawn, w, h, drawnSum);

	for (int j = 0; j < gridy; j++)
		for (int i = 0; i < gridx; i++) {
			/* dark pixels of each picture in the cell, and those with one of the other's near them */
			long refDark = 0, refMet = 0, drawnDark = 0, drawnMet = 0;
			for (int y = j * h / gridy; y < (j + 1) * h / gridy; y++)
				for (int x = i * w / gridx; x < (i + 1) * w / gridx; x++) {
					if (ref[y * w + x]) {
						refDark++;
						refMet += near(drawnSum, w, h, x, y);
					}
					if (drawn[y * w + x]) {
						drawnDark++;
						drawnMet += near(refSum, w, h, x, y);
					}
				}
			if (refDark == 0 && drawnDark == 0)
				scores[i + j * gridx] = 100;
			else if (refDark == 0 || drawnDark == 0)
				scores[i + j * gridx] = 0;
			else
				scores[i + j * gridx] = 100.0f * refMet / refDark * drawnMet / drawnDark;
		}

	free(ref);
	free(drawn);
	free(refSum);
	free(drawnSum);
	return 0;
}
