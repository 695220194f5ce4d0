/*
 * Paints controls, axes and vector drawings into bitmaps, then checks pixels or exported XML,
 * without any form or host. Some tests only draw and pass when nothing throws. Others count
 * non-white pixels or sample the centre pixel. LoadLayer builds drawings from XML by wrapping
 * shapes in one layer with a zoom range. PaintLayer draws that layer through BitmapEngine onto a
 * white 50-by-50 bitmap.
 */
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Xml;
using RaltaLia.Drawing;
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
				// There is no assertion: the test passes as long as drawing the value into the
				// bitmap does not throw.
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
				// The axes go on the south and west side panels and the curve on the main panel,
				// running from (0,0) to (10,10) on 0..10 scales.
				panel.AddDrawableToPanel(curve, Orientation.MainPanel);
				using (Graphics g = Graphics.FromImage(bitmap))
				{
					g.Clear(Color.White);
					panel.Print(g);
				}
				// The curve runs from the axes' origin up to the right.
				int ink = 0;
				// Scans all 60,000 pixels. More than 50 non-white ones means something besides a
				// blank image was printed.
				for (int i = 0; i < 300; i++)
					for (int j = 0; j < 200; j++)
						if (bitmap.GetPixel(i, j).ToArgb() != Color.White.ToArgb())
							ink++;
				Assert.True(ink > 50);
			}
		}

		[Fact]
		public void WestAxisNarrowerThanItsLabelsPaints()
		{
			using (Bitmap bitmap = new Bitmap(40, 200))
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				// A 4-pixel-wide west axis is narrower than its labels. It is drawn upright and
				// then inverted, and the test passes if neither draw throws.
				LVGraphicLinAxis axis = new LVGraphicLinAxis { Orientation = Orientation.West, Min = 0, Max = 10, WindowSize = new Size(4, 200) };
				axis.Draw(g);
				axis.Invert = true;
				axis.Draw(g);
			}
		}

		[Fact]
		public void EllipseIsExportedAroundTheCentreOfItsBox()
		{
			LVEllipse ellipse = new LVEllipse(new PointF(0, 0), new PointF(20, 10), new LVDisplayInfo(Color.Black, Color.White), false);
			ellipse.Name = "CIRCLE_1";
			XmlNode node = ellipse.Export2Xml(new XmlDocument());
			// The box runs from (0,0) to (20,10), so its centre is (10,5). The export is expected
			// to give that centre with y negated.
			Assert.Equal("10", node["Coordinate"].Attributes["x"].Value);
			Assert.Equal("-5", node["Coordinate"].Attributes["y"].Value);
		}

		private class BitmapEngine : IDrawingEngine
		{
			/// <summary>
			/// Hands the bitmap's Graphics to the layer's Draw in place of a control's.
			/// </summary>
			public Graphics Graphics;
			public Graphics GetGraphics() { return Graphics; }
		}

		private static LVGraphicLayer LoadLayer(string shapes)
		{
			XmlDocument xml = new XmlDocument();
			// The layer has id 1, which the shapes name in their Layer elements. Its zoom range is
			// written with a dot as the decimal mark.
			xml.LoadXml("<drawing><LAYER id=\"1\"><MinZoom value=\"0.5\"/><MaxZoom value=\"2.5\"/></LAYER>" + shapes + "</drawing>");
			// The first object returned is expected to be layer 1.
			return (LVGraphicLayer)LVXml2LVVectorObject.XmlExport(xml, 1)[0];
		}

		private static Color PaintLayer(LVGraphicLayer layer)
		{
			using (Bitmap bitmap = new Bitmap(50, 50))
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				g.Clear(Color.White);
				layer.Draw(new BitmapEngine { Graphics = g });
				// Samples the centre pixel (25,25), which is inside the 10..40 span of the test
				// shapes' corners.
				return bitmap.GetPixel(25, 25);
			}
		}

		[Fact]
		public void DrawingLayerZoomRangeReadsUnderTheFrenchLanguage()
		{
			CultureInfo culture = Thread.CurrentThread.CurrentCulture;
			try
			{
				// French culture writes decimals with a comma, so this checks that "0.5" and "2.5"
				// in the XML still read as intended. The previous culture is restored in finally
				// so later code on this thread is unaffected.
				Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture("fr");
				LVGraphicLayer layer = LoadLayer("");
				Assert.Equal(0.5f, layer.MinVisibleZoom);
				Assert.Equal(2.5f, layer.MaxVisibleZoom);
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = culture;
			}
		}

		[Fact]
		public void DrawingGroupWithACurvePaintsItsRectangle()
		{
			// The rectangle and an empty curve share composite 1, at orders 0 and 1, and the red
			// fill must still appear under the centre pixel.
			LVGraphicLayer layer = LoadLayer(
				"<RECTANGLE id=\"1\"><Coordinate n=\"0\" x=\"10\" y=\"-10\"/><Coordinate n=\"1\" x=\"40\" y=\"-40\"/>" +
				"<LineStyle value=\"SOLID\"/><ObjectStyle value=\"FULL\"/><Pen color=\"Black\" width=\"1\"/>" +
				"<Brush color=\"Red\" brushType=\"SOLID\"/><Layer value=\"1\"/><Composite n=\"1\" order=\"0\"/></RECTANGLE>" +
				"<CURVE id=\"2\"><Layer value=\"1\"/><Composite n=\"1\" order=\"1\"/></CURVE>");
			Assert.Equal(Color.Red.ToArgb(), PaintLayer(layer).ToArgb());
		}

		[Fact]
		public void DrawingWithAMissingImageFilePaints()
		{
			LVGraphicLayer layer = LoadLayer(
				"<IMAGE id=\"1\"><Coordinate n=\"0\" x=\"10\" y=\"-10\"/><Coordinate n=\"1\" x=\"40\" y=\"-40\"/>" +
				"<Path value=\"missing.emf\"/><Layer value=\"1\"/></IMAGE>");
			// A missing image file must leave the background white rather than stop the drawing.
			Assert.Equal(Color.White.ToArgb(), PaintLayer(layer).ToArgb());
		}
	}
}
