using System;
using System.Collections;
using RaltaLia.Acq;
using RaltaLia.GarmeTec.Acq;
using RaltaLia.GarmeTec.PrivoTia;
using RaltaLia.Windows.Forms;

namespace RaltaLia.Instruments.VelleNo
{
	/// <summary>
	/// The functions a meter cycles through. Functions 0-15 read one input and carry its metering
	/// input code (E1-E4 0-3, I1-I4 4-7, AI1-AI8 8-15), with the modes AC (RMS without DC), DC and
	/// f (frequency); functions 16-19 read the pairs E1·I1 to E4·I4 (PQS1-PQS4), with the modes P
	/// (active power), Q (reactive power: positive when the current lags the voltage, negative
	/// when it leads), S (apparent power) and PF (power factor).
	/// </summary>
	internal class VelleNoEmsFunction : LVMeterEmsFunction
	{
		public const int PQS1 = 16;

		public VelleNoEmsFunction(int function, int mode)
		{
			FunctionsType = BraviBexGlobal.MeterType.Metering;
			for (int i = 0; i < 4; i++)
				AddFunction("E" + (i + 1), new VelleNoInputMode("V", "10", "100", "1000"));
			for (int i = 0; i < 4; i++)
				AddFunction("I" + (i + 1), new VelleNoInputMode("A", "1", "10", "40"));
			for (int i = 0; i < 8; i++)
				AddFunction("AI" + (i + 1), new VelleNoInputMode("V", "1", "10"));
			for (int i = 0; i < 4; i++)
			{
				LVFunction pair = new LVFunction("PQS" + (i + 1), PQS1 + i, new VelleNoPowerMode());
				pair.Label = "PQS" + (i + 1) + " (E" + (i + 1) + ",I" + (i + 1) + ")";
				AddFunction(pair);
			}
			CurrentFunctionIndex = function;
			GetCurrentFunction().CurrentModeIndex = mode;
		}

		/// <summary>
		/// The metering input codes the current function reads.
		/// </summary>
		public override ArrayList GetRequiredInputs()
		{
			int function = CurrentFunctionID;
			if (function < PQS1)
				return new ArrayList { function };
			return new ArrayList { function - PQS1, function - PQS1 + 4 };
		}

		public override double CalculateCurrentFunction(int meterIndex, object inputData)
		{
			VelleNoEmsAcqData data = (VelleNoEmsAcqData)inputData;
			LVFunction function = GetCurrentFunction();
			if (function.FunctionID < PQS1)
			{
				LVInstrumentsCalcul input = new LVInstrumentsCalcul(data.GetInput(function.FunctionID));
				switch (function.CurrentModeIndex)
				{
					case 0: return input.CalculRMS();
					case 1: return input.CalculDC();
					default: return input.CalculFrequency(data.SampleTime);
				}
			}
			float[] e = data.GetInput(function.FunctionID - PQS1);
			float[] i = data.GetInput(function.FunctionID - PQS1 + 4);
			float[] product = new float[e.Length];
			for (int k = 0; k < e.Length; k++)
				product[k] = e[k] * i[k];
			double active = new LVInstrumentsCalcul(product).CalculDC();
			// For a current φ behind the voltage, each e[k-1]·i[k] - e[k]·i[k-1] is V·I·sin(φ)·sin(ωT):
			// the sum has the sign of Q.
			double lag = 0;
			for (int k = 1; k < e.Length; k++)
				lag += e[k - 1] * i[k] - e[k] * i[k - 1];
			double apparent = new LVInstrumentsCalcul(e).CalculRMSTotal() * new LVInstrumentsCalcul(i).CalculRMSTotal();
			switch (function.CurrentModeIndex)
			{
				case 0: return active;
				case 1: return (lag < 0 ? -1 : 1) * Math.Sqrt(Math.Max(apparent * apparent - active * active, 0));
				case 2: return apparent;
				default: return apparent == 0 ? 0 : active / apparent;
			}
		}
	}

	internal class VelleNoInputMode : MeterMode
	{
		private string unit;
		private string[] scales;

		public VelleNoInputMode(string unit, params string[] scales)
		{
			this.unit = unit;
			this.scales = scales;
			InitMode();
		}

		protected override void InitMode()
		{
			AddMode("AC", new VelleNoMeterUnits(unit, scales), true);
			AddMode("DC", new VelleNoMeterUnits(unit, scales), false);
			AddMode("f", new VelleNoMeterUnits("Hz", "100", "1000"), false);
		}
	}

	internal class VelleNoPowerMode : MeterMode
	{
		public VelleNoPowerMode()
		{
			InitMode();
		}

		protected override void InitMode()
		{
			AddMode("P", new VelleNoMeterUnits("W", "100", "1000", "10000"), true);
			AddMode("Q", new VelleNoMeterUnits("var", "100", "1000", "10000"), false);
			AddMode("S", new VelleNoMeterUnits("VA", "100", "1000", "10000"), false);
			AddMode("PF", new VelleNoMeterUnits("", "1"), false);
		}
	}

	/// <summary>
	/// One unit: the digital display, and each analog full scale given.
	/// </summary>
	internal class VelleNoMeterUnits : MeterUnits
	{
		public VelleNoMeterUnits(string unit, params string[] scales)
		{
			for (int i = 0; i < scales.Length; i++)
				AddUnit(scales[i], unit, DeviceType.Analog, i == 0);
			AddUnit("", unit, DeviceType.Digital, true);
		}

		/// <summary>
		/// The units of a mode differ only by their analog full scale, so a value keeps its number.
		/// </summary>
		public override double Convert(double val, int unitFrom, int unitTo)
		{
			return val;
		}
	}

	/// <summary>
	/// A metering frame (TransferMeteringEvent): nbSamplePerInput samples of each of the 16
	/// channels in acquisition order, sampleTime seconds apart.
	/// </summary>
	internal class VelleNoEmsAcqData : LVAcqData
	{
		private float[] data;
		private int nbSamplePerInput;
		private double sampleTime;

		public VelleNoEmsAcqData(float[] data, int nbSamplePerInput, double sampleTime)
			: base(LVAcqDataType.Unknown, 0)
		{
			this.data = data;
			this.nbSamplePerInput = nbSamplePerInput;
			this.sampleTime = sampleTime;
		}

		public double SampleTime
		{
			get { return sampleTime; }
		}

		/// <summary>
		/// The samples of a metering input code (E1-E4 0-3, I1-I4 4-7, AI1-AI8 8-15).
		/// </summary>
		public float[] GetInput(int input)
		{
			float[] samples = new float[nbSamplePerInput];
			Array.Copy(data, BraviBexGlobal.FromOrgToAcq(input) * nbSamplePerInput, samples, 0, nbSamplePerInput);
			return samples;
		}

		public override object Clone()
		{
			return new VelleNoEmsAcqData((float[])data.Clone(), nbSamplePerInput, sampleTime);
		}
	}
}
