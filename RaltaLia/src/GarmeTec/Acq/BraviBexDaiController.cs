/*
 * Gives callers one object through which thyristor, SVC, PWM-rectifier and 8960 modules are set up
 * and driven. It does this by forwarding each call to the matching field: thyristorController,
 * svcController, pwmRectifierController or _8960Controller. Arguments pass through unchanged and
 * results come back as the sub-controller returns them, with no checks, conversion, locking or
 * exception handling here, so ranges and failures are decided by the callee. Each field must hold
 * an object before its group of methods is used. Because the class derives from
 * MarshalByRefObject, callers in another application domain reach it through a proxy rather than a
 * copy.
 */
using System;

using RaltaLia.Acq;
using RaltaLia.Instruments;
using RaltaLia.GarmeTec.PrivoTia;
using RaltaLia.Settings;

using static RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal;
using static RaltaLia.GarmeTec.PrivoTia.BraviBexPwmRectifier;
using static RaltaLia.GarmeTec.PrivoTia.BraviBexSvc;
using static RaltaLia.GarmeTec.PrivoTia.BraviBexThyristor;

namespace RaltaLia.GarmeTec.Acq
{
    /// <summary>
    /// The EmsDaiController class is the top-level class for all controllers whose corresponding EMS module
    /// is DAI-controlled.
    /// </summary>
    internal partial class BraviBexDaiController : MarshalByRefObject, IEmsDaiController
    {
        #region Data Processing

        #region IEmsThyristorController Implementation
        #region Strategy 1
        /// <summary>
        /// Hands the function type straight to thyristorController; if that field is null, this
        /// call and every thyristor call below throws NullReferenceException, and nothing here
        /// catches it.
        /// </summary>
        public void SetThyristorType(PrivoTia.BraviBexThyristor.FunctionType type)
        {
            thyristorController.SetThyristorType(type);
        }

        /// <summary>
        /// The load configuration reaches thyristorController exactly as the caller gave it; this
        /// method neither inspects nor validates it.
        /// </summary>
        public void SetThyristorLoadConfig(LoadConfiguration loadConfig)
        {
            thyristorController.SetThyristorLoadConfig(loadConfig);
        }

        /// <summary>
        /// Single-phase and three-phase control modes have separate setters and separate enum
        /// types, so the caller picks the setter that matches the phase arrangement; nothing in
        /// this method compares the mode with the load configuration set earlier.
        /// </summary>
        public void SetCtrlModeSinglePhase(CtrlModeSinglePhase mode)
        {
            thyristorController.SetCtrlModeSinglePhase(mode);
        }

        /// <summary>
        /// Like the single-phase setter, this only forwards, so no rule tying a three-phase mode to
        /// the load configuration is applied in this method.
        /// </summary>
        public void SetCtrlModeThreePhase(CtrlModeThreePhase mode)
        {
            thyristorController.SetCtrlModeThreePhase(mode);
        }

        /// <summary>
        /// Nothing is cached in this class, so each call reads the function type through to
        /// thyristorController at that moment.
        /// </summary>
        public PrivoTia.BraviBexThyristor.FunctionType GetThyristorType()
        {
            return thyristorController.GetThyristorType();
        }

        public CtrlModeSinglePhase GetThyristorModeSinglePhase()
        {
            return thyristorController.GetThyristorModeSinglePhase();
        }

        /// <summary>
        /// The firing angle is a float handed on as given, with no clamping or unit conversion in
        /// this method.
        /// </summary>
        public void SetThyristorFiringAngle(float firingAngle)
        {
            thyristorController.SetThyristorFiringAngle(firingAngle);
        }

        /// <summary>
        /// The period can be given as a whole number of cycles through this int setter, or in
        /// seconds through SetThyristorPeriodInS as a float; both simply forward, so this class
        /// neither converts one into the other nor keeps the two consistent.
        /// </summary>
        public void SetThyristorPeriodInCycles(int period)
        {
            thyristorController.SetThyristorPeriodInCycles(period);
        }

        public void SetThyristorPeriodInS(float period)
        {
            thyristorController.SetThyristorPeriodInS(period);
        }

        /// <summary>
        /// As with the period, on-time has a cycles setter taking an int and a seconds setter
        /// taking a float; the two values are forwarded separately and are not related to each
        /// other here.
        /// </summary>
        public void SetThyristorOnTimeInCycles(int onTime)
        {
            thyristorController.SetThyristorOnTimeInCycles(onTime);
        }

        public void SetThyristorOnTimeInS(float onTime)
        {
            thyristorController.SetThyristorOnTimeInS(onTime);
        }

        /// <summary>
        /// Start and stop times are forwarded in separate calls, so this method does not check that
        /// the start time comes before the stop time.
        /// </summary>
        public void SetThyristorStartTime(float startTime)
        {
            thyristorController.SetThyristorStartTime(startTime);
        }

        public void SetThyristorStopTime(float stopTime)
        {
            thyristorController.SetThyristorStopTime(stopTime);
        }

        /// <summary>
        /// Each of the six output setters, from 1P through 3N, forwards a single QState for one
        /// channel and passes nothing for the others, so changing several channels takes one call
        /// per channel.
        /// </summary>
        public void SetThyristorOutput1P(QState ch1P)
        {
            thyristorController.SetThyristorOutput1P(ch1P);
        }

        public void SetThyristorOutput1N(QState ch1N)
        {
            thyristorController.SetThyristorOutput1N(ch1N);
        }

        public void SetThyristorOutput2P(QState ch2P)
        {
            thyristorController.SetThyristorOutput2P(ch2P);
        }

        /// <summary>
        /// The property has only a getter, so the opened state can be read through it but not
        /// written, and each read goes to thyristorController.
        /// </summary>
        public bool ThyristorOpened
        {
            get { return thyristorController.ThyristorOpened; }
        }

        /// <summary>
        /// Reads the power state from thyristorController on each call rather than echoing a value
        /// stored by SetThyristorPower in this class.
        /// </summary>
        public bool GetThyristorPower()
        {
            return thyristorController.GetThyristorPower();
        }

        /// <summary>
        /// Read-back for SetThyristorControlInput despite the different name: both use
        /// ControlInputEnum, and the value comes from thyristorController at the time of the call.
        /// </summary>
        public ControlInputEnum GetThyristorRefInput()
        {
            return thyristorController.GetThyristorRefInput();
        }

        /// <summary>
        /// Returns the same CommandInputEnum type that SetThyristorCommandInput takes, read live
        /// from thyristorController.
        /// </summary>
        public CommandInputEnum GetThyristorCommandInput()
        {
            return thyristorController.GetThyristorCommandInput();
        }

        public FeedbackEnum GetThyristorFeedback()
        {
            return thyristorController.GetThyristorFeedback();
        }

        public ApplicationType GetThyristorApplication()
        {
            return thyristorController.GetThyristorApplication();
        }

        public void SetThyristorOutput2N(QState ch2N)
        {
            thyristorController.SetThyristorOutput2N(ch2N);
        }

        public void SetThyristorOutput3P(QState ch3P)
        {
            thyristorController.SetThyristorOutput3P(ch3P);
        }

        public void SetThyristorOutput3N(QState ch3N)
        {
            thyristorController.SetThyristorOutput3N(ch3N);
        }

        /// <summary>
        /// Power is switched with a plain bool and, unlike SetPwmRectifierPower, returns nothing,
        /// so a failure inside thyristorController can only reach the caller as an exception.
        /// </summary>
        public void SetThyristorPower(bool power)
        {
            thyristorController.SetThyristorPower(power);
        }

        public void SetThyristorRelayControl(RelayControlState state)
        {
            thyristorController.SetThyristorRelayControl(state);
        }

        /// <summary>
        /// The value set here uses the same ControlInputEnum that GetThyristorRefInput returns.
        /// </summary>
        public void SetThyristorControlInput(ControlInputEnum controlInput)
        {
            thyristorController.SetThyristorControlInput(controlInput);
        }

        /// <summary>
        /// Forwards the on-time control choice on its own; this method does not relate it to the
        /// on-time values given in cycles or seconds.
        /// </summary>
        public void SetThyristorOnTimeControl(OnTimeControlEnum onTimeCtrl)
        {
            thyristorController.SetThyristorOnTimeControl(onTimeCtrl);
        }

        /// <summary>
        /// Arc-cosine and zero-crossing states are separate enum settings, each forwarded in its
        /// own call, with no check here of how the two combine.
        /// </summary>
        public void SetThyristorArcCosine(ArcCosineState arcCosine)
        {
            thyristorController.SetThyristorArcCosine(arcCosine);
        }

        public void SetThyristorZeroCrossing(ZeroCrossingState zeroCrossing)
        {
            thyristorController.SetThyristorZeroCrossing(zeroCrossing);
        }
        #endregion

        #region Strategy 2
        public void SetThyristorCommandInput(CommandInputEnum commandInput)
        {
            thyristorController.SetThyristorCommandInput(commandInput);
        }

        /// <summary>
        /// The inverter limit is an int, unlike most thyristor numeric settings, which are floats,
        /// and it is passed on without scaling.
        /// </summary>
        public void SetThyristorInverterLimit(int inverterLimit)
        {
            thyristorController.SetThyristorInverterLimit(inverterLimit);
        }
        #endregion
        #region Strategy 3
        public void SetThyristorStarterMode(StarterModeEnum value)
        {
            thyristorController.SetThyristorStarterMode(value);
        }

        /// <summary>
        /// Motor full-load current is a float forwarded as is; no minimum, maximum or sign check
        /// happens in this method.
        /// </summary>
        public void SetThyristorMotorFullLoadAmps(float value)
        {
            thyristorController.SetThyristorMotorFullLoadAmps(value);
        }

        public void SetThyristorInitialTorque(InitialTorqueEnum value)
        {
            thyristorController.SetThyristorInitialTorque(value);
        }

        public void SetThyristorCurrentLimit(CurrentLimitEnum value)
        {
            thyristorController.SetThyristorCurrentLimit(value);
        }

        public void SetThyristorTStart(int value)
        {
            thyristorController.SetThyristorTSTart(value);
        }

        public void SetThyristorKickStartTime(KickStartTimeEnum value)
        {
            thyristorController.SetThyristorKickStartTime(value);
        }

        public void SetThyristorSoftStop(SoftStopEnum value)
        {
            thyristorController.SetThyristorSoftStop(value);
        }

        public void SetThyristorOverload(OverloadState value)
        {
            thyristorController.SetThyristorOverload(value);
        }

        public void SetThyristorOverloadClass(ClassEnum value)
        {
            thyristorController.SetThyristorOverloadClass(value);
        }

        /// <summary>
        /// Reset, start and stop carry no arguments and this class keeps no record of whether the
        /// thyristor is started, so repeated or out-of-order commands reach thyristorController as
        /// they come.
        /// </summary>
        public void SetThyristorReset()
        {
            thyristorController.SetThyristorReset();
        }

        public void SetThyristorStart()
        {
            thyristorController.SetThyristorStart();
        }

        public void SetThyristorStop()
        {
            thyristorController.SetThyristorStop();
        }

        /// <summary>
        /// Unlike start and stop, this command carries a float value, which is forwarded without
        /// scaling.
        /// </summary>
        public void SetThyristorCommand(float command)
        {
            thyristorController.SetThyristorCommand(command);
        }
        #endregion
        #region Strategy 4
        /// <summary>
        /// The cut-off frequency parameter is an int, so fractional frequencies cannot be passed
        /// through this method.
        /// </summary>
        public void SetThyristorFC(int cutOffFreq)
        {
            thyristorController.SetThyristorFC(cutOffFreq);
        }

        /// <summary>
        /// Kp and Ki are set by separate calls, so changing both makes two forwarded calls, and
        /// nothing here applies them together as one update.
        /// </summary>
        public void SetThyristorKp(float kp)
        {
            thyristorController.SetThyristorKp(kp);
        }

        public void SetThyristorKi(float ki)
        {
            thyristorController.SetThyristorKi(ki);
        }

        public void SetThyristorFeedback(FeedbackEnum feedback)
        {
            thyristorController.SetThyristorFeedback(feedback);
        }

        /// <summary>
        /// The feedback maximum is forwarded alone; it is not checked against the feedback type
        /// chosen in SetThyristorFeedback.
        /// </summary>
        public void SetThyristorFeedbackMax(float feedbackMax)
        {
            thyristorController.SetThyristorFeedbackMax(feedbackMax);
        }

        public void SetThyristorApplication(ApplicationType appType)
        {
            thyristorController.SetThyristorApplication(appType);
        }
        #endregion

        /// <summary>
        /// Takes no arguments and returns nothing, like RefreshPwmRectifier, whereas RefreshSvc
        /// needs a PoolAdding value.
        /// </summary>
        public void RefreshThyristor()
        {
            thyristorController.RefreshThyristor();
        }
        #endregion

        #region IEmsSvcController Implementation
        /// <summary>
        /// SVC calls all go to svcController; an unset field throws NullReferenceException on the
        /// first call, as in the thyristor group.
        /// </summary>
        public void SetSvcType(PrivoTia.BraviBexSvc.FunctionType svcType)
        {
            svcController.SetSvcType(svcType);
        }

        /// <summary>
        /// The firing angle control mode and the firing angle value are set by separate calls, and
        /// this class does not check the angle against the chosen mode.
        /// </summary>
        public void SetSvcFiringAngleControl(FiringAngleControlEnum firingAngleControl)
        {
            svcController.SetSvcFiringAngleControl(firingAngleControl);
        }

        public void SetSvcFiringAngle(float firingAngle)
        {
            svcController.SetSvcFiringAngle(firingAngle);
        }

        /// <summary>
        /// Switches SVC power with a bool and returns nothing, unlike the PWM rectifier power
        /// setter, which returns an ErrorType.
        /// </summary>
        public void SetSvcPower(bool power)
        {
            svcController.SetSvcPower(power);
        }

        public void SetSvcModeSVC(CtrlModeSVC ctrlModeSVC)
        {
            svcController.SetSvcModeSVC(ctrlModeSVC);
        }

        /// <summary>
        /// The TSC control mode and the two TSC states are forwarded independently, so callers may
        /// set TSC1 and TSC2 in either order without this class enforcing a sequence.
        /// </summary>
        public void SetSvcTscControl(TscControlEnum tscControl)
        {
            svcController.SetSvcTscControl(tscControl);
        }

        public void SetSvcTsc1(TscState tsc1)
        {
            svcController.SetSvcTsc1(tsc1);
        }

        public void SetSvcTsc2(TscState tsc2)
        {
            svcController.SetSvcTsc2(tsc2);
        }

        public void SetSvcReference(float svcReference)
        {
            svcController.SetSvcReference(svcReference);
        }

        /// <summary>
        /// SVC Kp and Ki arrive one call each, so a caller retuning the loop makes two calls.
        /// </summary>
        public void SetSvcKp(float svcKp)
        {
            svcController.SetSvcKp(svcKp);
        }

        public void SetSvcKi(float svcKi)
        {
            svcController.SetSvcKi(svcKi);
        }

        /// <summary>
        /// The SVC phase adjuster is a float, whereas SetPwmRectifierPhaseAjuster takes an int.
        /// </summary>
        public void SetSvcPhaseAdjuster(float svcPhaseAdjuster)
        {
            svcController.SetSvcPhaseAdjuster(svcPhaseAdjuster);
        }

        /// <summary>
        /// The PoolAdding value from BraviBexGlobal is passed on unchanged, making this the refresh
        /// call here that needs an argument.
        /// </summary>
        public void RefreshSvc(PrivoTia.BraviBexGlobal.PoolAdding poolAdding)
        {
            svcController.RefreshSvc(poolAdding);
        }
        #endregion
        #region IEmsPwmRectifierController Implementation
        public void SetPwmRectifierType(PrivoTia.BraviBexPwmRectifier.FunctionType pwmRectifierType)
        {
            pwmRectifierController.SetPwmRectifierType(pwmRectifierType);
        }

        /// <summary>
        /// Forwards the power request and then returns ErrorType converted from the local 0; any
        /// result of the forwarded call is not used, and an exception from pwmRectifierController
        /// propagates instead of becoming an ErrorType.
        /// </summary>
        public PrivoTia.BraviBexGlobal.ErrorType SetPwmRectifierPower(bool power)
        {
            // The cast at return turns this 0 into the ErrorType member with that underlying
            // value; the cast succeeds whether or not ErrorType names such a member.
            int a = 0;
            pwmRectifierController.SetPwmRectifierPower(power);
            return (PrivoTia.BraviBexGlobal.ErrorType)a;
        }

        /// <summary>
        /// Active current, reactive current and reactive power commands each have their own setter;
        /// this class does not decide which one applies, so they can be set in any order.
        /// </summary>
        public void SetPwmRectifierActiveCurrentCommand(float activeCurrentCommand)
        {
            pwmRectifierController.SetPwmRectifierActiveCurrentCommand(activeCurrentCommand);
        }

        public void SetPwmRectifierReactiveCurrentCommand(float reactiveCurrentCommand)
        {
            pwmRectifierController.SetPwmRectifierReactiveCurrentCommand(reactiveCurrentCommand);
        }

        public void SetPwmRectifierReactivePowerCommand(float reactivePowerCommand)
        {
            pwmRectifierController.SetPwmRectifierReactivePowerCommand(reactivePowerCommand);
        }

        /// <summary>
        /// Takes an int, unlike the float phase adjuster of the SVC group.
        /// </summary>
        public void SetPwmRectifierPhaseAjuster(int phaseAjuster)
        {
            pwmRectifierController.SetPwmRectifierPhaseAjuster(phaseAjuster);
        }

        /// <summary>
        /// The PWM rectifier exposes several Kp and Ki pairs, for active current, reactive current,
        /// Id, Iq, controller and DC bus, plus prop and int gain pairs for Id, Iq, Ed and Eq; each
        /// forwards one float, so a full tuning change takes one call per gain.
        /// </summary>
        public void SetPwmRectifierActiveCurrentKp(float activeCurrentKp)
        {
            pwmRectifierController.SetPwmRectifierActiveCurrentKp(activeCurrentKp);
        }

        public void SetPwmRectifierActiveCurrentKi(float activeCurrentKi)
        {
            pwmRectifierController.SetPwmRectifierActiveCurrentKi(activeCurrentKi);
        }

        public void SetPwmRectifierReactiveCurrentKp(float reactiveCurrentKp)
        {
            pwmRectifierController.SetPwmRectifierReactiveCurrentKp(reactiveCurrentKp);
        }
        
        public void SetPwmRectifierReactiveCurrentKi(float reactiveCurrentKi)
        {
            pwmRectifierController.SetPwmRectifierReactiveCurrentKi(reactiveCurrentKi);
        }

        /// <summary>
        /// SetPwmRectifierIdKp and SetPwmRectifierIdPropGain are separate methods reaching separate
        /// callee methods; setting one passes no value to the other here.
        /// </summary>
        public void SetPwmRectifierIdKp(float idKp)
        {
            pwmRectifierController.SetPwmRectifierIdKp(idKp);
        }

        public void SetPwmRectifierIdKi(float idKi)
        {
            pwmRectifierController.SetPwmRectifierIdKi(idKi);
        }

        /// <summary>
        /// The Iq Kp and Ki setters are likewise distinct from the Iq prop and int gain setters
        /// further down.
        /// </summary>
        public void SetPwmRectifierIqKp(float iqKp)
        {
            pwmRectifierController.SetPwmRectifierIqKp(iqKp);
        }

        public void SetPwmRectifierIqKi(float iqKi)
        {
            pwmRectifierController.SetPwmRectifierIqKi(iqKi);
        }

        public void SetPwmRectifierDCBusVoltage(float value)
        {
            pwmRectifierController.SetPwmRectifierDCBusVoltage(value);
        }

        public void SetPwmRectifierControllerKp(float value)
        {
            pwmRectifierController.SetPwmRectifierControllerKp(value);
        }

        public void SetPwmRectifierControllerKi(float value)
        {
            pwmRectifierController.SetPwmRectifierControllerKi(value);
        }

        public void SetPwmRectifierDcBusKp(float value)
        {
            pwmRectifierController.SetPwmRectifierDcBusKp(value);
        }

        public void SetPwmRectifierDcBusKi(float value)
        {
            pwmRectifierController.SetPwmRectifierDcBusKi(value);
        }

        public void SetPwmRectifierPowerLimit(float value)
        {
            pwmRectifierController.SetPwmRectifierPowerLimit(value);
        }

        public void SetPwmRectifierPowerIntGain(float value)
        {
            pwmRectifierController.SetPwmRectifierPowerIntGain(value);
        }

        public void SetPwmRectifierArrayConfiguration(ArrayConfigurationEnum value)
        {
            pwmRectifierController.SetPwmRectifierArrayConfiguration(value);
        }

        /// <summary>
        /// The duty cycle is forwarded without clamping, so a value outside whatever range the
        /// callee accepts is not caught in this method.
        /// </summary>
        public void SetPwmRectifierDutyCycle(float value)
        {
            pwmRectifierController.SetPwmRectifierDutyCycle(value);
        }

        /// <summary>
        /// The control type is set independently of the gains, and this class does not limit which
        /// gain setters may be used under a given type.
        /// </summary>
        public void SetPwmRectifierControlType(ControlTypeEnum value)
        {
            pwmRectifierController.SetPwmRectifierControlType(value);
        }

        public void SetPwmRectifierIdPropGain(float value)
        {
            pwmRectifierController.SetPwmRectifierIdPropGain(value);
        }

        public void SetPwmRectifierIdIntGain(float value)
        {
            pwmRectifierController.SetPwmRectifierIdIntGain(value);
        }

        public void SetPwmRectifierIqPropGain(float value)
        {
            pwmRectifierController.SetPwmRectifierIqPropGain(value);
        }

        public void SetPwmRectifierIqIntGain(float value)
        {
            pwmRectifierController.SetPwmRectifierIqIntGain(value);
        }

        public void SetPwmRectifierRefVoltage(float value)
        {
            pwmRectifierController.SetPwmRectifierRefVoltage(value);
        }

        public void SetPwmRectifierRefVoltageRamp(float value)
        {
            pwmRectifierController.SetPwmRectifierRefVoltageRamp(value);
        }

        public void SetPwmRectifierRefFrequency(float value)
        {
            pwmRectifierController.SetPwmRectifierRefFrequency(value);
        }

        public void SetPwmRectifierEdPropGain(float value)
        {
            pwmRectifierController.SetPwmRectifierEdPropGain(value);
        }

        public void SetPwmRectifierEdIntGain(float value)
        {
            pwmRectifierController.SetPwmRectifierEdIntGain(value);
        }

        public void SetPwmRectifierEqPropGain(float value)
        {
            pwmRectifierController.SetPwmRectifierEqPropGain(value);
        }

        public void SetPwmRectifierEqIntGain(float value)
        {
            pwmRectifierController.SetPwmRectifierEqIntGain(value);
        }

        /// <summary>
        /// The reference active and reactive power setters are distinct from
        /// SetPwmRectifierReactivePowerCommand, and each reaches its own callee method.
        /// </summary>
        public void SetPwmRectifierRefActivePower(float value)
        {
            pwmRectifierController.SetPwmRectifierRefActivePower(value);
        }

        public void SetPwmRectifierRefReactivePower(float value)
        {
            pwmRectifierController.SetPwmRectifierRefReactivePower(value);
        }

        /// <summary>
        /// SetPwmRectifierVoltageReference and SetPwmRectifierRefVoltage are distinct calls on
        /// pwmRectifierController; this class does not link their values.
        /// </summary>
        public void SetPwmRectifierVoltageReference(float value)
        {
            pwmRectifierController.SetPwmRectifierVoltageReference(value);
        }

        public void RefreshPwmRectifier()
        {
            pwmRectifierController.RefreshPwmRectifier();
        }
        #endregion
        #region IEms8960Controller Implementation
        /// <summary>
        /// From here on, calls go to _8960Controller. The proxy object reference reaches the callee
        /// with no copy or null check in this method.
        /// </summary>
        public void SetIDataTableProxy(IDataTableProxy iDataTableProxy)
        {
            _8960Controller.SetIDataTableProxy(iDataTableProxy);
        }

        /// <summary>
        /// The control mode is a raw int rather than an enum, so any int compiles and reaches the
        /// callee, and this class lists no valid codes.
        /// </summary>
        public void Set8960ControlMode(int controlMode)
        {
            _8960Controller.Set8960ControlMode(controlMode);
        }

        public void Set8960PulleyRatio(int pRatioMode)
        {
            _8960Controller.Set8960PulleyRatio(pRatioMode);
        }

        /// <summary>
        /// This and several following settings are assigned to _8960Controller properties instead
        /// of calling setter methods, so any work done on assignment lives in those property
        /// setters, and the assignments happen in whatever order callers invoke these methods.
        /// </summary>
        public void Set8960PowerSupplyType(int powerSupplyType)
        {
            _8960Controller.PowerSupplyType = powerSupplyType;
        }

        public void Set8960LoadType(int loadType)
        {
            _8960Controller.LoadType = loadType;
        }

        public void Set8960Direction(PrivoTia.BraviBex8960.DirectionType direction)
        {
            _8960Controller.DirectionType = direction;
        }

        public void Set8960EmulatorType(PrivoTia.BraviBex8960.EmulatorType emulatorType)
        {
            _8960Controller.EmulatorType = emulatorType;
        }

        public void Set8960Polarity(PrivoTia.BraviBex8960.PolarityEnum polarity)
        {
            _8960Controller.Polarity = polarity;
        }

        /// <summary>
        /// Battery type and the lead-acid, NiMH, lithium-ion charger-type and discharger-type enums
        /// are each stored by a separate assignment; this class does not check that a charger type
        /// matches the battery type.
        /// </summary>
        public void Set8960BatteryType(PrivoTia.BraviBex8960.BatteryTypeEnum batteryType)
        {
            _8960Controller.BatteryType = batteryType;
        }

        public void Set8960EmulatorTypePS(PrivoTia.BraviBex8960.EmulatorTypePSEnum emulatorTypePS)
        {
            _8960Controller.EmulatorTypePS = emulatorTypePS;
        }

        public void Set8960ChargerTypeLeadAcid(PrivoTia.BraviBex8960.ChargerTypeLeadAcidEnum chargerTypeLeadAcid)
        {
            _8960Controller.ChargerTypeLeadAcid = chargerTypeLeadAcid;
        }

        public void Set8960ChargerTypeNiMH(PrivoTia.BraviBex8960.ChargerTypeNiMHEnum chargerTypeNiMH)
        {
            _8960Controller.ChargerTypeNiMH = chargerTypeNiMH;
        }

        public void Set8960ChargerTypeLithiumIon(PrivoTia.BraviBex8960.ChargerTypeLithiumIonEnum chargerTypeLithiumIon)
        {
            _8960Controller.ChargerTypeLithiumIon = chargerTypeLithiumIon;
        }

        public void Set8960DischargerType(PrivoTia.BraviBex8960.DischargerTypeEnum dischargerType)
        {
            _8960Controller.DischargerType = dischargerType;
        }

        public void Set8960RecordData(YesNo recordData)
        {
            _8960Controller.Set8960RecordData(recordData);
        }

        /// <summary>
        /// Thermistor type and OverHeat reach _8960Controller as property assignments even though
        /// their method names lack the 8960 prefix.
        /// </summary>
        public void SetThermistorType(PrivoTia.BraviBex8960.ThermistorType thermistorType)
        {
            _8960Controller.ThermistorType = thermistorType;
        }

        public void SetOverHeat(float overHeat)
        {
            _8960Controller.OverHeat = overHeat;
        }

        /// <summary>
        /// Besides forwarding the operation status, this also calls
        /// data8960Receiver.Reset8960NbDeconnection, and it does so for every status value.
        /// </summary>
        public void Set8960OpStatus(int operationStatus)
        {
            _8960Controller.Set8960OpStatus(operationStatus);
            // Runs only after Set8960OpStatus returns, so an exception from the status call skips
            // this reset.
            data8960Receiver.Reset8960NbDeconnection();
        }

        /// <summary>
        /// Returns a BraviBex8960.Power although Set8960OpStatus takes an int; no conversion
        /// between the two happens in this class.
        /// </summary>
        public PrivoTia.BraviBex8960.Power Get8960OpStatus()
        {
            return _8960Controller.Get8960OpStatus();
        }

        /// <summary>
        /// Voltage and current each have a plain, a Plus and a Neg setter; these are six separate
        /// forwarded calls, and nothing here compares the Plus and Neg values.
        /// </summary>
        public void Set8960Voltage(float value)
        {
            _8960Controller.Set8960Voltage(value);
        }

        public void Set8960VoltagePlus(float value)
        {
            _8960Controller.Set8960VoltagePlus(value);
        }

        public void Set8960VoltageNeg(float value)
        {
            _8960Controller.Set8960VoltageNeg(value);
        }

        public void Set8960Current(float value)
        {
            _8960Controller.Set8960Current(value);
        }

        public void Set8960CurrentPlus(float value)
        {
            _8960Controller.Set8960CurrentPlus(value);
        }

        public void Set8960CurrentNeg(float value)
        {
            _8960Controller.Set8960CurrentNeg(value);
        }

        public void Set8960ACSourceVoltage(float value)
        {
            _8960Controller.Set8960ACSourceVoltage(value);
        }

        /// <summary>
        /// Offset and frequency take an int while the AC source voltage takes a float, so
        /// fractional offsets or frequencies cannot be passed.
        /// </summary>
        public void Set8960ACSourceOffset(int value)
        {
            _8960Controller.Set8960ACSourceOffset(value);
        }

        public void Set8960ACSourceFrequency(int value)
        {
            _8960Controller.Set8960ACSourceFrequency(value);
        }

        public void Set8960AC50Voltage(float value)
        {
            _8960Controller.Set8960AC50Voltage(value);
        }

        public void Set8960AC60Voltage(float value)
        {
            _8960Controller.Set8960AC60Voltage(value);
        }

        /// <summary>
        /// The Flo, Fla, Cv, TCO, Tc, DV, DT and Tsc setters each forward one float, and the values
        /// arrive at _8960Controller one call at a time rather than as a single transfer.
        /// </summary>
        public void Set8960FloFloatVoltage(float value)
        {
            _8960Controller.Set8960FloFloatVoltage(value);
        }

        public void Set8960FloMaxChargeCurrent(float value)
        {
            _8960Controller.Set8960FloMaxChargeCurrent(value);
        }

        public void Set8960FlaMaxCurrent(float value)
        {
            _8960Controller.Set8960FlaMaxCurrent(value);
        }

        public void Set8960FlaGassingVoltage(float value)
        {
            _8960Controller.Set8960FlaGassingVoltage(value);
        }

        public void Set8960FlaCCurrent(float value)
        {
            _8960Controller.Set8960FlaCCurrent(value);
        }

        public void Set8960FlaFloatVoltage(float value)
        {
            _8960Controller.Set8960FlaFloatVoltage(value);
        }

        public void Set8960CvCurrent(float value)
        {
            _8960Controller.Set8960CvCurrent(value);
        }

        public void Set8960CvCutoffVoltage(float value)
        {
            _8960Controller.Set8960CvCutoffVoltage(value);
        }

        public void Set8960TCO(float value)
        {
            _8960Controller.Set8960TCO(value);
        }

        public void Set8960TcCurrent(float value)
        {
            _8960Controller.Set8960TcCurrent(value);
        }

        public void Set8960TcTimeLimit(float value)
        {
            _8960Controller.Set8960TcTimeLimit(value);
        }

        public void Set8960DVCurrent(float value)
        {
            _8960Controller.Set8960DVCurrent(value);
        }

        public void Set8960DVdV(float value)
        {
            _8960Controller.Set8960DVdV(value);
        }

        public void Set8960DTCurrent(float value)
        {
            _8960Controller.Set8960DTCurrent(value);
        }

        public void Set8960DTdT(float value)
        {
            _8960Controller.Set8960DTdT(value);
        }

        /// <summary>
        /// The Tsc values come as numbered current, dT and duration entries, each sent by its own
        /// call with no ordering enforced here.
        /// </summary>
        public void Set8960TscCurrent1(float value)
        {
            _8960Controller.Set8960TscCurrent1(value);
        }

        public void Set8960TscdT1(float value)
        {
            _8960Controller.Set8960TscdT1(value);
        }

        public void Set8960TscCurrent2(float value)
        {
            _8960Controller.Set8960TscCurrent2(value);
        }

        public void Set8960TscDuration2(float value)
        {
            _8960Controller.Set8960TscDuration2(value);
        }

        public void Set8960TscCurrent3(float value)
        {
            _8960Controller.Set8960TscCurrent3(value);
        }

        public void Set8960LiType(PrivoTia.BraviBex8960.LiTypeEnum value)
        {
            _8960Controller.Set8960LiType(value);
        }

        public void Set8960LiCellType(PrivoTia.BraviBex8960.LiCellTypeEnum value)
        {
            _8960Controller.Set8960LiCellType(value);
        }

        /// <summary>
        /// The Li CC, CV, cut-off and rated-capacity values are taken as strings and passed on
        /// unparsed; this method does no number or culture conversion.
        /// </summary>
        public void Set8960LiCC(string value)
        {
            _8960Controller.Set8960LiCC(value);
        }

        public void Set8960LiCV(string value)
        {
            _8960Controller.Set8960LiCV(value);
        }

        public void Set8960LiCutOffCurrent(string value)
        {
            _8960Controller.Set8960LiCutOffCurrent(value);
        }

        public void Set8960LiCutOffVoltage(string value)
        {
            _8960Controller.Set8960LiCutOffVoltage(value);
        }

        public void Set8960LiRatedCapacity(string value)
        {
            _8960Controller.Set8960LiRatedCapacity(value);
        }

        public void Set8960DisCurrent(float value)
        {
            _8960Controller.Set8960DisCurrent(value);
        }

        public void Set8960DisDuration(float value)
        {
            _8960Controller.Set8960DisDuration(value);
        }

        public void Set8960DisCutoffVoltage(float value)
        {
            _8960Controller.Set8960DisCutoffVoltage(value);
        }

        public void Set8960TqTorque2Quad(float value)
        {
            _8960Controller.Set8960TqTorque2Quad(value);
        }

        public void Set8960SpPrimeMover(float value)
        {
            _8960Controller.Set8960SpPrimeMover(value);
        }

        /// <summary>
        /// Speed droop type is an enum set separately from the float droop value in Set8960Droop.
        /// </summary>
        public void Set8960SpeedDroop(PrivoTia.BraviBex8960.SpeedDroopType value)
        {
            _8960Controller.Set8960SpeedDroop(value);
        }

        public void Set8960Droop(float value)
        {
            _8960Controller.Set8960Droop(value);
        }

        public void Set8960NominalTorque(float value)
        {
            _8960Controller.Set8960NominalTorque(value);
        }

        public void Set8960SpPrimeMoverCW(float value)
        {
            _8960Controller.Set8960SpPrimeMoverCW(value);
        }

        public void Set8960SpPrimeMoverCCW(float value)
        {
            _8960Controller.Set8960SpPrimeMoverCCW(value);
        }

        public void Set8960SpCSPrimeMoverCW(float value)
        {
            _8960Controller.Set8960SpCSPrimeMoverCW(value);
        }

        public void Set8960SpCSPrimeMoverCCW(float value)
        {
            _8960Controller.Set8960SpCSPrimeMoverCCW(value);
        }

        public void Set8960SpSpeed4Quad(float value)
        {
            _8960Controller.Set8960SpSpeed4Quad(value);
        }

        public void Set8960TqPrimeMover(float value)
        {
            _8960Controller.Set8960TqPrimeMover(value);
        }

        public void Set8960TqCTPrimeMoverCW(float value)
        {
            _8960Controller.Set8960TqCTPrimeMoverCW(value);
        }

        public void Set8960TqCTPrimeMoverCCW(float value)
        {
            _8960Controller.Set8960TqCTPrimeMoverCCW(value);
        }

        public void Set8960MlInertia(float value)
        {
            _8960Controller.Set8960MlInertia(value);
        }

        /// <summary>
        /// The two-dimensional array is passed by reference without a copy in this method, so the
        /// caller and _8960Controller hold the same array object.
        /// </summary>
        public void Set8960MlTNCurve(float[,] value)
        {
            _8960Controller.Set8960MlTNCurve(value);
        }

        public void Set8960SsStartSpeed(float value)
        {
            _8960Controller.Set8960SsStartSpeed(value);
        }

        public void Set8960SsFinishSpeed(float value)
        {
            _8960Controller.Set8960SsFinishSpeed(value);
        }

        /// <summary>
        /// The step number takes a float rather than an int and is forwarded without rounding; the
        /// torque-step count further down is handled the same way.
        /// </summary>
        public void Set8960SsStepNumber(float value)
        {
            _8960Controller.Set8960SsStepNumber(value);
        }

        public void Set8960SsStepTime(float value)
        {
            _8960Controller.Set8960SsStepTime(value);
        }

        public void Set8960TsStartTorque(float value)
        {
            _8960Controller.Set8960TsStartTorque(value);
        }

        public void Set8960TsFinishTorque(float value)
        {
            _8960Controller.Set8960TsFinishTorque(value);
        }

        public void Set8960TsStepNumber(float value)
        {
            _8960Controller.Set8960TsStepNumber(value);
        }

        public void Set8960TsStepTime(float value)
        {
            _8960Controller.Set8960TsStepTime(value);
        }

        public void Set8960WtWindSpeed(float value)
        {
            _8960Controller.Set8960WtWindSpeed(value);
        }

        public void Set8960WtAirDensity(float value)
        {
            _8960Controller.Set8960WtAirDensity(value);
        }

        public void Set8960WtType(PrivoTia.BraviBex8960.WindTurbineType value)
        {
            _8960Controller.Set8960WtType(value);
        }

        public void Set8960WtAutoPitch(PrivoTia.BraviBex8960.WindTurbineAutoPitchEnum value)
        {
            _8960Controller.Set8960WtAutoPitch(value);
        }

        public void Set8960WtPowerLimit(float value)
        {
            _8960Controller.Set8960WtPowerLimit(value);
        }

        public void Set8960WtPitch(float value)
        {
            _8960Controller.Set8960WtPitch(value);
        }

        /// <summary>
        /// Reads the pitch from _8960Controller on each call; nothing is cached in this class.
        /// </summary>
        public float Get8960WtPitch()
        {
            return _8960Controller.Get8960WtPitch();
        }

        public void Set8960WtInertia(float value)
        {
            _8960Controller.Set8960WtInertia(value);
        }

        public void Set8960WtGearRatio(float value)
        {
            _8960Controller.Set8960WtGearRatio(value);
        }

        public void Set8960SpeShading(PrivoTia.BraviBex8960.SpeShadingEnum value)
        {
            _8960Controller.Set8960SpeShading(value);
        }

        /// <summary>
        /// Series and parallel counts are ints forwarded separately, so a change to both takes two
        /// calls.
        /// </summary>
        public void Set8960SpeNbrInSeries(int value)
        {
            _8960Controller.Set8960SpeNbrInSeries(value);
        }

        public void Set8960SpeNbrInParallel(int value)
        {
            _8960Controller.Set8960SpeNbrInParallel(value);
        }

        public void Set8960SpePanelCtrl(PrivoTia.BraviBex8960.PanelCtrlEnum value)
        {
            _8960Controller.Set8960SpePanelCtrl(value);
        }

        /// <summary>
        /// Takes a double, unlike the float parameters of its neighbours, and passes it on without
        /// narrowing.
        /// </summary>
        public void Set8960SpeCosTeta(double value)
        {
            _8960Controller.Set8960SpeCosTeta(value);
        }

        public void Set8960SpeIrradiance(int value)
        {
            _8960Controller.Set8960SpeIrradiance(value);
        }

        /// <summary>
        /// Takes the same BraviBex8960.Power type that Get8960OpStatus returns.
        /// </summary>
        public void StartInFirmware(PrivoTia.BraviBex8960.Power started)
        {
            _8960Controller.StartInFirmware(started);
        }

        public void Refresh8960()
        {
            _8960Controller.Refresh8960();
        }

        /// <summary>
        /// Init8960, Poll8960 and Refresh8960 take no arguments, and this class keeps no flag
        /// showing whether Init8960 has run, so nothing here stops the other two from being called
        /// first.
        /// </summary>
        public void Init8960()
        {
            _8960Controller.Init8960();            
        }

        public void Poll8960()
        {
            _8960Controller.Poll8960();
        }

        /// <summary>
        /// The interface name Set8960LoadSwitch maps onto the callee's SetLoadSwitch; Boolean is
        /// the same type as bool.
        /// </summary>
        public void Set8960LoadSwitch(Boolean value)
        {
            _8960Controller.SetLoadSwitch(value);
        }

        public void Ask8960SpeedsForInertia()
        {
            _8960Controller.Ask8960SpeedsForInertia();
        }

        /// <summary>
        /// Returns nothing; the factor is read by the separate Get8960kVrpmFactor call, and this
        /// class does not wait between the two, so an immediate read gets whatever _8960Controller
        /// holds at that moment.
        /// </summary>
        public void Ask8960kVrpm()
        {
            _8960Controller.Ask8960kVrpm();
        }

        public float Get8960kVrpmFactor()
        {
            return _8960Controller.Get8960kVrpmFactor();
        }

        /// <summary>
        /// Forwards the flash write with no argument, so the value written is whatever
        /// _8960Controller holds when called.
        /// </summary>
        public void Write8960kVrpmInFlash()
        {
            _8960Controller.Write8960kVrpmInFlash();
        }

        public void FlashTorqueValues()
        {
            _8960Controller.FlashTorqueValues();
        }
        #region 8960 used for accelerometre
        public float Get8960SpeedForAutoCalib()
        {
            return _8960Controller.Get8960SpeedForAutoCalib();
        }

        public float Get8960TimeForAutoCalib()
        {
            return _8960Controller.Get8960TimeForAutoCalib();
        }
        #endregion

        public float Get8960CurrentForAutoCalib()
        {
            return _8960Controller.Get8960CurrentForAutoCalib();
        }

        /// <summary>
        /// The table and the ccw flag travel together in one call; the array is not copied here, so
        /// the caller and _8960Controller receive the same array object.
        /// </summary>
        public void Set8960FrictionLookup(int[] table, bool ccw)
        {
            _8960Controller.Set8960FrictionLookup(table, ccw);
        }

        public void Set8960FrictionCalibrationMode()
        {
            _8960Controller.Set8960FrictionCalibrationMode();
        }

        /// <summary>
        /// No calibration state is kept in this class, so cancel and stop calls are forwarded even
        /// if no matching start came first.
        /// </summary>
        public void Set8960CancelFrictionCalibrationMode()
        {
            _8960Controller.Set8960CancelFrictionCalibrationMode();
        }

        public void Set8960CopyDefaultFriction()
        {
            _8960Controller.Set8960CopyDefaultFriction();
        }
        public void Set8960OverwriteFrictionLUT()
        {
            _8960Controller.Set8960OverwriteFrictionLUT();
        }
        public void Set8960StartCalibration()
        {
            _8960Controller.Set8960StartCalibration();
        }

        public void Set8960StopCalibration()
        {
            _8960Controller.Set8960StopCalibration();
        }

        public void Set8960StartkVrpmCalibration()
        {
            _8960Controller.Set8960StartkVrpmCalibration();
        }

        public void Set8960StopSpeedCalibration()
        {
            _8960Controller.Set8960StopSpeedCalibration();
        }
        #region 8960 Emulator Type
        public void Set8960HtType(PrivoTia.BraviBex8960.HydraulicTurbineType value)
        {
            _8960Controller.Set8960HtType(value);
        }

        public void Set8960HtVaneSpeedMax(float value)
        {
            _8960Controller.Set8960HtVaneSpeedMax(value);
        }

        public void Set8960HtVaneSpeed(float value)
        {
            _8960Controller.Set8960HtVaneSpeed(value);
        }

        public void Set8960HtInertia(float value)
        {
            _8960Controller.Set8960HtInertia(value);
        }

        public void Set8960EnType(PrivoTia.BraviBex8960.EngineType value)
        {
            _8960Controller.Set8960EnType(value);
        }

        public void Set8960EnFuelRackPosition(float value)
        {
            _8960Controller.Set8960EnFuelRackPosition(value);
        }

        /// <summary>
        /// Each emulator group has its own inertia setter, for Ml, Wt, Ht and En, and setting one
        /// passes no value to the others.
        /// </summary>
        public void Set8960EnInertia(float value)
        {
            _8960Controller.Set8960EnInertia(value);
        }

        /// <summary>
        /// The Bi group's float setters are forwarded one value per call, with no range check here
        /// on any of them.
        /// </summary>
        public void Set8960BiMass(float value)
        {
            _8960Controller.Set8960BiMass(value);
        }

        public void Set8960BiWheelDiam(float value)
        {
            _8960Controller.Set8960BiWheelDiam(value);
        }

        public void Set8960BiCoeffRoll(float value)
        {
            _8960Controller.Set8960BiCoeffRoll(value);
        }

        public void Set8960BiGearRatio(float value)
        {
            _8960Controller.Set8960BiGearRatio(value);
        }

        public void Set8960BiArea(float value)
        {
            _8960Controller.Set8960BiArea(value);
        }

        public void Set8960BiDrag(float value)
        {
            _8960Controller.Set8960BiDrag(value);
        }

        public void Set8960BiAirDensity(float value)
        {
            _8960Controller.Set8960BiAirDensity(value);
        }

        public void Set8960BiWindSpeed(float value)
        {
            _8960Controller.Set8960BiWindSpeed(value);
        }

        public void Set8960BiRoadGrade(float value)
        {
            _8960Controller.Set8960BiRoadGrade(value);
        }

        public void Set8960BiPowerRider(float value)
        {
            _8960Controller.Set8960BiPowerRider(value);
        }
        #endregion
        #region Speed Controller
        /// <summary>
        /// Speed Kp, Ki and Kd go through three separate calls, and nothing here applies them as
        /// one set.
        /// </summary>
        public void Set8960SpeedKp(float value)
        {
            _8960Controller.Set8960SpeedKp(value);
        }

        public void Set8960SpeedKi(float value)
        {
            _8960Controller.Set8960SpeedKi(value);
        }

        public void Set8960SpeedKd(float value)
        {
            _8960Controller.Set8960SpeedKd(value);
        }
        #endregion
        #region Torque Controller
        /// <summary>
        /// The torque gains follow the same one-call-per-gain pattern and are independent of the
        /// speed gains above.
        /// </summary>
        public void Set8960TorqueKp(float value)
        {
            _8960Controller.Set8960TorqueKp(value);
        }

        public void Set8960TorqueKi(float value)
        {
            _8960Controller.Set8960TorqueKi(value);
        }

        public void Set8960TorqueKd(float value)
        {
            _8960Controller.Set8960TorqueKd(value);
        }
        #endregion

        /// <summary>
        /// The positive torque calibration value is an int, passed on without scaling or sign
        /// check.
        /// </summary>
        public void Set8960PositiveTorqueCalib(int value)
        {
            _8960Controller.Set8960PositiveTorqueCalib(value);
        }
        #endregion

        #endregion
    }
}
