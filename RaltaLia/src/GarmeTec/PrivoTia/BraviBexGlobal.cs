namespace RaltaLia.GarmeTec.PrivoTia
{
	/// <summary>
	/// Types shared by the modules (9063, 8960, 8540), their controllers and the instruments.
	/// </summary>
	public static class BraviBexGlobal
	{
		/// <summary>
		/// The index is sent to the firmware as ((int)network + 1) * 0x20.
		/// </summary>
		public enum ACNetwork { Net120_60, Net220_50, Net220_60, Net230_50, Net240_50, Networkno }

		public enum FormFactor { A4, A5 }

		public enum ConnectionState { Disconnected, Connected }

		public enum EncoderEnum { Encoder360 }

		/// <summary>
		/// Instruments receive it as an int (IEmsProxy.UnitsChanged) and cast it back.
		/// </summary>
		public enum UnitsEnum { International, InternationalUS, ImperialUS, ImperialUK }

		public enum NbPhaseEnum { Full }

		/// <summary>
		/// In the order of the metering acquisition settings list.
		/// </summary>
		public enum SamplingWindow { Extended, TwoCycles, EightCycles }

		public enum MeterType { Metering }

		public enum Module { Module9063, Module8960, Module8540 }

		public enum ErrorType
		{
			NO_ERROR,
			RECONNECTION, DECONNECTED, DECONNECTION_9063, DECONNECTION_8960,
			DAI_DEVICE_ID_INVALID, DAI_DEVICE_ID_DIFFERENT,
			METERING_TOO_MANY_INPUTS, METERING_NOT_ENOUGH_SAMPLE, SCOPE_TOO_MANY_CHANNELS,
			CHOPPER_AI1, CHOPPER_AI2, CHOPPER_E4, CHOPPER_I4, CHOPPER_REFINPUT_AI1,
			CHOPPER_FEEDBACK_AI2, CHOPPER_FEEDBACK_E4, CHOPPER_FEEDBACK_I4, CHOPPER_FEEDBACK_E4I4,
			PMSM_AI1, PMSM_AI2, PMSM_AI3, PMSM_AI4, PMSM_E1, PMSM_E4, PMSM_I3, PMSM_I4, PMSM_SYNC,
			THYRISTOR_AI1, THYRISTOR_AI2, THYRISTOR_E3, THYRISTOR_E4, THYRISTOR_I4, THYRISTOR_E3I4,
			SVC_AI1, SVC_E3, SVC_E4, SVC_I3, SVC_I4,
			PWMRECT_E1, PWMRECT_E2, PWMRECT_E3, PWMRECT_E4, PWMRECT_I1, PWMRECT_I2, PWMRECT_I3, PWMRECT_I4,
			STATCOM_E1, STATCOM_E2, STATCOM_E3, STATCOM_E4, STATCOM_I1, STATCOM_I2, STATCOM_I3, STATCOM_I4,
			SYNC_E2, SYNC_E3, SYNC_E4, SYNC_I3, SYNC_I4,
			HOME_AI1, HOME_AI2, HOME_E2, HOME_E3, HOME_E4, HOME_I2, HOME_I3, HOME_I4,
			GENERATOR_E1, GENERATOR_E2, GENERATOR_E3, GENERATOR_E4, GENERATOR_I1, GENERATOR_I2, GENERATOR_I3, GENERATOR_I4,
			DFIG_AI1, DFIG_AI2, DFIG_AI3, DFIG_E4, DFIG_I3, DFIG_I4, DFIG_SYNC,
			THERMISTOR_NOT_CONNECTED, END_CHARGING, BATTERY_ALREADY_FULL, WRONG_BATTERY_SETTINGS
		}

		/// <summary>
		/// Names of the queued commands; the bytes sent are in each command. The receivers
		/// dispatch replies on these values, and LV8540Receiver on the number 71.
		/// </summary>
		public enum Commands
		{
			CloseLVDAM, WatchDog9063, DisableWatchDog, AskFlagForData,
			SetInitTable, SetInitTableForPhasorRef, SetRelayOrEncoderTable, SetInitControl,
			AskScopeData, AskScopeHardData, AskScopeInterrupt, WaitingScopeData,
			AskMeteringData, AskAutoMeteringData, WaitingMeteringData,
			AskHarmonicData, AskHarmonicDataAutomatic, AskPhasorRef, AskPhasorData, AskSeriesCompensationData,
			OpenChopper, CloseChopper, AskChopperData,
			OpenPmsm, ClosePmsm, AskPmsmData,
			OpenGeneratorCtrl, CloseGeneratorCtrl, AskGeneratorCtrlData,
			OpenHomeEnergy, CloseHomeEnergy, AskHomeEnergyData,
			OpenThyristor, CloseThyristor, SetInitThyristor, AskThyristorData,
			OpenSvc, CloseSvc, SetInitSvc, AskSvcData,
			OpenPwmRectifier, ClosePwmRectifier, AskPwmRectifierData,
			OpenStatCom, CloseStatCom, AskStatComData,
			OpenSynchroscope, CloseSynchroscope, AskSynchroscopeData,
			OpenDfig, CloseDfig, AskDfigData,
			Start8960, Close8960, DisableWatchDog8960, SetInit8960, Set8960LanguageAndUnits,
			Ask8960Data, Ask8960Switch, Ask8960Speed, Ask8960Irradiance, Ask8960SpeedsForInertia, Ask8960kVrpm,
			Write8960kVrpm, FlashTorqueValues, SetLookup8960, SetFrictionLookup8960, SetSpeedLut, SetTorqueLut,
			SetFrictionCompensationMode, SetCancelFrictionCompensationMode, SetCopyDefaultFriction, OverwriteFrictionLUT,
			SetInertiaCalibrationMode, SetCancelInertiaCalibrationMode, SetkVrpmCalibrationMode, SetCancelkVrpmCalibrationMode,
			Initialize8540, SetSpeedMode8540, SetTorqueMode8540, StartSpeedForward8540, StartSpeedReverse8540,
			StartTorque8540, StopSpeed8540, StopTorque8540, Set8540Speed, Set8540Torque,
			Ask8540Data = 71
		}

		public enum Instrument
		{
			Scope, Metering, Harmonic, Phasor, SeriesCompensation, Chopper, Pmsm, HomeEnergy, Thyristor, Svc,
			PwmRectifier, StatCom, Synchroscope, Dfig, _8960Ctrl, _8540Ctrl
		}

		/// <summary>
		/// How a command joins a queue: Always appends, IfNotAdded skips an equal queued command,
		/// Replace overwrites the bytes of the queued command of the same name.
		/// </summary>
		public enum PoolAdding { Always, IfNotAdded, Replace }

		public enum InputRangeE { Auto, Low, High }

		public enum InputRangeI { Low, High, HighA4 }

		/// <summary>
		/// The input ranges an instrument asks the host to set (RangeUpdateNeeded): for the SVC,
		/// E3 and E4 high (automatic voltage), E4 high with I3 and I4 low (automatic reactive
		/// power), E4 high (manual), E4 low (a function without firing angle).
		/// </summary>
		public enum RangeSelection { SVCModeOverI, SVCModeFixed, SVCMode, SVCModeWithoutAngle }

		public enum OpeningErrorEnum { NO_ERROR }

		/// <summary>
		/// Index in the interleaved bool[16] of VelleNoController.GetInputEnabled().
		/// </summary>
		public enum MeteringInputEnum { e1, i1, e2, i2, e3, i3, e4, i4, ai1, ai2, ai3, ai4, ai5, ai6, ai7, ai8, COUNT }

		/// <summary>
		/// Instrument identifiers of SetBaseFrequency/GetSampleFrequency.
		/// </summary>
		public enum InstrumentEnum { METER_ID, IFEC_ID, HPF_LPF_RM_ID, COMP_ID }

		/// <summary>
		/// Scope channel sources: Ch1-4 E1-4, Ch5-8 I1-4, LI1-4 E x I, CS1-4 AI1-4, Vs1-4 AI5-8,
		/// Speed (AI7 x AI8), Sync the external trigger.
		/// </summary>
		public static class ScopeSrc
		{
			public const int Ch1 = 1, Ch2 = 2, Ch3 = 3, Ch4 = 4, Ch5 = 5, Ch6 = 6, Ch7 = 7, Ch8 = 8;
			public const int LI1 = 9, LI2 = 10, LI3 = 11, LI4 = 12;
			public const int CS1 = 13, CS2 = 14, CS3 = 15, CS4 = 16;
			public const int Vs1 = 17, Vs2 = 18, Vs3 = 19, Vs4 = 20;
			public const int Speed = 21, Sync = 22;
		}

		/// <summary>
		/// Metering input codes: L1-4 (E1-4) 0-3, CS1-4 (I1-4) 4-7.
		/// </summary>
		public static class Input
		{
			public const int L1 = 0, L2 = 1, L3 = 2, L4 = 3;
			public const int CS1 = 4, CS2 = 5, CS3 = 6, CS4 = 7;
		}

		/// <summary>
		/// Acquisition order (E1,I1,E2,I2,E3,I3,E4,I4,AI1-8) to the E1-4,I1-4,AI1-8 order.
		/// </summary>
		public static int FromAcqToOrg(int input)
		{
			if (input < 8)
				return (input % 2 == 0) ? input / 2 : 4 + input / 2;
			return input;
		}

		public static int FromOrgToAcq(int input)
		{
			if (input < 4)
				return input * 2;
			if (input < 8)
				return (input - 4) * 2 + 1;
			return input;
		}

		public delegate void TransferScopeHandler(float[] data);
		public delegate void TransferPhasorHandler(float[] data);
		public delegate void TransferHarmonicHandler(float[] data);
		public delegate void TransferMeteringHandler(float[] data);
		public delegate void TransferThyristorHandler(float[] data);
		public delegate void TransferSynchroscopeHandler(float[] data);
		public delegate void TransferHomeEnergyHandler(float[] data);
		public delegate void TransferPwmRectifierHandler(float[] data);
		public delegate void TransferSvcHandler(float[] data);
		public delegate void TransferStatComHandler(float[] data);
		public delegate void TransferGeneratorCtrlHandler(float[] data);
		public delegate void TransferPmsmHandler(float[] data);
		public delegate void TransferChopperHandler(float[] data);
		public delegate void TransferDfigHandler(float[] data);
		public delegate void Transfer8960Handler(float[] data);
		public delegate void Transfer8540Handler(float[] data);
	}
}
