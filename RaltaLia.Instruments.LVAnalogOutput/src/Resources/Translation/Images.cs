/*
 * Supplies the command-button and waveform images as static properties. Each getter constructs a
 * new SVGDocument from the same location string and its own file name on every read, so nothing is
 * cached or shared between callers.
 */
namespace RaltaLia.Instruments.LVAnalogOutput.Resources.Translation
{
	/// <summary>
	/// Summary description for Images.
	/// </summary>
	class Images
	{
		internal static GarmeTec.SVG.SVGDocument Command_Button
		{
			get { return new GarmeTec.SVG.SVGDocument("RaltaLia.Instruments.LVAnalogOutput.Resources.Images", "Command_Button.svg"); }
		}

		internal static GarmeTec.SVG.SVGDocument WaveForm_Sine
		{
			get { return new GarmeTec.SVG.SVGDocument("RaltaLia.Instruments.LVAnalogOutput.Resources.Images", "Waveform_Sine.svg"); }
		}

		internal static GarmeTec.SVG.SVGDocument WaveForm_Square
		{
			get { return new GarmeTec.SVG.SVGDocument("RaltaLia.Instruments.LVAnalogOutput.Resources.Images", "Waveform_Square.svg"); }
		}

		internal static GarmeTec.SVG.SVGDocument WaveForm_Triangle
		{
			get { return new GarmeTec.SVG.SVGDocument("RaltaLia.Instruments.LVAnalogOutput.Resources.Images", "Waveform_Triangle.svg"); }
		}

		/// <summary>
		/// The file names do not match the property names letter for letter; for example, this
		/// property reads Waveform_Sawtooth.svg. Copy the file-name spelling exactly as given when
		/// adding images.
		/// </summary>
		internal static GarmeTec.SVG.SVGDocument WaveForm_SawTooth
		{
			get { return new GarmeTec.SVG.SVGDocument("RaltaLia.Instruments.LVAnalogOutput.Resources.Images", "Waveform_Sawtooth.svg"); }
		}
	}
}
