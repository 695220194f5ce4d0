/*
 * Serves as the command surface of the acquisition controller and holds almost no state of its
 * own. Each setter, getter, open, close and refresh call goes straight to one per-subsystem
 * controller field (8960, 8540, chopper, PMSM, home energy, generator, synchroscope, DFIG,
 * StatCom, SVC, thyristor, PWM rectifier, metering, harmonic, series compensation) or to one of
 * three data receivers. Real decisions happen only in the three acquisition start methods: they
 * check the inputs of every powered or opened subsystem and the sample-buffer limits before
 * starting. Buffers and connection mode are fanned out to all three receivers, and shutdown runs
 * through CloseLVDAM and Disconnect. Because the class derives from MarshalByRefObject, callers in
 * another application domain reach these methods through a proxy.
 */
using System;
using System.Collections;
using RaltaLia.GarmeTec.PrivoTia;
using RaltaLia.Acq;
using System.Runtime.Remoting;

namespace RaltaLia.GarmeTec.Acq
{

	internal partial class BraviBexDaiController : MarshalByRefObject, IEmsDaiController, IController, IBufferController
	{
		/// <summary>
		/// The 8960 methods from here to SendCustomCmd do no range checking; each passes its
		/// arguments to _8960Controller unchanged, so the calibration int reaches it exactly as the
		/// caller gave it.
		/// </summary>
		public void Set8960NegativeTorqueCalib(int value)
		{
			_8960Controller.Set8960NegativeTorqueCalib(value);
		}

		/// <summary>
		/// Reads the VanePosition property on every call, so the result is whatever _8960Controller
		/// holds at that moment; nothing is cached in this class.
		/// </summary>
		public float Get8960VanePosition()
		{
			return _8960Controller.VanePosition;
		}

		/// <summary>
		/// The four bytes go on in the same order they arrive; no byte is checked or combined here.
		/// </summary>
		public void Set8960LanguageAndUnits(byte language, byte units, byte analogOutputN, byte control)
		{
			_8960Controller.Set8960LanguageAndUnits(language, units, analogOutputN, control);
		}

		/// <summary>
		/// The ref parameters are passed through, so the caller's own variables receive what
		/// _8960Controller writes; any it leaves unassigned keep the values the caller passed in.
		/// </summary>
		public void Get8960LangAndUnits(ref byte language, ref byte units, ref byte nScale, ref byte control)
		{
			_8960Controller.Get8960LangAndUnits(ref language, ref units, ref nScale, ref control);
		}

		/// <summary>
		/// The bool result and the three ref flags all come from one inner call, so they describe
		/// the same moment; unassigned flags keep the caller's values.
		/// </summary>
		public bool Get8960CalibrationState(ref bool calibrated, ref bool compensated, ref bool speedCalibrated)
		{
			return _8960Controller.Get8960CalibrationState(ref calibrated, ref compensated, ref speedCalibrated);
		}

		/// <summary>
		/// Takes no arguments, so whatever command is sent is built entirely inside
		/// _8960Controller.
		/// </summary>
		public void SendCustomCmd()
		{
			_8960Controller.SendCustomCmd();
		}

		/// <summary>
		/// The 8540 methods pass typed BraviBex8540 enum values and floats to _8540Controller with
		/// no conversion or checking here.
		/// </summary>
		public void Set8540Function(BraviBex8540.Function value)
		{
			_8540Controller.Set8540Function(value);
		}

		public void Set8540StartStop(BraviBex8540.Power value)
		{
			_8540Controller.Set8540StartStop(value);
		}

		/// <summary>
		/// Speed and torque floats are not clamped here; out-of-range values reach _8540Controller
		/// unchanged.
		/// </summary>
		public void Set8540Speed(float value)
		{
			_8540Controller.Set8540Speed(value);
		}

		public void Set8540Torque(float value)
		{
			_8540Controller.Set8540Torque(value);
		}

		/// <summary>
		/// Returns nothing, so the caller gets no result from the refresh; only an exception from
		/// _8540Controller would surface here.
		/// </summary>
		public void Refresh8540()
		{
			_8540Controller.Refresh8540();
		}

		/// <summary>
		/// Checks the metering inputs against each active subsystem, then checks the sample-buffer
		/// size, and only starts metering if everything passed. The validation flag gates only the
		/// subsystem checks; the buffer limits below are applied even when validation is false. The
		/// first failing check decides the returned error, and later checks are never reached.
		/// </summary>
		public BraviBexGlobal.ErrorType SetStartMeteringAcq(bool validation)
		{
			// Stays NO_ERROR unless a check below changes it, so with validation false and sizes
			// in range the method starts metering and returns NO_ERROR.
			BraviBexGlobal.ErrorType error = BraviBexGlobal.ErrorType.NO_ERROR;

			// Ten subsystems are tested in a fixed order, starting here with the chopper; an early
			// return means, for example, that a chopper error hides any PMSM error that would have
			// followed.
			if (chopperController.GetChopperPower() && validation)
			{
				error = ValidateMeteringInputForChopper();
				if (error != BraviBexGlobal.ErrorType.NO_ERROR)
					return error;
			}

			if (pmsmController.GetPmsmPower() && validation)
			{
				error = ValidateMeteringInputForPmsm();
				if (error != BraviBexGlobal.ErrorType.NO_ERROR)
					return error;
			}

			if (thyristorController.GetThyristorPower() && validation)
			{
				error = ValidateMeteringInputForThyristor();
				if (error != BraviBexGlobal.ErrorType.NO_ERROR)
						return error;
			}

			if (pwmRectifierController.GetPwmRectifierPower() && validation)
			{
				error = ValidateMeteringInputForPwmRectifier();
				if (error != BraviBexGlobal.ErrorType.NO_ERROR)
						return error;
			}

			// The synchroscope is keyed on SynchroscopeOpened here, whereas SetStartHarmonicAcq
			// keys it on GetSynchroscopePower.
			if (synchroscopeController.SynchroscopeOpened && validation)
			{
				error = ValidateMeteringInputForSynchroscope();
				if (error != BraviBexGlobal.ErrorType.NO_ERROR)
						return error;
			}

			if (homeEnergyController.GetHomeEnergyPower() && validation)
			{
				error = ValidateMeteringInputForHomeEnergy();
				if (error != BraviBexGlobal.ErrorType.NO_ERROR)
					return error;
			}

			if (statComController.GetStatComPower() && validation)
			{
				error = ValidateMeteringInputForStatCom();
				if (error != BraviBexGlobal.ErrorType.NO_ERROR)
					return error;
			}

			if (svcController.GetSvcPower() && validation)
			{
				error = ValidateMeteringInputForSvc();
				if (error != BraviBexGlobal.ErrorType.NO_ERROR)
					return error;
			}

			// The generator is keyed on GeneratorCtrlOpened rather than a power getter, so
			// SetGeneratorCtrlPower does not by itself select this branch from the code shown.
			if (generatorController.GeneratorCtrlOpened && validation)
			{
				error = ValidateMeteringInputForGenerator();
				if (error != BraviBexGlobal.ErrorType.NO_ERROR)
					return error;
			}

			// The DFIG check is the last subsystem test and appears in the metering path only, not
			// in SetStartHarmonicAcq.
			if (dfigController.GetDfigPower() && validation)
			{
				error = ValidateMeteringInputForDfig();
				if (error != BraviBexGlobal.ErrorType.NO_ERROR)
					return error;
			}

			// The product of samples per input and meteringController.NbInput, held in nbInput, is
			// the total sample count compared with 16384. Both values are read at call time, so
			// set them before calling this.
			int nbSamplePerInput = meteringController.GetNbSamplePerInput();
			int nbInput = nbSamplePerInput * meteringController.NbInput;
			// Example: 4096 samples per input across 5 inputs gives 20480, which is over 16384, so
			// the result is METERING_TOO_MANY_INPUTS and metering is not started.
			if (nbInput > 16384)
			{
				error = BraviBexGlobal.ErrorType.METERING_TOO_MANY_INPUTS;
			}
			else
			{
				// The minimum of 2048 samples per input applies only when the total is at most
				// half the limit. Example: 1024 samples across 4 inputs gives 4096, and 8192 is at
				// most 16384, so 1024 < 2048 gives METERING_NOT_ENOUGH_SAMPLE. With 12 inputs the
				// total is 12288, doubling gives 24576, and 1024 samples per input passes.
				if (nbInput * 2 <= 16384)
				{ // Mean that you will have no trigger in your graph if the number of input is too low
					if (nbSamplePerInput < 2048)
					{
						error = BraviBexGlobal.ErrorType.METERING_NOT_ENOUGH_SAMPLE;
					}
				}
			}

			// Start is requested only when every check above passed; a failing check leaves
			// acquisition untouched and just returns the error.
			if (error == BraviBexGlobal.ErrorType.NO_ERROR)
			{
				// Always passes true: this method only starts metering, and the validation
				// argument never reaches meteringController.
				meteringController.SetStartMeteringAcq(true);
			}

			return error;
		}

		/// <summary>
		/// The ArrayList is a reference type, so the same list object goes to meteringController
		/// rather than a copy made here.
		/// </summary>
		public void SetMeteringInputs(int meter, ArrayList inputs)
		{
			meteringController.SetMeteringInputs(meter, inputs);
		}

        /// <summary>
        /// Input ranges go to dataReceiver, not meteringController, so they are separate from the
        /// metering sample settings around them.
        /// </summary>
        public void SetAIInputRange(int index, float min, float max )
        {
            dataReceiver.SetAIInputRange(index, min, max);
        }
        
        /// <summary>
        /// Writes the NbSamplePerInput property, while GetNbSamplePerInput and the start check read
        /// meteringController.GetNbSamplePerInput(); the value read back is whatever that method
        /// returns.
        /// </summary>
        public void SetNbSamplePerInput(int nb)
		{
			meteringController.NbSamplePerInput = nb;
		}

		public int GetNbSamplePerInput()
		{
			return meteringController.GetNbSamplePerInput();
		}

		/// <summary>
		/// Setter and getter both use the SampleFreq property directly, so a value set here is the
		/// one read back by GetSampleFrequency.
		/// </summary>
		public void SetSampleFrequency(float freq)
		{
			meteringController.SampleFreq = freq;
		}

		public float GetSampleFrequency()
		{
			return meteringController.SampleFreq;
		}

		/// <summary>
		/// Unlike the series-compensation version, which writes NbCycles directly, metering cycles
		/// go through a method on meteringController.
		/// </summary>
		public void SetNbCycles(int cycles)
		{
			meteringController.SetNbCycles(cycles);
		}

		/// <summary>
		/// The harmonic settings here are plain calls to harmonicController; none of them is
		/// checked against the subsystem state that SetStartHarmonicAcq tests.
		/// </summary>
		public float GetFundamentalFreq()
		{
			return harmonicController.GetFundamentalFreq();
		}

		public void SetHarmonicInput(int input)
		{
			harmonicController.SetHarmonicInput(input);
		}	

		public void SetFundamentalFreq(float freq)
		{
			harmonicController.SetFundamentalFreq(freq);
		}

		/// <summary>
		/// Checks the harmonic inputs of each active subsystem, then passes value to
		/// harmonicController. There is no validation flag and no sample-count limit, unlike
		/// metering. Nine subsystems are tested, and the checks run whether value is true or false.
		/// </summary>
		public BraviBexGlobal.ErrorType SetStartHarmonicAcq(bool value)
		{
			BraviBexGlobal.ErrorType error = BraviBexGlobal.ErrorType.NO_ERROR;
			// The first failing subsystem returns at once, so later subsystems are not checked and
			// harmonic acquisition is left unchanged.
			if (chopperController.GetChopperPower())
			{
				error = ValidateHarmonicInputForChopper();
				if (error != BraviBexGlobal.ErrorType.NO_ERROR)
					return error;
			}

			if (pmsmController.GetPmsmPower())
			{
				error = ValidateHarmonicInputForPmsm();
				if (error != BraviBexGlobal.ErrorType.NO_ERROR)
					return error;
			}

			if (thyristorController.GetThyristorPower())
			{
				error = ValidateHarmonicInputForThyristor();
				if (error != BraviBexGlobal.ErrorType.NO_ERROR)
					return error;
			}

			if (pwmRectifierController.GetPwmRectifierPower())
			{
				error = ValidateHarmonicInputForPwmRectifier();
				if (error != BraviBexGlobal.ErrorType.NO_ERROR)
					return error;
			}

			// The synchroscope is keyed on GetSynchroscopePower here, not on SynchroscopeOpened as
			// in the metering path.
			if (synchroscopeController.GetSynchroscopePower())
			{
				error = ValidateHarmonicInputForSynchroscope();
				if (error != BraviBexGlobal.ErrorType.NO_ERROR)
					return error;
			}

			if (homeEnergyController.GetHomeEnergyPower())
			{
				error = ValidateHarmonicInputForHomeEnergy();
				if (error != BraviBexGlobal.ErrorType.NO_ERROR)
					return error;
			}

			if (statComController.GetStatComPower())
			{
				error = ValidateHarmonicInputForStatCom();
				if (error != BraviBexGlobal.ErrorType.NO_ERROR)
					return error;
			}

			if (svcController.GetSvcPower())
			{
				error = ValidateHarmonicInputForSvc();
				if (error != BraviBexGlobal.ErrorType.NO_ERROR)
					return error;
			}

			// Like the metering path, the generator is keyed on GeneratorCtrlOpened rather than on
			// a power getter.
			if (generatorController.GeneratorCtrlOpened)
			{
				error = ValidateHarmonicInputForGenerator();
				if (error != BraviBexGlobal.ErrorType.NO_ERROR)
					return error;
			}

			// Reached only when every active subsystem passed, so value (start or stop) is
			// forwarded as given.
			harmonicController.SetStartHarmonicAcq(value);

			// Always NO_ERROR at this point, because every failing path has already returned.
			return error;
		}

		/// <summary>
		/// The frequency type is an int passed unchanged; its meaning is defined by
		/// harmonicController.
		/// </summary>
		public void SetFundamentalFreqType(int type)
		{
			harmonicController.SetFundamentalFreqType(type);
		}	

		/// <summary>
		/// Applies the same 16384 buffer rules as metering to seriesCompensationController, but no
		/// subsystem checks, and reuses the METERING error codes for its failures.
		/// </summary>
		public BraviBexGlobal.ErrorType SetStartSCAcq(bool value)
		{
			BraviBexGlobal.ErrorType error = BraviBexGlobal.ErrorType.NO_ERROR;
			// Reads the NbSamplePerInput property directly, the same property that
			// SetSCNbSamplePerInput writes, so the check sees exactly the last value set.
			int nbSamplePerInput = seriesCompensationController.NbSamplePerInput;
			int nbInput = nbSamplePerInput * seriesCompensationController.NbInput;
			// Example: 8192 samples per input across 3 inputs gives 24576, over 16384, so the
			// result is METERING_TOO_MANY_INPUTS.
			if (nbInput > 16384)
			{
				error = BraviBexGlobal.ErrorType.METERING_TOO_MANY_INPUTS;
			}
			else
			{
				// Example: 2048 samples across 4 inputs gives 8192, and doubling gives 16384,
				// which is not over the limit; 2048 is not below 2048, so the check passes.
				if (nbInput * 2 <= 16384)
				{ // Mean that you will have no trigger in your graph if the number of input is too low
					if (nbSamplePerInput < 2048)
					{
						error = BraviBexGlobal.ErrorType.METERING_NOT_ENOUGH_SAMPLE;
					}
				}
			}

			// Unlike metering, which always passes true, this forwards value, so the same method
			// also stops series-compensation acquisition when the sizes are valid.
			if (error == BraviBexGlobal.ErrorType.NO_ERROR)
			{
				seriesCompensationController.SetStartSCAcq(value);
			}

			return error;
		}

		/// <summary>
		/// The same ArrayList object goes to seriesCompensationController; nothing here checks
		/// meter against the list.
		/// </summary>
		public void SetSCInputs(int meter, ArrayList inputs)
		{
			seriesCompensationController.SetSCInputs(meter, inputs);
		}

		/// <summary>
		/// The series-compensation sample count, frequency and cycles are plain properties on
		/// seriesCompensationController, so each getter returns exactly what the matching setter
		/// stored.
		/// </summary>
		public void SetSCNbSamplePerInput(int nb)
		{
			seriesCompensationController.NbSamplePerInput = nb;
		}

		public int GetSCNbSamplePerInput()
		{
			return seriesCompensationController.NbSamplePerInput;
		}

		public void SetSCSampleFrequency(float freq)
		{
			seriesCompensationController.SampleFreq = freq;
		}

		public float GetSCSampleFrequency()
		{
			return seriesCompensationController.SampleFreq;
		}

		public void SetSCNbCycles(int cycles)
		{
			seriesCompensationController.NbCycles = cycles;
		}

		/// <summary>
		/// The StatCom setters forward typed enums and floats to statComController with no checks
		/// here.
		/// </summary>
		public void SetStatComType(BraviBexStatCom.FunctionType statComType)
		{
			statComController.SetStatComType(statComType);
		}

		/// <summary>
		/// The power flag set here is what SetStartMeteringAcq and SetStartHarmonicAcq read through
		/// GetStatComPower to decide whether StatCom inputs are validated.
		/// </summary>
		public void SetStatComPower(bool power)
		{
			statComController.SetStatComPower(power);
		}

		public void SetStatComControlMode(BraviBexStatCom.CtrlMode ctrlMode)
		{
			statComController.SetStatComControlMode(ctrlMode);
		}

		public void SetStatComVdcRefCommand(float vdcRefCommand)
		{
			statComController.SetStatComVdcRefCommand(vdcRefCommand);
		}

		public void SetStatComVacRefCommand(float vacRefCommand)
		{
			statComController.SetStatComVacRefCommand(vacRefCommand);
		}

		public void SetStatComIqRef(float iqRef)
		{
			statComController.SetStatComIqRef(iqRef);
		}

		/// <summary>
		/// Takes an int, unlike the float gains that follow.
		/// </summary>
		public void SetStatComPhaseAjuster(int phaseAjuster)
		{
			statComController.SetStatComPhaseAjuster(phaseAjuster);
		}

		/// <summary>
		/// The active, reactive, DC bus and AC bus gains come in Kp/Ki pairs, each sent as its own
		/// call.
		/// </summary>
		public void SetStatComActiveCurrentKp(float activeCurrentKp)
		{
			statComController.SetStatComActiveCurrentKp(activeCurrentKp);
		}

		public void SetStatComActiveCurrentKi(float activeCurrentKi)
		{
			statComController.SetStatComActiveCurrentKi(activeCurrentKi);
		}

		public void SetStatComReactiveCurrentKp(float reactiveCurrentKp)
		{
			statComController.SetStatComReactiveCurrentKp(reactiveCurrentKp);
		}

		public void SetStatComReactiveCurrentKi(float reactiveCurrentKi)
		{
			statComController.SetStatComReactiveCurrentKi(reactiveCurrentKi);
		}
		
		public void SetStatComDCBusVoltageKp(float value)
		{
			statComController.SetStatComDCBusVoltageKp(value);
		}

		public void SetStatComDCBusVoltageKi(float value)
		{
			statComController.SetStatComDCBusVoltageKi(value);
		}

		public void SetStatComACBusVoltageKp(float value)
		{
			statComController.SetStatComACBusVoltageKp(value);
		}

		public void SetStatComACBusVoltageKi(float value)
		{
			statComController.SetStatComACBusVoltageKi(value);
		}

		/// <summary>
		/// Returns nothing, so the caller gets no result from the refresh.
		/// </summary>
		public void RefreshStatCom()
		{
			statComController.RefreshStatCom();
		}
	
		/// <summary>
		/// The chopper methods forward to chopperController; getters return whatever it holds, so a
		/// set followed by a get reflects its state, not a copy kept here.
		/// </summary>
		public void SetChopperType(BraviBexChopper.FunctionType type)
		{
			chopperController.SetChopperType(type);
		}

		public BraviBexChopper.FunctionType GetChopperType()
		{
			return chopperController.GetChopperType();
		}

		/// <summary>
		/// Switching frequency and output frequency are separate settings, each with its own call.
		/// </summary>
		public void SetChopperSwitchingFrequency(float frequency)
		{
			chopperController.SetChopperSwitchingFrequency(frequency);
		}

		public void SetChopperDutyCycle(float dutyCycle)
		{
			chopperController.SetChopperDutyCycle(dutyCycle);
		}

		public BraviBexChopper.FrequencyControlEnum GetChopperFrequencyControl()
		{
			return chopperController.GetChopperFrequencyControl();
		}

		public void SetChopperFrequencyControl(BraviBexChopper.FrequencyControlEnum frequencyControl)
		{
			chopperController.SetChopperFrequencyControl(frequencyControl);
		}

		public void SetChopperFrequency(float frequency)
		{
			chopperController.SetChopperFrequency(frequency);
		}

		public BraviBexChopper.VoltageControlEnum GetChopperVoltageControl()
		{
			return chopperController.GetChopperVoltageControl();
		}

		public void SetChopperVoltageControl(BraviBexChopper.VoltageControlEnum voltageControl)
		{
			chopperController.SetChopperVoltageControl(voltageControl);
		}

		public void SetChopperVoltage(float voltage)
		{
			chopperController.SetChopperVoltage(voltage);
		}

		public void SetChopperKneeVoltage(float voltage)
		{
			chopperController.SetChopperKneeVoltage(voltage);
		}

		public void SetChopperKneeFrequency(float frequency)
		{
			chopperController.SetChopperKneeFrequency(frequency);
		}

		public void SetChopperModulationType(BraviBexChopper.ModulationTypeEnum modulationType)
		{
			chopperController.SetChopperModulationType(modulationType);
		}

		public void SetChopperOutput1P(BraviBexChopper.QState ch1P)
		{
			chopperController.SetChopperOutput1P(ch1P);
		}

		public void SetChopperOutput1N(BraviBexChopper.QState ch1N)
		{
			chopperController.SetChopperOutput1N(ch1N);
		}

		public void SetChopperOutput2P(BraviBexChopper.QState ch2P)
		{
			chopperController.SetChopperOutput2P(ch2P);
		}

		public void SetChopperOutput2N(BraviBexChopper.QState ch2N)
		{
			chopperController.SetChopperOutput2N(ch2N);
		}

		public void SetChopperOutput3P(BraviBexChopper.QState ch3P)
		{
			chopperController.SetChopperOutput3P(ch3P);
		}

		public void SetChopperOutput3N(BraviBexChopper.QState ch3N)
		{
			chopperController.SetChopperOutput3N(ch3N);
		}

		/// <summary>
		/// This flag is what both start methods read through GetChopperPower to decide whether
		/// chopper inputs are validated.
		/// </summary>
		public void SetChopperPower(bool power)
		{
			chopperController.SetChopperPower(power);
		}

		public bool GetChopperPower()
		{
			return chopperController.GetChopperPower();
		}

		/// <summary>
		/// Read-only view of ChopperOpened; the start methods key the chopper on its power flag,
		/// not on this property.
		/// </summary>
		public bool ChopperOpened
		{
			get { return chopperController.ChopperOpened; }
		}

		public void SetChopperRefInput(BraviBexChopper.ReferenceInputEnum refInput)
		{
			chopperController.SetChopperRefInput(refInput);
		}

		public BraviBexChopper.ReferenceInputEnum GetChopperRefInput()
		{
			return chopperController.GetChopperRefInput();
		}

		public void SetChopperReference(float reference)
		{
			chopperController.SetChopperReference(reference);
		}

		public void SetChopperSpeedCommand(float speedCommand)
		{
			chopperController.SetChopperSpeedCommand(speedCommand);
		}

		public void SetChopperPulleyRatio(BraviBexChopper.PulleyRatio value)
		{
			chopperController.SetChopperPulleyRatio(value);
		}

		/// <summary>
		/// Passes an int, unlike most chopper settings, which are floats.
		/// </summary>
		public void SetChopperFC(int fc)
		{
			chopperController.SetChopperFC(fc);
		}

		public void SetChopperCurrentLimit(float value)
		{
			chopperController.SetChopperCurrentLimit(value);
		}

		public void SetChopperKp(float kp)
		{
			chopperController.SetChopperKp(kp);
		}

		public void SetChopperKi(float ki)
		{
			chopperController.SetChopperKi(ki);
		}

		public void SetChopperCurrentControlKp(float value)
		{
			chopperController.SetChopperCurrentControlKp(value);
		}

		public void SetChopperCurrentControlKi(float value)
		{
			chopperController.SetChopperCurrentControlKi(value);
		}

		public void SetChopperFeedbackRange(BraviBexChopper.FeedbackRange value)
		{
			chopperController.SetChopperFeedbackRange(value);
		}

		public void SetChopperFeedback(BraviBexChopper.FeedbackEnum feedback)
		{
			chopperController.SetChopperFeedback(feedback);
		}

		public BraviBexChopper.FeedbackEnum GetChopperFeedback()
		{
			return chopperController.GetChopperFeedback();
		}

		/// <summary>
		/// The feedback maximum is set separately from the feedback source and range above.
		/// </summary>
		public void SetChopperFeedbackMax(float fbMax)
		{
			chopperController.SetChopperFeedbackMax(fbMax);
		}

		public void SetChopperAccelerationRamp(float ramp)
		{
			chopperController.SetChopperAccelerationRamp(ramp);
		}

		public void SetChopperDecelerationRamp(float ramp)
		{
			chopperController.SetChopperDecelerationRamp(ramp);
		}

		public void SetChopperRotation(BraviBexChopper.RotationEnum rotation)
		{
			chopperController.SetChopperRotation(rotation);
		}

		public void SetChopperCurrentCmd(float value)
		{
			chopperController.SetChopperCurrentCmd(value);
		}

		/// <summary>
		/// The peak output voltage and DC bus cut-off frequency are ints, unlike the float voltage
		/// settings above.
		/// </summary>
		public void SetChopperPeakOutputVoltage(int voltage)
		{
			chopperController.SetChopperPeakOutputVoltage(voltage);
		}

		public void SetChopperDCBusCutOffFreq(int value)
		{
			chopperController.SetChopperDCBusCutOffFreq(value);
		}

		/// <summary>
		/// Returns nothing, so the caller gets no result from the refresh.
		/// </summary>
		public void RefreshChopper()
		{
			chopperController.RefreshChopper();
		}

		/// <summary>
		/// The PMSM setters forward to pmsmController with no checks here; none of them returns a
		/// value.
		/// </summary>
		public void SetPmsmType(BraviBexPmsm.FunctionType pmsmType)
		{
			pmsmController.SetPmsmType(pmsmType);
		}

		public void SetPmsmSwitchingFrequency(float frequency)
		{
			pmsmController.SetPmsmSwitchingFrequency(frequency);
		}

		public void SetPmsmDutyCycle(float dutyCycle)
		{
			pmsmController.SetPmsmDutyCycle(dutyCycle);
		}

		public void SetPmsmFrequencyControl(BraviBexPmsm.FrequencyControlEnum value)
		{
			pmsmController.SetPmsmFrequencyControl(value);
		}

		public void SetPmsmFrequency(float frequency)
		{
			pmsmController.SetPmsmFrequency(frequency);
		}

		public void SetPmsmKneeVoltage(float voltage)
		{
			pmsmController.SetPmsmKneeVoltage(voltage);
		}

		public void SetPmsmKneeFrequency(float frequency)
		{
			pmsmController.SetPmsmKneeFrequency(frequency);
		}

		public void SetPmsmBoostVoltage(float voltage)
		{
			pmsmController.SetPmsmBoostVoltage(voltage);
		}

		public void SetPmsmOutput1P(BraviBexPmsm.QState ch1P)
		{
			pmsmController.SetPmsmOutput1P(ch1P);
		}

		public void SetPmsmOutput1N(BraviBexPmsm.QState ch1N)
		{
			pmsmController.SetPmsmOutput1N(ch1N);
		}

		public void SetPmsmOutput2P(BraviBexPmsm.QState ch2P)
		{
			pmsmController.SetPmsmOutput2P(ch2P);
		}

		public void SetPmsmOutput2N(BraviBexPmsm.QState ch2N)
		{
			pmsmController.SetPmsmOutput2N(ch2N);
		}

		public void SetPmsmOutput3P(BraviBexPmsm.QState ch3P)
		{
			pmsmController.SetPmsmOutput3P(ch3P);
		}

		public void SetPmsmOutput3N(BraviBexPmsm.QState ch3N)
		{
			pmsmController.SetPmsmOutput3N(ch3N);
		}

		/// <summary>
		/// Both start methods read this flag through GetPmsmPower to decide whether PMSM inputs are
		/// validated.
		/// </summary>
		public void SetPmsmPower(bool power)
		{
			pmsmController.SetPmsmPower(power);
		}

		public void SetPmsmAccelerationRamp(float ramp)
		{
			pmsmController.SetPmsmAccelerationRamp(ramp);
		}

		public void SetPmsmDecelerationRamp(float ramp)
		{
			pmsmController.SetPmsmDecelerationRamp(ramp);
		}

		public void SetPmsmControlMode(BraviBexPmsm.ControlModeEnum value)
		{
			pmsmController.SetPmsmControlMode(value);
		}

		public void SetPmsmPhaseSequence(BraviBexPmsm.PhaseSequenceEnum value)
		{
			pmsmController.SetPmsmPhaseSequence(value);
		}

		public void SetPmsmMPPTracker(BraviBexPmsm.MPPTrackerEnum value)
		{
			pmsmController.SetPmsmMPPTracker(value);
		}

		public void SetPmsmTipSpeed(float value)
		{
			pmsmController.SetPmsmTipSpeed(value);
		}

		public void SetPmsmTurbineDiameter(float value)
		{
			pmsmController.SetPmsmTurbineDiameter(value);
		}

		public void SetPmsmTotalGearRatio(float value)
		{
			pmsmController.SetPmsmTotalGearRatio(value);
		}

		public void SetPmsmCommandInput(BraviBexPmsm.CommandInputEnum value)
		{
			pmsmController.SetPmsmCommandInput(value);
		}

		/// <summary>
		/// The speed command is an int here, while the chopper speed command is a float.
		/// </summary>
		public void SetPmsmSpeedCommand(int value)
		{
			pmsmController.SetPmsmSpeedCommand(value);
		}

		public void SetPmsmSpeedKp(float value)
		{
			pmsmController.SetPmsmSpeedKp(value);
		}

		public void SetPmsmSpeedKi(float value)
		{
			pmsmController.SetPmsmSpeedKi(value);
		}

		/// <summary>
		/// The Iq and Id setpoints are sent by separate calls.
		/// </summary>
		public void SetPmsmIq(float value)
		{
			pmsmController.SetPmsmIq(value);
		}

		public void SetPmsmId(float value)
		{
			pmsmController.SetPmsmId(value);
		}

		public void SetPmsmFluxKp(float value)
		{
			pmsmController.SetPmsmFluxKp(value);
		}

		public void SetPmsmFluxKi(float value)
		{
			pmsmController.SetPmsmFluxKi(value);
		}

		public void SetPmsmTorqueKp(float value)
		{
			pmsmController.SetPmsmTorqueKp(value);
		}

		public void SetPmsmTorqueKi(float value)
		{
			pmsmController.SetPmsmTorqueKi(value);
		}

		/// <summary>
		/// Returns nothing, so the caller gets no result from the refresh.
		/// </summary>
		public void RefreshPmsm()
		{
			pmsmController.RefreshPmsm();
		}

		/// <summary>
		/// The home energy methods forward to homeEnergyController; the getters return its current
		/// values.
		/// </summary>
		public void SetHomeEnergyType(BraviBexHomeEnergy.FunctionType type)
		{
			homeEnergyController.SetHomeEnergyType(type);
		}

		public BraviBexHomeEnergy.FunctionType GetHomeEnergyType()
		{
			return homeEnergyController.GetHomeEnergyType();
		}

		public void SetHomeEnergyMPPTracker(BraviBexHomeEnergy.MPPTrackerEnum source)
		{
			homeEnergyController.SetHomeEnergyMPPTracker(source);
		}

		public void SetHomeEnergyOutput1P(BraviBexHomeEnergy.QState ch1P)
		{
			homeEnergyController.SetHomeEnergyOutput1P(ch1P);
		}

		public void SetHomeEnergyOutput1N(BraviBexHomeEnergy.QState ch1N)
		{
			homeEnergyController.SetHomeEnergyOutput1N(ch1N);
		}

		public void SetHomeEnergyOutput2P(BraviBexHomeEnergy.QState ch2P)
		{
			homeEnergyController.SetHomeEnergyOutput2P(ch2P);
		}

		public void SetHomeEnergyOutput2N(BraviBexHomeEnergy.QState ch2N)
		{
			homeEnergyController.SetHomeEnergyOutput2N(ch2N);
		}

		public void SetHomeEnergyOutput3P(BraviBexHomeEnergy.QState ch3P)
		{
			homeEnergyController.SetHomeEnergyOutput3P(ch3P);
		}

		public void SetHomeEnergyOutput3N(BraviBexHomeEnergy.QState ch3N)
		{
			homeEnergyController.SetHomeEnergyOutput3N(ch3N);
		}

		/// <summary>
		/// Both start methods read this flag through GetHomeEnergyPower to decide whether home
		/// energy inputs are validated.
		/// </summary>
		public void SetHomeEnergyPower(bool power)
		{
			homeEnergyController.SetHomeEnergyPower(power);
		}

		public bool GetHomeEnergyPower()
		{
			return homeEnergyController.GetHomeEnergyPower();
		}

		/// <summary>
		/// Read-only; the start methods key home energy on its power flag, not on this property.
		/// </summary>
		public bool HomeEnergyOpened
		{
			get { return homeEnergyController.HomeEnergyOpened; }
		}

		public BraviBexHomeEnergy.ActiveCurrentControlEnum GetHomeEnergyActiveCurrentControl()
		{
			return homeEnergyController.GetHomeEnergyActiveCurrentControl();
		}

		public void SetHomeEnergyActiveCurrentControl(BraviBexHomeEnergy.ActiveCurrentControlEnum activeCurrentControl)
		{
			homeEnergyController.SetHomeEnergyActiveCurrentControl(activeCurrentControl);
		}

		public void SetHomeEnergyActiveCurrentCommand(float activeCurrentCommand)
		{
			homeEnergyController.SetHomeEnergyActiveCurrentCommand(activeCurrentCommand);
		}

		public BraviBexHomeEnergy.ReactiveCurrentControlEnum GetHomeEnergyReactiveCurrentControl()
		{
			return homeEnergyController.GetHomeEnergyReactiveCurrentControl();
		}

		public void SetHomeEnergyReactiveCurrentControl(BraviBexHomeEnergy.ReactiveCurrentControlEnum reactiveCurrentControl)
		{
			homeEnergyController.SetHomeEnergyReactiveCurrentControl(reactiveCurrentControl);
		}

		public void SetHomeEnergyReactiveCurrentCommand(float reactiveCurrentCommand)
		{
			homeEnergyController.SetHomeEnergyReactiveCurrentCommand(reactiveCurrentCommand);
		}

		public void SetHomeEnergyKp(float kp)
		{
			homeEnergyController.SetHomeEnergyKp(kp);
		}

		public void SetHomeEnergyKi(float ki)
		{
			homeEnergyController.SetHomeEnergyKi(ki);
		}

		public void SetHomeEnergyFFCoeffCosCommand(float ffCoeffCosCommand)
		{
			homeEnergyController.SetHomeEnergyFFCoeffCosCommand(ffCoeffCosCommand);
		}

		public void SetHomeEnergyFFCoeffSinCommand(float ffCoeffSinCommand)
		{
			homeEnergyController.SetHomeEnergyFFCoeffSinCommand(ffCoeffSinCommand);
		}

		public void SetHomeEnergyDCBusVoltageCmd(float voltage)
		{
			homeEnergyController.SetHomeEnergyDCBusVoltageCmd(voltage);
		}

		public void SetHomeEnergyDCVoltageKp(float value)
		{
			homeEnergyController.SetHomeEnergyDCVoltageKp(value);
		}

		public void SetHomeEnergyDCVoltageKi(float value)
		{
			homeEnergyController.SetHomeEnergyDCVoltageKi(value);
		}

		/// <summary>
		/// Passes an int, while the power limit, frequency and battery voltage below are floats.
		/// </summary>
		public void SetHomeEnergyPeakOutputVoltage(int voltage)
		{
			homeEnergyController.SetHomeEnergyPeakOutputVoltage(voltage);
		}

		public void SetHomeEnergyOutputPowerLimit(float power)
		{
			homeEnergyController.SetHomeEnergyOutputPowerLimit(power);
		}

		public void SetHomeEnergyOutputFrequency(float frequency)
		{
			homeEnergyController.SetHomeEnergyOutputFrequency(frequency);
		}

		public void SetHomeEnergyBatteryMinimumVoltage(float voltage)
		{
			homeEnergyController.SetHomeEnergyBatteryMinimumVoltage(voltage);
		}

		public void SetHomeEnergyDCBusCutOffFreq(int value)
		{
			homeEnergyController.SetHomeEnergyDCBusCutOffFreq(value);
		}

		/// <summary>
		/// Returns nothing, so the caller gets no result from the refresh.
		/// </summary>
		public void RefreshHomeEnergy()
		{
			homeEnergyController.RefreshHomeEnergy();
		}

		/// <summary>
		/// The generator setters forward to generatorController without checks and return nothing.
		/// </summary>
		public void SetGeneratorCtrlType(BraviBexGeneratorCtrl.FunctionType generatorCtrlType)
		{
			generatorController.SetGeneratorCtrlType(generatorCtrlType);
		}

		/// <summary>
		/// Both start methods test GeneratorCtrlOpened rather than a power getter when deciding
		/// whether generator inputs are validated.
		/// </summary>
		public void SetGeneratorCtrlPower(bool power)
		{
			generatorController.SetGeneratorCtrlPower(power);
		}
		
		public void SetGeneratorCtrlNominalVoltage(float nominalVoltage)
		{
			generatorController.SetGeneratorCtrlNominalVoltage(nominalVoltage);
		}

		public void SetGeneratorCtrlLiveBusVoltageThreshold(float liveBusVoltageThreshold)
		{
			generatorController.SetGeneratorCtrlLiveBusVoltageThreshold(liveBusVoltageThreshold);
		}

		public void SetGeneratorCtrlVoltageDifference(float voltageDifference)
		{
			generatorController.SetGeneratorCtrlVoltageDifference(voltageDifference);
		}

		public void SetGeneratorCtrlFrequencyDifference(float frequencyDifference)
		{
			generatorController.SetGeneratorCtrlFrequencyDifference(frequencyDifference);
		}

		public void SetGeneratorCtrlPhaseDifference(float phaseDifference)
		{
			generatorController.SetGeneratorCtrlPhaseDifference(phaseDifference);
		}

		public void SetGeneratorCtrlCBOperateTime(float cbOperateTime)
		{
			generatorController.SetGeneratorCtrlCBOperateTime(cbOperateTime);
		}

		public void SetGeneratorCtrlRelayOutput(BraviBexGeneratorCtrl.RelayOutputEnum relayOutput)
		{
			generatorController.SetGeneratorCtrlRelayOutput(relayOutput);
		}
		
		public void SetGeneratorCtrlDeadBusVoltageThreshold(float deadBusVoltageThreshold)
		{
			generatorController.SetGeneratorCtrlDeadBusVoltageThreshold(deadBusVoltageThreshold);
		}

		public void SetGeneratorCtrlDeadTime(float deadTime)
		{
			generatorController.SetGeneratorCtrlDeadTime(deadTime);
		}

		public void SetGeneratorCtrlGeneratorVoltageCommand(float generatorVoltageCommand)
		{
			generatorController.SetGeneratorCtrlGeneratorVoltageCommand(generatorVoltageCommand);
		}

		public void SetGeneratorCtrlVoltageDroop(float voltageDroop)
		{
			generatorController.SetGeneratorCtrlVoltageDroop(voltageDroop);
		}

		public void SetGeneratorCtrlVoltageRamp(float voltageRamp)
		{
			generatorController.SetGeneratorCtrlVoltageRamp(voltageRamp);
		}

		/// <summary>
		/// The excitation control mode and the governor control mode further down are separate
		/// enums, each with its own setter.
		/// </summary>
		public void SetGeneratorCtrlControlMode(BraviBexGeneratorCtrl.ControlModeEnum controlMode)
		{
			generatorController.SetGeneratorCtrlControlMode(controlMode);
		}

		public void SetGeneratorCtrlFiringAngle(float firingAngle)
		{
			generatorController.SetGeneratorCtrlFiringAngle(firingAngle);
		}

		public void SetGeneratorCtrlMinFiringAngleLimit(float minFiringAngleLimit)
		{
			generatorController.SetGeneratorCtrlMinFiringAngleLimit(minFiringAngleLimit);
		}

		public void SetGeneratorCtrlMaxFiringAngleLimit(float maxFiringAngleLimit)
		{
			generatorController.SetGeneratorCtrlMaxFiringAngleLimit(maxFiringAngleLimit);
		}

		public void SetGeneratorCtrlVoltageKp(float voltageKp)
		{
			generatorController.SetGeneratorCtrlVoltageKp(voltageKp);
		}

		public void SetGeneratorCtrlVoltageKi(float voltageKi)
		{
			generatorController.SetGeneratorCtrlVoltageKi(voltageKi);
		}

		public void SetGeneratorCtrlGovControlMode(BraviBexGeneratorCtrl.GovControlModeEnum govControlMode)
		{
			generatorController.SetGeneratorCtrlGovControlMode(govControlMode);
		}

		public void SetGeneratorCtrlSpeedCommand(float speedCommand)
		{
			generatorController.SetGeneratorCtrlSpeedCommand(speedCommand);
		}

		public void SetGeneratorCtrlSpeedDroop(float speedDroop)
		{
			generatorController.SetGeneratorCtrlSpeedDroop(speedDroop);
		}

		public void SetGeneratorCtrlAcceleration(float acceleration)
		{
			generatorController.SetGeneratorCtrlAcceleration(acceleration);
		}

		/// <summary>
		/// The governor gains are sent one by one, so a partly updated set exists between calls.
		/// </summary>
		public void SetGeneratorCtrlKp(float kp)
		{
			generatorController.SetGeneratorCtrlKp(kp);
		}

		public void SetGeneratorCtrlKi(float ki)
		{
			generatorController.SetGeneratorCtrlKi(ki);
		}

		public void SetGeneratorCtrlKd(float kd)
		{
			generatorController.SetGeneratorCtrlKd(kd);
		}
			
		/// <summary>
		/// The only Refresh method that takes an argument: the PoolAdding value goes to
		/// generatorController unchanged.
		/// </summary>
		public void RefreshGeneratorCtrl(BraviBexGlobal.PoolAdding poolAdding)
		{
			generatorController.RefreshGeneratorCtrl(poolAdding);
		}

		/// <summary>
		/// The synchroscope setters forward to synchroscopeController; only SetSynchroscopePower
		/// returns a result.
		/// </summary>
		public void SetSynchroscopeType(BraviBexSynchroscope.FunctionType synchroscopeType)
		{
			synchroscopeController.SetSynchroscopeType(synchroscopeType);
		}

		public void SetSynchroscopeNominalVoltage(float nominalVoltage)
		{
			synchroscopeController.SetSynchroscopeNominalVoltage(nominalVoltage);
		}

		public void SetSynchroscopeLiveBusVoltageThreshold(float liveBusVoltageThreshold)
		{
			synchroscopeController.SetSynchroscopeLiveBusVoltageThreshold(liveBusVoltageThreshold);
		}

		public void SetSynchroscopeVoltageDifference(float voltageDifference)
		{
			synchroscopeController.SetSynchroscopeVoltageDifference(voltageDifference);
		}

		public void SetSynchroscopeFrequencyDifference(float frequencyDifference)
		{
			synchroscopeController.SetSynchroscopeFrequencyDifference(frequencyDifference);
		}

		public void SetSynchroscopePhaseDifference(float phaseDifference)
		{
			synchroscopeController.SetSynchroscopePhaseDifference(phaseDifference);
		}

		public void SetSynchroscopeCBOperateTime(float cbOperateTime)
		{
			synchroscopeController.SetSynchroscopeCBOperateTime(cbOperateTime);
		}

		public void SetSynchroscopeRelayOutput(BraviBexSynchroscope.RelayOutputEnum relayOutput)
		{
			synchroscopeController.SetSynchroscopeRelayOutput(relayOutput);
		}

		public void SetSynchroscopeDeadBusVoltageThreshold(float deadBusVoltageThreshold)
		{
			synchroscopeController.SetSynchroscopeDeadBusVoltageThreshold(deadBusVoltageThreshold);
		}

		public void SetSynchroscopeDeadTime(float deadTime)
		{
			synchroscopeController.SetSynchroscopeDeadTime(deadTime);
		}

		/// <summary>
		/// Always returns NO_ERROR: the local starts at NO_ERROR and nothing changes it, so the
		/// result does not depend on what SetSynchroscopePower does inside synchroscopeController.
		/// </summary>
		public BraviBexGlobal.ErrorType SetSynchroscopePower(bool power)
		{
			int error = (int)BraviBexGlobal.ErrorType.NO_ERROR;
			synchroscopeController.SetSynchroscopePower(power);
			// Casting NO_ERROR to int and back yields the same enum value.
			return (BraviBexGlobal.ErrorType)error;
		}

		public void RefreshSynchroscope()
		{
			synchroscopeController.RefreshSynchroscope();
		}

		/// <summary>
		/// The DFIG setters forward to dfigController without checks and return nothing.
		/// </summary>
		public void SetDfigType(BraviBexDfig.FunctionType dfigType)
		{
			dfigController.SetDfigType(dfigType);
		}

		public void SetDfigNominalVoltage(float nominalVoltage)
		{
			dfigController.SetDfigNominalVoltage(nominalVoltage);
		}

		/// <summary>
		/// SetStartMeteringAcq reads this flag through GetDfigPower; the harmonic start path does
		/// not test DFIG.
		/// </summary>
		public void SetDfigPower(bool power)
		{
			dfigController.SetDfigPower(power);
		}

		public void SetDfigLiveBusVoltageThreshold(float liveBusVoltageThreshold)
		{
			dfigController.SetDfigLiveBusVoltageThreshold(liveBusVoltageThreshold);
		}

		public void SetDfigVoltageDifference(float voltageDifference)
		{
			dfigController.SetDfigVoltageDifference(voltageDifference);
		}

		public void SetDfigFrequencyDifference(float frequencyDifference)
		{
			dfigController.SetDfigFrequencyDifference(frequencyDifference);
		}

		public void SetDfigPhaseDifference(float phaseDifference)
		{
			dfigController.SetDfigPhaseDifference(phaseDifference);
		}

		public void SetDfigCBOperateTime(float cbOperateTime)
		{
			dfigController.SetDfigCBOperateTime(cbOperateTime);
		}

		public void SetDfigRelayOutput(BraviBexDfig.RelayOutputEnum relayOutput)
		{
			dfigController.SetDfigRelayOutput(relayOutput);
		}
		
		public void SetDfigDeadBusVoltageThreshold(float deadBusVoltageThreshold)
		{
			dfigController.SetDfigDeadBusVoltageThreshold(deadBusVoltageThreshold);
		}

		public void SetDfigDeadTime(float deadTime)
		{
			dfigController.SetDfigDeadTime(deadTime);
		}

		public void SetDfigTipSpeed(float value)
		{
			dfigController.SetDfigTipSpeed(value);
		}

		public void SetDfigTurbineDiameter(float value)
		{
			dfigController.SetDfigTurbineDiameter(value);
		}

		public void SetDfigTotalGearRatio(float value)
		{
			dfigController.SetDfigTotalGearRatio(value);
		}

		public void SetDfigSpeedControl(BraviBexDfig.SpeedControlEnum value)
		{
			dfigController.SetDfigSpeedControl(value);
		}


		/// <summary>
		/// The speed command is an int, like the PMSM one.
		/// </summary>
		public void SetDfigSpeedCommand(int value)
		{
			dfigController.SetDfigSpeedCommand(value);
		}

		public void SetDfigSpeedKp(float value)
		{
			dfigController.SetDfigSpeedKp(value);
		}

		public void SetDfigSpeedKi(float value)
		{
			dfigController.SetDfigSpeedKi(value);
		}

		public void SetDfigIq(float value)
		{
			dfigController.SetDfigIq(value);
		}

		public void SetDfigFluxKp(float value)
		{
			dfigController.SetDfigFluxKp(value);
		}

		public void SetDfigFluxKi(float value)
		{
			dfigController.SetDfigFluxKi(value);
		}
		
		public void SetDfigTorqueKp(float value)
		{
			dfigController.SetDfigTorqueKp(value);
		}

		public void SetDfigTorqueKi(float value)
		{
			dfigController.SetDfigTorqueKi(value);
		}

		public void SetDfigReactiveKp(float value)
		{
			dfigController.SetDfigReactiveKp(value);
		}

		public void SetDfigReactiveKi(float value)
		{
			dfigController.SetDfigReactiveKi(value);
		}

		/// <summary>
		/// Returns nothing, so the caller gets no result from the refresh.
		/// </summary>
		public void RefreshDfig()
		{
			dfigController.RefreshDfig();
		}


		public void Connect()
		{ // Nothing to do
		}

		/// <summary>
		/// Stops the main receiver first, then the 8960 and 8540 receivers; only the main Stop call
		/// takes an argument.
		/// </summary>
		public void Disconnect()
		{
			dataReceiver.Stop(true);
			data8960Receiver.Stop();
			data8540Receiver.Stop();
		}

		/// <summary>
		/// Returns false on every call; the result does not reflect the state of any receiver.
		/// </summary>
		public bool IsConnected()
		{
			return false; // nothing to do 
		}

		// exit program
		public bool CloseLVDAM()
		{

			// Builds one close command per module. Each carries a single zero byte with length set
			// to 0 and is queued with PoolAdding.Always, 9063 first. The result is true only if
			// both queue calls returned true.
			BraviBexCommand cmd = new BraviBexCommand();
			cmd.name = BraviBexGlobal.Commands.CloseLVDAM;
			cmd.command = new byte[1];
			cmd.command[0] = 0; // do not clear eeprom Msb
			cmd.length = 0;
			cmd.module = BraviBexGlobal.Module.Module9063;
			// The 9063 queue result decides whether the 8960 command is queued at all.
			bool ret9063 = dataReceiver.AddCommand9063(cmd, BraviBexGlobal.PoolAdding.Always);

			// send only when 9063 module has been send 
			dataReceiver.Ended = true;

			// A fresh command object is built, so changing the module field does not alter the
			// object already handed to the 9063 queue.
			cmd = new BraviBexCommand();
			cmd.name = BraviBexGlobal.Commands.CloseLVDAM;
			cmd.command = new byte[1];
			cmd.command[0] = 0; // do not clear eeprom Msb
			cmd.length = 0;
			cmd.module = BraviBexGlobal.Module.Module8960;
			// && short-circuits: if the 9063 add returned false, AddCommand8960 is never called
			// and ret8960 is false, though Ended is still set on both receivers.
			bool ret8960 = ret9063 && data8960Receiver.AddCommand8960(cmd, BraviBexGlobal.PoolAdding.Always);

			// send only when 9063 module has been send 
			data8960Receiver.Ended = true;
			// Equals ret9063 && the 8960 add result, so false means that either queue call failed.
			return ret8960;
		}


		/// <summary>
		/// The start and close methods for 8960 and 8540 return their controller's bool as is.
		/// </summary>
		public bool Start8960()
		{
			return _8960Controller.Start8960();
		}

		public bool Close8960()
		{
			return _8960Controller.Close8960();
		}

		public bool Start8540()
		{
			return _8540Controller.Start8540();
		}

		public bool Close8540()
		{
			return _8540Controller.Close8540();
		}

		/// <summary>
		/// Each Open/Close pair from here on forwards to its subsystem controller and returns its
		/// bool unchanged.
		/// </summary>
		public bool OpenChoppers()
		{
			return chopperController.OpenChoppers();
		}

		public bool CloseChoppers()
		{
			return chopperController.CloseChoppers();
		}

		public bool OpenPmsm()
		{
			return pmsmController.OpenPmsm();
		}

		public bool ClosePmsm()
		{
			return pmsmController.ClosePmsm();
		}
	
		/// <summary>
		/// Only flips the DigitalOutputOpened flag on outputController; no command is queued from
		/// here.
		/// </summary>
		public void OpenDigitalOutput()
		{
			outputController.DigitalOutputOpened = true;
		}

		public void CloseDigitalOutput()
		{
			outputController.DigitalOutputOpened = false;
		}

		/// <summary>
		/// Reads back the same flag that OpenDigitalOutput and CloseDigitalOutput write.
		/// </summary>
		public bool GetDigitalOutputOpening()
		{
			return outputController.DigitalOutputOpened;
		}
		

		public bool OpenHomeEnergy()
		{
			return homeEnergyController.OpenHomeEnergy();
		}

		public bool CloseHomeEnergy()
		{
			return homeEnergyController.CloseHomeEnergy();
		}


		public bool OpenThyristors()
		{
			return thyristorController.OpenThyristors();
		}

		public bool CloseThyristors()
		{
			return thyristorController.CloseThyristors();
		}

		public bool OpenSvc()
		{
			return svcController.OpenSvc();
		}

		public bool CloseSvc()
		{
			return svcController.CloseSvc();
		}

		public bool OpenPwmRectifier()
		{
			return pwmRectifierController.OpenPwmRectifier();
		}

		public bool ClosePwmRectifier()
		{
			return pwmRectifierController.ClosePwmRectifier();
		}

		public bool OpenStatCom()
		{
			return statComController.OpenStatCom();
		}

		public bool CloseStatCom()
		{
			return statComController.CloseStatCom();
		}

		public bool OpenGeneratorCtrl()
		{
			return generatorController.OpenGeneratorCtrl();
		}

		public bool CloseGeneratorCtrl()
		{
			return generatorController.CloseGeneratorCtrl();
		}

		public bool OpenSynchroscope()
		{
			return synchroscopeController.OpenSynchroscope();
		}

		public bool CloseSynchroscope()
		{
			return synchroscopeController.CloseSynchroscope();
		}

		public bool OpenDfig()
		{
			return dfigController.OpenDfig();
		}

		public bool CloseDfig()
		{
			return dfigController.CloseDfig();
		}


		/// <summary>
		/// Only 9063 and 8960 are handled; any other model value, such as 8540, leaves version
		/// exactly as the caller passed it, since neither branch runs.
		/// </summary>
		public void GetFirmwareVersion(int model, ref int version)
		{
			if (model == 9063)
			{
				dataReceiver.GetFirmwareVersion(model, ref version);
			}
			if (model == 8960)
			{
				data8960Receiver.GetFirmwareVersion(model, ref version);
			}
		}

		/// <summary>
		/// Serial numbers are available for the main and 8960 receivers; there is no 8540
		/// counterpart here.
		/// </summary>
		public string GetModuleSerialNumber()
		{
			return dataReceiver.GetModuleSerialNumber();
		}

		public string GetModule8960SerialNumber()
		{
			return data8960Receiver.GetModuleSerialNumber();
		}

		/// <summary>
		/// The same buffer object is registered with all three receivers, so data from every module
		/// lands in one LVAcqDataBuffer.
		/// </summary>
		public void AddBuffer(LVAcqDataBuffer acqBuffer)
		{
			dataReceiver.AddBuffer(acqBuffer);
			data8960Receiver.AddBuffer(acqBuffer);
			data8540Receiver.AddBuffer(acqBuffer);
		}

		/// <summary>
		/// Applies the mode to the three receivers in the same order Disconnect stops them.
		/// </summary>
		public void SetConnectionMode(ModuleConnectionMode mode)
		{
			dataReceiver.SetConnectionMode(mode);
			data8960Receiver.SetConnectionMode(mode);
			data8540Receiver.SetConnectionMode(mode);
			// The field is written last, after all three receivers have been given the mode.
			connectionMode = mode;
		}


		#region Module functions
		/// <summary>
		/// Module deletion goes to the receiver for that module: 9063 to dataReceiver, 8960 to
		/// data8960Receiver.
		/// </summary>
		public void DeleteModule9063()
		{
			dataReceiver.DeleteModule9063();
		}

		public void DeleteModule8960()
		{
			data8960Receiver.DeleteModule8960();
		}
		#endregion
	}
}
