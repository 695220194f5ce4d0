using System;
using System.Threading;
using System.Windows.Forms;
using Host;
using RaltaLia.Instruments;
using Xunit;

namespace RaltaLia.Tests
{
	/// <summary>
	/// An instrument as Host starts it with -simulation, run on its own UI thread.
	/// </summary>
	internal class HostedInstrument<TForm> : IDisposable where TForm : Form
	{
		private readonly Thread ui;
		private InstrumentHost host;

		public HostedInstrument(string instrument, string stateFolder)
		{
			bool connected;
			RaltaLia.GarmeTec.Acq.BraviBexDaiController controller = InstrumentHost.CreateController(true, out connected);
			ManualResetEvent loaded = new ManualResetEvent(false);
			ui = new Thread(() =>
			{
				host = new InstrumentHost(instrument, controller, connected, stateFolder);
				// Subscribed after the host, so it runs once the host has joined the form.
				((IInstrument)host.App).Loaded += e => loaded.Set();
				host.Run();
			});
			ui.SetApartmentState(ApartmentState.STA);
			ui.Start();
			Assert.True(loaded.WaitOne(60000), "the form did not load");
		}

		public InstrumentHost Host
		{
			get { return host; }
		}

		public TForm Form
		{
			get { return (TForm)host.Form; }
		}

		/// <summary>
		/// Runs the function on the form's thread and returns what it gives.
		/// </summary>
		public T Do<T>(Func<TForm, T> function)
		{
			TForm form = Form;
			return (T)form.Invoke(new Func<T>(() => function(form)));
		}

		public void Dispose()
		{
			host.Form.Invoke(new MethodInvoker(host.Form.Close));
			ui.Join(30000);
		}
	}
}
