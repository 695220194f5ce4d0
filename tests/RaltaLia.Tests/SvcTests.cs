/*
 * Runs the SVC instrument under the host in simulation on its own UI thread. It checks that the
 * knob angle reaches the module's frame and the TSC LEDs follow the status, and that SCADA
 * metering runs while the SVC is started. It also checks that SvcType stays read-only without the
 * SVC package, and that mode and angle survive a restart from the same state folder. HostedSvc
 * adds the package call and a click helper to HostedInstrument.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Host;
using RaltaLia.GarmeTec.PrivoTia;
using RaltaLia.Instruments;
using RaltaLia.Instruments.LVSvc;
using RaltaLia.Settings;
using Xunit;

namespace RaltaLia.Tests
{
	/// <summary>
	/// The SVC as Host starts it with -simulation, run on its own UI thread.
	/// </summary>
	internal sealed class HostedSvc : HostedInstrument<LVSvcModuleForm>
	{
		public HostedSvc(string stateFolder) : base("LVSvc", stateFolder)
		{
		}

		/// <summary>
		/// The package a test gives the module itself (no key stands behind it).
		/// </summary>
		public void GivePackage()
		{
			// Do needs a result, so the lambda returns 0; the call runs on the form's thread.
			Do(f => { Host.Proxy.AvailablePackages(new int[] { Module9063Packages.FEATURE_SVC }, 0); return 0; });
		}

		public static void Click(Control control)
		{
			typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
		}

	}

	[Collection("Svc")]
	public class SvcTests : IDisposable
	{
		/// <summary>
		/// xUnit builds a new instance for each test, so each test gets its own state folder, which
		/// Dispose deletes.
		/// </summary>
		private readonly string folder = Path.Combine(Path.GetTempPath(), "svc-" + Guid.NewGuid());

		public void Dispose()
		{
			if (Directory.Exists(folder))
				Directory.Delete(folder, true);
		}

		[Fact]
		public void KnobAngleReachesTheModuleAndTheStatusLightsTheTscLedItNames()
		{
			using (HostedSvc svc = new HostedSvc(folder))
			{
				svc.GivePackage();
				svc.Do(f =>
				{
					f.SvcGraphicPanel.FirstKnobButton.Value = 90f;
					// Both TSCs start switched in: the click switches TSC2 out.
					HostedSvc.Click(f.SvcGraphicPanel.ButtonTsc2);
					HostedSvc.Click(f.SvcGraphicPanel.RefreshButton);
					return 0;
				});
				bool[] leds = null;
				// Polls for up to 500 × 10 ms = 5 s until the TSC1 LED lights after the refresh.
				for (int i = 0; i < 500 && (leds == null || !leds[0]); i++)
				{
					Thread.Sleep(10);
					leds = svc.Do(f => new bool[] { f.SvcGraphicPanel.Tsc1, f.SvcGraphicPanel.Tsc2 });
				}
				byte[] frame = DeviceTests.Simulator(svc.Host.Controller).GetReceivedFrame(BraviBexGlobal.Commands.SetInitSvc);

				// 90 degrees of 0-180 on 0-4095.
				Assert.Equal(2048, frame[5] * 256 + frame[6]);
				Assert.Equal(new bool[] { true, false }, leds);
			}
		}

		[Fact]
		public void ScadaMetersAreRefreshedWhileTheSvcRuns()
		{
			using (HostedSvc svc = new HostedSvc(folder))
			{
				svc.GivePackage();
				ManualResetEvent metered = new ManualResetEvent(false);
				// The handler is subscribed before the SVC starts, so the first metering data
				// cannot be missed.
				svc.Host.Controller.TransferMeteringEvent += new BraviBexGlobal.TransferMeteringHandler(data => metered.Set());
				svc.Do(f =>
				{
					f.SettingsSvc["StartStop"].Value = StartStopStatus.Started;
					f.SettingsSvc.WriteSetting("RefreshScadaMeters");
					return 0;
				});
				Assert.True(metered.WaitOne(10000), "no metering data");
			}
		}

		[Fact]
		public void WithoutThePackageNoSvcTypeCanBeChosen()
		{
			using (HostedSvc svc = new HostedSvc(folder))
				Assert.True(svc.Do(f => f.SettingsSvc["SvcType"].IsReadOnly));
		}

		[Fact]
		public void SavedStateRestoresModeAndAngle()
		{
			using (HostedSvc svc = new HostedSvc(folder))
			{
				svc.GivePackage();
				svc.Do(f =>
				{
					f.SvcGraphicPanel.FirstKnobButton.Value = 45f;
					f.SettingsSvc["CtrlModeSVC"].Value = BraviBexSvc.CtrlModeSVC.AutomaticReactivePower;
					return 0;
				});
			}

			// The second host is given the same folder and no package, and still finds the mode
			// and angle the first one left.
			using (HostedSvc svc = new HostedSvc(folder))
			{
				Assert.Equal(BraviBexSvc.CtrlModeSVC.AutomaticReactivePower, svc.Do(f => f.SettingsSvc["CtrlModeSVC"].Value));
				Assert.Equal(45f, svc.Do(f => f.SettingsSvc["FiringAngle"].Value));
			}
		}
	}
}
