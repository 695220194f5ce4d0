using System;
using RaltaLia.GarmeTec.PrivoTia;

namespace RaltaLia.GarmeTec.Acq
{
	/// <summary>
	/// The link to one module (9063, 8960 or 8540): commands are written, replies read by
	/// length and end point. It also keeps the calibration (counts at the ends of each input
	/// range) and the ranges in effect. Implemented by LVDacEmsPtsAcq (the device) and
	/// LVDacEmsPtsSimulator.
	/// </summary>
	internal abstract class LVDacEmsPtsServer
	{
		/// <summary>
		/// Full scale of the 12-bit converter.
		/// </summary>
		protected const int COUNT_MAX = 4095;

		protected BraviBexGlobal.Module module;
		protected int moduleIndex;
		protected BraviBexGlobal.InputRangeE[] rangeE = new BraviBexGlobal.InputRangeE[4];
		protected BraviBexGlobal.InputRangeI[] rangeI = new BraviBexGlobal.InputRangeI[4];
		protected float[] aiRangeMin = new float[8];
		protected float[] aiRangeMax = new float[8];

		protected LVDacEmsPtsServer(BraviBexGlobal.Module module, int index)
		{
			this.module = module;
			moduleIndex = index;
			for (int i = 0; i < 4; i++)
			{
				rangeE[i] = BraviBexGlobal.InputRangeE.High;
				rangeI[i] = BraviBexGlobal.InputRangeI.High;
			}
			for (int i = 0; i < 8; i++)
			{
				aiRangeMin[i] = -10;
				aiRangeMax[i] = 10;
			}
		}

		public BraviBexGlobal.ACNetwork ACNetwork { get; set; }
		public BraviBexGlobal.FormFactor FormFactor { get; set; }

		public abstract bool WriteAcq(BraviBexCommand cmd);

		/// <summary>
		/// Reads nbBytes of reply into buffer from the given end point.
		/// </summary>
		public abstract bool ReadAcq(int nbBytes, byte[] buffer, int endPoint);

		/// <summary>
		/// Reads a reply of the buffer's length (module 8540).
		/// </summary>
		public bool ReadAcq(byte[] buffer)
		{
			return ReadAcq(buffer.Length, buffer, 0);
		}

		/// <summary>
		/// Opens the link again; 0 on success.
		/// </summary>
		public abstract int Connect(BraviBexGlobal.Module module, int index);

		public abstract void GetModuleSerialNumber(ref string serialNumber);

		public virtual void Dispose()
		{
		}

		// Calibration: counts at the ends of the ranges (an uncalibrated module spans 0-4095).
		public virtual int GetInputHighMax(int input) { return COUNT_MAX; }
		public virtual int GetInputHighMin(int input) { return 0; }
		public virtual int GetInputLowMax(int input) { return COUNT_MAX; }
		public virtual int GetInputLowMin(int input) { return 0; }
		public virtual int GetInputAIMax(int input) { return COUNT_MAX; }
		public virtual int GetInputAIMin(int input) { return 0; }
		public virtual int GetOutputAOMax(int output) { return COUNT_MAX; }
		public virtual int GetOutputAOMin(int output) { return 0; }

		public float GetInputAIMaxRange(int input) { return aiRangeMax[input]; }
		public float GetInputAIMinRange(int input) { return aiRangeMin[input]; }

		public virtual void SetInputRangeE(int index, BraviBexGlobal.InputRangeE value)
		{
			rangeE[index] = value;
		}

		public virtual void SetInputRangeI(int index, BraviBexGlobal.InputRangeI value)
		{
			rangeI[index] = value;
		}

		public void SetAIInputRange(int index, float rangeMin, float rangeMax)
		{
			aiRangeMin[index] = rangeMin;
			aiRangeMax[index] = rangeMax;
		}
	}
}
