/*
 * Draws an optional bitmap stretched into the Location/Size rectangle, optionally outlined with
 * the inherited pen, then defers to the base drawable.
 */
using System.Drawing;

namespace RaltaLia.Windows.Forms
{
	internal class LVGraphicImage:LVGraphicDrawable
	{
		protected bool usePixelUnits;
		protected bool drawFrame;
		protected System.Drawing.Bitmap image;
		protected System.Drawing.PointF location;
		protected System.Drawing.SizeF size;
		
		public LVGraphicImage()
		{
			location = new PointF(0, 0); 
			size = new SizeF(0, 0);
		}
		
		public bool UsePixelUnits
		{
			get
			{
				return usePixelUnits;
			}
			set
			{
				usePixelUnits = value;
			}
		}
		public bool DrawFrame
		{
			get
			{
				return drawFrame;
			}
			set
			{
				drawFrame = value;
			}
		}
		public System.Drawing.Bitmap Image
		{
			get
			{
				return image;
			}
			set
			{
				image = value;
			}
		}
		public System.Drawing.PointF Location
		{
			get
			{
				return location;
			}
			set
			{
				location = value;
			}
		}
		public System.Drawing.SizeF Size
		{
			get
			{
				return size;
			}
			set
			{
				size = value;
			}
		}
		public override void Draw(Graphics g)
		{
			if (image != null)
			{
				// The bitmap itself is painted only when UsePixelUnits is true.
				if (usePixelUnits)
				{
					g.DrawImage(image, location.X, location.Y, size.Width, size.Height);
				}
				// The frame needs only DrawFrame and a non-null image, so it can appear without
				// the picture, using the same rectangle.
				if (drawFrame)
				{
					lock(mPen)
					{
						g.DrawRectangle(mPen, location.X, location.Y, size.Width, size.Height);
					}
				}
			} 
			base.Draw(g);
		}
	}
}
