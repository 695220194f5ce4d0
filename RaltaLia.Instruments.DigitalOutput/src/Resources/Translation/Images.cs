/*
 * Each read of OnOff builds a new SVGDocument from the OnOff.svg resource instead of reusing one.
 */
using System.Resources;
using RaltaLia.GarmeTec.SVG;

namespace RaltaLia.Instruments.DigitalOutputModule.Resources.Translation
{
	internal class Images
	{
		internal static SVGDocument OnOff{get{return new SVGDocument("RaltaLia.Instruments.DigitalOutputModule.Resources.Images","OnOff.svg");}}

	}
}
