/*
 * Drives the BraviBexDaiController facade in Simulation mode and checks what the simulated 9063
 * gives back: metering RMS on all 16 inputs, harmonic amplitudes of a sine and a square wave, and
 * SVC and chopper settings as they land in the module's frames. It also checks the errors for a
 * request that is too large or that names an input a running chopper, DFIG or STATCOM holds.
 * Simulated, Sine, Wait and Simulator are reused by other test classes, and every test ends with
 * Disconnect.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Threading;
using RaltaLia.Acq;
using RaltaLia.GarmeTec.Acq;
using RaltaLia.GarmeTec.PrivoTia;
using Xunit;

namespace RaltaLia.Tests
{
	public class DeviceTests
	{
		/// <summary>
		/// The facade on the simulated modules, with the 9063 receiver running.
		/// </summary>
		internal static BraviBexDaiController Simulated()
		{
			BraviBexDaiController controller = new BraviBexDaiController();
			// The mode is set before InitModules, so the modules it initialises are the simulated
			// ones; a failed init stops the test here instead of as a later timeout.
			controller.SetConnectionMode(ModuleConnectionMode.Simulation);
			Assert.True(controller.InitModules());
			controller.StartThread9063();
			return controller;
		}

		internal static BraviBexSignal Sine(double frequency, double amplitude)
		{
			BraviBexSignal signal = new BraviBexSignal();
			signal.frequency = frequency;
			signal.amplitude = amplitude;
			return signal;
		}

		/// <summary>
		/// Runs start (which subscribes the handler it is given and starts the job) and waits for
		/// the first data.
		/// </summary>
		internal static float[] Wait(Action<Action<float[]>> start)
		{
			float[] received = null;
			ManualResetEvent done = new ManualResetEvent(false);
			// Clone keeps the first array as delivered in case the sender reuses its buffer;
			// WaitOne gives up after 10 s with "no data".
			start(data => { received = (float[])data.Clone(); done.Set(); });
			Assert.True(done.WaitOne(10000), "no data");
			return received;
		}

		/// <summary>
		/// The simulated 9063 behind the facade.
		/// </summary>
		internal static LVDacEmsPtsSimulator Simulator(BraviBexDaiController controller)
		{
			// Reads the controller's private dataReceiver field by reflection; the cast expects a
			// controller built by Simulated, whose 9063 is the simulator.
			object receiver = typeof(BraviBexDaiController).GetField("dataReceiver", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(controller);
			return (LVDacEmsPtsSimulator)((LVAcqEmsDaiDataReceiver)receiver).Acq9063;
		}

		[Fact]
		public void MeteringReturnsTheRmsOfTheSimulatedSineOnAll16Channels()
		{
			BraviBexDaiController controller = Simulated();
			// Peak amplitude per input, E1-4, I1-4, AI1-8 (input codes 0-15).
			double[] peak = { 170, 340, 100, 50, 2, 1, 3, 0.5, 5, 6, 7, 8, 9, 4, 3, 2 };
			// Each input code gets its own sine and its own meter, so meter n reads input n.
			for (int input = 0; input < 16; input++)
			{
				controller.SetSimulationParameter(input, Sine(60, peak[input]));
				controller.SetMeteringInputs(input, new ArrayList { input });
			}
			// Four cycles of 60 Hz in 1024 samples per input keep the window to whole cycles, so
			// the sample RMS stays close to peak/√2.
			controller.SetNbSamplePerInput(1024);
			controller.SetNbCycles(4);
			controller.SetBaseFrequency(0, 60);
			float[] data = Wait(handler =>
			{
				controller.TransferMeteringEvent += new BraviBexGlobal.TransferMeteringHandler(handler);
				Assert.Equal(BraviBexGlobal.ErrorType.NO_ERROR, controller.SetStartMeteringAcq(true));
			});
			controller.Disconnect();

			for (int input = 0; input < 16; input++)
			{
				// The returned block is in acquisition order with 1024 samples per channel, so
				// FromOrgToAcq turns the input code into its block index before the squares are
				// summed.
				int channel = BraviBexGlobal.FromOrgToAcq(input);
				double sum = 0;
				for (int j = 0; j < 1024; j++)
					sum += data[channel * 1024 + j] * data[channel * 1024 + j];
				// The RMS of a sine is peak/√2: for E1, 170 gives 120.2, accepted between 116.6
				// and 123.8.
				Assert.InRange(Math.Sqrt(sum / 1024), peak[input] / Math.Sqrt(2) * 0.97, peak[input] / Math.Sqrt(2) * 1.03);
			}
		}

		[Fact]
		public void MeteringRefusesMoreSamplesThanTheModuleHolds()
		{
			BraviBexDaiController controller = Simulated();
			for (int input = 0; input < 8; input++)
				controller.SetMeteringInputs(input, new ArrayList { input });
			// Eight inputs of 4096 samples make 32768, which is refused, while the 16 × 1024 =
			// 16384 of the test above were accepted, so the module's limit lies in between.
			controller.SetNbSamplePerInput(4096);
			Assert.Equal(BraviBexGlobal.ErrorType.METERING_TOO_MANY_INPUTS, controller.SetStartMeteringAcq(true));
			controller.Disconnect();
		}

		[Fact]
		public void HarmonicAnalyserFindsTheFundamentalOfTheSimulatedSignal()
		{
			BraviBexDaiController controller = Simulated();
			controller.SetSimulationParameter(2, Sine(55, 100));
			// Harmonic input numbers count from 1, as 9 gives CHOPPER_AI1 and 6 gives STATCOM_I2
			// below, so 3 is input code 2, the sine simulated above.
			controller.SetHarmonicInput(3);
			controller.SetFundamentalFreqType(2);
			float[] data = Wait(handler =>
			{
				controller.TransferHarmonicEvent += new BraviBexGlobal.TransferHarmonicHandler(handler);
				Assert.Equal(BraviBexGlobal.ErrorType.NO_ERROR, controller.SetStartHarmonicAcq(true));
			});
			controller.Disconnect();

			// The measured fundamental has to land within 0.5 Hz of 55, and data[1] near 100/√2 =
			// 70.7 (68.6 to 72.8).
			Assert.InRange(controller.GetFundamentalFreq(), 54.5f, 55.5f);
			Assert.InRange(data[1], 100 / Math.Sqrt(2) * 0.97, 100 / Math.Sqrt(2) * 1.03);
		}

		[Fact]
		public void HarmonicAnalyserReadsTheOddHarmonicsOfASquareWave()
		{
			BraviBexDaiController controller = Simulated();
			BraviBexSignal square = Sine(60, 100);
			square.waveForm = BraviBexSignal.WaveForm.Square;
			controller.SetSimulationParameter(2, square);
			controller.SetHarmonicInput(3);
			// Here the fundamental is given as 60 Hz instead of being measured as in the test
			// above.
			controller.SetFundamentalFreq(60);
			float[] data = Wait(handler =>
			{
				controller.TransferHarmonicEvent += new BraviBexGlobal.TransferHarmonicHandler(handler);
				Assert.Equal(BraviBexGlobal.ErrorType.NO_ERROR, controller.SetStartHarmonicAcq(true));
			});
			controller.Disconnect();

			// A square wave of peak A has odd harmonics of RMS 4A/(n pi)/sqrt 2. The nearest rate the
			// search offers puts 4.997 cycles in the window, which leaves h39 about 2.4 % low.
			foreach (int n in new[] { 3, 5, 7, 39 })
			{
				// For n = 3 the expected value is 400/(3π)/√2 = 30.0, within 1 % (29.7 to 30.3); n
				// = 39 gives 2.31 with the wider 3 % band.
				double tolerance = n == 39 ? 0.03 : 0.01;
				Assert.InRange(data[n], 400 / (n * Math.PI) / Math.Sqrt(2) * (1 - tolerance), 400 / (n * Math.PI) / Math.Sqrt(2) * (1 + tolerance));
			}
		}

		[Fact]
		public void SvcFiringAngleReachesTheModuleAndItsStatusComesBack()
		{
			BraviBexDaiController controller = Simulated();
			Assert.True(controller.OpenSvc());
			controller.SetSvcType(BraviBexSvc.FunctionType.StaticVarCompensator);
			controller.SetSvcModeSVC(BraviBexSvc.CtrlModeSVC.Manual);
			controller.SetSvcTsc1(BraviBexSvc.TscState.SwitchedIn);
			controller.SetSvcFiringAngle(90);
			float[] status = Wait(handler =>
			{
				controller.TransferSvcEvent += new BraviBexGlobal.TransferSvcHandler(handler);
				controller.RefreshSvc(BraviBexGlobal.PoolAdding.IfNotAdded);
			});
			// The frame is read only after the status has come back, so the settings have made a
			// full round trip.
			byte[] frame = Simulator(controller).GetReceivedFrame(BraviBexGlobal.Commands.SetInitSvc);
			controller.Disconnect();

			// The angle is sent high byte first: 2048 is byte 5 = 8 and byte 6 = 0.
			Assert.Equal(2048, frame[5] * 256 + frame[6]);
			Assert.Equal(1f, status[1]);
			Assert.Equal(0f, status[2]);
		}

		[Fact]
		public void ChopperSettingsReachTheModuleItsStatusComesBackAndItsInputIsRefused()
		{
			BraviBexDaiController controller = Simulated();
			Assert.True(controller.OpenChoppers());
			controller.SetChopperType(BraviBexChopper.FunctionType.BoostChopper);
			controller.SetChopperDutyCycle(40);
			controller.SetChopperSwitchingFrequency(2000);
			controller.SetChopperRefInput(BraviBexChopper.ReferenceInputEnum.AI1);
			controller.SetChopperPower(true);
			// Only the arrival of a chopper status matters here; its values are not checked.
			Wait(handler =>
			{
				controller.TransferChopperEvent += new BraviBexGlobal.TransferChopperHandler(handler);
				controller.RefreshChopper();
			});
			byte[] frame = Simulator(controller).GetReceivedFrame(BraviBexGlobal.Commands.SetInitControl);
			// The chopper is still powered, so a harmonic request on input 9, AI1, must be refused
			// in the chopper's name.
			controller.SetHarmonicInput(9);
			BraviBexGlobal.ErrorType error = controller.SetStartHarmonicAcq(true);
			controller.Disconnect();

			Assert.Equal((byte)BraviBexChopper.FunctionType.BoostChopper, frame[0]);
			// Byte 0 is the function type, and bit 0 of byte 3 the power flag.
			Assert.Equal(1, frame[3] & 1);
			// The switching period in 72 MHz ticks, the first factor sent minus one.
			Assert.Equal(72000000 / 2000, (frame[5] * 256 + frame[6] + 1) * (frame[7] * 256 + frame[8]));
			Assert.Equal(40, frame[9] * 256 + frame[10]);
			Assert.Equal(BraviBexGlobal.ErrorType.CHOPPER_AI1, error);
		}

		[Fact]
		public void MeteringOnAnInputThatTheRunningDfigHoldsIsRefused()
		{
			BraviBexDaiController controller = Simulated();
			controller.OpenDfig();
			controller.SetDfigType(BraviBexDfig.FunctionType.DfigSingleConverter);
			controller.SetDfigPower(true);
			// Meter 0 is put on input code 8, AI1, which the powered DFIG holds.
			controller.SetMeteringInputs(0, new ArrayList { 8 });
			Assert.Equal(BraviBexGlobal.ErrorType.DFIG_AI1, controller.SetStartMeteringAcq(true));
			controller.Disconnect();
		}

		[Fact]
		public void HarmonicAnalysisOfAnInputThatTheRunningStatComHoldsIsRefused()
		{
			BraviBexDaiController controller = Simulated();
			controller.OpenStatCom();
			controller.SetStatComType(BraviBexStatCom.FunctionType.StatCom);
			controller.SetStatComPower(true);
			// Input 6 counts from 1 like the other harmonic inputs, so it is I2, held by the
			// powered STATCOM.
			controller.SetHarmonicInput(6);
			Assert.Equal(BraviBexGlobal.ErrorType.STATCOM_I2, controller.SetStartHarmonicAcq(true));
			controller.Disconnect();
		}
	}
}
