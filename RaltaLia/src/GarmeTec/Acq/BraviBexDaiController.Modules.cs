/*
 * Coordinates the 9063, 8960 and 8540 data receivers for this controller: it initializes them,
 * sets their indexes, starts, stops and disposes their threads, and passes through input ranges,
 * errors, disconnection counts and 8960 battery state. InitModules merges the three receivers'
 * connection modes into the `connectionMode` field, which GetConnectionMode later returns.
 * AddOpeningError and GetOpeningError share the `openingError` list as a stack. The private
 * validators read the metering controller's enabled-input flags and report the last metering input
 * that clashes with an input claimed by the chopper, PMSM, thyristor or SVC function.
 * IsDigitalOutputValid asks the open instrument controllers whether the digital output can be
 * used.
 */
using System;
using System.Windows.Forms;
using static RaltaLia.LVApp;
using RaltaLia.Acq;
using RaltaLia.GarmeTec.PrivoTia;
using static RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal;
using static RaltaLia.GarmeTec.PrivoTia.BraviBex8540;
using Chopper = RaltaLia.GarmeTec.PrivoTia.BraviBexChopper;
using Thyristor = RaltaLia.GarmeTec.PrivoTia.BraviBexThyristor;
using HomeEnergy = RaltaLia.GarmeTec.PrivoTia.BraviBexHomeEnergy;
using PwmRectifier = RaltaLia.GarmeTec.PrivoTia.BraviBexPwmRectifier;
using Pmsm = RaltaLia.GarmeTec.PrivoTia.BraviBexPmsm;
using Svc = RaltaLia.GarmeTec.PrivoTia.BraviBexSvc;

namespace RaltaLia.GarmeTec.Acq
{
    /// <summary>
    /// Controller class of DataReceiver
    /// </summary>
    internal partial class BraviBexDaiController:MarshalByRefObject,IEmsDaiController,IController,IBufferController
    {
        /// <summary>
        /// Initialize 9063, 8960 and 8540
        /// </summary>
        public bool InitModules()
        {
            // Initialization runs in a fixed order and stops at the first 9063 or 8960 failure. If
            // it stops early, later receivers are never initialized and `connectionMode` keeps
            // whatever value it held before.
            if (false == dataReceiver.InitModule9063())
            {
                return false;
            }
            // Each receiver's mode is read right after its own initialization, so it reflects the
            // state that initialization produced.
            ModuleConnectionMode intialConnectionMode = dataReceiver.GetConnectionMode();

            // The 8960 receiver is initialized only after the 9063 one has succeeded.
            if (false == data8960Receiver.InitModule8960())
            {
                return false;
            }
            ModuleConnectionMode modeFor8960 = data8960Receiver.GetConnectionMode();

            // The 8540 initialization result is not checked, so it cannot make this method return
            // false. Its connection mode is still read and counts in the merge below.
            data8540Receiver.InitModule8540();
            ModuleConnectionMode modeFor8540 = data8540Receiver.GetConnectionMode();

            // StandAlone for any one receiver makes the whole controller StandAlone. For example,
            // 9063 Connect, 8960 StandAlone and 8540 Connect give StandAlone. Only when all three
            // report something other than StandAlone is the mode set to Connect.
            if (intialConnectionMode == ModuleConnectionMode.StandAlone || modeFor8960 == ModuleConnectionMode.StandAlone || modeFor8540 == ModuleConnectionMode.StandAlone)
            {
                connectionMode = ModuleConnectionMode.StandAlone;
            }
            else
            {
                connectionMode = ModuleConnectionMode.Connect ;
            }

            // True means the 9063 and 8960 initializations both succeeded. It says nothing about
            // the 8540 or about which connection mode was chosen.
            return true;
        }

        /// <summary>
        /// Set module index for DataReceiver of 9063
        /// </summary>
        /// <param name="index">Module index</param>
        public void SetModule9063Index(int index)
        {
            dataReceiver.Module9063Index = index;
        }
        /// <summary>
        /// Set module index for DataReceiver of 8960
        /// </summary>
        /// <param name="index">Module index</param>
        public void SetModule8960Index(int index)
        {
            data8960Receiver.Module8960Index = index;
        }

        /// <summary>
        /// Set module index for DataReceiver of 8540
        /// </summary>
        /// <param name="index">Module index</param>
        public void SetModule8540Index(int index)
        {
            data8540Receiver.Module8540Index = index;
        }

        /// <summary>
        /// Obtain the mode of the connection, between the DAQ and the EMS
        /// </summary>
        /// <returns>type of connection mode between the DAQ and the EMS</returns>
        public ModuleConnectionMode GetConnectionMode()
        {
            // Returns the mode cached by the last successful InitModules. Before that first call,
            // it returns the field's earlier value.
            return connectionMode;
        }

        /// <summary>
        /// Check if module is valid
        /// </summary>
        /// <param name="module">dataReceiver of 9063 or 8960</param>
        /// <param name="index">dataReceiver Index for 9063 or 8960</param>
        /// <returns>True if module is valid false, otherwise</returns>
        public bool IsModuleValid(int module, int index)
        {
            // A short-lived wrapper is built only to ask whether the given module and index are
            // valid. The third argument is passed as it stands.
            RaltaLia.BraviBexDaiComm.AcqWrapped wrapper = new RaltaLia.BraviBexDaiComm.AcqWrapped(module, index, 1000);
            bool ret = wrapper.GetModuleValid();
            // The wrapper is disposed as soon as the answer has been read, so no handle outlives
            // this query.
            wrapper.Dispose();
            return ret;
        }

        /// <summary>
        /// Set input range E
        /// </summary>
        /// <param name="index">Index</param>
        /// <param name="range">Range</param>
        public void SetInputRangeE(int index, InputRangeE range)
        {
            // The range is stored on the 9063 receiver first. The output controller is then told
            // to refresh, so it picks up the new range.
            dataReceiver.SetInputRangeE(index, range);
            outputController.UpdateRange();
        }

        /// <summary>
        /// Get input range E
        /// </summary>
        /// <param name="index">Index</param>
        /// <returns>Input range E</returns>
        public InputRangeE GetInputRangeE(int index)
        {
            return dataReceiver.GetInputRangeE(index);
        }

        /// <summary>
        /// Get input range E setting
        /// </summary>
        /// <param name="index">Index</param>
        /// <returns>Input range E setting</returns>
        public InputRangeE GetInputRangeSettingE(int index)
        {
            return dataReceiver.GetInputRangeSettingE(index);
        }
        /// <summary>
        /// Set input range I
        /// </summary>
        /// <param name="index">Index</param>
        /// <param name="range">Range</param>
        public void SetInputRangeI(int index, InputRangeI range)
        {
            // Same order as for E ranges: store the current range on the receiver, then have the
            // output controller refresh.
            dataReceiver.SetInputRangeI(index, range);
            outputController.UpdateRange();
        }

        /// <summary>
        /// Get input range I
        /// </summary>
        /// <param name="index">Index</param>
        /// <returns>Input range I</returns>
        public InputRangeI GetInputRangeI(int index)
        {
            return dataReceiver.GetInputRangeI(index);
        }

        /// <summary>
        /// Get input range I setting
        /// </summary>
        /// <param name="index">Index</param>
        /// <returns>Input range I setting</returns>
        public InputRangeI GetInputRangeSettingI(int index)
        {
            return dataReceiver.GetInputRangeSettingI(index);
        }

        /// <summary>
        /// Get sample frequency
        /// </summary>
        /// <param name="instrumentID">Instrument Identifier</param>
        /// <returns>Sample frequency</returns>
        public float GetSampleFrequency(int instrumentID)
        {
            // Only the meter instrument reports a real sample frequency, taken from the metering
            // controller.
            switch (instrumentID)
            {
                case (int)InstrumentEnum.METER_ID:
                    return meteringController.SampleFreq;

                // These instruments have no sample frequency here and report 0.
                case (int)InstrumentEnum.IFEC_ID:
                case (int)InstrumentEnum.HPF_LPF_RM_ID:
                    return 0.0f;
            }

            // Any instrument ID not matched above also gets 0, so callers cannot tell an unknown
            // ID from a frequency of 0.
            return 0.0f;
        }

        /// <summary>
        /// Set base frequency
        /// </summary>
        /// <param name="instrumentID">Instrument Identifier</param>
        /// <param name="samplingFrequency">Sampling frequency</param>
        public void SetBaseFrequency(int instrumentID, float samplingFrequency)
        {
            // The incoming value is stored as the base frequency of whichever controller owns the
            // instrument.
            switch(instrumentID)
            {
                // For the meter, the value becomes the metering controller's BaseFreq.
                case (int)InstrumentEnum.METER_ID:
                    meteringController.BaseFreq = samplingFrequency;
                    break;

                // IFEC and HPF/LPF instruments take no base frequency, so the call does nothing
                // for them. IDs not listed are ignored the same way.
                case (int)InstrumentEnum.IFEC_ID:
                case (int)InstrumentEnum.HPF_LPF_RM_ID:
                    break;

                // The compensation instrument sends the value to the series compensation
                // controller.
                case (int)InstrumentEnum.COMP_ID:
                    seriesCompensationController.BaseFreq = samplingFrequency;
                    break;
            }
        }

        /// <summary>
        /// Check if a signal is clipping
        /// </summary>
        /// <param name="input">Input</param>
        /// <returns>True if signal is clipping, false otherwise</returns>
        public bool Clipping(int input)
        {
            return dataReceiver.Clipping(input);
        }

        /// <summary>
        /// Start the thread to monitor data
        /// </summary>
        public void StartThread9063()
        {
            // Starts the 9063 receiver. The 8960 and 8540 receivers are started separately by the
            // two methods below.
            dataReceiver.Start();
        }

        public void StartThread8960()
        {
            data8960Receiver.Start();
        }

        public void StartThread8540()
        {
            data8540Receiver.Start();
        }

        /// <summary>
        /// Stop the thread
        /// </summary>
        public void StopThread9063()
        {
            // Stop is called with false here, while Dispose calls it with true on the same
            // receiver.
            dataReceiver.Stop(false);
        }

        /// <summary>
        /// Waits up to timeout ms for the 9063 thread to send the queued commands (an
        /// instrument's last ones as it closes); false if some are left.
        /// </summary>
        public bool WaitCommands9063Sent(int timeout)
        {
            // The deadline is taken from the wall clock once, before polling. A timeout of 0 or
            // less makes the deadline already past, so the result depends only on the current
            // queue count.
            DateTime end = DateTime.Now.AddMilliseconds(timeout);
            // Polls every 10 ms while commands remain and the deadline has not passed. For
            // example, a 500 ms timeout allows about 50 polls before giving up.
            while (dataReceiver.Commands9063Count > 0 && DateTime.Now < end)
                System.Threading.Thread.Sleep(10);
            // The count is read again after the loop, so a queue that empties just as the deadline
            // passes still reports true.
            return dataReceiver.Commands9063Count == 0;
        }

        public void StopThread8960()
        {
            data8960Receiver.Stop();
        }

        public void StopThread8540()
        {
            data8540Receiver.Stop();
        }


        /// <summary>
        /// Dispose the 9063, 8960 and 8540 data receivers
        /// </summary>
        public void Dispose()
        {
            // All three receivers are stopped before any is disposed, so none is still running
            // when disposal begins. The 9063 receiver is stopped with true here, unlike
            // StopThread9063.
            dataReceiver.Stop(true);
            data8960Receiver.Stop();
            data8540Receiver.Stop();

            // Disposal follows the same order as the stops: 9063, then 8960, then 8540.
            dataReceiver.Dispose();
            data8960Receiver.Dispose();
            data8540Receiver.Dispose();          
          
        }

        /// <summary>
        /// Remove buffer
        /// </summary>
        /// <param name="buffer"></param>
        public void RemoveBuffer(LVAcqDataBuffer buffer)
        {
        }

        /// <summary>
        /// Get 8960 charger step
        /// </summary>
        /// <returns>Charger step</returns>
        public RaltaLia.GarmeTec.PrivoTia.BraviBex8960.ChargeStep Get8960ChargerStep()
        {
            return _8960Controller.Get8960ChargerStep();
        }

        /// <summary>
        /// Get 8960 lithium ion step
        /// </summary>
        /// <returns>Lithium ion step</returns>
        public RaltaLia.GarmeTec.PrivoTia.BraviBex8960.LithiumIonStep Get8960LithiumIonStep()
        {
            return _8960Controller.Get8960LithiumIonStep();
        }

        public double Get8960BatteryTimeElapsed()
        {
            return _8960Controller.Get8960BatteryTimeElapsed();
        }

        /// <summary>
        /// Get 8960 stop parameter
        /// </summary>
        /// <returns>Stop parameter</returns>
        public RaltaLia.GarmeTec.PrivoTia.BraviBex8960.StopParameter Get8960StopParameter()
        {
            return _8960Controller.Get8960StopParameter();
        }

        /// <summary>
        /// Get 9063 error
        /// </summary>
        /// <returns>Error</returns>
        public ErrorType GetErrorType9063()
        {
            return dataReceiver.GetErrorType9063();
        }

        /// <summary>
        /// Get 8960 error
        /// </summary>
        /// <returns>Error</returns>
        public ErrorType GetErrorType8960()
        {
            return data8960Receiver.GetErrorType8960();
        }

        /// <summary>
        /// Set 9063 error
        /// </summary>
        /// <param name="errorType">Error</param>
        public void SetErrorType9063(ErrorType errorType)
        {
            dataReceiver.SetErrorType9063(errorType);
        }

        /// <summary>
        /// Set 8960 error
        /// </summary>
        /// <param name="errorType">Error</param>
        public void SetErrorType8960(ErrorType errorType)
        {
            data8960Receiver.SetErrorType8960(errorType);
        }

        /// <summary>
        /// Get the connection errors from the EMS
        /// </summary>
        /// <returns>Opening errors</returns>
        public OpeningErrorEnum GetOpeningError()
        {
            // NO_ERROR is the result when no opening error is pending.
            OpeningErrorEnum error = OpeningErrorEnum.NO_ERROR;

            // The list is used as a stack: the most recently added error is returned first and
            // removed. For example, adding A and then B gives B on the first call, A on the second
            // and NO_ERROR on the third.
            if (openingError.Count > 0)
            {
                // The element is read before it is removed, using the same last index both times.
                error = (OpeningErrorEnum)openingError[openingError.Count - 1];
                openingError.RemoveAt(openingError.Count - 1);
            }

            return error;
        }

        /// <summary>
        /// Add opening error
        /// </summary>
        /// <param name="error">Error</param>
        public void AddOpeningError(OpeningErrorEnum error)
        {
            // Errors are appended to the end, which is where GetOpeningError reads from.
            openingError.Add(error);
        }

        /// <summary>
        /// Get number of disconnection
        /// </summary>
        /// <returns>Number of disconnection</returns>
        public int Get8960NbDeconnection()
        {
            return data8960Receiver.Get8960NbDeconnection();
        }

        /// <summary>
        /// Get number of disconnection
        /// </summary>
        /// <returns>Number of disconnection</returns>
        public int Get9063NbDeconnection()
        {
            return dataReceiver.Get9063NbDeconnection();
        }

        /// <summary>
        /// Set LVDAC mode
        /// </summary>
        /// <param name="mode">mode</param>
        public void SetLVDACMode(ExecutingMode mode)
        {
            _8960Controller.SetLVDACMode(mode);
        }

        /// <summary>
        /// Validate digital output
        /// </summary>
        /// <returns>True if valid, false otherwise</returns>
        public bool IsDigitalOutputValid()
        {
            // Starts from valid. Each matching check below overwrites the value rather than
            // combining with it, so the last check that applies decides the result.
            bool valid = true;
            // An open insulated DC-to-DC chopper makes the output valid only while its power is
            // off.
            if (chopperController.ChopperOpened && chopperController.GetChopperType() == Chopper.FunctionType.InsulatedDCToDCConverter)
            {
                valid = !chopperController.GetChopperPower();
            }
            // For an open thyristor, asynchronous burst-fire single-phase AC power is valid only
            // with power off.
            if (thyristorController.ThyristorOpened)
            {
                if (thyristorController.GetThyristorType() == Thyristor.FunctionType.SinglePhaseACPower && thyristorController.GetThyristorModeSinglePhase() == Thyristor.CtrlModeSinglePhase.BurstFireAsync)
                {
                    valid = !thyristorController.GetThyristorPower();
                }
                // A direct-on-line starter always makes the thyristor check give false. Later
                // checks for home energy or PWM rectifier can still overwrite that value.
                if (thyristorController.GetThyristorType() == Thyristor.FunctionType.DirectOnLineStarter)
                {
                    valid = false;
                }
            }
            // An open high-frequency solar/wind inverter makes the output valid only while its
            // power is off. This replaces any result from the chopper or thyristor checks.
            if (homeEnergyController.HomeEnergyOpened && homeEnergyController.GetHomeEnergyType() == HomeEnergy.FunctionType.SolarWindPowerInverterHF)
            {
                valid = !homeEnergyController.GetHomeEnergyPower();
            }

            // For an open PWM rectifier, both the buck-boost and the grid-tied solar inverter
            // functions are valid only with power off. Other rectifier functions leave the value
            // unchanged.
            if (pwmRectifierController.PwmRectifierOpened)
            {
                if (pwmRectifierController.GetPwmRectifierType() == PwmRectifier.FunctionType.PWMWithBuckBoost)
                {
                    valid = !pwmRectifierController.GetPwmRectifierPower();
                }
                else if (pwmRectifierController.GetPwmRectifierType() == PwmRectifier.FunctionType.TypeThreePhaseGridTiedSolarInverter)
                {
                    valid = !pwmRectifierController.GetPwmRectifierPower();
                }
            }
            // Example: chopper open as insulated DC-DC with power on sets false, then a HF
            // inverter open with power off sets true, and true is returned.
            return valid;
        }

        /// <summary>
        /// Disable the 9063 Watch Dog
        /// </summary>
        public void DisableWatchDog()
        {
            dataReceiver.DisableWatchDog();
        }

        /// <summary>
        /// Disable the 8960 Watch Dog
        /// </summary>
        public void DisableWatchDog8960()
        {
            data8960Receiver.DisableWatchDog8960();
        }

        #region Private members
        /// <summary>
        /// Returns an error when a metering input that is enabled is also claimed by the chopper's
        /// current function. The checks run in sequence and each hit overwrites `error`, so when
        /// several conflict the last matching one is returned. With no conflict, the result is
        /// NO_ERROR.
        /// </summary>
        private ErrorType ValidateMeteringInputForChopper()
        {
            ErrorType error = ErrorType.NO_ERROR;
            bool[] enabled = new bool[(int)MeteringInputEnum.COUNT];
            // The freshly allocated array is replaced by the metering controller's flags. It is
            // indexed by MeteringInputEnum values.
            enabled = meteringController.GetInputEnabled();
            // Which inputs count as claimed depends on the chopper function and its reference,
            // feedback or control settings.
            switch (chopperController.GetChopperType())
            {
                case Chopper.FunctionType.BuckChopperLow:
                case Chopper.FunctionType.BuckChopperHigh:
                case Chopper.FunctionType.BuckBoostChopper:
                case Chopper.FunctionType.BoostChopper:
                case Chopper.FunctionType.FourQuadChopper:
                case Chopper.FunctionType.DCMotorDriveWithoutCC:
                {
                    // For these functions, only a reference taken from AI1 (either AI1 setting)
                    // claims AI1.
                    if (chopperController.GetChopperRefInput() == Chopper.ReferenceInputEnum.AI1 || chopperController.GetChopperRefInput() == Chopper.ReferenceInputEnum.AI1Full)
                    {
                        if (enabled[(int)MeteringInputEnum.ai1])
                        {
                            error = ErrorType.CHOPPER_AI1;
                        }
                    }
                    break;
                }
                // The DC motor drive with current control also claims I4. Because the I4 check
                // runs last, CHOPPER_I4 wins when AI1 and I4 both conflict.
                case Chopper.FunctionType.DCMotorDrive:
                {
                    if (chopperController.GetChopperRefInput() == Chopper.ReferenceInputEnum.AI1 || chopperController.GetChopperRefInput() == Chopper.ReferenceInputEnum.AI1Full)
                    {
                        if (enabled[(int)MeteringInputEnum.ai1])
                        {
                            error = ErrorType.CHOPPER_AI1;
                        }
                    }
                    // Checked regardless of the reference input, so an enabled I4 is always a
                    // conflict for this function.
                    if (enabled[(int)MeteringInputEnum.i4])
                    {
                        error = ErrorType.CHOPPER_I4;
                    }
                    break;
                }
                // Feedback choppers report reference conflicts under their own REFINPUT code. A
                // feedback conflict found next replaces it.
                case Chopper.FunctionType.FeedbackBuckChopper:
                case Chopper.FunctionType.FeedbackBoostChopper:
                {
                    if (chopperController.GetChopperRefInput() == Chopper.ReferenceInputEnum.AI1 || chopperController.GetChopperRefInput() == Chopper.ReferenceInputEnum.AI1Full)
                    {
                        if (enabled[(int)MeteringInputEnum.ai1])
                        {
                            error = ErrorType.CHOPPER_REFINPUT_AI1;
                        }
                    }
                    // The chosen feedback source decides which metering input is claimed. Sources
                    // not listed claim nothing.
                    switch (chopperController.GetChopperFeedback())
                    {
                        case Chopper.FeedbackEnum.E4:
                        {
                            if (enabled[(int)MeteringInputEnum.e4])
                            {
                                error = ErrorType.CHOPPER_FEEDBACK_E4;
                            }
                            break;
                        }
                        case Chopper.FeedbackEnum.I4:
                        {
                            if (enabled[(int)MeteringInputEnum.i4])
                            {
                                error = ErrorType.CHOPPER_FEEDBACK_I4;
                            }
                            break;
                        }
                        case Chopper.FeedbackEnum.AI2:
                        {
                            if (enabled[(int)MeteringInputEnum.ai2])
                            {
                                error = ErrorType.CHOPPER_FEEDBACK_AI2;
                            }
                            break;
                        }
                        // Combined E4/I4 feedback claims both inputs, and either one being enabled
                        // gives the single combined error.
                        case Chopper.FeedbackEnum.E4I4:
                        {
                            if (enabled[(int)MeteringInputEnum.e4] || enabled[(int)MeteringInputEnum.i4])
                            {
                                error = ErrorType.CHOPPER_FEEDBACK_E4I4;
                            }
                            break;
                        }
                    }
                    break;
                }
                // For the 180-degree inverter functions, AI1 is claimed only when frequency is
                // controlled from AI1.
                case Chopper.FunctionType.SinglePhase180:
                case Chopper.FunctionType.ThreePhase180:
                {
                    if (chopperController.GetChopperFrequencyControl() == Chopper.FrequencyControlEnum.AI1)
                    {
                        if (enabled[(int)MeteringInputEnum.ai1])
                        {
                            error = ErrorType.CHOPPER_AI1;
                        }
                    }
                    break;
                }
                // PWM inverters can claim AI1 for frequency and AI2 for voltage. If both are
                // enabled, CHOPPER_AI2 is returned.
                case Chopper.FunctionType.SinglePhasePWM:
                case Chopper.FunctionType.ThreePhasePWM:
                {
                    if (chopperController.GetChopperFrequencyControl() == Chopper.FrequencyControlEnum.AI1)
                    {
                        if (enabled[(int)MeteringInputEnum.ai1])
                        {
                            error = ErrorType.CHOPPER_AI1;
                        }
                    }
                    // Voltage control from AI2 claims AI2 independently of the frequency setting.
                    if (chopperController.GetChopperVoltageControl() == Chopper.VoltageControlEnum.AI2)
                    {
                        if (enabled[(int)MeteringInputEnum.ai2])
                        {
                            error = ErrorType.CHOPPER_AI2;
                        }
                    }
                    break;
                }
                case Chopper.FunctionType.ThreePhaseVf:
                {
                    if (chopperController.GetChopperFrequencyControl() == Chopper.FrequencyControlEnum.AI1)
                    {
                        if (enabled[(int)MeteringInputEnum.ai1])
                        {
                            error = ErrorType.CHOPPER_AI1;
                        }
                    }
                    break;
                }
                // The insulated DC-DC converter always claims E4, and it claims AI1 only when its
                // reference is AI1.
                case Chopper.FunctionType.InsulatedDCToDCConverter:
                    {
                        if (enabled[(int)MeteringInputEnum.e4])
                        {
                            error = ErrorType.CHOPPER_E4;
                        }
                        // Unlike the cases above, only the plain AI1 reference is tested here, not
                        // AI1Full.
                        if (chopperController.GetChopperRefInput() == Chopper.ReferenceInputEnum.AI1)
                        {
                            if (enabled[(int)MeteringInputEnum.ai1])
                            {
                                error = ErrorType.CHOPPER_AI1;
                            }
                        }
                        break;
                    }
            }
            return error;
        }


        /// <summary>
        /// Reports the last enabled metering input that the PMSM function needs. Later checks
        /// overwrite earlier hits, so with ai1 and i4 both enabled under vector control the result
        /// is PMSM_I4. With no conflict, it returns NO_ERROR.
        /// </summary>
        private ErrorType ValidateMeteringInputForPmsm()
        {
            ErrorType error = ErrorType.NO_ERROR;
            bool[] enabled = new bool[(int)MeteringInputEnum.COUNT];
            enabled = meteringController.GetInputEnabled();
            switch (pmsmController.GetPmsmType())
            {
                case Pmsm.FunctionType.ThreePhase:
                case Pmsm.FunctionType.ThreePhase2kW:
                {
                    if (pmsmController.GetPmsmFrequencyControl() == Pmsm.FrequencyControlEnum.AI1)
                    {
                        if (enabled[(int)MeteringInputEnum.ai1])
                        {
                            error = ErrorType.PMSM_AI1;
                        }
                    }
                    break;
                }
                // Brushless DC functions claim AI1, AI2 and AI3 whatever their settings are.
                case Pmsm.FunctionType.BrushlessDCMotor:
                case Pmsm.FunctionType.BrushlessDCMotor2kW:
                {
                    if (enabled[(int)MeteringInputEnum.ai1])
                    {
                        error = ErrorType.PMSM_AI1;
                    }
                    if (enabled[(int)MeteringInputEnum.ai2])
                    {
                        error = ErrorType.PMSM_AI2;
                    }
                    if (enabled[(int)MeteringInputEnum.ai3])
                    {
                        error = ErrorType.PMSM_AI3;
                    }
                    break;
                }
                // For PMSM controllers, the claimed inputs depend on the control mode. Modes other
                // than the two tested claim nothing.
                case Pmsm.FunctionType.PmsmController:
                case Pmsm.FunctionType.PmsmController2kW:
                {
                    // Constant V/f always claims E1. It claims AI1 only when frequency comes from
                    // AI1, and an E1 conflict overrides that AI1 conflict.
                    if (pmsmController.GetPmsmControlMode() == Pmsm.ControlModeEnum.ConstantVfRatio)
                    {
                        if (pmsmController.GetPmsmFrequencyControl() == Pmsm.FrequencyControlEnum.AI1)
                        {
                            if (enabled[(int)MeteringInputEnum.ai1])
                            {
                                error = ErrorType.PMSM_AI1;
                            }
                        }
                        if (enabled[(int)MeteringInputEnum.e1])
                        {
                            error = ErrorType.PMSM_E1;
                        }
                    }
                    // Vector control claims AI1–AI3, I3, E4 and I4, checked in that order, so the
                    // later inputs take precedence in the result.
                    if (pmsmController.GetPmsmControlMode() == Pmsm.ControlModeEnum.VectorControl)
                    {
                        if (enabled[(int)MeteringInputEnum.ai1])
                        {
                            error = ErrorType.PMSM_AI1;
                        }
                        if (enabled[(int)MeteringInputEnum.ai2])
                        {
                            error = ErrorType.PMSM_AI2;
                        }
                        if (enabled[(int)MeteringInputEnum.ai3])
                        {
                            error = ErrorType.PMSM_AI3;
                        }
                        if (enabled[(int)MeteringInputEnum.i3])
                        {
                            error = ErrorType.PMSM_I3;
                        }
                        if (enabled[(int)MeteringInputEnum.e4])
                        {
                            error = ErrorType.PMSM_E4;
                        }
                        if (enabled[(int)MeteringInputEnum.i4])
                        {
                            error = ErrorType.PMSM_I4;
                        }
                        // AI4 is claimed unless the command comes from the knob.
                        if (pmsmController.GetPmsmCommandInput() != Pmsm.CommandInputEnum.Knob)
                        {
                            if (enabled[(int)MeteringInputEnum.ai4])
                            {
                                error = ErrorType.PMSM_AI4;
                            }
                        }
                    }
                    break;
                }
                // The PMSG controller claims the same fixed set as vector control. It claims AI4
                // only when the maximum power point tracker is on.
                case Pmsm.FunctionType.PmsgController:
                {
                    if (enabled[(int)MeteringInputEnum.ai1])
                    {
                        error = ErrorType.PMSM_AI1;
                    }
                    if (enabled[(int)MeteringInputEnum.ai2])
                    {
                        error = ErrorType.PMSM_AI2;
                    }
                    if (enabled[(int)MeteringInputEnum.ai3])
                    {
                        error = ErrorType.PMSM_AI3;
                    }
                    if (enabled[(int)MeteringInputEnum.i3])
                    {
                        error = ErrorType.PMSM_I3;
                    }
                    if (enabled[(int)MeteringInputEnum.e4])
                    {
                        error = ErrorType.PMSM_E4;
                    }
                    if (enabled[(int)MeteringInputEnum.i4])
                    {
                        error = ErrorType.PMSM_I4;
                    }
                    if (pmsmController.GetPmsmMPPTracker() == Pmsm.MPPTrackerEnum.On)
                    {
                        if (enabled[(int)MeteringInputEnum.ai4])
                        {
                            error = ErrorType.PMSM_AI4;
                        }
                    }
                    break;
                }
            }
            return error;
        }
        /// <summary>
        /// Reports metering inputs that clash with the thyristor function. The type-specific
        /// E3/E4/I4 checks run first, and the AI1 and feedback checks after them can overwrite
        /// their result.
        /// </summary>
        private ErrorType ValidateMeteringInputForThyristor()
        {
            ErrorType error = ErrorType.NO_ERROR;
            bool[] enabled = new bool[(int)MeteringInputEnum.COUNT];
            enabled = meteringController.GetInputEnabled();
            // A direct-on-line starter claims I4.
            if (thyristorController.GetThyristorType() == Thyristor.FunctionType.DirectOnLineStarter)
            {
                if (enabled[(int)MeteringInputEnum.i4])
                {
                    error = ErrorType.THYRISTOR_I4;
                }
            }
            else
                if (thyristorController.GetThyristorType() == Thyristor.FunctionType.SoftStarter)
                {
                    // A soft starter claims I4 and E4. An E4 conflict overrides an I4 conflict.
                    if (enabled[(int)MeteringInputEnum.i4])
                    {
                        error = ErrorType.THYRISTOR_I4;
                    }
                    if (enabled[(int)MeteringInputEnum.e4])
                    {
                        error = ErrorType.THYRISTOR_E4;
                    }
                }
                else
                {
                    // Every other thyristor function claims E4 here, including the types checked
                    // again further down.
                    if (enabled[(int)MeteringInputEnum.e4])
                    {
                        error = ErrorType.THYRISTOR_E4;
                    }
                }

            // Rectifiers, bridges and AC power functions also claim AI1 when the reference input
            // is AI1 or its compensated form.
            if (thyristorController.GetThyristorType() == Thyristor.FunctionType.SinglePhaseRectifier
                    || (thyristorController.GetThyristorType() == Thyristor.FunctionType.SinglePhaseBridge || thyristorController.GetThyristorType() == Thyristor.FunctionType.ThreePhaseBridge)
                    || (thyristorController.GetThyristorType() == Thyristor.FunctionType.SinglePhaseACPower || thyristorController.GetThyristorType() == Thyristor.FunctionType.ThreePhaseACPower))
            {
                if ((thyristorController.GetThyristorRefInput() == Thyristor.ControlInputEnum.AI1) || (thyristorController.GetThyristorRefInput() == Thyristor.ControlInputEnum.CompAI1))
                {
                    if (enabled[(int)MeteringInputEnum.ai1])
                    {
                        // The AI1 error code comes from a helper rather than a fixed value. It
                        // replaces any E4 result set above.
                        error = GetThyristorAI1Error();
                    }
                }
            }

            // The feedback bridge takes AI1 from its command input instead of its reference input,
            // then checks its feedback source.
            if (thyristorController.GetThyristorType() == Thyristor.FunctionType.ThreePhaseBridgeFeedback)
            {
                if ((thyristorController.GetThyristorCommandInput() == Thyristor.CommandInputEnum.AI1) || (thyristorController.GetThyristorCommandInput() == Thyristor.CommandInputEnum.CompAI1))
                {
                    if (enabled[(int)MeteringInputEnum.ai1])
                    {
                        error = GetThyristorAI1Error();
                    }
                }

                // Feedback checks run after the AI1 check, so a feedback conflict replaces an AI1
                // conflict.
                switch (thyristorController.GetThyristorFeedback())
                {
                    case Thyristor.FeedbackEnum.E3:
                        {
                            if (enabled[(int)MeteringInputEnum.e3])
                            {
                                error = ErrorType.THYRISTOR_E3;
                            }
                            break;
                        }
                    case Thyristor.FeedbackEnum.I4:
                        {
                            if (enabled[(int)MeteringInputEnum.i4])
                            {
                                error = ErrorType.THYRISTOR_I4;
                            }
                            break;
                        }
                    case Thyristor.FeedbackEnum.AI2:
                        {
                            if (enabled[(int)MeteringInputEnum.ai2])
                            {
                                error = ErrorType.THYRISTOR_AI2;
                            }
                            break;
                        }
                    // Combined E3/I4 feedback claims both inputs, and either one gives the
                    // combined error.
                    case Thyristor.FeedbackEnum.E3I4:
                        {
                            if (enabled[(int)MeteringInputEnum.e3] || enabled[(int)MeteringInputEnum.i4])
                            {
                                error = ErrorType.THYRISTOR_E3I4;
                            }
                            break;
                        }
                    // RMS E3 feedback claims E3 in the same way as plain E3 and reports the same
                    // error code.
                    case Thyristor.FeedbackEnum.E3RMS:
                        {
                            if (enabled[(int)MeteringInputEnum.e3])
                            {
                                error = ErrorType.THYRISTOR_E3;
                            }
                            break;
                        }
                }
            }

            return error;
        }
        /// <summary>
        /// Reports metering inputs that clash with the SVC. Only the static VAR compensator
        /// function claims any input; other SVC functions return NO_ERROR.
        /// </summary>
        private ErrorType ValidateMeteringInputForSvc()
        {
            ErrorType error = ErrorType.NO_ERROR;
            bool[] enabled = new bool[(int)MeteringInputEnum.COUNT];
            enabled = meteringController.GetInputEnabled();
            if (svcController.GetSvcType() == Svc.FunctionType.StaticVarCompensator)
            {
                // E4 is always claimed by the compensator. A mode-specific conflict found next
                // replaces this result.
                if (enabled[(int)MeteringInputEnum.e4])
                {
                    error = ErrorType.SVC_E4;
                }
                // The control mode decides the extra input. Manual claims AI1 only when the firing
                // angle comes from AI1, automatic voltage claims E3, and automatic reactive power
                // claims I3 and I4.
                switch (svcController.GetSvcModeSVC())
                {
                    case Svc.CtrlModeSVC.Manual:
                    {
                        if (svcController.GetSvcFiringAngleControl() == Svc.FiringAngleControlEnum.AI1)
                        {
                            if (enabled[(int)MeteringInputEnum.ai1])
                            {
                                error = ErrorType.SVC_AI1;
                            }
                        }
                        break;
                    }
                    case Svc.CtrlModeSVC.AutomaticVoltage:
                    {
                        if (enabled[(int)MeteringInputEnum.e3])
                        {
                            error = ErrorType.SVC_E3;
                        }
                        break;
                    }
                    // When I3 and I4 are both enabled, SVC_I4 is returned because it is checked
                    // last.
                    case Svc.CtrlModeSVC.AutomaticReactivePower:
                    {
                        if (enabled[(int)MeteringInputEnum.i3])
                        {
                            error = ErrorType.SVC_I3;
                        }
                        if (enabled[(int)MeteringInputEnum.i4])
                        {
                            error = ErrorType.SVC_I4;
                        }
                        break;
                    }
                }
            }
            // NO_ERROR unless at least one claimed input is also enabled for metering.
            return error;
        }
        #endregion
    }
}
