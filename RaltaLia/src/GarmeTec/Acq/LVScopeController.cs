using System;
using System.Text;
using System.IO.Ports;
using RaltaLia.GarmeTec.PrivoTia;

namespace RaltaLia.GarmeTec.Acq
{
	/// <summary>
	/// This class inherits from EmsInstrumentController. It assures all data convertions
	/// for the Scope.
	/// </summary>
	class LVScopeController: BraviBexInstrumentController
	{	
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="dr">
		/// The Data Receiver.
		/// </param>
		public LVScopeController(LVAcqEmsDaiDataReceiver dr) : base()
		{
			this.instrument = BraviBexGlobal.Instrument.Scope;
			this.dataReceiver = dr;
			this.Sync = false;	
		}

		// fields ---------------------------------------------
		private int [] scopeChInput = new int[8];

		private int scopeTrigSource;	//the index of one of the channels, or
										//the extrenal trig source.

		private int scopeTrigSourceExt;	//the source if the scopeTrigSource is Ext.

		private int unitsType;

		private float trigLevelWithoutRange = 0;

		// methods --------------------------------------------
		/// <summary>
		/// Request the data acquisition on or off for the Scope.
		/// </summary>
		/// <param name="value">
		/// TRUE to start data acquisition.<br></br>
		/// FALSE to stop it.<br></br>
		/// </param>
		/// <param name="units">
		/// The conversion unit.
		/// </param>
		public BraviBexGlobal.ErrorType SetStartScopeAcq(bool value, int units)
        {
			if (value)
			{ 
				this.unitsType = units;
				this.dataReceiver.SetScopeController(this);

				lock (lockCmd)
				{
					if (this.TrigHardware)
					{	 
						NbSamplePerInput = 512;
					}
					else
					{                 	
						NbSamplePerInput = 1024;
					}

					if (this.SampleFreq * this.NbInput > 512000.0F)
					{
						int maxNbSamples = (int)(NbSamplePerInput / ((this.SampleFreq * this.NbInput)/512000.0F))/256*256;
						if (maxNbSamples < 256)
							return BraviBexGlobal.ErrorType.SCOPE_TOO_MANY_CHANNELS;
						this.NbSamplePerInput = maxNbSamples;
					}

					if (this.dataReceiver.WaitingAcqData == true)
					{
#if (DEBUG==true)
						DEBUG_WriteLine("SCOPE data acquisition NOT STARTED by Scope.");
#endif 
					}
					else
					{					
						BraviBexCommand cmdRT;

						if (this.IsInputRangeChanged())
						{
							cmdRT = this.BuildRelayTable(InputRangeELow(), InputRangeILow());
							this.dataReceiver.AddCommand9063(cmdRT, BraviBexGlobal.PoolAdding.IfNotAdded);
						}

						if ((this.Encoder == true) || (this.NbInput != 0 && this.NbSampleTotal != 0) )
						{
							this.TrigLevel = (int)this.dataReceiver.GetConvertedValue(trigLevelWithoutRange, this.GetTrigSource());
						
							BraviBexCommand cmdAT;

							cmdAT = this.BuildAcqTable();

							if (this.dataReceiver.AddCommand9063(cmdAT, BraviBexGlobal.PoolAdding.IfNotAdded) == true)
							{
								this.AskScopeData(this.TrigHardware);
#if (DEBUG==true)	
								DEBUG_WriteLine("SCOPE data acquisition started on " + (this.TrigHardware == true ? "Hardware" : "Software") + " trigger.");
#endif 
							}
						}
					}
				}
			}
			return BraviBexGlobal.ErrorType.NO_ERROR;
        }

        /// <summary>
        /// Interrups the data acquisition for scope controller.
		/// This method must be called only when the data acquisition is in
		/// auto or normal mode.
        /// </summary>
        public void InterruptScopeAcq()
        {                    
            this.AskScopeInterrupt();

#if (DEBUG==true)
		   DEBUG_WriteLine("SCOPE data acquisition stopped.");
#endif 
		}

		/// <summary>
		/// The controller must known what is the channel's input
		/// </summary>
		/// <param name="channelNo">
		/// The channel's index
		/// </param>
		/// <param name="input">
		/// The channel's input.
		/// </param>
		public void SetScopeChInput(int channelNo, int input)
		{	
			this.scopeChInput[channelNo] = input;

			this.UpdateTrigSource();

            bool[] inputEnabled = this.GetInputState();
            this.SetInputList(inputEnabled);
		}

		/// <summary>
		/// Get the channel's input.
		/// </summary>
		/// <returns>
		/// return the input related to a specific channel.. 
		/// </returns>
		public int [] GetScopeChInput()
        {
			return this.scopeChInput;
        }

		/// <summary>
		/// Request the scope's timebase to the EMS module
		/// </summary>
		/// <param name="tb">
		/// The timebase.
		/// </param>
		public void SetTimeBase(float tb)
		{
			if (this.TrigHardware)
			{
				this.SetTotalTime(tb/2.0F);
			}
			else
			{
				this.SetTotalTime(tb);
			}
		}

		/// <summary>
		/// Peak detect or not ?
		/// </summary>
		/// <param name="scopePeakDetect">
		/// True or false.
		/// </param>
		public void SetScopePeakDetect(bool scopePeakDetect)
		{
			this.PeakDetect = scopePeakDetect;
		}

		/// <summary>
		/// Request the scope's trig type to the EMS module.
		/// </summary>
		/// <param name="type">
		/// The trigger type[0, 1, 2] : Hardware, Software or Auto.
		/// </param>
		public void SetScopeTrigType(int type)
		{
			if(type == 0)
				this.TrigHardware = true;
			else
				this.TrigHardware = false;

			bool[] inputEnabled = this.GetInputState();
			this.SetInputList(inputEnabled);
		}

		/// <summary>
		/// Set the trigger index.
		/// </summary>
		/// <param name="source">
		/// The trigger's index in the Trigger's inputs list [0 to 15].
		/// </param>
		public void SetScopeTrigSource(int source)
		{
			scopeTrigSource = source;

			this.UpdateTrigSource();

            bool[] inputEnabled = this.GetInputState();
			this.SetInputList(inputEnabled);
		}

		/// <summary>
		/// Set the ext trigger index.
		/// </summary>
		/// <param name="sourceExt">
		/// The ext trigger's index in the Trigger's inputs list [0 == L1, 1 == L2, 2 == L3...].
		/// </param>
		public void SetScopeTrigSourceExt(int sourceExt)
		{
			scopeTrigSourceExt = sourceExt;

            this.UpdateTrigSource();

            if (sourceExt == 22)
				this.Sync = true;
			else
				this.Sync = false;

            bool[] inputEnabled = this.GetInputState();
            this.SetInputList(inputEnabled);
		}

		/// <summary>
		/// Request the index of the external trig source.
		/// </summary>
		/// <returns>
		/// return the index.
		/// </returns>
		public int GetTrigSourceExt()
        {
			return scopeTrigSourceExt;
        }

        /// <summary>
        /// Request the index of the trigger source.
        /// </summary>
        /// <returns>
        /// return the index.
        /// </returns>
        public int GetTrigSource()
		{
			if (this.TrigSource >= 1 && this.TrigSource <= 8)
				return this.TrigSource - 1;
			else if (this.TrigSource >= 13 && this.TrigSource <= 20)
				return this.TrigSource - 5;
			else
				return 0;
		}

        /// <summary>
        /// Set the trigger level.
        /// </summary>
        /// <param name="level">
        /// The level.
        /// </param>
        public void SetScopeTrigLevel(float level)
		{		
			this.trigLevelWithoutRange = level;

			this.TrigLevel = (int)this.dataReceiver.GetConvertedValue(this.trigLevelWithoutRange, this.GetTrigSource());
            
            bool[] inputEnabled = this.GetInputState();
            this.SetInputList(inputEnabled);

			BraviBexCommand cmd;

			cmd = this.BuildAcqTable();
			
			this.dataReceiver.AddCommand9063(cmd, BraviBexGlobal.PoolAdding.IfNotAdded);
		}

		/// <summary>
		/// Get the trigger level.
		/// </summary>
		/// <returns>
		/// return the level.
		/// </returns>
		public float GetScopeTrigLevel()
		{
			return this.trigLevelWithoutRange;
		}

		/// <summary>
		/// Set the trigger's slope.
		/// </summary>
		/// <param name="slope">
		/// The trigger's slope: [0 = positive; 1 = negative].
		/// </param>
		public void SetScopeTrigSlope(int slope)
		{
			if(slope == 0)
				this.TrigSlopePos = true;
			else
				this.TrigSlopePos = false;

            bool[] inputEnabled = this.GetInputState();
            this.SetInputList(inputEnabled);
		}

		/// <summary>
		/// Set the trigger's delay.
		/// </summary>
		/// <param name="delay">
		/// The delay in sample unit.
		/// </param>
		public void SetScopeTrigDelay(int delay)
		{
			this.TrigDelay = delay;

			BraviBexCommand cmd;

			bool[] inputEnabled = this.GetInputState();
			this.SetInputList(inputEnabled);

			this.TrigLevel = (int)this.dataReceiver.GetConvertedValue(this.trigLevelWithoutRange, this.GetTrigSource());

			cmd = this.BuildAcqTable();
			
			this.dataReceiver.AddCommand9063(cmd, BraviBexGlobal.PoolAdding.IfNotAdded);
		}

		/// <summary>
		/// Set the filtering.
		/// </summary>
		/// <param name="scopeFiltering">
		/// TRUE: filtering is set to ON.<br></br>
		/// FALSE: filtering is set to OFF.<br></br>
		/// </param>
		public void SetScopeFiltering(bool scopeFiltering)
		{
			this.filtering = scopeFiltering;

			bool[] inputEnabled = this.GetInputState();
			this.SetInputList(inputEnabled);
		}

		/// <summary>
		/// Refreshes all the ordered by requested instrument windows.
		/// </summary>	
		/// <param name="data">
		/// It is a byte array that encapsulate a set of measurements from many instruments infos 
		/// (4 bytes per value).
		/// </param>
		/// <param name="scopeData">
		/// It contains the data that are readable by the device.
		/// </param>
		public void ConvertDataForScope(float[] data, float[] scopeData)
		{
			for (int i=0; i<8; i++)
			{
				try
				{
					this.UpdateScopeData(i, scopeChInput[i], data, ref scopeData);
				}
				catch
				{
					for (int index=0; index<NbSamplePerInput; index++)
					{
						scopeData[i*NbSamplePerInput + index + 1] = 0;
					}
				}
			}

			try
			{
				this.UpdateScopeData(8, scopeTrigSourceExt, data, ref scopeData);
			}
			catch
			{
				for (int index=0; index<NbSamplePerInput; index++)
				{
					scopeData[8*NbSamplePerInput + index + 1] = 0;
				}
			}

			scopeData[0] = this.NbSamplePerInput;
		}

        /// <summary>
		/// Specifies the Set Filtering Facter. 
        /// </summary>
        /// <param name="nbEnabledInput">
        /// The actual number of on inputs.
        /// </param>
        public override void SetFilteringFactor(int nbEnabledInput)
		{
			if (nbEnabledInput!=0)
			{
				this.filteringFactor = (int)Math.Floor(16.0/nbEnabledInput);
			}
			else
				this.filteringFactor = 16;
		}

		//------------------------------------
		//private methods
		//------------------------------------
		private void UpdateScopeData(int i, int chInput, float[] data, ref float[] scopeData)
		{
			int inputIndex;
			int inputNo;

			float[] tempData = new float[scopeData.GetLength(0)];

			if (chInput >= BraviBexGlobal.ScopeSrc.Ch1 && chInput <= BraviBexGlobal.ScopeSrc.Ch4)
			{	
				inputNo = chInput - BraviBexGlobal.ScopeSrc.Ch1;
				inputIndex = this.inputIndexTable[inputNo * 2];

				this.CopyData(i, inputIndex, data, ref scopeData);
			}
			else if (chInput >= BraviBexGlobal.ScopeSrc.Ch5 && chInput <= BraviBexGlobal.ScopeSrc.Ch8)
			{
				inputNo = chInput - BraviBexGlobal.ScopeSrc.Ch1;
				inputIndex = this.inputIndexTable[(inputNo-4) * 2 + 1];

				this.CopyData(i, inputIndex, data, ref scopeData);
			}
			else if (chInput >= BraviBexGlobal.ScopeSrc.LI1 && chInput <= BraviBexGlobal.ScopeSrc.LI4)
			{
				// Input L 4
				inputNo = chInput - 9;
				inputIndex = this.inputIndexTable[inputNo * 2];
				this.CopyData(i, inputIndex, data, ref scopeData);

				// Input CS 4
				inputNo = chInput - 5;
				inputIndex = this.inputIndexTable[(inputNo-4) * 2 + 1];

				this.CopyData(i, inputIndex, data, ref tempData);

				// L4 * CS4
				for (int j=0; j<this.NbSamplePerInput; j++)
				{
					scopeData[i*this.NbSamplePerInput + j + 1] *= tempData[i*this.NbSamplePerInput + j + 1];
				}
			}
			else if (chInput >= BraviBexGlobal.ScopeSrc.CS1 && chInput <= BraviBexGlobal.ScopeSrc.Vs4)
			{
				inputNo = chInput - 5;
				inputIndex = this.inputIndexTable[inputNo];

				this.CopyData(i, inputIndex, data, ref scopeData);
			}
			else if (chInput == BraviBexGlobal.ScopeSrc.Speed)
			{
				// Speed data.
				inputNo = chInput - 7;
				inputIndex = this.inputIndexTable[inputNo];
				
				this.CopyData(i, inputIndex, data, ref scopeData);

				// Torque data.
				inputNo = chInput - 6;
				inputIndex = this.inputIndexTable[inputNo];

				this.CopyData(i, inputIndex, data, ref tempData);

				float temp = (float)(2.0 * Math.PI / 60.0);

				// from RPM to RAD/SEC					
				for (int j=0; j<this.NbSamplePerInput; j++)
				{
					if (this.unitsType == 0) // RPM*N.m vs Value * Gain
					{
						scopeData[i*this.NbSamplePerInput + j + 1] *= (tempData[i*this.NbSamplePerInput + j + 1] * temp);
					}
					else if (this.unitsType == 1) // RPM*N.m vs Value * Gain * (Torque/Rated Power)
					{
						scopeData[i*this.NbSamplePerInput + j + 1] *= (tempData[i*this.NbSamplePerInput + j + 1] / 745.7F * temp);
					}
					else if (this.unitsType == 2)
					{
						scopeData[i*this.NbSamplePerInput + j + 1] *= (tempData[i*this.NbSamplePerInput + j + 1] / 8.850744F * temp);
					}
					else if (this.unitsType == 3)
					{
						scopeData[i*this.NbSamplePerInput + j + 1] *= (tempData[i*this.NbSamplePerInput + j + 1] / 6600F * temp);
					}
				}
			}
			else
			{
				for (int j=0; j<this.NbSamplePerInput; j++)
				{
					scopeData[i*this.NbSamplePerInput + j + 1] = 0;
				}
			}
		}

		private void CopyData(int i, int index, float[] data, ref float[] scopeData)
		{
			if (this.filtering == true)
			{
				for (int j=0; j<this.NbSamplePerInput; j++)
				{
					scopeData[i*this.NbSamplePerInput + j + 1] = 0;
					for (int k=0; k<this.filteringFactor; k++)
					{
						scopeData[i*this.NbSamplePerInput + j + 1] 
							+= data[index + j*this.NbInput + k*this.NbInput/this.filteringFactor];
					}

					scopeData[i*this.NbSamplePerInput + j + 1] /= this.filteringFactor;
				}
			}
			else
			{
				for (int j=0; j<this.NbSamplePerInput; j++)
				{
					scopeData[i*this.NbSamplePerInput + j + 1] = data[index + j*this.NbInput];
				}
			}

		}

		private bool[] GetInputState()
		{
			bool[] inputEnabled = new bool[16];

			for (int i=0; i<16; i++)
			{
				inputEnabled[i] = false;
			}

			//*For scopeChInput
			for (int i=0; i<8; i++)
			{
				this.UpdateInputEnabled(this.scopeChInput[i], ref inputEnabled);
			}

			//*For SourceExt
			if (this.scopeTrigSource == 8)
			{
				this.UpdateInputEnabled(this.scopeTrigSourceExt, ref inputEnabled);
			}

			return inputEnabled;
		}

		private void UpdateInputEnabled(int input, ref bool[] inputEnabled)
		{
			if (input >= BraviBexGlobal.ScopeSrc.Ch1 && input <= BraviBexGlobal.ScopeSrc.Ch4)
			{
				inputEnabled[(input-1) * 2] = true;
			}

			if (input >= BraviBexGlobal.ScopeSrc.Ch5 && input <= BraviBexGlobal.ScopeSrc.Ch8)
			{
				inputEnabled[(input-5) * 2 + 1] = true;
			}
			else if (input >= BraviBexGlobal.ScopeSrc.LI1 && input <= BraviBexGlobal.ScopeSrc.LI4)
			{
				inputEnabled[(input-9) * 2] = true;
                inputEnabled[(input - 9) * 2 + 1] = true;
			}
			else if (input >= BraviBexGlobal.ScopeSrc.CS1 && input <= BraviBexGlobal.ScopeSrc.Vs4)
			{
				inputEnabled[input - 5] = true;
			}
			else if (input == BraviBexGlobal.ScopeSrc.Speed)
			{
				inputEnabled[input - 7] = true;
				inputEnabled[input - 6] = true;
			}
		}

		private void UpdateTrigSource()
		{
			if (scopeTrigSource < 8)
			{
				TrigSource = scopeChInput[scopeTrigSource];
			}
			else if (scopeTrigSource == 8)
			{
				TrigSource = scopeTrigSourceExt;
			}
		}

		private bool AskScopeData(bool trigHard)
		{
			BraviBexCommand cmd = new BraviBexCommand();
			if (trigHard)
			{
				// Command for scope
				cmd.name= BraviBexGlobal.Commands.AskScopeHardData;
			}
			else
			{
				// Command for scope
				cmd.name= BraviBexGlobal.Commands.AskScopeData;
			}
			
			cmd.command = new byte[1];
			cmd.command[0] = (byte) 0x01;
			cmd.length = this.NbSampleTotal * 2;
			cmd.module = BraviBexGlobal.Module.Module9063;

			return this.dataReceiver.AddCommand9063(cmd, BraviBexGlobal.PoolAdding.Always);
		}

		private bool AskScopeInterrupt()
		{	
			BraviBexCommand cmd = new BraviBexCommand();

			// Command for scope
			cmd.name= BraviBexGlobal.Commands.AskScopeInterrupt;
			cmd.command = new byte[1];
			cmd.command[0] = (byte) 0x00;
			cmd.length = 0;
			cmd.module = BraviBexGlobal.Module.Module9063;

			return this.dataReceiver.AddCommand9063(cmd, BraviBexGlobal.PoolAdding.Always);
		}
	}
}
