using System;

namespace RaltaLia.Instruments
{
	/// <summary>
	/// Common methods of the instruments
	/// </summary>
	public interface IInstrument : IDisposable
	{
		/// <summary>
		/// Called when instrument is going to go in "close" mode
		/// </summary>
		event InstrumentClosingHandler Closing;

		/// <summary>
		/// Pairs with Closing; both handlers take LVInstrumentEventArgs.
		/// </summary>
		event InstrumentLoadedHandler  Loaded;
	}
}
