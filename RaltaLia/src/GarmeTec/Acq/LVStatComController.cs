using System;
using RaltaLia.GarmeTec.PrivoTia;

namespace RaltaLia.GarmeTec.Acq
{
	/// <summary>
	/// This class inherits from EmsInstrumentController. It assures all data convertions
	/// for the StatCom.
	/// </summary>
	class LVStatComController: BraviBexInstrumentController
	{
		/// <summary>
		/// Constructors.
		/// </summary>
		/// <param name="dr">
		/// The data receiver object.
		/// </param>
		public LVStatComController(LVAcqEmsDaiDataReceiver dr) : base()
		{
			this.instrument = BraviBexGlobal.Instrument.StatCom;
			this.dataReceiver = dr;
		}

		// fields ---------------------------------------------
		private bool statComOpened;

        private RaltaLia.GarmeTec.PrivoTia.BraviBexStatCom.FunctionType statComType = RaltaLia.GarmeTec.PrivoTia.BraviBexStatCom.FunctionType.StatCom ;

		private float statComActiveCurrentKp = 5.0F;
		private float statComActiveCurrentKi = 20.0F;
		private float statComReactiveCurrentKp = 10.0F;
		private float statComReactiveCurrentKi = 20.0F;
		private float statComDCBusVoltageKp = 5.0F;
		private float statComDCBusVoltageKi = 5.0F;
		private float statComACBusVoltageKp = 2.5F;
		private float statComACBusVoltageKi = 10.0F;

		private bool statComPower;

        private RaltaLia.GarmeTec.PrivoTia.BraviBexStatCom.CtrlMode statComCtrlMode;

		private float statComVdcRefCommand;
		private float statComVacRefCommand;

		private float statComIqRef;

		private int statComPhaseAjuster;

		// methods --------------------------------------------
		/// <summary>
		/// Opens StatCom.
		/// </summary>
		public bool OpenStatCom()
		{
			this.dataReceiver.SetStatComController(this);

			this.statComOpened = true;

			BraviBexCommand cmd = new BraviBexCommand();

			cmd.name = BraviBexGlobal.Commands.OpenStatCom;
			cmd.command = new byte[1];
			cmd.command[0] = (byte) 0x0C;
			cmd.length = 0;
			cmd.module = BraviBexGlobal.Module.Module9063;

#if (DEBUG==true)
			DEBUG_WriteLine("StatCom data acquisition started.");
#endif

			return this.dataReceiver.AddCommand9063(cmd, BraviBexGlobal.PoolAdding.Always);
		}

		/// <summary>
		/// Close StatCom.
		/// </summary>
		public bool CloseStatCom()
		{
			this.statComOpened = false;

			BraviBexCommand cmd = new BraviBexCommand();

			cmd.name = BraviBexGlobal.Commands.CloseStatCom;
			cmd.command = new byte[1];
			cmd.command[0] = (byte) 0x0D;
			cmd.length = 0;
			cmd.module = BraviBexGlobal.Module.Module9063;

#if (DEBUG==true)
			DEBUG_WriteLine("StatCom data acquisition stopped.");
#endif

			return this.dataReceiver.AddCommand9063(cmd, BraviBexGlobal.PoolAdding.Always);
		}

        /// <summary>
        /// Set the StatCom Type
        /// </summary>
        public void SetStatComType(RaltaLia.GarmeTec.PrivoTia.BraviBexStatCom.FunctionType type)
		{
			this.statComType = type;
            this.SetInitControl();
		}

        /// <summary>
        /// Get the StatCom Type
        /// </summary>
        public RaltaLia.GarmeTec.PrivoTia.BraviBexStatCom.FunctionType GetStatComType()
		{
			return this.statComType;
		}

		/// <summary>
		/// Set the StatCom power.
		/// </summary>
		public void SetStatComPower(bool power)
		{
			this.statComPower = power;
            this.SetInitControl();
        }

		/// <summary>
		/// If StatCom opened or not.
		/// </summary>
		public bool StatComOpened
		{
			get{ return this.statComOpened; }
		}

		/// <summary>
		/// Get the StatCom power
		/// </summary>
		public bool GetStatComPower()
		{
			return this.statComPower;
		}

		/// <summary>
		/// Set the StatCom's control mode.
		/// </summary>
		/// <param name="ctrlMode">
		/// the control mode.
		/// </param>
        public void SetStatComControlMode(RaltaLia.GarmeTec.PrivoTia.BraviBexStatCom.CtrlMode ctrlMode)
		{
			this.statComCtrlMode = ctrlMode;
            this.SetInitControl();
        }

		/// <summary>
		/// Get the StatCom's control mode.
		/// </summary>
        public RaltaLia.GarmeTec.PrivoTia.BraviBexStatCom.CtrlMode GetStatComControlMode()
		{
			return this.statComCtrlMode;
		}

		/// <summary>
		/// Set the transmitting DC voltage command.
		/// </summary>
		public void SetStatComVdcRefCommand(float vdcRefCommand)
		{
			this.statComVdcRefCommand  = vdcRefCommand;
            this.SetInitControl();
        }

		/// <summary>
		/// Set the transmitting AC voltage command.
		/// </summary>
		public void SetStatComVacRefCommand(float vacRefCommand)
		{
			this.statComVacRefCommand = vacRefCommand;
            this.SetInitControl();
        }

		/// <summary>
		/// Set the reference active current command.
		/// </summary>
		/// <param name="iqRef">
		/// the reference active current command.
		/// </param>
		public void SetStatComIqRef(float iqRef)
		{
			this.statComIqRef = iqRef;
            this.SetInitControl();
        }

		/// <summary>
		/// Set the StatCom phase ajuster.
		/// </summary>
		/// <param name="phaseAjuster">
		/// The phase ajuster.
		/// </param>
		public void SetStatComPhaseAjuster(int phaseAjuster)
		{
			this.statComPhaseAjuster = phaseAjuster;
            this.SetInitControl();
        }

		/// <summary>
		/// Set the StatCom active current proportional loop gain.
		/// </summary>
		public void SetStatComActiveCurrentKp(float value)
		{
			this.statComActiveCurrentKp = value;
            this.SetInitControl();
        }

		/// <summary>
		/// Set the StatCom active current integral loop gain.
		/// </summary>
		public void SetStatComActiveCurrentKi(float value)
		{
			this.statComActiveCurrentKi = value;
            this.SetInitControl();
        }

		/// <summary>
		/// Set the StatCom reactive current proportional loop gain.
		/// </summary>
		public void SetStatComReactiveCurrentKp(float value)
		{
			this.statComReactiveCurrentKp = value;
            this.SetInitControl();
        }

		/// <summary>
		/// Set the StatCom reactive current integral loop gain.
		/// </summary>
		public void SetStatComReactiveCurrentKi(float value)
		{
			this.statComReactiveCurrentKi = value;
            this.SetInitControl();
        }

		/// <summary>
		/// Set the StatCom DC bus voltage proportional loop gain.
		/// </summary>
		public void SetStatComDCBusVoltageKp(float value)
		{
			this.statComDCBusVoltageKp = value;
            this.SetInitControl();
        }

		/// <summary>
		/// Set the StatCom DC bus voltage integral loop gain.
		/// </summary>
		public void SetStatComDCBusVoltageKi(float value)
		{
			this.statComDCBusVoltageKi = value;
            this.SetInitControl();
        }

		/// <summary>
		/// Set the StatCom AC bus voltage proportional loop gain.
		/// </summary>
		public void SetStatComACBusVoltageKp(float value)
		{
			this.statComACBusVoltageKp = value;
            this.SetInitControl();
        }

		/// <summary>
		/// Set the StatCom AC bus voltage integral loop gain.
		/// </summary>
		public void SetStatComACBusVoltageKi(float value)
		{
			this.statComACBusVoltageKi = value;
            this.SetInitControl();
        }

		/// <summary>
		/// Refreshes all the ordered by requested instrument windows.
		/// </summary>
		public void RefreshStatCom()
		{
			this.AskStatComData();
		}

		/// <summary>
		/// Asks the command spy for statcom data.
		/// </summary>
		private bool AskStatComData()
		{
			BraviBexCommand cmd = new BraviBexCommand();
			
			//------------Command for EMS
			cmd.name= BraviBexGlobal.Commands.AskStatComData;
			cmd.command = new byte[0];
			cmd.length = 20;
			cmd.module = BraviBexGlobal.Module.Module9063;
			//------------
			
			return this.dataReceiver.AddCommand9063(cmd, BraviBexGlobal.PoolAdding.IfNotAdded);
		}

		/// <summary>
		/// Refreshes descale instrument.
		/// </summary>	
		/// <param name="data">
		/// It is a byte array that encapsulate a set of measurements from many instruments infos 
		/// (4 bytes per value).
		/// </param>
		/// <param name="realData">
		/// It contains the real data.
		/// </param>
		public void ConvertData(byte[] data, float[] realData)
		{
			realData[0] = (float)(data[0]);
			realData[1] = (float)((short)((int)data[1] * 256 + (int) data[2]));
			realData[2] = (float)((short)((int)data[3] * 256 + (int) data[4]));
			realData[3] = (float)((int)data[5] * 256 + (int) data[6]);
		}

		/// <summary>
		/// Send the init control to the EMS unit.
		/// </summary>
		public bool SetInitControl()
		{
			this.initCtrl[0] = (byte) this.statComType;

            this.initCtrl[3] = (byte)(((int)this.dataReceiver.ACNetwork + 1) * 32);

			this.initCtrl[3] += (byte) (this.statComPower == true ? 1 : 0);

            this.initCtrl[4] = (byte)this.statComCtrlMode;

            float temp = this.statComIqRef * 100F + 200F;
            Utils.ConvertFloatInTwoBytes(temp, ref this.initCtrl[7], ref this.initCtrl[8]);

            if (this.statComType == RaltaLia.GarmeTec.PrivoTia.BraviBexStatCom.FunctionType.StatCom)
                temp = this.statComVdcRefCommand * 32767F / 800F;
            else
                temp = this.statComVdcRefCommand * 32767F / 800F;
            Utils.ConvertFloatInTwoBytes(temp, ref this.initCtrl[9], ref this.initCtrl[10]);

            if (this.statComType == RaltaLia.GarmeTec.PrivoTia.BraviBexStatCom.FunctionType.StatCom)
                temp = (float)(this.statComVacRefCommand / Math.Sqrt(3) * Math.Sqrt(2) * 32767.0 / 800.0);
            else
                temp = (float)(this.statComVacRefCommand / Math.Sqrt(3) * Math.Sqrt(2) * 32767.0 / 800.0);
            Utils.ConvertFloatInTwoBytes(temp, ref this.initCtrl[11], ref this.initCtrl[12]);

            temp = (float)(this.statComPhaseAjuster + 90.0); // means 0 degree
            Utils.ConvertFloatInTwoBytes(temp, ref this.initCtrl[13], ref this.initCtrl[14]);

            temp = this.statComActiveCurrentKp * 512.0F;
            Utils.ConvertFloatInTwoBytes(temp, ref this.initCtrl[15], ref this.initCtrl[16]);

            temp = this.statComActiveCurrentKi / 200.0F * 32767.0F;
            Utils.ConvertFloatInTwoBytes(temp, ref this.initCtrl[17], ref this.initCtrl[18]);

            temp = this.statComReactiveCurrentKp * 512.0F;
            Utils.ConvertFloatInTwoBytes(temp, ref this.initCtrl[19], ref this.initCtrl[20]);

            temp = this.statComReactiveCurrentKi / 200.0F * 32767.0F;
            Utils.ConvertFloatInTwoBytes(temp, ref this.initCtrl[21], ref this.initCtrl[22]);

            temp = this.statComDCBusVoltageKp * 512.0F;
            Utils.ConvertFloatInTwoBytes(temp, ref this.initCtrl[23], ref this.initCtrl[24]);

            temp = this.statComDCBusVoltageKi / 200.0F * 32767.0F;
            Utils.ConvertFloatInTwoBytes(temp, ref this.initCtrl[25], ref this.initCtrl[26]);

            temp = this.statComACBusVoltageKp * 512.0F;
            Utils.ConvertFloatInTwoBytes(temp, ref this.initCtrl[27], ref this.initCtrl[28]);

            temp = this.statComACBusVoltageKi / 200.0F * 32767.0F;
            Utils.ConvertFloatInTwoBytes(temp, ref this.initCtrl[29], ref this.initCtrl[30]);


			BraviBexCommand cmd = new BraviBexCommand();

			//------------Command for GM
			cmd.name= BraviBexGlobal.Commands.SetInitControl;
			cmd.command = this.initCtrl;
			cmd.length = 0;
			cmd.module = BraviBexGlobal.Module.Module9063;
			//------------
			
			return this.dataReceiver.AddCommand9063(cmd, BraviBexGlobal.PoolAdding.Always);
		}
    }
}
