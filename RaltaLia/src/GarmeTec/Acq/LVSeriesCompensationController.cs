using System;
using System.Collections;
using RaltaLia.GarmeTec.PrivoTia;

namespace RaltaLia.GarmeTec.Acq
{
	/// <summary>
	/// This class inherits from EmsInstrumentController. It assures all data convertions
	/// for the Series Compensation instrument.
	/// </summary>
	class LVSeriesCompensationController: BraviBexInstrumentController
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="dr">
        /// The Data Receiver.
        /// </param>
        public LVSeriesCompensationController(LVAcqEmsDaiDataReceiver dr) : base()
		{
			this.instrument = BraviBexGlobal.Instrument.SeriesCompensation;
			this.dataReceiver = dr;
			this.NbSamplePerInput = 2048;
			this.Sync = false;

			this.meteringMeter = new ArrayList[18];
			for (int i=0; i<18; i++)
			{
				this.meteringMeter[i] = new ArrayList();
			}
        }

		// fields ---------------------------------------------
		private const float PL_FACT = 3536F;

		private ArrayList[] meteringMeter;
		
		private bool [] inputEnabled = new bool[16];

		public bool[] InputEnabled
		{
			get{ return this.inputEnabled; }
		}
		
		private float baseFreq = 60.0F;

		public float BaseFreq
		{
			get { return baseFreq; }
			set { baseFreq = value; }
		}

		private int nbCycles = 16;

		public int NbCycles
		{
			get { return nbCycles; }
			set { nbCycles = value; }
		}

		// methods --------------------------------------------
		/// <summary>
		/// Request the data acquisition on or off for the Series Compensation instrument.
		/// </summary>
		/// <param name="value">
		/// TRUE to start data acquisition.<br></br>
		/// FALSE to stop it.<br></br>
		/// </param>
		public void SetStartSCAcq(bool value)
		{
			if (value)
			{
				this.dataReceiver.SetSeriesCompensationController(this);

				lock (lockCmd)
				{
					this.SampleFreq = this.baseFreq * this.NbSamplePerInput / this.nbCycles;

					BraviBexCommand cmd;

					if (this.IsInputRangeChanged())
					{
						cmd = this.BuildRelayTable(InputRangeELow(), InputRangeILow());
						this.dataReceiver.AddCommand9063(cmd, BraviBexGlobal.PoolAdding.IfNotAdded);
					}

					if ((this.Encoder == true) || (this.NbInput != 0 && this.NbSampleTotal != 0) )
					{
						cmd = this.BuildAcqTable();
				
						if (this.dataReceiver.AddCommand9063(cmd, BraviBexGlobal.PoolAdding.IfNotAdded) == true)
						{
							this.AskSeriesCompensationData();
#if (DEBUG==true)	
							DEBUG_WriteLine("Series Compensation data acquisition started.");
#endif 
						}
					}
				}
			}
		}

		/// <summary>
		/// Set the input array.
		/// </summary>
		/// <param name="meter">
		/// the meter index.
		/// </param>
		/// <param name="input">
		/// the input array for that meter.
		/// </param>
		public void SetSCInputs(int meter, ArrayList input)
		{
			this.meteringMeter[meter] = input;
			this.inputEnabled = this.GetInputState();

			this.SetInputList(this.inputEnabled);
		}

		/// <summary>
		/// [Convert the data]
		/// </summary>
		/// <param name="data">
		/// The data array to convert.
		/// </param>
		/// <param name="scData">
		/// return param, the converted data array.
		/// </param>
		public void ConvertData(float[] data, float[] scData)
		{
			int index = 0;

			for(int i=0; i<16; i++)
			{
				try
				{
					if (this.inputEnabled[i] == true)
					{
						index = this.inputIndexTable[i];

						for (int j=0; j<this.NbSamplePerInput; j++)
						{
							scData[i*this.NbSamplePerInput + j] = data[index + j*this.NbInput] * PL_FACT;
						}
					}
					else
					{
						for (int j=0; j<this.NbSamplePerInput; j++)
						{
							scData[i*this.NbSamplePerInput + j] = 0.0F;
						}
					}
				}
				catch
				{
					for (int j=0; j<this.NbSamplePerInput; j++)
					{
						scData[i*this.NbSamplePerInput + j] = 0.0F;
					}
				}
			}
		}

		//---------------------------------------------------------
		//  Private methods
		//---------------------------------------------------------
		/// <summary>
		/// Build the command asking for Series Compensation data.
		/// </summary>
		private bool AskSeriesCompensationData()
		{
			BraviBexCommand cmd = new BraviBexCommand();

			// Command for module 9063
			cmd.name= BraviBexGlobal.Commands.AskSeriesCompensationData;
			cmd.command = new byte[1];
			cmd.command[0] = (byte) 0x01;
			cmd.length = this.NbSampleTotal * 2;
			cmd.module = BraviBexGlobal.Module.Module9063;

			return this.dataReceiver.AddCommand9063(cmd, BraviBexGlobal.PoolAdding.Always);
		}

        /// <summary>
        /// Get the array of all input.
        /// </summary>
        /// <returns>
        /// return the inputs.
        /// </returns>
        private bool[] GetInputState()
		{		
			bool [] inputEnabled = new bool[16];

			for (int i=0; i<16; i++)
			{
				inputEnabled[i] = false;
			}

			for (int i=0; i<18; i++)
			{
				for (int j = 0; j < this.meteringMeter[i].Count; j++)
				{
					if ((int)this.meteringMeter[i][j] >= BraviBexGlobal.Input.L1 && (int)this.meteringMeter[i][j] <= BraviBexGlobal.Input.L4)
					{
						inputEnabled[((int)this.meteringMeter[i][j]) * 2] = true;
					}
					else if ((int)this.meteringMeter[i][j] >= BraviBexGlobal.Input.CS1 && (int)this.meteringMeter[i][j] <= BraviBexGlobal.Input.CS4)
					{
						inputEnabled[((int)this.meteringMeter[i][j] - 4) * 2 + 1] = true;
					}
				}
			}

			return inputEnabled;
		}
    }
}
