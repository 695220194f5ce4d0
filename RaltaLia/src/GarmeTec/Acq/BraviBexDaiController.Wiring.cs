/*
 * Builds the acquisition facade from one main data receiver and two dedicated receivers, hands
 * every function controller the main receiver, and registers each controller back on its receiver
 * so incoming frames reach it. Events raised by the receivers are re-raised from the facade, so
 * callers subscribe here, not to the receivers. Scope and phasor starts run a validation pass
 * first: each function that is currently powered, or opened for the generator, checks the
 * requested inputs, and the first conflict is returned instead of starting. The harmonic checks
 * map the selected 1-based harmonic input to the error code of the function that reserves it.
 */
using System;
using System.Collections;
using RaltaLia.Acq;
using RaltaLia.GarmeTec.PrivoTia;
using RaltaLia.Settings;

namespace RaltaLia.GarmeTec.Acq
{
	/// <summary>
	/// The facade's parts and their wiring: the three receivers, the function controllers, the
	/// events forwarded from the receivers, and the scope, phasor, analog-output and simulation
	/// calls.
	/// </summary>
	internal partial class BraviBexDaiController : MarshalByRefObject, IEmsDaiController, IController, IBufferController
	{
		/// <summary>
		/// The main receiver that every function controller is built with and registered on; the
		/// two receivers after it serve only the 8960 and 8540 controllers.
		/// </summary>
		private LVAcqEmsDaiDataReceiver dataReceiver;
		private LV8960Receiver data8960Receiver;
		private LV8540Receiver data8540Receiver;
		/// <summary>
		/// These two controllers are the only ones built with two receivers: the main one and their
		/// own dedicated one.
		/// </summary>
		private LV8960Controller _8960Controller;
		private LV8540Controller _8540Controller;
		private LVOutputController outputController;
		private LVScopeController scopeController;
		private LVPhasorController phasorController;
		private VelleNoController meteringController;
		private LVSeriesCompensationController seriesCompensationController;
		private LVHomeEnergyController homeEnergyController;
		private LVPwmRectifierController pwmRectifierController;
		private LVSynchroscopeController synchroscopeController;
		private LVStatComController statComController;
		private LVDfigController dfigController;
		/// <summary>
		/// Starts as an empty list.
		/// </summary>
		private ArrayList openingError = new ArrayList();
		private ModuleConnectionMode connectionMode;

		public event BraviBexGlobal.TransferScopeHandler TransferScopeEvent;
		public event BraviBexGlobal.TransferPhasorHandler TransferPhasorEvent;
		public event BraviBexGlobal.TransferHarmonicHandler TransferHarmonicEvent;
		public event BraviBexGlobal.TransferMeteringHandler TransferMeteringEvent;
		public event BraviBexGlobal.TransferThyristorHandler TransferThyristorEvent;
		public event BraviBexGlobal.TransferSynchroscopeHandler TransferSynchroscopeEvent;
		public event BraviBexGlobal.TransferHomeEnergyHandler TransferHomeEnergyEvent;
		public event BraviBexGlobal.TransferPwmRectifierHandler TransferPwmRectifierEvent;
		public event BraviBexGlobal.TransferSvcHandler TransferSvcEvent;
		public event BraviBexGlobal.TransferStatComHandler TransferStatComEvent;
		public event BraviBexGlobal.TransferGeneratorCtrlHandler TransferGeneratorCtrlEvent;
		public event BraviBexGlobal.TransferPmsmHandler TransferPmsmEvent;
		public event BraviBexGlobal.TransferChopperHandler TransferChopperEvent;
		public event BraviBexGlobal.TransferDfigHandler TransferDfigEvent;
		public event BraviBexGlobal.Transfer8960Handler Transfer8960Event;
		public event BraviBexGlobal.Transfer8540Handler Transfer8540Event;

		/// <summary>
		/// The order matters: receivers must exist before the controllers that take them, and
		/// controllers must exist before they are registered on the receivers and before events are
		/// forwarded.
		/// </summary>
		public BraviBexDaiController()
		{
			dataReceiver = new LVAcqEmsDaiDataReceiver();
			data8960Receiver = new LV8960Receiver();
			data8540Receiver = new LV8540Receiver();

			// Every controller gets the same dataReceiver instance, so they all share one
			// acquisition path.
			outputController = new LVOutputController(dataReceiver);
			scopeController = new LVScopeController(dataReceiver);
			phasorController = new LVPhasorController(dataReceiver);
			harmonicController = new LVHarmonicController(dataReceiver);
			meteringController = new VelleNoController(dataReceiver);
			seriesCompensationController = new LVSeriesCompensationController(dataReceiver);
			chopperController = new LVChopperController(dataReceiver);
			pmsmController = new LVPmsmController(dataReceiver);
			generatorController = new LVGeneratorController(dataReceiver);
			homeEnergyController = new LVHomeEnergyController(dataReceiver);
			thyristorController = new LVThyristorController(dataReceiver);
			svcController = new LVSvcController(dataReceiver);
			pwmRectifierController = new LVPwmRectifierController(dataReceiver);
			synchroscopeController = new LVSynchroscopeController(dataReceiver);
			statComController = new LVStatComController(dataReceiver);
			dfigController = new LVDfigController(dataReceiver);
			_8960Controller = new LV8960Controller(dataReceiver, data8960Receiver);
			_8540Controller = new LV8540Controller(dataReceiver, data8540Receiver);

			// Registers each controller on the receiver that built it, which is what lets received
			// data reach it; a controller created above but not set here would get none.
			dataReceiver.SetOutputController(outputController);
			dataReceiver.SetScopeController(scopeController);
			dataReceiver.SetPhasorController(phasorController);
			dataReceiver.SetHarmonicController(harmonicController);
			dataReceiver.SetMeteringController(meteringController);
			dataReceiver.SetSeriesCompensationController(seriesCompensationController);
			dataReceiver.SetChopperController(chopperController);
			dataReceiver.SetPmsmController(pmsmController);
			dataReceiver.SetGeneratorCtrlController(generatorController);
			dataReceiver.SetHomeEnergyController(homeEnergyController);
			dataReceiver.SetThyristorController(thyristorController);
			dataReceiver.SetSvcController(svcController);
			dataReceiver.SetPwmRectifierController(pwmRectifierController);
			dataReceiver.SetSynchroscopeController(synchroscopeController);
			dataReceiver.SetStatComController(statComController);
			dataReceiver.SetDfigController(dfigController);
			// The 8960 and 8540 controllers are registered on their own receivers, not on
			// dataReceiver.
			data8960Receiver.Set8960Controller(_8960Controller);
			data8540Receiver.Set8540Controller(_8540Controller);

			// Each handler reads the facade's event field when it fires, so subscribers added to
			// the facade after construction are reached; with no subscriber the null-conditional
			// call does nothing.
			dataReceiver.TransferScopeEvent += delegate (float[] data) { TransferScopeEvent?.Invoke(data); };
			dataReceiver.TransferPhasorEvent += delegate (float[] data) { TransferPhasorEvent?.Invoke(data); };
			dataReceiver.TransferHarmonicEvent += delegate (float[] data) { TransferHarmonicEvent?.Invoke(data); };
			dataReceiver.TransferMeteringEvent += delegate (float[] data) { TransferMeteringEvent?.Invoke(data); };
			dataReceiver.TransferThyristorEvent += delegate (float[] data) { TransferThyristorEvent?.Invoke(data); };
			dataReceiver.TransferSynchroscopeEvent += delegate (float[] data) { TransferSynchroscopeEvent?.Invoke(data); };
			dataReceiver.TransferHomeEnergyEvent += delegate (float[] data) { TransferHomeEnergyEvent?.Invoke(data); };
			dataReceiver.TransferPwmRectifierEvent += delegate (float[] data) { TransferPwmRectifierEvent?.Invoke(data); };
			dataReceiver.TransferSvcEvent += delegate (float[] data) { TransferSvcEvent?.Invoke(data); };
			dataReceiver.TransferStatComEvent += delegate (float[] data) { TransferStatComEvent?.Invoke(data); };
			dataReceiver.TransferGeneratorCtrlEvent += delegate (float[] data) { TransferGeneratorCtrlEvent?.Invoke(data); };
			dataReceiver.TransferPmsmEvent += delegate (float[] data) { TransferPmsmEvent?.Invoke(data); };
			dataReceiver.TransferChopperEvent += delegate (float[] data) { TransferChopperEvent?.Invoke(data); };
			dataReceiver.TransferDfigEvent += delegate (float[] data) { TransferDfigEvent?.Invoke(data); };
			data8960Receiver.Transfer8960Event += delegate (float[] data) { Transfer8960Event?.Invoke(data); };
			data8540Receiver.Transfer8540Event += delegate (float[] data) { Transfer8540Event?.Invoke(data); };
		}

		/// <summary>
		/// The signal the simulator gives an input (E1-4 0-3, I1-4 4-7, AI1-8 8-15).
		/// </summary>
		public void SetSimulationParameter(int input, BraviBexSignal signal)
		{
			// The index is passed on unchanged; the summary above gives the mapping of 0-15 to
			// inputs.
			dataReceiver.SetSimulationParameter(input, signal);
		}

		/// <summary>
		/// The network is given to the main receiver and the 8960 receiver; the 8540 receiver is
		/// not set here.
		/// </summary>
		public void SetACNetwork(BraviBexGlobal.ACNetwork network)
		{
			dataReceiver.ACNetwork = network;
			data8960Receiver.ACNetwork = network;
		}

		#region Scope
		/// <summary>
		/// When validation finds a conflict the error is returned and the scope controller is never
		/// called, so no acquisition starts.
		/// </summary>
		public BraviBexGlobal.ErrorType SetStartScopeAcq(bool value, int units)
		{
			BraviBexGlobal.ErrorType error = ValidateScopeInputs();
			if (error != BraviBexGlobal.ErrorType.NO_ERROR)
				return error;
			return scopeController.SetStartScopeAcq(value, units);
		}

		/// <summary>
		/// These members pass their arguments straight to the scope controller with no checks of
		/// their own.
		/// </summary>
		public void InterruptScopeAcq() { scopeController.InterruptScopeAcq(); }
		public void SetScopeChInput(int channel, int input) { scopeController.SetScopeChInput(channel, input); }
		public void SetTimeBase(float timeBase) { scopeController.SetTimeBase(timeBase); }
		public void SetScopeTrigType(int type) { scopeController.SetScopeTrigType(type); }
		public void SetScopeTrigSource(int source) { scopeController.SetScopeTrigSource(source); }
		public void SetScopeTrigSourceExt(int source) { scopeController.SetScopeTrigSourceExt(source); }
		public void SetScopeTrigLevel(float level) { scopeController.SetScopeTrigLevel(level); }
		public void SetScopeTrigSlope(int slope) { scopeController.SetScopeTrigSlope(slope); }
		public void SetScopeTrigDelay(int delay) { scopeController.SetScopeTrigDelay(delay); }
		public void SetScopeFiltering(bool filtering) { scopeController.SetScopeFiltering(filtering); }
		public void SetScopePeakDetect(bool peakDetect) { scopeController.SetScopePeakDetect(peakDetect); }

		/// <summary>
		/// The scope inputs are checked against every powered function, in the order of the
		/// metering checks; the first conflict is returned.
		/// </summary>
		private BraviBexGlobal.ErrorType ValidateScopeInputs()
		{
			// Each line runs its validator only when the function is powered, because &&
			// short-circuits; the assignment inside the condition keeps the error so it can be
			// returned at once.
			BraviBexGlobal.ErrorType error = BraviBexGlobal.ErrorType.NO_ERROR;
			if (chopperController.GetChopperPower() && (error = ValidateScopeInputForChopper()) != BraviBexGlobal.ErrorType.NO_ERROR) return error;
			if (pmsmController.GetPmsmPower() && (error = ValidateScopeInputForPmsm()) != BraviBexGlobal.ErrorType.NO_ERROR) return error;
			if (thyristorController.GetThyristorPower() && (error = ValidateScopeInputForThyristor()) != BraviBexGlobal.ErrorType.NO_ERROR) return error;
			if (pwmRectifierController.GetPwmRectifierPower() && (error = ValidateScopeInputForPwmRectifier()) != BraviBexGlobal.ErrorType.NO_ERROR) return error;
			if (synchroscopeController.GetSynchroscopePower() && (error = ValidateScopeInputForSynchroscope()) != BraviBexGlobal.ErrorType.NO_ERROR) return error;
			if (homeEnergyController.GetHomeEnergyPower() && (error = ValidateScopeInputForHomeEnergy()) != BraviBexGlobal.ErrorType.NO_ERROR) return error;
			if (statComController.GetStatComPower() && (error = ValidateScopeInputForStatCom()) != BraviBexGlobal.ErrorType.NO_ERROR) return error;
			if (svcController.GetSvcPower() && (error = ValidateScopeInputForSvc()) != BraviBexGlobal.ErrorType.NO_ERROR) return error;
			// The generator is gated on GeneratorCtrlOpened rather than a power getter like the
			// other functions.
			if (generatorController.GeneratorCtrlOpened && (error = ValidateScopeInputForGenerator()) != BraviBexGlobal.ErrorType.NO_ERROR) return error;
			if (dfigController.GetDfigPower() && (error = ValidateScopeInputForDfig()) != BraviBexGlobal.ErrorType.NO_ERROR) return error;
			// Reached only when no check failed, so error is still NO_ERROR here.
			return error;
		}
		#endregion

		#region Phasor
		public BraviBexGlobal.ErrorType SetStartPhasorAcq(bool value)
		{
			// Same chain and order as ValidateScopeInputs but with the phasor validators; the
			// first conflict returns before the phasor controller is touched.
			BraviBexGlobal.ErrorType error = BraviBexGlobal.ErrorType.NO_ERROR;
			if (chopperController.GetChopperPower() && (error = ValidatePhasorInputForChopper()) != BraviBexGlobal.ErrorType.NO_ERROR) return error;
			if (pmsmController.GetPmsmPower() && (error = ValidatePhasorInputForPmsm()) != BraviBexGlobal.ErrorType.NO_ERROR) return error;
			if (thyristorController.GetThyristorPower() && (error = ValidatePhasorInputForThyristor()) != BraviBexGlobal.ErrorType.NO_ERROR) return error;
			if (pwmRectifierController.GetPwmRectifierPower() && (error = ValidatePhasorInputForPwmRectifier()) != BraviBexGlobal.ErrorType.NO_ERROR) return error;
			if (synchroscopeController.GetSynchroscopePower() && (error = ValidatePhasorInputForSynchroscope()) != BraviBexGlobal.ErrorType.NO_ERROR) return error;
			if (homeEnergyController.GetHomeEnergyPower() && (error = ValidatePhasorInputForHomeEnergy()) != BraviBexGlobal.ErrorType.NO_ERROR) return error;
			if (statComController.GetStatComPower() && (error = ValidatePhasorInputForStatCom()) != BraviBexGlobal.ErrorType.NO_ERROR) return error;
			if (svcController.GetSvcPower() && (error = ValidatePhasorInputForSvc()) != BraviBexGlobal.ErrorType.NO_ERROR) return error;
			if (generatorController.GeneratorCtrlOpened && (error = ValidatePhasorInputForGenerator()) != BraviBexGlobal.ErrorType.NO_ERROR) return error;
			if (dfigController.GetDfigPower() && (error = ValidatePhasorInputForDfig()) != BraviBexGlobal.ErrorType.NO_ERROR) return error;
			if (value)
				phasorController.SetStartPhasorAcq(false);
			return error;
		}

		/// <summary>
		/// Pass-through calls to the phasor controller with no validation.
		/// </summary>
		public void SetPhasorInput(int input, BraviBexPhasor.OnOffEnumPhasor state) { phasorController.SetPhasorInput(input, state); }
		public void SetPhasorRef(int input) { phasorController.SetPhasorRef(input); }
		#endregion

		#region Harmonic inputs (1-based: E1-4 1-4, I1-4 5-8, AI1-4 9-12)
		/// <summary>
		/// Returns the same code on every call and reads no state.
		/// </summary>
		private BraviBexGlobal.ErrorType GetThyristorAI1Error()
		{
			return BraviBexGlobal.ErrorType.THYRISTOR_AI1;
		}

		/// <summary>
		/// The three rectifier types checked by the metering reserve E1-4 and I1-4.
		/// </summary>
		private BraviBexGlobal.ErrorType ValidateHarmonicInputForPwmRectifier()
		{
			// Any type other than the three listed returns NO_ERROR without looking at the
			// selected input.
			BraviBexPwmRectifier.FunctionType type = pwmRectifierController.GetPwmRectifierType();
			if (type != BraviBexPwmRectifier.FunctionType.ThreePhasePWMRectifier && type != BraviBexPwmRectifier.FunctionType.PWMWithBuckBoost
				&& type != BraviBexPwmRectifier.FunctionType.TypeThreePhaseGridTiedSolarInverter)
				return BraviBexGlobal.ErrorType.NO_ERROR;
			// The eight codes are in E1-E4 then I1-I4 order; for example, harmonic input 6 picks
			// index 5, which is PWMRECT_I2.
			return HarmonicInputError(BraviBexGlobal.ErrorType.PWMRECT_E1, BraviBexGlobal.ErrorType.PWMRECT_E2, BraviBexGlobal.ErrorType.PWMRECT_E3, BraviBexGlobal.ErrorType.PWMRECT_E4,
				BraviBexGlobal.ErrorType.PWMRECT_I1, BraviBexGlobal.ErrorType.PWMRECT_I2, BraviBexGlobal.ErrorType.PWMRECT_I3, BraviBexGlobal.ErrorType.PWMRECT_I4);
		}

		/// <summary>
		/// E3 and E4 for every type; PowerMeasurement also E2, I3 and I4.
		/// </summary>
		private BraviBexGlobal.ErrorType ValidateHarmonicInputForSynchroscope()
		{
			// Later assignments overwrite earlier ones, so the E3 and E4 checks below win over the
			// PowerMeasurement result.
			BraviBexGlobal.ErrorType error = BraviBexGlobal.ErrorType.NO_ERROR;
			// NO_ERROR entries leave E1, E3, E4, I1 and I2 free here; for example input 2 gives
			// SYNC_E2 and input 7 gives SYNC_I3.
			if (synchroscopeController.GetSynchroscopeType() == BraviBexSynchroscope.FunctionType.PowerMeasurement)
				error = HarmonicInputError(BraviBexGlobal.ErrorType.NO_ERROR, BraviBexGlobal.ErrorType.SYNC_E2, BraviBexGlobal.ErrorType.NO_ERROR, BraviBexGlobal.ErrorType.NO_ERROR,
					BraviBexGlobal.ErrorType.NO_ERROR, BraviBexGlobal.ErrorType.NO_ERROR, BraviBexGlobal.ErrorType.SYNC_I3, BraviBexGlobal.ErrorType.SYNC_I4);
			// These two checks run for every synchroscope type; the harmonic input is read again
			// for each of them.
			if (harmonicController.GetHarmonicInput() == 3)
				error = BraviBexGlobal.ErrorType.SYNC_E3;
			if (harmonicController.GetHarmonicInput() == 4)
				error = BraviBexGlobal.ErrorType.SYNC_E4;
			return error;
		}

		/// <summary>
		/// E3, E4 and I4 for every type, then the inputs of each type as in the metering check.
		/// </summary>
		private BraviBexGlobal.ErrorType ValidateHarmonicInputForHomeEnergy()
		{
			BraviBexGlobal.ErrorType error = BraviBexGlobal.ErrorType.NO_ERROR;
			// The input is read once and reused by every check in this method.
			int input = harmonicController.GetHarmonicInput();
			switch (homeEnergyController.GetHomeEnergyType())
			{
				case BraviBexHomeEnergy.FunctionType.GridTiedInverter:
					// AI1 and AI2 (inputs 9 and 10) count as reserved only when the matching
					// current control is set to use that analog input.
					if (input == 9 && homeEnergyController.GetHomeEnergyActiveCurrentControl() == BraviBexHomeEnergy.ActiveCurrentControlEnum.AI1)
						error = BraviBexGlobal.ErrorType.HOME_AI1;
					if (input == 10 && homeEnergyController.GetHomeEnergyReactiveCurrentControl() == BraviBexHomeEnergy.ReactiveCurrentControlEnum.AI2)
						error = BraviBexGlobal.ErrorType.HOME_AI2;
					break;
				case BraviBexHomeEnergy.FunctionType.SolarWindPowerInverterHF:
				case BraviBexHomeEnergy.FunctionType.SolarPowerInverterLF:
					// Both solar types share this body, so E2 is checked against the type again to
					// reserve it only for SolarWindPowerInverterHF.
					if (input == 2 && homeEnergyController.GetHomeEnergyType() == BraviBexHomeEnergy.FunctionType.SolarWindPowerInverterHF)
						error = BraviBexGlobal.ErrorType.HOME_E2;
					if (input == 6)
						error = BraviBexGlobal.ErrorType.HOME_I2;
					if (input == 7)
						error = BraviBexGlobal.ErrorType.HOME_I3;
					break;
			}
			// These three run after the switch for every home-energy type; the switch never sets
			// an error for inputs 3, 4 or 8, so nothing it sets is overwritten.
			if (input == 3)
				error = BraviBexGlobal.ErrorType.HOME_E3;
			if (input == 4)
				error = BraviBexGlobal.ErrorType.HOME_E4;
			if (input == 8)
				error = BraviBexGlobal.ErrorType.HOME_I4;
			return error;
		}

		/// <summary>
		/// The StatCom type reserves E1-4 and I1-4.
		/// </summary>
		private BraviBexGlobal.ErrorType ValidateHarmonicInputForStatCom()
		{
			// Any other StatCom type reserves no harmonic input.
			if (statComController.GetStatComType() != BraviBexStatCom.FunctionType.StatCom)
				return BraviBexGlobal.ErrorType.NO_ERROR;
			return HarmonicInputError(BraviBexGlobal.ErrorType.STATCOM_E1, BraviBexGlobal.ErrorType.STATCOM_E2, BraviBexGlobal.ErrorType.STATCOM_E3, BraviBexGlobal.ErrorType.STATCOM_E4,
				BraviBexGlobal.ErrorType.STATCOM_I1, BraviBexGlobal.ErrorType.STATCOM_I2, BraviBexGlobal.ErrorType.STATCOM_I3, BraviBexGlobal.ErrorType.STATCOM_I4);
		}

		/// <summary>
		/// The error given for harmonic input 1-8 (E1-4, I1-4); NO_ERROR for any other input.
		/// </summary>
		private BraviBexGlobal.ErrorType HarmonicInputError(params BraviBexGlobal.ErrorType[] errorForInput)
		{
			// The array is indexed by input - 1, so callers must pass eight codes; for example
			// input 5 gives errorForInput[4], the I1 code.
			int input = harmonicController.GetHarmonicInput();
			// Inputs outside 1-8, such as the analog inputs 9-12, fall through to NO_ERROR, so a
			// caller needing them checks them itself.
			return (input >= 1 && input <= 8) ? errorForInput[input - 1] : BraviBexGlobal.ErrorType.NO_ERROR;
		}
		#endregion

		#region Analog outputs
		/// <summary>
		/// These setters pass their arguments straight to the output controller without checking
		/// the index.
		/// </summary>
		public void SetAnalogOutputFunction(int index, BraviBexAnalogOutput.FunctionType type) { outputController.SetAnalogOutputFunction(index, type); }
		public void SetAnalogOutputWaveform(int index, BraviBexAnalogOutput.Waveform waveform) { outputController.SetAnalogOutputWaveform(index, waveform); }
		public void SetAnalogOuputFrequency(int index, float frequency) { outputController.SetAnalogOuputFrequency(index, frequency); }
		public void SetAnalogOuputAmplitude(int index, float amplitude) { outputController.SetAnalogOuputAmplitude(index, amplitude); }
		public void SetAnalogOutputStartStop(int index, StartStopStatus status) { outputController.SetAnalogOutputStartStop(index, status); }
		public void SetAnalogOutputValue(int index, int value) { outputController.SetAnalogOutputValue(index, value); }
		public void SetAnalogOutputWindSpeedValue(int index, float value) { outputController.SetAnalogOutputWindSpeedValue(index, value); }
		/// <summary>
		/// The limits are read from the data receiver, not from the output controller.
		/// </summary>
		public int GetOutputAOMax(int index) { return dataReceiver.GetOutputAOMax(index); }
		public int GetOutputAOMin(int index) { return dataReceiver.GetOutputAOMin(index); }
		#endregion
	}
}
