/*
 * Drives the metering instrument end to end through a simulated controller. Each test starts a
 * HostedMetering over a fresh temporary state folder and feeds sine inputs into the controller's
 * simulation. It then triggers a single refresh through the form's menu item and polls meter
 * readings or the text of the refusal message box. HostedMetering reaches private menu fields by
 * reflection and posts their clicks with BeginInvoke, so the test thread never blocks while a
 * modal dialog or message box runs on the UI thread. Layout tests open the layout dialog the same
 * way and wait on an event that is set only after the dialog has closed.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Host;
using RaltaLia.Acq;
using RaltaLia.GarmeTec.PrivoTia;
using RaltaLia.Instruments;
using RaltaLia.Instruments.VelleNo;
using RaltaLia.Instruments.VelleNo.Resources.Translation;
using RaltaLia.Windows.Forms;
using Xunit;

namespace RaltaLia.Tests
{
	/// <summary>
	/// The metering instrument as Host starts it with -simulation, run on its own UI thread.
	/// </summary>
	internal sealed class HostedMetering : HostedInstrument<VelleNoModuleForm>
	{
		public HostedMetering(string stateFolder) : base("VelleNo", stateFolder)
		{
		}

		/// <summary>
		/// Finds a meter by its integer Tag among the controls of the panel's table layout, and
		/// gives null when no meter carries that tag. It must run on the form's thread, as Reading
		/// and the tests' Do calls arrange.
		/// </summary>
		public static Meter Meter(VelleNoModuleForm form, int tag)
		{
			foreach (Meter meter in form.MeteringGraphicPanel.TableLayout.Controls)
				if ((int)meter.Tag == tag)
					return meter;
			return null;
		}

		/// <summary>
		/// Options > Single Refresh; it does not wait, since a refused acquisition shows a message.
		/// </summary>
		public void Refresh()
		{
			Refresh(Form);
		}

		public static void Refresh(VelleNoModuleForm form)
		{
			// The menu item is a private field read by reflection. Its PerformClick is posted
			// rather than invoked, so the modal message box of a refused acquisition does not hold
			// the caller.
			MenuItem item = (MenuItem)typeof(VelleNoModuleForm).GetField("optionsSingleRefreshMenu", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
			form.BeginInvoke(new MethodInvoker(item.PerformClick));
		}

		/// <summary>
		/// The reading of a meter, once the acquisition has given it one.
		/// </summary>
		public double Reading(int tag)
		{
			return Reading(Form, tag);
		}

		public static double Reading(VelleNoModuleForm form, int tag)
		{
			// Polls every 10 ms, up to 1000 times (about 10 s), until the meter shows a non-zero
			// value. A reading that stays at zero comes back as 0 only after the full wait; every
			// reading these tests expect is non-zero.
			double value = 0;
			for (int i = 0; i < 1000 && value == 0; i++)
			{
				Thread.Sleep(10);
				value = (double)form.Invoke(new Func<double>(() => Meter(form, tag).Value));
			}
			return value;
		}

	}

	/// <summary>
	/// Tests in the same xUnit collection are not run in parallel with each other, so only one
	/// metering host exists at a time.
	/// </summary>
	[Collection("Metering")]
	public class MeteringTests : IDisposable
	{
		/// <summary>
		/// Each test instance gets its own folder under the temp path, so saved state from one test
		/// never reaches another; Dispose removes the folder with everything in it.
		/// </summary>
		private readonly string folder = Path.Combine(Path.GetTempPath(), "metering-" + Guid.NewGuid());

		public void Dispose()
		{
			if (Directory.Exists(folder))
				Directory.Delete(folder, true);
		}

		[Fact]
		public void RefreshGivesEachMeterTheRmsOfItsInput()
		{
			// Peaks of E1-E4 and I1-I4, whose AC meters 0-7 show at the start.
			double[] peak = { 170, 340, 100, 50, 2, 1, 3, 0.5 };
			using (HostedMetering metering = new HostedMetering(folder))
			{
				// Inputs 0-3 take E1-E4 and inputs 4-7 take I1-I4, each a 60 Hz sine of the listed
				// peak.
				for (int input = 0; input < 8; input++)
					metering.Host.Controller.SetSimulationParameter(input, DeviceTests.Sine(60, peak[input]));
				metering.Refresh();
				// The RMS of a sine is peak/√2, allowed ±3%. For E1, 170/√2 ≈ 120.2, so the
				// reading must lie between about 116.6 and 123.8.
				for (int tag = 0; tag < 8; tag++)
					Assert.InRange(metering.Reading(tag), peak[tag] / Math.Sqrt(2) * 0.97, peak[tag] / Math.Sqrt(2) * 1.03);
			}
		}

		[Fact]
		public void CurrentLagging60DegreesGivesAPowerFactorOfOneHalf()
		{
			using (HostedMetering metering = new HostedMetering(folder))
			{
				// The current on input 4 (I1) is shifted by -60 degrees against the voltage on
				// input 0 (E1). Since cos 60° = 0.5, the band from 0.49 to 0.51 allows 2% either
				// way.
				BraviBexSignal current = DeviceTests.Sine(60, 2);
				current.phase = -60;
				metering.Host.Controller.SetSimulationParameter(0, DeviceTests.Sine(60, 170));
				metering.Host.Controller.SetSimulationParameter(4, current);
				metering.Refresh();
				// Meter 17 shows the power factor of E1·I1.
				Assert.InRange(metering.Reading(17), 0.49, 0.51);
			}
		}

		[Fact]
		public void QIsPositiveForALaggingCurrentAndNegativeForALeadingOne()
		{
			using (HostedMetering metering = new HostedMetering(folder))
			{
				// At ±90 degrees, the sine of the angle is ±1. So |Q| equals the full 170 of the
				// pair, and only its sign tells lagging from leading. E1/I1 use inputs 0 and 4,
				// and E2/I2 use inputs 1 and 5.
				BraviBexSignal lagging = DeviceTests.Sine(60, 2);
				lagging.phase = -90;
				BraviBexSignal leading = DeviceTests.Sine(60, 2);
				leading.phase = 90;
				metering.Host.Controller.SetSimulationParameter(0, DeviceTests.Sine(60, 170));
				metering.Host.Controller.SetSimulationParameter(4, lagging);
				metering.Host.Controller.SetSimulationParameter(1, DeviceTests.Sine(60, 170));
				metering.Host.Controller.SetSimulationParameter(5, leading);
				metering.Refresh();
				// Meters 12 and 13 show the Q of E1·I1 and E2·I2: 170 V × 2 A / 2.
				Assert.InRange(metering.Reading(12), 168, 172);
				Assert.InRange(metering.Reading(13), -172, -168);
			}
		}

		[Fact]
		public void FrequencyOffTheBaseFrequencyIsReadAtTheModulesSampleClock()
		{
			using (HostedMetering metering = new HostedMetering(folder))
			{
				metering.Do(f =>
				{
					// The settings are changed on the UI thread inside Do; the lambda returns 0
					// only because Do needs a result.
					VelleNoSettings settings = (VelleNoSettings)VelleNo.GetApp().Module.Settings;
					settings[VelleNoSettings.Setting.SamplingWindow].Value = BraviBexGlobal.SamplingWindow.TwoCycles;
					settings[VelleNoSettings.Setting.FundamentalFrequency].Value = 50f;
					// Meter 0 reads the frequency of E1.
					HostedMetering.Meter(f, 0).Modes.CurrentModeIndex = 2;
					return 0;
				});
				// A 150 Hz sine is three times the 50 Hz fundamental set above, and the reading
				// must fall within 0.05 Hz of it.
				metering.Host.Controller.SetSimulationParameter(0, DeviceTests.Sine(150, 170));
				metering.Refresh();
				Assert.InRange(metering.Reading(0), 149.95, 150.05);
			}
		}

		[Fact]
		public void MoreInputsThanAnAcquisitionHoldsAreRefusedWithTheirMessage()
		{
			using (HostedMetering metering = new HostedMetering(folder))
			{
				// Meters 8-15 read AI1-AI8 besides the E1-E4 and I1-I4 of meters 0-7: 16 inputs.
				metering.Do(f =>
				{
					// Setting the function index equal to the tag is how meters 8-15 are switched
					// to the extra inputs here.
					for (int tag = 8; tag < 16; tag++)
						HostedMetering.Meter(f, tag).MeterType.Functions.CurrentFunctionIndex = tag;
					return 0;
				});
				metering.Refresh();
				// Message waits for the box, closes it and returns its text. The refresh was
				// posted, so the box comes up on the UI thread while this thread polls.
				Assert.Equal(Strings.ErrorTooManyInputs, metering.Message());
			}
		}

		[Fact]
		public void AnInputThatTheRunningSvcHoldsIsRefusedWithItsMessage()
		{
			using (HostedMetering metering = new HostedMetering(folder))
			{
				// The SVC is opened, set to a static var compensator in manual mode and powered
				// on, all before the refresh, so it is already running when the acquisition checks
				// its inputs.
				metering.Host.Controller.OpenSvc();
				metering.Host.Controller.SetSvcType(BraviBexSvc.FunctionType.StaticVarCompensator);
				metering.Host.Controller.SetSvcModeSVC(BraviBexSvc.CtrlModeSVC.Manual);
				metering.Host.Controller.SetSvcPower(true);
				metering.Refresh();
				// Meter 3 reads E4, which the SVC uses.
				Assert.Equal(Strings.ErrorSvcE4, metering.Message());
			}
		}

		[Fact]
		public void SavedStateRestoresTheLayout()
		{
			// Meters 0 and 7 swapped, two rows of four shown.
			int[][] layout = { new[] { 7, 1, 2, 3, 4, 5 }, new[] { 6, 0, 8, 9, 10, 11 }, new[] { 12, 13, 14, 15, 16, 17 } };
			// The first host is disposed before the second starts over the same folder, so the
			// second starts from the state the first left there.
			using (HostedMetering metering = new HostedMetering(folder))
				metering.Do(f =>
				{
					VelleNoSettings settings = (VelleNoSettings)VelleNo.GetApp().Module.Settings;
					// With 2 rows of 4, only the first four entries of the layout's first two rows
					// are shown: 7, 1, 2, 3 and 6, 0, 8, 9.
					settings[VelleNoSettings.Setting.NbVisibleRow].Value = 2;
					settings[VelleNoSettings.Setting.NbVisibleColumn].Value = 4;
					settings[VelleNoSettings.Setting.MeteringLayout].Value = layout;
					return 0;
				});
			using (HostedMetering metering = new HostedMetering(folder))
			{
				TableLayoutPanelCellPosition[] positions = metering.Do(f => new[]
				{
					f.MeteringGraphicPanel.TableLayout.GetPositionFromControl(HostedMetering.Meter(f, 7)),
					f.MeteringGraphicPanel.TableLayout.GetPositionFromControl(HostedMetering.Meter(f, 0))
				});
				// Cell positions are (column, row). Meter 7 is first in row 0, and meter 0 is
				// second in row 1, hence (1,1).
				Assert.Equal(new[] { new TableLayoutPanelCellPosition(0, 0), new TableLayoutPanelCellPosition(1, 1) }, positions);
				// Meter 9 is fourth in row 1, so it is shown. Meter 4 is fifth in row 0 and meter
				// 12 is in row 2, so both lie outside the 2-by-4 window.
				Assert.Equal(new[] { true, false, false }, metering.Do(f => new[] { HostedMetering.Meter(f, 9).Visible, HostedMetering.Meter(f, 4).Visible, HostedMetering.Meter(f, 12).Visible }));
			}
		}

		[Fact]
		public void ASwapCancelledInTheLayoutDialogLeavesTheMetersInPlace()
		{
			using (HostedMetering metering = new HostedMetering(folder))
			{
				// Options > Layout: M1 dropped on M2, Cancel.
				ManualResetEvent ended = ShowLayout(metering);
				metering.Do(f =>
				{
					// The dialog's private swap is called with the labels of M1 and M2, as a drag
					// and drop would do, and Cancel is clicked in the same UI call.
					SwitchLabels(f.MeteringLayoutForm, 0, 1);
					LayoutField<Button>(f.MeteringLayoutForm, "cancelButton").PerformClick();
					return 0;
				});
				// ended is set once the layout menu's PerformClick has returned, which is after
				// the dialog closes; the wait is bounded at 10 s.
				Assert.True(ended.WaitOne(10000), "the layout dialog did not close");
				// Meter 0 must still sit in the top-left cell it starts in.
				Assert.Equal(new TableLayoutPanelCellPosition(0, 0), metering.Do(f => f.MeteringGraphicPanel.TableLayout.GetPositionFromControl(HostedMetering.Meter(f, 0))));
			}
		}

		[Fact]
		public void TheReopenedLayoutDialogMarksTheShownMetersAfterACancelledSwap()
		{
			using (HostedMetering metering = new HostedMetering(folder))
			{
				// Options > Layout: two rows of four, OK; again: M1 (shown) dropped on M18 (hidden),
				// Cancel; again.
				ManualResetEvent ended = ShowLayout(metering);
				metering.Do(f =>
				{
					// The column and row counts are set through the dialog's private up-down
					// controls, and OK then applies them.
					LayoutField<NumericUpDown>(f.MeteringLayoutForm, "nbColumnUpDown").Value = 4;
					LayoutField<NumericUpDown>(f.MeteringLayoutForm, "nbRowUpDown").Value = 2;
					LayoutField<Button>(f.MeteringLayoutForm, "okButton").PerformClick();
					return 0;
				});
				Assert.True(ended.WaitOne(10000), "the layout dialog did not close");
				// Each reopening needs a fresh event, since the previous one stays set.
				ended = ShowLayout(metering);
				metering.Do(f =>
				{
					// Label 0 stands for a meter shown in the 2-by-4 window and label 17 for a
					// hidden one, and the swap between them is cancelled.
					SwitchLabels(f.MeteringLayoutForm, 0, 17);
					LayoutField<Button>(f.MeteringLayoutForm, "cancelButton").PerformClick();
					return 0;
				});
				Assert.True(ended.WaitOne(10000), "the layout dialog did not close");
				ended = ShowLayout(metering);
				// The colours are read while the third dialog is still open, before it is
				// cancelled.
				Color[] colours = metering.Do(f => new[] { LayoutLabel(f.MeteringLayoutForm, 0).ForeColor, LayoutLabel(f.MeteringLayoutForm, 17).ForeColor });
				metering.Do(f =>
				{
					LayoutField<Button>(f.MeteringLayoutForm, "cancelButton").PerformClick();
					return 0;
				});
				Assert.True(ended.WaitOne(10000), "the layout dialog did not close");
				// The assertion expects red for the label of the shown meter and black for the
				// hidden one, so the cancelled swap must have left both markings where they were.
				Assert.Equal(new[] { Color.Red, Color.Black }, colours);
			}
		}

		/// <summary>
		/// Options > Layout; the event is set once the dialog has closed.
		/// </summary>
		private static ManualResetEvent ShowLayout(HostedMetering metering)
		{
			// The private menu field is read by reflection. Its click is posted, so the modal
			// dialog runs from the UI thread's queue while this thread keeps polling.
			MenuItem item = (MenuItem)typeof(VelleNoModuleForm).GetField("optionsLayoutMenu", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(metering.Form);
			ManualResetEvent ended = new ManualResetEvent(false);
			metering.Form.BeginInvoke(new MethodInvoker(() =>
			{
				item.PerformClick();
				// This is reached only after PerformClick returns, that is, after the dialog has
				// closed.
				ended.Set();
			}));
			// Waits up to about 10 s for the dialog to become visible before the caller touches
			// its controls.
			for (int i = 0; i < 1000 && !metering.Do(f => f.MeteringLayoutForm.Visible); i++)
				Thread.Sleep(10);
			return ended;
		}

		private static T LayoutField<T>(VelleNoLayoutForm layout, string name)
		{
			return (T)typeof(VelleNoLayoutForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(layout);
		}

		private static Control LayoutLabel(VelleNoLayoutForm layout, int tag)
		{
			// The dialog's labels carry the meter's tag, just as the meters in the panel do.
			foreach (Control label in LayoutField<TableLayoutPanel>(layout, "tableLayoutPanel").Controls)
				if ((int)label.Tag == tag)
					return label;
			return null;
		}

		/// <summary>
		/// The label of one meter dropped on that of another.
		/// </summary>
		private static void SwitchLabels(VelleNoLayoutForm layout, int dragged, int target)
		{
			// Calls the dialog's private SwitchLabels with the two labels found by tag, dragged
			// label first and target second.
			typeof(VelleNoLayoutForm).GetMethod("SwitchLabels", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(layout, new object[] { LayoutLabel(layout, dragged), LayoutLabel(layout, target) });
		}
	}
}
