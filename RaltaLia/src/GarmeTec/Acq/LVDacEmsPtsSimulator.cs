using System;
using System.Collections;
using RaltaLia.Acq;
using RaltaLia.GarmeTec.PrivoTia;

namespace RaltaLia.GarmeTec.Acq
{
	/// <summary>
	/// Simulation mode: a module that answers each read from what it was told. Acquisitions
	/// return sample blocks of the signals set per input (InitParameters) through the last
	/// acquisition table; the SVC's request returns its status built from its last control
	/// frame, the other functions' requests an all-zero status (no power circuit is simulated);
	/// the 8960 returns its 28-byte frame from its last command frame and the 8540 its speed and
	/// torque. It holds no feature keys.
	/// </summary>
	internal class LVDacEmsPtsSimulator : LVDacEmsPtsServer
	{
		private const int STATUS_BYTES = 20;
		private const int FRAME_8960_BYTES = 28;

		private object thisLock = new object();
		private BraviBexSignal[] signals = new BraviBexSignal[16];
		private int[] tableInputs = new int[0];
		private int tableSamplesPerInput;
		private double tableRate;
		private double time;
		private float encoderValue;
		private int sourceLoadSwitch;
		private ArrayList thyristorParam;
		private BraviBexGlobal.Commands lastCommand;
		private BraviBexGlobal.Commands lastRequest;
		private Hashtable controlFrames = new Hashtable();
		private byte[] frame8960 = new byte[29];
		private bool running8960;
		private float speed8540;
		private float torque8540;

		public LVDacEmsPtsSimulator(int index)
			: base(BraviBexGlobal.Module.Module9063, index)
		{
			for (int i = 0; i < signals.Length; i++)
				signals[i] = new BraviBexSignal();
		}

		/// <summary>
		/// Sets the signal on one input (E1-4 0-3, I1-4 4-7, AI1-8 8-15), in the input's units.
		/// </summary>
		public void InitParameters(int parameter, BraviBexSignal signal)
		{
			lock (thisLock)
				signals[parameter] = signal.Clone();
		}

		public void SetThyristorSimParam(ArrayList data)
		{
			thyristorParam = data;
		}

		public void SetEncoderValue(float value)
		{
			encoderValue = value;
		}

		public void InitSourceLoadSwitch(int state)
		{
			sourceLoadSwitch = state;
		}

		/// <summary>
		/// The control frame last received under the given command name (null if none).
		/// </summary>
		public byte[] GetReceivedFrame(BraviBexGlobal.Commands name)
		{
			lock (thisLock)
				return (byte[])controlFrames[name];
		}

		public override int Connect(BraviBexGlobal.Module module, int index)
		{
			return 0;
		}

		public override void GetModuleSerialNumber(ref string serialNumber)
		{
			serialNumber = "";
		}

		public override bool WriteAcq(BraviBexCommand cmd)
		{
			lock (thisLock)
			{
				byte[] data = cmd.command == null ? new byte[0] : (byte[])cmd.command.Clone();
				lastCommand = cmd.name;
				switch (cmd.name)
				{
					case BraviBexGlobal.Commands.SetInitTable:
					case BraviBexGlobal.Commands.SetInitTableForPhasorRef:
						SetTable(data);
						break;
					case BraviBexGlobal.Commands.SetInit8960:
					case BraviBexGlobal.Commands.Ask8960Data:
						Command8960(data);
						break;
					case BraviBexGlobal.Commands.Close8960:
						running8960 = false;
						break;
					case BraviBexGlobal.Commands.Set8540Speed:
						speed8540 = (short)(data[0] * 256 + data[1]);
						break;
					case BraviBexGlobal.Commands.Set8540Torque:
						torque8540 = (short)(data[0] * 256 + data[1]);
						break;
					case BraviBexGlobal.Commands.StopSpeed8540:
						speed8540 = 0;
						break;
					case BraviBexGlobal.Commands.StopTorque8540:
						torque8540 = 0;
						break;
				}
				if (cmd.length > 0)
					lastRequest = cmd.name;
				if (data.Length > 0)
					controlFrames[cmd.name] = data;
				return true;
			}
		}

		public override bool ReadAcq(int nbBytes, byte[] buffer, int endPoint)
		{
			lock (thisLock)
			{
				Array.Clear(buffer, 0, Math.Min(nbBytes, buffer.Length));
				if (lastCommand == BraviBexGlobal.Commands.AskFlagForData)
				{
					// The acquisition is always complete.
					buffer[0] = 1;
					lastCommand = lastRequest;
					return true;
				}
				switch (lastRequest)
				{
					case BraviBexGlobal.Commands.AskScopeData:
					case BraviBexGlobal.Commands.AskScopeHardData:
					case BraviBexGlobal.Commands.AskMeteringData:
					case BraviBexGlobal.Commands.AskAutoMeteringData:
					case BraviBexGlobal.Commands.AskHarmonicData:
					case BraviBexGlobal.Commands.AskHarmonicDataAutomatic:
					case BraviBexGlobal.Commands.AskPhasorRef:
					case BraviBexGlobal.Commands.AskPhasorData:
					case BraviBexGlobal.Commands.AskSeriesCompensationData:
						FillSamples(nbBytes, buffer);
						break;
					case BraviBexGlobal.Commands.AskSvcData:
						FillSvcStatus(buffer);
						break;
					case BraviBexGlobal.Commands.Ask8960Data:
					case BraviBexGlobal.Commands.Ask8960Switch:
					case BraviBexGlobal.Commands.Ask8960Speed:
					case BraviBexGlobal.Commands.Ask8960Irradiance:
						Fill8960Frame(buffer);
						break;
					case BraviBexGlobal.Commands.Ask8540Data:
						Fill8540Frame(buffer);
						break;
				}
				return true;
			}
		}

		/// <summary>
		/// Takes the sample clock, the samples per input and the inputs of an acquisition table.
		/// </summary>
		private void SetTable(byte[] data)
		{
			int ticks = (data[0] * 256 + data[1]) * (data[2] * 256 + data[3]);
			int nbInput = data[5];
			tableInputs = new int[nbInput];
			for (int i = 0; i < nbInput; i++)
				tableInputs[i] = data[6 + i];
			tableSamplesPerInput = data[4] * 256;
			tableRate = ticks > 0 ? 12000000.0 / ticks : 0;
		}

		/// <summary>
		/// Counts as the module sends them: 16-bit little-endian, interleaved by input, inverted
		/// against full scale, over the range in effect on each input.
		/// </summary>
		private void FillSamples(int nbBytes, byte[] buffer)
		{
			int nbInput = tableInputs.Length;
			if (nbInput == 0)
				return;
			double sampleTime = tableRate > 0 ? nbInput / tableRate : 0;
			int nbSamples = Math.Min(tableSamplesPerInput, nbBytes / 2 / nbInput);
			for (int i = 0; i < nbSamples; i++)
			{
				double t = time + i * sampleTime;
				for (int n = 0; n < nbInput; n++)
				{
					int input = BraviBexGlobal.FromAcqToOrg(tableInputs[n]);
					float min, max;
					GetRange(input, out min, out max);
					double value = SignalValue(signals[input], t);
					int count = (int)Math.Round((value - min) / (max - min) * COUNT_MAX);
					count = COUNT_MAX - Math.Max(0, Math.Min(COUNT_MAX, count));
					int index = (n + i * nbInput) * 2;
					buffer[index] = (byte)(count & 0xff);
					buffer[index + 1] = (byte)(count >> 8);
				}
			}
			time += nbSamples * sampleTime;
			if (nbBytes >= nbSamples * nbInput * 2 + 512)
			{
				// The encoder block ends the frame: its value offset by 32768, low byte first.
				int encoder = (int)encoderValue + 32768;
				buffer[nbBytes - 512] = (byte)(encoder & 0xff);
				buffer[nbBytes - 511] = (byte)((encoder >> 8) & 0xff);
			}
		}

		private void GetRange(int input, out float min, out float max)
		{
			if (input < 4)
				max = rangeE[input] == BraviBexGlobal.InputRangeE.Low ? 80 : 800;
			else if (input < 8)
				max = rangeI[input - 4] == BraviBexGlobal.InputRangeI.Low ? 4 : 40;
			else
			{
				min = aiRangeMin[input - 8];
				max = aiRangeMax[input - 8];
				return;
			}
			min = -max;
		}

		private static double SignalValue(BraviBexSignal signal, double t)
		{
			double phase = 2 * Math.PI * signal.frequency * t + signal.phase * Math.PI / 180;
			double cycle = phase / (2 * Math.PI) - Math.Floor(phase / (2 * Math.PI));
			double wave;
			switch (signal.waveForm)
			{
				case BraviBexSignal.WaveForm.Square:
					wave = cycle < 0.5 ? 1 : -1;
					break;
				case BraviBexSignal.WaveForm.Triangle:
					wave = cycle < 0.5 ? 4 * cycle - 1 : 3 - 4 * cycle;
					break;
				case BraviBexSignal.WaveForm.SawTooth:
					wave = 2 * cycle - 1;
					break;
				default:
					wave = Math.Sin(phase);
					break;
			}
			return signal.amplitude * wave + signal.DC;
		}

		/// <summary>
		/// SVC status: bytes 0-1 the fault code (none), byte 2 the switched-in capacitor banks
		/// (bit 0 TSC1, bit 1 TSC2) as the control frame set them.
		/// </summary>
		private void FillSvcStatus(byte[] buffer)
		{
			byte[] init = (byte[])controlFrames[BraviBexGlobal.Commands.SetInitSvc];
			if (init == null)
				return;
			buffer[2] = (byte)(((init[4] & 0x04) != 0 ? 0x01 : 0) | ((init[4] & 0x08) != 0 ? 0x02 : 0));
		}

		/// <summary>
		/// Takes the 8960 command frame: mode (0 load, 1 source), control mode, start/stop and the
		/// speed setpoint at the motor shaft.
		/// </summary>
		private void Command8960(byte[] data)
		{
			if (data.Length < 8)
				return;
			if (data[3] == (byte)BraviBex8960.Power.Start)
				running8960 = true;
			else if (data[3] == (byte)BraviBex8960.Power.Stop)
				running8960 = false;
			Array.Copy(data, frame8960, Math.Min(data.Length, frame8960.Length));
		}

		/// <summary>
		/// The 8960 reply: control mode, then while running what it was set to: in load mode the
		/// shaft speed (signed 16-bit) and, in the torque modes, the torque (float, N·m); as a
		/// voltage source the voltage (float, V). Nothing else (no load) is simulated.
		/// </summary>
		private void Fill8960Frame(byte[] buffer)
		{
			buffer[0] = frame8960[2];
			if (running8960)
			{
				// Bytes 4-7: the speed (load) or the voltage x 100 (source); 8-11 the torque in mN·m.
				int setpoint = (frame8960[4] << 24) | (frame8960[5] << 16) | (frame8960[6] << 8) | frame8960[7];
				int torque = (frame8960[8] << 24) | (frame8960[9] << 16) | (frame8960[10] << 8) | frame8960[11];
				if (frame8960[0] == 0)
				{
					buffer[3] = (byte)((setpoint >> 8) & 0xff);
					buffer[4] = (byte)(setpoint & 0xff);
					switch ((BraviBex8960.LoadTypeFiremware)frame8960[1])
					{
						case BraviBex8960.LoadTypeFiremware.Torque2Quad:
						case BraviBex8960.LoadTypeFiremware.TorqueBidirectional:
						case BraviBex8960.LoadTypeFiremware.CTPrimeMoverCW:
						case BraviBex8960.LoadTypeFiremware.CTPrimeMoverCCW:
						case BraviBex8960.LoadTypeFiremware.TorqueSweep:
							PutFloat(buffer, 5, torque / 1000f);
							break;
					}
				}
				else
				{
					switch ((BraviBex8960.PowerSupplyTypeFiremware)frame8960[1])
					{
						case BraviBex8960.PowerSupplyTypeFiremware.DCVoltageSourceBipolar:
						case BraviBex8960.PowerSupplyTypeFiremware.DCVoltageSourcePositive:
						case BraviBex8960.PowerSupplyTypeFiremware.DCVoltageSourceNegative:
						case BraviBex8960.PowerSupplyTypeFiremware.ACPowerSourceWithParameters:
						case BraviBex8960.PowerSupplyTypeFiremware.ACPowerSource50Hz:
						case BraviBex8960.PowerSupplyTypeFiremware.ACPowerSource60Hz:
						case BraviBex8960.PowerSupplyTypeFiremware.DCFixed200V:
							PutFloat(buffer, 1, setpoint / 100f);
							break;
					}
				}
			}
			buffer[14] = 0;
		}

		/// <summary>
		/// A float as the 8960 sends it: its bits, high byte first.
		/// </summary>
		private static void PutFloat(byte[] buffer, int index, float value)
		{
			int bits = BitConverter.ToInt32(BitConverter.GetBytes(value), 0);
			for (int i = 0; i < 4; i++)
				buffer[index + i] = (byte)(bits >> (24 - 8 * i));
		}

		/// <summary>
		/// The 8540 reply: speed (signed 16-bit) and torque x 100, high bytes first.
		/// </summary>
		private void Fill8540Frame(byte[] buffer)
		{
			short speed = (short)speed8540;
			int torque = (int)Math.Round(Math.Abs(torque8540) * 100);
			buffer[0] = (byte)((speed >> 8) & 0xff);
			buffer[1] = (byte)(speed & 0xff);
			buffer[2] = (byte)((torque >> 8) & 0xff);
			buffer[3] = (byte)(torque & 0xff);
		}
	}
}
