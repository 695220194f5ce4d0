/*
 * Starts the host's modular app on an STA thread and lets a timer pick the VelleNo metering in the
 * function selector, check its one checkbox and accept. The returned form then runs there. The
 * test thread waits for the metering's Loaded and checks the module, its connection mode and its
 * form. It then feeds a 60 Hz sine of peak 170 into E1 and expects meter 0 to read its RMS.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Host;
using RaltaLia.Instruments.LVGraph;
using RaltaLia.Instruments.VelleNo;
using RaltaLia.Windows.GuiComponents;
using Xunit;
using Timer = System.Windows.Forms.Timer;

namespace RaltaLia.Tests
{
	[Collection("Metering")]
	public class ModularStartTests
	{
		/// <summary>
		/// The test runner's folder holds no modules: the host's modular start, given the two.
		/// </summary>
		private class Modular : ModularApp
		{
			public Modular() : base(true)
			{
				// The modules are added by hand, so the selector offers exactly these two.
				mModules.Add(LVModule.GetModuleInfo(typeof(LVGraphModule)));
				mModules.Add(LVModule.GetModuleInfo(typeof(VelleNoEmsModule)));
			}
		}

		[Fact]
		public void ChosenMeteringIsCreatedWithItsFormAndReadsTheSimulatedModule()
		{
			// Host.exe -simulation; in the selector: the metering, stand-alone, OK.
			ModularApp app = null;
			Form form = null;
			ManualResetEvent loaded = new ManualResetEvent(false);
			Thread ui = new Thread(() =>
			{
				app = new Modular();
				Timer timer = new Timer { Interval = 50 };
				timer.Tick += delegate
				{
					// StartApp shows the selector modally, so the timer, started before it, is
					// what picks the item and accepts.
					LVFunctSelector selector = Application.OpenForms.OfType<LVFunctSelector>().FirstOrDefault(f => f.Visible);
					if (selector == null)
						return;
					timer.Stop();
					ListView list = selector.Controls.OfType<ListView>().Single();
					list.SelectedItems.Clear();
					list.Items.Cast<ListViewItem>().Single(item => item.Text.Contains("VelleNo")).Selected = true;
					selector.Controls.OfType<CheckBox>().Single().Checked = true;
					selector.AcceptButton.PerformClick();
				};
				timer.Start();
				form = app.StartApp();
				timer.Dispose();
				// With no form the thread ends, and the wait below fails after 60 s.
				if (form == null)
					return;
				// Subscribed after the host, so it runs once the host has joined the form.
				VelleNo.GetApp().Loaded += e => loaded.Set();
				Application.Run(form);
			});
			ui.SetApartmentState(ApartmentState.STA);
			ui.Start();
			try
			{
				Assert.True(loaded.WaitOne(60000), "the metering did not load");
				VelleNoModule module = Assert.IsAssignableFrom<VelleNoModule>(app.CurrentModule);
				Assert.Equal(ModuleConnectionMode.StandAlone, module.ConnectionMode);
				VelleNoModuleForm metering = Assert.IsType<VelleNoModuleForm>(form);
				Assert.Same(module.ModuleForm, form);
				// The console's "signal 0 60 170 0": E1, which meter 0 reads.
				((RaltaLia.GarmeTec.Acq.BraviBexDaiController)metering.Controller).SetSimulationParameter(0, DeviceTests.Sine(60, 170));
				HostedMetering.Refresh(metering);
				// 170/√2 = 120.2, accepted within 1 % (119.0 to 121.4).
				Assert.InRange(HostedMetering.Reading(metering, 0), 170 / Math.Sqrt(2) * 0.99, 170 / Math.Sqrt(2) * 1.01);
			}
			finally
			{
				if (form != null)
					form.Invoke(new MethodInvoker(form.Close));
				ui.Join(30000);
			}
		}
	}
}
