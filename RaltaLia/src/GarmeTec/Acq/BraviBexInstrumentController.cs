using System;
using RaltaLia.GarmeTec.PrivoTia;

namespace RaltaLia.GarmeTec.Acq
{
	/// <summary>
	/// Base of the 9063/8960/8540 function controllers: the inputs an acquisition reads, its
	/// sample count and rate, its trigger, and the tables that set them in the module.
	/// Inputs are numbered in acquisition order (E1, I1, E2, I2, E3, I3, E4, I4, AI1-8). The
	/// acquisition table (31 bytes) holds the sample clock (bytes 0-3), the samples per input
	/// / 256 (4), the number of inputs (5), the inputs (6-21), the trigger source (22), the
	/// flags (23), the trigger level and delay (24-27) and the filtering factor (28).
	/// </summary>
	internal class BraviBexInstrumentController
	{
		/// <summary>
		/// The module clocks its acquisitions from 12 MHz.
		/// </summary>
		protected const float ACQ_CLOCK = 12000000f;

		protected BraviBexGlobal.Instrument instrument;
		protected LVAcqEmsDaiDataReceiver dataReceiver;
		protected object lockCmd = new object();
		protected byte[] initCtrl = new byte[32];
		protected byte[] initCtrlPkt2 = new byte[32];
		protected bool filtering;
		protected int filteringFactor = 1;

		/// <summary>
		/// Position in an acquired frame of each enabled input, by acquisition-order input.
		/// </summary>
		protected int[] inputIndexTable = new int[16];

		private int[] inputs = new int[0];
		private int nbSamplePerInput;
		private float sampleFreq;
		private float totalTime;

		public bool Sync { get; set; }
		public bool Encoder { get; set; }
		public bool TrigHardware { get; set; }
		public bool TrigSlopePos { get; set; }
		public bool PeakDetect { get; set; }
		public int TrigLevel { get; set; }
		public int TrigSource { get; set; }
		public int TrigDelay { get; set; }

		public int NbInput { get { return inputs.Length; } }

		/// <summary>
		/// When a total time is set (SetTotalTime), the rate follows the sample count.
		/// </summary>
		public int NbSamplePerInput
		{
			get { return nbSamplePerInput; }
			set
			{
				nbSamplePerInput = value;
				if (totalTime > 0)
					sampleFreq = nbSamplePerInput / totalTime;
			}
		}

		/// <summary>
		/// Samples per second on each input.
		/// </summary>
		public float SampleFreq
		{
			get { return sampleFreq; }
			set { sampleFreq = value; totalTime = 0; }
		}

		public int NbSampleTotal { get { return nbSamplePerInput * NbInput; } }

		public int[] GetInputs()
		{
			return inputs;
		}

		/// <summary>
		/// Takes the enabled inputs (acquisition order). With filtering, each input is acquired
		/// filteringFactor times per sample and the copies are averaged.
		/// </summary>
		protected void SetInputList(bool[] inputEnabled)
		{
			int nbEnabled = 0;
			for (int i = 0; i < inputEnabled.Length; i++)
				if (inputEnabled[i])
					nbEnabled++;
			if (filtering)
				SetFilteringFactor(nbEnabled);
			else
				filteringFactor = 1;
			int repeat = Math.Max(filteringFactor, 1);
			int[] list = new int[nbEnabled * repeat];
			int k = 0;
			for (int r = 0; r < repeat; r++)
				for (int i = 0; i < inputEnabled.Length; i++)
					if (inputEnabled[i])
					{
						if (r == 0)
							inputIndexTable[i] = k;
						list[k++] = i;
					}
			lock (lockCmd)
				inputs = list;
		}

		public virtual void SetFilteringFactor(int nbEnabledInput)
		{
			filteringFactor = 1;
		}

		/// <summary>
		/// Sets the acquisition window; the rate is the samples per input over this time.
		/// </summary>
		protected void SetTotalTime(float time)
		{
			totalTime = time;
			if (time > 0)
				sampleFreq = nbSamplePerInput / time;
		}

		/// <summary>
		/// Writes the sample clock for the given rate (samples per second, all inputs) into
		/// bytes 0-3: the 12 MHz divider as two 16-bit factors, high byte first.
		/// </summary>
		protected void SetTimer(float rate, ref byte[] data)
		{
			int f1 = 1, f2 = 1;
			Factorize((int)(ACQ_CLOCK / rate + 0.5f), ref f1, ref f2);
			data[0] = (byte)(f1 >> 8);
			data[1] = (byte)(f1 & 0xff);
			data[2] = (byte)(f2 >> 8);
			data[3] = (byte)(f2 & 0xff);
		}

		/// <summary>
		/// Splits value into two factors that each fit in 16 bits; when value has no such exact
		/// pair, the nearest product is used.
		/// </summary>
		protected void Factorize(int value, ref int factor1, ref int factor2)
		{
			if (value < 1)
				value = 1;
			int min = (value + 65534) / 65535;
			for (int f = min; f * f <= value; f++)
			{
				if (value % f == 0 && value / f <= 65535)
				{
					factor1 = f;
					factor2 = value / f;
					return;
				}
			}
			factor1 = Math.Max(min, 1);
			factor2 = Math.Min((int)Math.Round((double)value / factor1), 65535);
		}

		protected bool IsInputRangeChanged()
		{
			return dataReceiver.IsInputRangeChanged();
		}

		/// <summary>
		/// Bit n set when input En (0-3) is on its low range.
		/// </summary>
		protected byte InputRangeELow()
		{
			byte low = 0;
			for (int i = 0; i < 4; i++)
				if (dataReceiver.GetInputRangeE(i) == BraviBexGlobal.InputRangeE.Low)
					low |= (byte)(1 << i);
			return low;
		}

		protected byte InputRangeILow()
		{
			byte low = 0;
			for (int i = 0; i < 4; i++)
				if (dataReceiver.GetInputRangeI(i) == BraviBexGlobal.InputRangeI.Low)
					low |= (byte)(1 << i);
			return low;
		}

		protected BraviBexCommand BuildRelayTable(byte eLow, byte iLow)
		{
			BraviBexCommand cmd = new BraviBexCommand();
			cmd.name = BraviBexGlobal.Commands.SetRelayOrEncoderTable;
			cmd.command = new byte[] { eLow, iLow, (byte)(Encoder ? 1 : 0) };
			cmd.length = 0;
			cmd.module = BraviBexGlobal.Module.Module9063;
			return cmd;
		}

		protected BraviBexCommand BuildAcqTable()
		{
			byte[] data = new byte[31];
			int[] list = GetInputs();
			SetTimer(sampleFreq * Math.Max(list.Length, 1), ref data);
			data[4] = (byte)(nbSamplePerInput / 256);
			data[5] = (byte)list.Length;
			for (int i = 0; i < 16; i++)
				data[6 + i] = (byte)(i < list.Length ? list[i] : 0xff);
			data[22] = (byte)TrigSource;
			data[24] = (byte)(TrigLevel >> 8);
			data[25] = (byte)(TrigLevel & 0xff);
			data[26] = (byte)(TrigDelay >> 8);
			data[27] = (byte)(TrigDelay & 0xff);
			data[28] = (byte)filteringFactor;
			data[23] = (byte)((TrigHardware ? 0x01 : 0) | (TrigSlopePos ? 0x02 : 0) | (PeakDetect ? 0x04 : 0)
				| (Sync ? 0x08 : 0) | (Encoder ? 0x10 : 0));

			BraviBexCommand cmd = new BraviBexCommand();
			cmd.name = BraviBexGlobal.Commands.SetInitTable;
			cmd.command = data;
			cmd.length = 0;
			cmd.module = BraviBexGlobal.Module.Module9063;
			return cmd;
		}

		[System.Diagnostics.Conditional("DEBUG")]
		protected void DEBUG_WriteLine(string text)
		{
			System.Diagnostics.Debug.WriteLine(text);
		}
	}
}
