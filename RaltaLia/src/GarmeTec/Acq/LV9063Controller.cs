/*
 * Holds the raw-count limits and physical ranges of 16 inputs and converts acquired samples
 * between the two. Inputs 0–3 follow inputRangeE, 4–7 follow inputRangeI, and 8–15 take their
 * limits from acq9063. Convert9063Data maps interleaved raw samples to physical values and records
 * the extreme raw values seen. TestInputRange uses those extremes to flag clipping and pick
 * ranges, reloads limits from acq9063, and sets InputRangeChanged when any physical span moved.
 * ResetInputMinMax starts a new observation window.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;

using RaltaLia.GarmeTec.PrivoTia;


namespace RaltaLia.GarmeTec.Acq
{
	/// <summary>
	/// Summary description for LV9063Controller.
	/// </summary>
	internal class LV9063Controller
	{
		#region Attributes
		private LVDacEmsPtsServer acq9063 = null;

		public RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.InputRangeE [] inputRangeE = new RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.InputRangeE [4];
		public RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.InputRangeI [] inputRangeI = new RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.InputRangeI [4];
		/// <summary>
		/// Physical span per input; GetInputRangeE and GetInputRangeI read the range setting back
		/// from these values.
		/// </summary>
		public float [] inputRangeMax = new float [16];
		public float [] inputRangeMin = new float [16];
		/// <summary>
		/// Raw-count limits per input used by the linear mapping.
		/// </summary>
		public int [] inputMax = new int [16];
		public int [] inputMin = new int [16];
		/// <summary>
		/// Extreme raw values seen since the last ResetInputMinMax.
		/// </summary>
		public int [] inputMaxValue = new int [16];
		public int [] inputMinValue = new int [16];
		/// <summary>
		/// Latched by TestInputRange and cleared only by ResetInputMinMax.
		/// </summary>
		public bool [] clipping = new bool [16];

		private bool inputRangeChanged = false;

		private RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.ACNetwork acNetwork;
		private RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.FormFactor formFactor;

		private const int INPUT_STEP = 20;
		private const int INPUT_MIN = 0;
		private const int INPUT_MAX = 4095;
		/// <summary>
		/// Sentinel equal to int.MaxValue, so the first sample replaces both extremes.
		/// </summary>
		private const int INPUT_RESET = 2147483647;
		#endregion

		public LV9063Controller()
		{
			InitInputRanges();
		}
		#region public PTS
		public LVDacEmsPtsServer Acq9063 { get { return acq9063; } set { acq9063 = value; } }
		public BraviBexGlobal.ACNetwork ACNetwork { set { acNetwork = value; } get { return acNetwork; } }
		public BraviBexGlobal.FormFactor FormFactor { set { formFactor = value; } get { return formFactor; } }
		#endregion
		#region public methods
		public bool InputRangeChanged { get { return inputRangeChanged; } set { inputRangeChanged = value; } }

		/// <summary>
		/// The constructor runs this before FormFactor is set; both form-factor branches give ±40
		/// and differ only in the enum value.
		/// </summary>
		public void InitInputRanges()
		{
			ResetInputMinMax();
			for (int i = 0 ; i < 4 ; i++)
			{
				inputRangeE[i] = BraviBexGlobal.InputRangeE.Auto;
				inputRangeMax[i] = 800;
				inputRangeMin[i] = - 800;
				inputMax[i] = (int) INPUT_MAX;
				inputMin[i] = (int) INPUT_MIN;
			}
			for (int i = 0 ; i < 4 ; i++)
			{
				if (formFactor == BraviBexGlobal.FormFactor.A4)
				{
					inputRangeI[i] = BraviBexGlobal.InputRangeI.HighA4;
					inputRangeMax[4 + i] = 40;
					inputRangeMin[4 + i] = - 40;
				}
				else
				{
					inputRangeI[i] = BraviBexGlobal.InputRangeI.High;
					inputRangeMax[4 + i] = 40;
					inputRangeMin[4 + i] = - 40;
				}
				inputMax[4 + i] = INPUT_MAX;
				inputMin[4 + i] = INPUT_MIN;
			}
			for (int i = 0 ; i < 8 ; i++)
			{
				inputRangeMax[8 + i] = 10;
				inputRangeMin[8 + i] = - 10;
				inputMax[8 + i] = INPUT_MAX;
				inputMin[8 + i] = INPUT_MIN;
			}
		}
		//
		//Convert9063Data
		//~~~~~~~~~~~~~~~
		public void Convert9063Data(int nbInput, int [] inputs, int nbPoints, byte [] data, float [] realData)
		{
			int inputAcq;
			int extractedValue;

			float inputRange;
			float start;
			float deltaRange;
			float realStart;

			for (int n = 0; n < nbInput; n++)
			{	
				// inputs holds acquisition numbers; FromAcqToOrg gives the index into these
				// arrays.
				inputAcq  = (int) BraviBexGlobal.FromAcqToOrg(inputs[n]);
				inputRange = inputMax[inputAcq] - inputMin[inputAcq];
				start = inputMin[inputAcq];

				deltaRange = inputRangeMax[inputAcq] - inputRangeMin[inputAcq];
				realStart = inputRangeMin[inputAcq];
				for (int i = 0; i < nbPoints; i++)
				{
					extractedValue = INPUT_MAX;//4095
					extractedValue-= data [(n  + i * nbInput) * 2] + (data [(n  + i * nbInput) * 2 + 1] * 256);
					if (extractedValue > inputMaxValue[inputAcq])
						inputMaxValue[inputAcq] = extractedValue;
					if (extractedValue < inputMinValue[inputAcq])
						inputMinValue[inputAcq] = extractedValue;

					
					realData [n + i * nbInput] = (float)(((extractedValue - start) / inputRange) * deltaRange + realStart);
				}
			}
		}
		//
		//ResetInputMinMax
		//~~~~~~~~~~~~~~~~
		public void ResetInputMinMax()
		{
			for (int i = 0; i < 16; i++)
			{
				inputMinValue [i] = INPUT_RESET;
				inputMaxValue [i] = - INPUT_RESET;
				clipping [i] = false;
			}
		}
		//
		//TestInputRange
		//~~~~~~~~~~~~~~
		public void TestInputRange()
		{
			int high, low;
			float [] tempRangeMax = new float[16];
			float [] tempRangeMin = new float[16];
			if (acq9063 != null)
			{
				//Clipping check
				for (int i = 0 ; i < 16 ; i++)
				{
					// Clips at 4094 or more on the high side and at 0 or less on the low side.
					if ((inputMaxValue[i] >= INPUT_MAX - 1) || (inputMinValue[i] <= INPUT_MIN))
						clipping[i] = true;
				}
				//
				//Range changed?
				for (int i = 0 ; i < 16 ; i++)
				{
					tempRangeMax[i] = inputRangeMax[i];
					tempRangeMin[i] = inputRangeMin[i];
				}
				//
				//Adjust input range if asked
				for (int i = 0 ; i < 4 ; i++)
				{
					// Auto moves to the high range when the extremes reach either rail, and moves
					// to the low range only when every sample lies strictly between 1862 and 2231.
					// For example, 1900..2200 selects low (±80), while 1500..2600 keeps the
					// current range.
					if (inputRangeE[i] == BraviBexGlobal.InputRangeE.Auto)
					{
						high = 2231;//equal to +109% x (INPUT_MAX/2) high range
						low = 1862;

						// If no sample has arrived since ResetInputMinMax, inputMinValue still
						// holds the sentinel and no automatic change is made.
						if ((inputMaxValue[i] != INPUT_RESET) && (inputMinValue[i] != INPUT_RESET))
						{
							if (inputMaxValue[i] >= INPUT_MAX || inputMinValue[i] <= INPUT_MIN)
							{
								inputMax[i] = acq9063.GetInputHighMax(i);
								inputMin[i] = acq9063.GetInputHighMin(i);

								inputRangeMax[i] = 800;
								inputRangeMin[i] = - 800;
							}							
						}
						if ((inputMaxValue[i] != INPUT_RESET) && (inputMinValue[i] != INPUT_RESET))
						{
							//change to low
							if ((inputMaxValue[i] < high) && (inputMinValue[i] > low))
							{
								inputMax[i] = acq9063.GetInputLowMax(i);
								inputMin[i] = acq9063.GetInputLowMin(i);

								inputRangeMax[i] = 80;
								inputRangeMin[i] = - 80;
							}
						}
					}
					else if (inputRangeE[i] == BraviBexGlobal.InputRangeE.Low)
					{
						inputMax[i] = acq9063.GetInputLowMax(i);
						inputMin[i] = acq9063.GetInputLowMin(i);

						inputRangeMax[i] = 80;
						inputRangeMin[i] = - 80;
					}
					else if (inputRangeE[i] == BraviBexGlobal.InputRangeE.High)
					{
						inputMax[i] = acq9063.GetInputHighMax(i);
						inputMin[i] = acq9063.GetInputHighMin(i);

						inputRangeMax[i] = 800;
						inputRangeMin[i] = - 800;
					}
				}
				//
				//testing Input AC
				for (int i = 0 ; i < 4 ; i++)
				{
					// Any setting other than Low uses the high limits and ±40, whatever the form
					// factor.
					if (inputRangeI[i] == BraviBexGlobal.InputRangeI.Low)
					{
						inputMax[4 + i] = acq9063.GetInputLowMax(i + 4);
						inputMin[4 + i] = acq9063.GetInputLowMin(i + 4);
						inputRangeMax[4 + i] = 4;
						inputRangeMin[4 + i] = -4;
					}
					else
					{
						inputMax[4 + i] = acq9063.GetInputHighMax(i + 4);
						inputMin[4 + i] = acq9063.GetInputHighMin(i + 4);
							
						if (formFactor == BraviBexGlobal.FormFactor.A4)					
						{
							inputRangeMax[4 + i] = 40;
							inputRangeMin[4 + i] = - 40;
						}
						else
						{
							inputRangeMax[4 + i] = 40;
							inputRangeMin[4 + i] = - 40;
						}
					}
				}
				//
				//testing Input AI
				for (int i = 0 ; i < 8 ; i++)
				{
					inputMax[8 + i]    = acq9063.GetInputAIMax(i);
					inputMin[8 + i]    = acq9063.GetInputAIMin(i);
					inputRangeMax[8 + i] = acq9063.GetInputAIMaxRange(i);
					inputRangeMin[8 + i] = acq9063.GetInputAIMinRange(i);
				}
				//
				inputRangeChanged = false;
				// Compared exactly against the snapshot taken before the adjustments; when acq9063
				// is null the whole method leaves every value as it was.
				for (int i = 0 ; i < 16 ; i++)
				{
					inputRangeChanged = (inputRangeChanged || (!(tempRangeMax[i] == inputRangeMax[i])));
					inputRangeChanged = (inputRangeChanged || (!(tempRangeMin[i] == inputRangeMin[i])));
				}
			}
		}
		#endregion
		/// <summary>
		/// Maps a physical level back to raw counts and clamps it to the raw limits. For example,
		/// level 400 with range ±800 and limits 0..4095 gives 1200*4095/1600 = 3071.25.
		/// </summary>
		public float GetConvertedValue(float level, int input)
		{
			float value;

			value = inputMin[input] + (level - inputRangeMin[input]) * (inputMax[input] - inputMin[input]) / (inputRangeMax[input] - inputRangeMin[input]);
			if (value < inputMin[input]) value = inputMin[input];
			if (value > inputMax[input]) value = inputMax[input];

			return value;
		}
		/// <summary>
		/// Derived from the stored span, so Auto is never returned; index must be 0–3.
		/// </summary>
		public RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.InputRangeE GetInputRangeE(int index)
		{
			if (inputRangeMax[index] == 800)
				return RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.InputRangeE.High;
			else
				return RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.InputRangeE.Low;
		}
		/// <summary>
		/// index is 0–3 and is offset by 4; a span of 40 maps to the high value for the current
		/// form factor.
		/// </summary>
		public RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.InputRangeI GetInputRangeI(int index)
		{
			if (formFactor == BraviBexGlobal.FormFactor.A4)
			{
				if (inputRangeMax[index + 4] == 40)
					return RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.InputRangeI.HighA4;
				else
					return RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.InputRangeI.Low;
			}
			else
			{
				if (inputRangeMax[index + 4] == 40)
					return RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.InputRangeI.High;
				else
					return RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.InputRangeI.Low;
			}
		}
	}
}
