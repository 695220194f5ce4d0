using RaltaLia.GarmeTec.PrivoTia;
using RaltaLia.Settings;

namespace RaltaLia.GarmeTec.Acq
{
	/// <summary>
	/// The 9063 outputs: the two analog outputs (function, waveform, frequency, amplitude,
	/// start/stop, command value) and the digital output's opening. Each change resends the
	/// output's whole frame: byte 0 the output, 1 the function, 2 the waveform, 3 started,
	/// 4-5 the frequency x 10, 6-7 the amplitude in counts, 8-9 the command value in counts,
	/// 10 the encoder pulses code, 11-12 the top of the wind-speed range x 10 (m/s).
	/// </summary>
	internal class LVOutputController : BraviBexInstrumentController
	{
		private const int NB_OUTPUTS = 2;

		private BraviBexAnalogOutput.FunctionType[] function = new BraviBexAnalogOutput.FunctionType[NB_OUTPUTS];
		private BraviBexAnalogOutput.Waveform[] waveform = new BraviBexAnalogOutput.Waveform[NB_OUTPUTS];
		private float[] frequency = new float[NB_OUTPUTS];
		private float[] amplitude = new float[NB_OUTPUTS];
		private bool[] started = new bool[NB_OUTPUTS];
		private int[] value = new int[NB_OUTPUTS];
		private float[] windSpeedMax = new float[NB_OUTPUTS];
		private BraviBexGlobal.EncoderEnum encoderPPR = BraviBexGlobal.EncoderEnum.Encoder360;
		private int[] countMin = new int[NB_OUTPUTS];
		private int[] countMax = { 4095, 4095 };

		public LVOutputController(LVAcqEmsDaiDataReceiver dr)
		{
			dataReceiver = dr;
		}

		public bool DigitalOutputOpened { get; set; }

		public void SetAnalogOutputFunction(int index, BraviBexAnalogOutput.FunctionType type)
		{
			function[index] = type;
			SendOutput(index);
		}

		public void SetAnalogOutputWaveform(int index, BraviBexAnalogOutput.Waveform wave)
		{
			waveform[index] = wave;
			SendOutput(index);
		}

		public void SetAnalogOuputFrequency(int index, float freq)
		{
			frequency[index] = freq;
			SendOutput(index);
		}

		/// <summary>
		/// Amplitude in volts (the outputs span -10 to 10 V).
		/// </summary>
		public void SetAnalogOuputAmplitude(int index, float ampl)
		{
			amplitude[index] = ampl;
			SendOutput(index);
		}

		public void SetAnalogOutputStartStop(int index, StartStopStatus status)
		{
			started[index] = status == StartStopStatus.Started;
			SendOutput(index);
		}

		/// <summary>
		/// The command value, in converter counts (GetOutputAOMin..GetOutputAOMax).
		/// </summary>
		public void SetAnalogOutputValue(int index, int counts)
		{
			value[index] = counts;
			SendOutput(index);
		}

		/// <summary>
		/// The top of the wind-speed range in m/s, which the command value (in counts) scales.
		/// </summary>
		public void SetAnalogOutputWindSpeedValue(int index, float maxSpeed)
		{
			windSpeedMax[index] = maxSpeed;
			SendOutput(index);
		}

		/// <summary>
		/// Takes the module's count range of each output (its calibration).
		/// </summary>
		public void UpdateRange()
		{
			if (dataReceiver.Acq9063 == null)
				return;
			for (int i = 0; i < NB_OUTPUTS; i++)
			{
				countMin[i] = dataReceiver.GetOutputAOMin(i);
				countMax[i] = dataReceiver.GetOutputAOMax(i);
			}
		}

		public void UpdateEncoderPPR(BraviBexGlobal.EncoderEnum ppr)
		{
			encoderPPR = ppr;
		}

		/// <summary>
		/// Resends both outputs (after a reconnection).
		/// </summary>
		public void UpdateAnalogOutputs()
		{
			for (int i = 0; i < NB_OUTPUTS; i++)
				SendOutput(i);
		}

		private bool SendOutput(int index)
		{
			byte[] frame = new byte[13];
			frame[0] = (byte)index;
			frame[1] = (byte)function[index];
			frame[2] = (byte)waveform[index];
			frame[3] = (byte)(started[index] ? 1 : 0);
			Utils.ConvertFloatInTwoBytes(frequency[index] * 10, ref frame[4], ref frame[5]);
			Utils.ConvertFloatInTwoBytes(amplitude[index] / 20f * (countMax[index] - countMin[index]), ref frame[6], ref frame[7]);
			Utils.ConvertFloatInTwoBytes(value[index], ref frame[8], ref frame[9]);
			frame[10] = (byte)encoderPPR;
			Utils.ConvertFloatInTwoBytes(windSpeedMax[index] * 10, ref frame[11], ref frame[12]);

			BraviBexCommand cmd = new BraviBexCommand();
			cmd.name = BraviBexGlobal.Commands.SetInitControl;
			cmd.command = frame;
			cmd.length = 0;
			cmd.module = BraviBexGlobal.Module.Module9063;
			return dataReceiver.AddCommand9063(cmd, BraviBexGlobal.PoolAdding.Always);
		}
	}
}
