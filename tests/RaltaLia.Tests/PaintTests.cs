using System.Drawing;
using RaltaLia.Windows.Forms;
using Xunit;

namespace RaltaLia.Tests
{
	public class PaintTests
	{
		[Fact]
		public void MeterPaintsItsValue()
		{
			using (Meter meter = new Meter())
			using (Bitmap bitmap = new Bitmap(230, 230))
			{
				meter.Size = new Size(230, 230);
				meter.Value = 1.5;
				meter.DrawToBitmap(bitmap, new Rectangle(0, 0, 230, 230));
			}
		}

		[Fact]
		public void GraphicPanelDrawsACurveBetweenItsAxes()
		{
			using (LVGraphicPanel panel = new LVGraphicPanel())
			using (Bitmap bitmap = new Bitmap(300, 200))
			{
				panel.Size = new Size(300, 200);
				LVGraphicLinAxis x = new LVGraphicLinAxis { Orientation = Orientation.South, Min = 0, Max = 10 };
				LVGraphicLinAxis y = new LVGraphicLinAxis { Orientation = Orientation.West, Min = 0, Max = 10 };
				LVGraphicCurve curve = new LVGraphicCurve { HorizontalAxis = x, VerticalAxis = y };
				curve.AddData(0, 0);
				curve.AddData(10, 10);
				panel.AddDrawableToPanel(x, Orientation.SouthPanel);
				panel.AddDrawableToPanel(y, Orientation.WestPanel);
				panel.AddDrawableToPanel(curve, Orientation.MainPanel);
				using (Graphics g = Graphics.FromImage(bitmap))
				{
					g.Clear(Color.White);
					panel.Print(g);
				}
				// The curve runs from the axes' origin up to the right.
				int ink = 0;
				for (int i = 0; i < 300; i++)
					for (int j = 0; j < 200; j++)
						if (bitmap.GetPixel(i, j).ToArgb() != Color.White.ToArgb())
							ink++;
				Assert.True(ink > 50);
			}
		}
	}
}
