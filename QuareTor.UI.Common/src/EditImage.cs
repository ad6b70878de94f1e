using System;

namespace QuareTor.UI.Common
{
	/// <summary>
	/// EditImage
	/// </summary>
	public class EditImage
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public EditImage()
		{
		}
		/// <summary>
		/// This function resizes and arranges the image.
		/// </summary>
		/// <param name="width"></param>
		/// <param name="height"></param>
		/// <param name="sourceImage"></param>
		/// <param name="rectangleFlg"></param>
		/// <returns></returns>
		public System.Drawing.Image AdjustThumbnailImage(int width, int height, System.Drawing.Image sourceImage, bool rectangleFlg)
		{
			float imageWidth= 0;
			float imageHeight = 0;
			float imageSizeRate = 0;
			System.Drawing.Image thumbnailImage = null;

			//rate 
			lock(sourceImage)
			{
				// The longer side is scaled to fit, keeping the aspect ratio: 400x200 into 100x100
				// gives rate 0.25 and a 100x50 image.
				if( sourceImage.Width > sourceImage.Height )
				{
					imageSizeRate   = (float)width / (float)sourceImage.Width;
					imageWidth  = width;
					imageHeight = imageSizeRate * sourceImage.Height;
				}
				else
				{
					imageSizeRate   = (float)height / (float)sourceImage.Height;
					imageHeight = height;
					imageWidth  = imageSizeRate * sourceImage.Width;
				}
				// A very wide or tall source can round the short side to 0 pixels.
				thumbnailImage = sourceImage.GetThumbnailImage( Convert.ToInt32(imageWidth),  Convert.ToInt32(imageHeight), null, IntPtr.Zero );
		}
			//Make a background image
			System.Drawing.Bitmap canvas = new System.Drawing.Bitmap( width, height );
		
			using(System.Drawing.Graphics g = System.Drawing.Graphics.FromImage( canvas ) )
			{
				g.Clear( System.Drawing.Color.White);
				// Centres the scaled image: a 100x50 image on a 100x100 canvas is drawn at (0,
				// 25).
				g.DrawImage(thumbnailImage,(width - imageWidth)/2,(height - imageHeight)/2,imageWidth,imageHeight );
				thumbnailImage.Dispose();
				if(rectangleFlg)
				{
					using( System.Drawing.Pen myPen = new System.Drawing.Pen( System.Drawing.Color.Gray, 2 ) )
					{
						// The pen is 2 wide and centred on the edges, so only its inner half shows
						// on the right and bottom edges.
						g.DrawRectangle( myPen, 0, 0, width, height );
					}
				}
			}
			return canvas;
		}
		/// <summary>
		/// This function cuts the image for the resize.
		/// </summary>
		/// <param name="width"></param>
		/// <param name="height"></param>
		/// <param name="sourceImage"></param>
		/// <param name="cutImageFlg"></param>
		/// <returns></returns>
		public System.Drawing.Image CutThumbnailImage(int width, int height, System.Drawing.Image sourceImage, bool cutImageFlg)
		{
			int orignalImageRate = 0;
			int xPos = 0;
			int yPos = 0;
			int drawImageWidth = 0;
			int drawImageHeight = 0;
			if(cutImageFlg)
			{
				// The image is fitted to the full height and centred sideways; a wider result is
				// cut at the left and right. Source 300x200 into 100x100: width 150, x -25.
				orignalImageRate = sourceImage.Width*height/sourceImage.Height;
				xPos = (width - orignalImageRate)/2;
				yPos = 0;
				drawImageWidth = orignalImageRate;
				drawImageHeight = height;
			}
			else
			{
				// The image is fitted to the full width and centred vertically. Source 200x300
				// into 100x100: height 150, y -25.
				orignalImageRate = sourceImage.Height*width/sourceImage.Width;
				xPos = 0;
				yPos = (height - orignalImageRate)/2;
				drawImageWidth = width;
				drawImageHeight = orignalImageRate;
			}

			// The canvas is not cleared, so uncovered areas stay transparent.
			System.Drawing.Bitmap canvas = new System.Drawing.Bitmap(width, height);
			using(System.Drawing.Graphics graphic = System.Drawing.Graphics.FromImage(canvas) )
			{
				graphic.DrawImage(sourceImage, xPos, yPos, drawImageWidth, drawImageHeight);
			}
			return canvas;
		}

		/// <summary>
		///  This function arranges the image in the center.
		/// </summary>
		/// <param name="width"></param>
		/// <param name="height"></param>
		/// <param name="sourceImage"></param>
		/// <param name="rectangleFlg"></param>
		/// <returns></returns>
		public System.Drawing.Image ImageArrangesCenter(int width, int height, System.Drawing.Image sourceImage, bool rectangleFlg)
		{
			//If the image is bigger than the specified size, the image will be resized.
			if(sourceImage.Width > width || sourceImage.Height > height )
			{
				return AdjustThumbnailImage( width, height, sourceImage, rectangleFlg);
			}

			//Make a background image
			System.Drawing.Bitmap canvas = new System.Drawing.Bitmap( width, height );
			using( System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(canvas) )
			{
				g.Clear( System.Drawing.Color.White);
				g.DrawImage(sourceImage,(width - sourceImage.Width)/2,(height - sourceImage.Height)/2 );
				if(rectangleFlg)
				{
					using(System.Drawing.Pen myPen = new System.Drawing.Pen( System.Drawing.Color.Gray, 2 ) )
					{
						g.DrawRectangle( myPen, 0, 0, width, height );
					}
				}
			}
			return canvas;
		}

		/// <summary>
		/// This function changes an alpha level of the image.
		/// </summary>
		/// <param name="sourceImage"></param>
		/// <param name="alphaValue"></param>
		/// <returns></returns>
		public System.Drawing.Image ChangeImageAlphaLevel(System.Drawing.Image sourceImage, float alphaValue)
		{
			System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(sourceImage.Size.Width, sourceImage.Size.Height);
			using(System.Drawing.Graphics graphic = System.Drawing.Graphics.FromImage(bitmap))
			{
				graphic.Clear( System.Drawing.Color.White);

				System.Drawing.Imaging.ColorMatrix matrix = new System.Drawing.Imaging.ColorMatrix();
				matrix.Matrix00 = 1;
				matrix.Matrix11 = 1;
				matrix.Matrix22 = 1;
				// Only alpha is scaled; 0.5 halves each pixel's opacity over the white background.
				matrix.Matrix33 = alphaValue;
				matrix.Matrix44 = 1;

				using(System.Drawing.Imaging.ImageAttributes attributes = new System.Drawing.Imaging.ImageAttributes())
				{
					attributes.SetColorMatrix(matrix);
					graphic.DrawImage(sourceImage, new System.Drawing.Rectangle( 0,0,sourceImage.Size.Width, sourceImage.Size.Height ), 0, 0, sourceImage.Size.Width, sourceImage.Size.Height, System.Drawing.GraphicsUnit.Pixel, attributes);
				}
			}


			return bitmap;
		}
	}
}
