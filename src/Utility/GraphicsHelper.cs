/*
 * Helpers for working with textures, plus the stored screen size. The texture methods read pixel
 * data into Color arrays and write new or changed textures back with SetData.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace FTD.Utility
{
	 public sealed class GraphicsHelper
	 {
		  #region Properties
		  public static int ScreenWidth, ScreenHeight;
		  /// <summary>
		  /// Integer division, so a width of 1281 gives 640.
		  /// </summary>
		  public static int ScreenHalfWidth { get { return ScreenWidth / 2; } }
		  public static int ScreenHalfHeight { get { return ScreenHeight / 2; } }
		  #endregion
		  #region Methods
		  /// <summary>
		  /// Gives each fully transparent pixel the colour of its non-transparent neighbours in the
		  /// 3x3 block around it, and keeps its alpha at 0. This means filtering at sprite edges
		  /// blends towards nearby colours rather than towards black. Changing the array in place
		  /// is fine, because changed pixels keep alpha 0 and are never counted as neighbours.
		  /// </summary>
		  public static void FixSpriteZeroAlphaColors(Texture2D textSprite)
		  {
				int width = textSprite.Width, height = textSprite.Height;
				Color[] data = new Color[width * height];
				textSprite.GetData<Color>(data, 0, width * height);
				for(int i = 0; i < height; i++)
				{
					 for(int j = 0; j < width; j++)
					 {
						  int pos = i * width + j;
						  if(data[pos].A == 0)
						  {
								float r = 0, g = 0, b = 0;
								int density = 0;
								for(int k = i - 1; k <= i + 1; k++)
								{
									 for(int l = j - 1; l <= j + 1; l++)
									 {
										  if(l >= 0 && k >= 0 && l < width && k < height)
										  {
												int pos2 = k * width + l;
												byte alpha = data[pos2].A;
												if(alpha != 0)
												{
													 // Each neighbour is weighted by its alpha and the
													 // total is divided by the neighbour count. One
													 // neighbour with R=200 and A=255 gives 200; one with
													 // A=128 gives about 100.
													 r += data[pos2].R * alpha;
													 g += data[pos2].G * alpha;
													 b += data[pos2].B * alpha;
													 density++;
												}
										  }
									 }
								}
								if(density > 0)
									 data[pos] = new Color((byte)(r / density / 255f), (byte)(g / density / 255f), (byte)(b / density / 255f), (byte)0);
						  }
					 }
				}
				textSprite.SetData<Color>(data, 0, width * height, SetDataOptions.None);
		  }

		  /// <summary>
		  /// Copies the w-by-h block at (x,y) row by row into a new texture. The block must lie
		  /// inside the source, because indices are not checked.
		  /// </summary>
		  public static Texture2D CopyPartOfTexture(GraphicsDevice gd, Texture2D bitmap, int x, int y, int w, int h)
		  {
				Texture2D t = new Texture2D(gd, w, h);
				int width = bitmap.Width, height = bitmap.Height;
				Color[] full = new Color[width * height], data = new Color[w * h];
				bitmap.GetData<Color>(full, 0, width * height);
				int pos = 0;
				for(int i = y; i < y + h; i++)
				{
					 for(int j = x; j < x + w; j++)
					 {
						  int newpos = i * width + j;
						  data[pos++] = full[newpos];
					 }
				}
				t.SetData<Color>(data, 0, w * h, SetDataOptions.None);
				return t;
		  }

		  public static Texture2D CreateSolidColourTexture(GraphicsDevice gd, Color colour, int w, int h)
		  {
				Texture2D t = new Texture2D(gd, w, h);
				Color[] data = new Color[w * h];
				int pos = 0;
				for(int i = 0; i < h; i++)
				{
					 for(int j = 0; j < w; j++)
						  data[pos++] = colour;
				}
				t.SetData<Color>(data, 0, w * h, SetDataOptions.None);
				return t;
		  }
		  #endregion
	 }
}
