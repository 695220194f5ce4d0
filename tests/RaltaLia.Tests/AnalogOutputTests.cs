using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Host;
using RaltaLia.GarmeTec.PrivoTia;
using RaltaLia.Instruments;
using RaltaLia.Instruments.LVAnalogOutput;
using Xunit;

namespace RaltaLia.Tests
{
	/// <summary>
	/// The first analog output as Host starts it with -simulation, run on its own UI thread.
	/// </summary>
	internal sealed class HostedAnalogOutput : HostedInstrument<LVAnalogOutputModuleForm>
	{
		public HostedAnalogOutput(string stateFolder) : base("LVAnalogOutput1", stateFolder)
		{
		}

		/// <summary>
		/// Runs the action on the form's thread with the settings its grid shows.
		/// </summary>
		public void Do(Action<LVAnalogOutputSettings> action)
		{
			Form.Invoke(new MethodInvoker(() => action(Form.SettingsAnalogOutput)));
		}

		/// <summary>
		/// The output's count the calibration of the module gives for a voltage.
		/// </summary>
		public int Count(float volts)
		{
			int min = Host.Controller.GetOutputAOMin(0);
			int max = Host.Controller.GetOutputAOMax(0);
			return (int)((volts + 10f) / 20f * (max - min) + min);
		}

		/// <summary>
		/// Waits for the frame of the analog outputs that the simulated 9063 last received to
		/// match, and returns the last one it received.
		/// </summary>
		public byte[] WaitFrame(Func<byte[], bool> match)
		{
			byte[] frame = null;
			for (int i = 0; i < 500 && (frame == null || !match(frame)); i++)
			{
				Thread.Sleep(10);
				frame = DeviceTests.Simulator(Host.Controller).GetReceivedFrame(BraviBexGlobal.Commands.SetInitControl);
			}
			return frame;
		}

	}

	public class AnalogOutputTests : IDisposable
	{
		private readonly string folder = Path.Combine(Path.GetTempPath(), "ao-" + Guid.NewGuid());

		public void Dispose()
		{
			if (Directory.Exists(folder))
				Directory.Delete(folder, true);
		}

		private static int Value(byte[] frame)
		{
			return frame[8] * 256 + frame[9];
		}

		[Fact]
		public void CommandValueReachesTheSimulatorAsTheCountOfItsCalibration()
		{
			using (HostedAnalogOutput ao = new HostedAnalogOutput(folder))
			{
				ao.Do(s =>
				{
					s["VoltageForMinCommand"].Value = 0f;
					s["CommandValue"].Value = 5f;
				});
				// 5 on -10..10 is three quarters of the way from 0 V to 10 V.
				int expected = ao.Count(7.5f);
				Assert.Equal(expected, Value(ao.WaitFrame(f => Value(f) == expected)));
			}
		}

		[Fact]
		public void GeneratorStartSendsTheWaveformAndFrequency()
		{
			using (HostedAnalogOutput ao = new HostedAnalogOutput(folder))
			{
				ao.Do(s =>
				{
					s["Function"].Value = BraviBexAnalogOutput.FunctionType.FunctionGenerator;
					s["Waveform"].Value = BraviBexAnalogOutput.Waveform.Triangle;
					s["Frequency"].Value = 45f;
				});
				ao.Form.Invoke(new MethodInvoker(() => typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance)
					.Invoke(ao.Form.AnalogOutputGraphicPanel.ButtonStartStop, new object[] { EventArgs.Empty })));
				byte[] frame = ao.WaitFrame(f => f[3] == 1);

				Assert.Equal(new byte[] { 0, 1, 2, 1 }, new byte[] { frame[0], frame[1], frame[2], frame[3] });
				Assert.Equal(450, frame[4] * 256 + frame[5]);
			}
		}

		[Fact]
		public void SavedStateRestoresTheFunctionAndValue()
		{
			using (HostedAnalogOutput ao = new HostedAnalogOutput(folder))
				ao.Do(s =>
				{
					s["CommandValue"].Value = 2.5f;
					s["Function"].Value = BraviBexAnalogOutput.FunctionType.FunctionGenerator;
				});

			using (HostedAnalogOutput ao = new HostedAnalogOutput(folder))
				ao.Do(s =>
				{
					Assert.Equal(BraviBexAnalogOutput.FunctionType.FunctionGenerator, s["Function"].Value);
					Assert.Equal(2.5f, s["CommandValue"].Value);
				});
		}

		[Fact]
		public void WindSpeedKeepsTheCommandCountAndSendsTheTopOfItsRange()
		{
			using (HostedAnalogOutput ao = new HostedAnalogOutput(folder))
			{
				float max = 0;
				ao.Do(s =>
				{
					s["CommandName"].Value = BraviBexAnalogOutput.CommandName.WindSpeed;
					max = (float)s["MaxCommand"].Value;
					s["CommandValue"].Value = max;
				});
				// The top of the command range is the top of the calibrated voltages (10 V).
				int expected = ao.Count(10f);
				byte[] frame = ao.WaitFrame(f => Value(f) == expected);
				Assert.Equal(expected, Value(frame));
				Assert.Equal((int)(max * 10), frame[11] * 256 + frame[12]);
			}
		}

		[Fact]
		public void CommandOutsideItsRangeIsClamped()
		{
			using (HostedAnalogOutput ao = new HostedAnalogOutput(folder))
			{
				ao.Do(s => s["CommandValue"].Value = 25f);
				int expected = ao.Count(10f);
				ao.Do(s => Assert.Equal(10f, s["CommandValue"].Value));
				Assert.Equal(expected, Value(ao.WaitFrame(f => Value(f) == expected)));
			}
		}

		[Fact]
		public void MaxCommandEqualToMinCommandIsRefused()
		{
			using (HostedAnalogOutput ao = new HostedAnalogOutput(folder))
			{
				// Equal bounds would leave no span to map the command onto the voltages.
				ao.Form.BeginInvoke(new MethodInvoker(() => ao.Form.SettingsAnalogOutput["MaxCommand"].Value = -10f));
				Assert.NotNull(ao.Message());
				ao.Do(s => Assert.Equal(10f, s["MaxCommand"].Value));
			}
		}
	}
}
