using System.Drawing.Printing;

namespace RaltaLia.Instruments.LVGraph
{
	/// <summary>
	/// The hard margins of the printer of a page, in hundredths of an inch: the edges of the paper
	/// that the printer cannot print on.
	/// </summary>
	internal class PrinterBounds
	{
		public readonly float HardMarginLeft;
		public readonly float HardMarginTop;

		public PrinterBounds(PrintPageEventArgs e)
		{
			HardMarginLeft = e.PageSettings.HardMarginX;
			HardMarginTop = e.PageSettings.HardMarginY;
		}
	}
}
