using System;
using System.Reflection;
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

		/// <summary>
		/// The text of the message box the form shows (Mono's), which is then closed.
		/// </summary>
		public string Message()
		{
			string text = null;
			for (int i = 0; i < 1000 && text == null; i++)
			{
				Thread.Sleep(10);
				text = Do(f =>
				{
					foreach (Form open in Application.OpenForms)
						if (open.GetType().Name == "MessageBoxForm")
						{
							string shown = (string)open.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(open);
							open.Close();
							return shown;
						}
					return null;
				});
			}
			// The form is enabled again once the message box's loop has ended.
			for (int i = 0; i < 1000 && !Do(f => f.Enabled); i++)
				Thread.Sleep(10);
			return text;
		}

		public void Dispose()
		{
			host.Form.Invoke(new MethodInvoker(host.Form.Close));
			ui.Join(30000);
		}
	}
}
