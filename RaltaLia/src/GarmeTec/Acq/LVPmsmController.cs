/*
 * Keeps a local copy of every drive setting for one inverter or motor function and turns those
 * settings into commands queued on the data receiver for module 9063. OpenPmsm registers this
 * controller with the receiver and queues an open command, and ClosePmsm queues the matching
 * close. Every Set method stores one value and then calls SetInitControl. SetInitControl rebuilds
 * the whole initCtrl frame from all stored fields and queues it, so the queued frame always
 * reflects the latest combination of settings. RefreshPmsm queues a data request, and ConvertData
 * unpacks a received byte block into numbers.
 */
using System;
using RaltaLia.GarmeTec.PrivoTia;

using System.Windows.Forms;

namespace RaltaLia.GarmeTec.Acq
{
    /// <summary>
    /// The meaning of most fields depends on pmsmType and pmsmControlMode together. The same
    /// setting can land in different bytes of initCtrl, or be left out, depending on the function
    /// chosen.
    /// </summary>
    internal class LVPmsmController : BraviBexInstrumentController
    {
        private double tensionVg, inductanceTotal, coeffCos, coeffSin;

        // Itentifie le type de fonction a réalisé par le controlleur
        private BraviBexPmsm.FunctionType pmsmType;

        private Boolean pmsmOpened;
        private Boolean pmsmPower;
        private float pmsmDutyCycle;
        private BraviBexPmsm.FrequencyControlEnum pmsmFrequencyControl;
        private float pmsmKneeVoltage;
        private float pmsmKneeFrequency;
        private float pmsmBoostVoltage;
        private BraviBexPmsm.QState pmsmCh1P;
        private BraviBexPmsm.QState pmsmCh1N;
        private BraviBexPmsm.QState pmsmCh2P;
        private BraviBexPmsm.QState pmsmCh2N;
        private BraviBexPmsm.QState pmsmCh3P;
        private BraviBexPmsm.QState pmsmCh3N;
        private float pmsmAccelerationRamp;
        private float pmsmDecelerationRamp;
        /// <summary>
        /// These initial values are sent by the first SetInitControl call for any setting not yet
        /// changed. For example, the default switching frequency of 20000 gives a PWM count of 3600
        /// in SetInitControl.
        /// </summary>
        private float pmsmFrequency = 300;
        private float pmsmSwitchingFrequency = 20000;
        private BraviBexPmsm.ControlModeEnum pmsmControlMode;
        private BraviBexPmsm.PhaseSequenceEnum pmsmPhaseSequence = BraviBexPmsm.PhaseSequenceEnum.Fwd123;
        private BraviBexPmsm.CommandInputEnum pmsmCommandInput;
        private BraviBexPmsm.MPPTrackerEnum pmsmMPPTracker = BraviBexPmsm.MPPTrackerEnum.On;
        /// <summary>
        /// When the generator function has the MPP tracker on, these three defaults give a speed
        /// setpoint of 8 × 60 × 12 / 1.15 / π × 10 ≈ 15943 in bytes 9–10.
        /// </summary>
        private float pmsmTipSpeed = 8;
        private float pmsmTurbineDiameter = 1.15f;
        private float pmsmTotalGearRatio = 12;
        private int pmsmSpeedCommand = 1000;
        private float pmsmSpeedKp = 25;
        private float pmsmSpeedKi = 2;
        private float pmsmIq = 3;
        private float pmsmId;
        private float pmsmFluxKp = 0.1f;
        private float pmsmFluxKi = 0.05f;
        private float pmsmTorqueKp = 0.2f;
        private float pmsmTorqueKi = 0.05f;


        /// <summary>
        /// Fills the inherited instrument and dataReceiver fields. Every command method
        /// dereferences dataReceiver, so it must not be null.
        /// </summary>
        public LVPmsmController(LVAcqEmsDaiDataReceiver dr)
        {
            instrument = BraviBexGlobal.Instrument.Pmsm;
            dataReceiver = dr;
        }

        ///------------------------- API REAL --------------------
        public Boolean OpenPmsm()
        {
            // Registers this instance with the receiver before queuing the open command.
            // pmsmOpened becomes true whatever AddCommand9063 returns.
            dataReceiver.SetPmsmController(this);
            pmsmOpened = true;
            BraviBexCommand cmd = new BraviBexCommand();
            cmd.name = BraviBexGlobal.Commands.OpenPmsm;
            // The command is one byte with length 0, the same shape ClosePmsm uses with its own
            // byte.
            cmd.command = new byte[1];
            cmd.command[0] = 8;
            cmd.length = 0;
            cmd.module = BraviBexGlobal.Module.Module9063;
            return dataReceiver.AddCommand9063(cmd, BraviBexGlobal.PoolAdding.Always);
        }
        public Boolean ClosePmsm()
        {
            // The flag is cleared before queuing, whether or not the close command is accepted.
            pmsmOpened = false;
            BraviBexCommand cmd = new BraviBexCommand();
            cmd.name = BraviBexGlobal.Commands.ClosePmsm;
            cmd.command = new byte[1];
            cmd.command[0] = 9;
            cmd.length = 0;
            cmd.module = BraviBexGlobal.Module.Module9063;
            return dataReceiver.AddCommand9063(cmd, BraviBexGlobal.PoolAdding.Always);
        }

        /// <summary>
        /// Every setter follows this pattern: store the value, then rebuild and queue the full init
        /// frame, discarding SetInitControl's bool result. Changing the type selects a new function
        /// code in initCtrl[0] and changes which other fields the frame carries.
        /// </summary>
        public void SetPmsmType(BraviBexPmsm.FunctionType type)
        {
            pmsmType = type;
            SetInitControl();
        }
        public BraviBexPmsm.FunctionType GetPmsmType()
        {
            return pmsmType;
        }
        public void SetPmsmSwitchingFrequency(float frequency)
        {
            pmsmSwitchingFrequency = frequency;
            SetInitControl();
        }
        public void SetPmsmDutyCycle(float dutyCycle)
        {
            pmsmDutyCycle = dutyCycle;
            SetInitControl();
        }
        public BraviBexPmsm.FrequencyControlEnum GetPmsmFrequencyControl()
        {
            return pmsmFrequencyControl;
        }
        public void SetPmsmFrequencyControl(BraviBexPmsm.FrequencyControlEnum value)
        {
            pmsmFrequencyControl = value;
            SetInitControl();
        }
        /// <summary>
        /// The sign matters here. Bytes 11–12 get the magnitude times ten. For the three-phase
        /// types in FwdRev sequence, a negative frequency also sets bit 0 of initCtrl[4]. For
        /// example, −50 sends 500 and makes initCtrl[4] equal 5.
        /// </summary>
        public void SetPmsmFrequency(float frequency)
        {
            pmsmFrequency = frequency;
            SetInitControl();
        }
        public void SetPmsmKneeVoltage(float voltage)
        {
            pmsmKneeVoltage = voltage;
            SetInitControl();
        }
        public void SetPmsmKneeFrequency(float frequency)
        {
            pmsmKneeFrequency = frequency;
            SetInitControl();
        }
        public void SetPmsmBoostVoltage(float voltage)
        {
            pmsmBoostVoltage = voltage;
            SetInitControl();
        }
        public void SetPmsmOutput1P(BraviBexPmsm.QState ch1P)
        {
            pmsmCh1P = ch1P;
            SetInitControl();
        }
        public void SetPmsmOutput1N(BraviBexPmsm.QState ch1N)
        {
            pmsmCh1N = ch1N;
            SetInitControl();
        }
        public void SetPmsmOutput2P(BraviBexPmsm.QState ch2P)
        {
            pmsmCh2P = ch2P;
            SetInitControl();
        }
        public void SetPmsmOutput2N(BraviBexPmsm.QState ch2N)
        {
            pmsmCh2N = ch2N;
            SetInitControl();
        }
        public void SetPmsmOutput3P(BraviBexPmsm.QState ch3P)
        {
            pmsmCh3P = ch3P;
            SetInitControl();
        }
        public void SetPmsmOutput3N(BraviBexPmsm.QState ch3N)
        {
            pmsmCh3N = ch3N;
            SetInitControl();
        }
        public void SetPmsmPower(Boolean power)
        {
            pmsmPower = power;
            SetInitControl();
        }
        public Boolean GetPmsmPower()
        {
            return pmsmPower;
        }
        public Boolean PmsmOpened
        {
            get
            {
                return pmsmOpened;
            }
        }
        public void SetPmsmAccelerationRamp(float ramp)
        {
            pmsmAccelerationRamp = ramp;
            SetInitControl();
        }
        public void SetPmsmDecelerationRamp(float ramp)
        {
            pmsmDecelerationRamp = ramp;
            SetInitControl();
        }
        public void SetPmsmControlMode(BraviBexPmsm.ControlModeEnum value)
        {
            pmsmControlMode = value;
            SetInitControl();
        }
        public BraviBexPmsm.ControlModeEnum GetPmsmControlMode()
        {
            return pmsmControlMode;
        }
        public void SetPmsmPhaseSequence(BraviBexPmsm.PhaseSequenceEnum value)
        {
            pmsmPhaseSequence = value;
            SetInitControl();
        }
        public void SetPmsmMPPTracker(BraviBexPmsm.MPPTrackerEnum value)
        {
            pmsmMPPTracker = value;
            SetInitControl();
        }
        public void SetPmsmTipSpeed(float value)
        {
            pmsmTipSpeed = value;
            SetInitControl();
        }
        public void SetPmsmTurbineDiameter(float value)
        {
            pmsmTurbineDiameter = value;
            SetInitControl();
        }
        public void SetPmsmTotalGearRatio(float value)
        {
            pmsmTotalGearRatio = value;
            SetInitControl();
        }
        public void SetPmsmCommandInput(BraviBexPmsm.CommandInputEnum value)
        {
            pmsmCommandInput = value;
            SetInitControl();
        }
        public BraviBexPmsm.MPPTrackerEnum GetPmsmMPPTracker()
        {
            return pmsmMPPTracker;
        }
        public BraviBexPmsm.CommandInputEnum GetPmsmCommandInput()
        {
            return pmsmCommandInput;
        }
        /// <summary>
        /// A negative speed command sends its absolute value in bytes 9–10 for the PMSM controller
        /// types. Under field-oriented control with FwdRev sequence, it also sets the reverse bit
        /// in initCtrl[4].
        /// </summary>
        public void SetPmsmSpeedCommand(int value)
        {
            pmsmSpeedCommand = value;
            SetInitControl();
        }
        public void SetPmsmSpeedKp(float value)
        {
            pmsmSpeedKp = value;
            SetInitControl();
        }
        public void SetPmsmSpeedKi(float value)
        {
            pmsmSpeedKi = value;
            SetInitControl();
        }
        public void SetPmsmIq(float value)
        {
            pmsmIq = value;
            SetInitControl();
        }
        public void SetPmsmId(float value)
        {
            pmsmId = value;
            SetInitControl();
        }
        public void SetPmsmFluxKp(float value)
        {
            pmsmFluxKp = value;
            SetInitControl();
        }
        public void SetPmsmFluxKi(float value)
        {
            pmsmFluxKi = value;
            SetInitControl();
        }
        public void SetPmsmTorqueKp(float value)
        {
            pmsmTorqueKp = value;
            SetInitControl();
        }
        public void SetPmsmTorqueKi(float value)
        {
            pmsmTorqueKi = value;
            SetInitControl();
        }

        /// <summary>
        /// The bool from AskPmsmData is discarded, so callers cannot tell whether the request was
        /// queued.
        /// </summary>
        public void RefreshPmsm()
        {
            AskPmsmData();
        }
        private bool AskPmsmData()
        {
            BraviBexCommand cmd = new BraviBexCommand();
            cmd.name = BraviBexGlobal.Commands.AskPmsmData;
            cmd.command = new byte[0];
            // This command carries an empty byte array but a length of 20 (7 × 2 + 6). The other
            // commands here use length 0 with a filled array.
            cmd.length = 7 * 2 + 6;
            cmd.module = BraviBexGlobal.Module.Module9063;
            // Unlike the other commands, this one passes IfNotAdded rather than Always.
            return dataReceiver.AddCommand9063(cmd, BraviBexGlobal.PoolAdding.IfNotAdded);
        }

        /// <summary>
        /// Bytes 0 and 1 are copied as single values. Bytes 2–7 are read as three big-endian
        /// unsigned 16-bit pairs, so results range from 0 to 65535. data needs at least 8 bytes and
        /// realData at least 5 slots, or indexing throws.
        /// </summary>
        public void ConvertData(byte[] data, float[] realData)
        {
            realData[0] = data[0];
            realData[1] = data[1];
            // For example, data[2] = 1 and data[3] = 44 give 1 × 256 + 44 = 300.
            realData[2] = data[2] * 256 + data[3];
            realData[3] = data[4] * 256 + data[5];
            realData[4] = data[6] * 256 + data[7];
        }

        //----------- INIT Control -------

        public bool SetInitControl()
        {
            // a is reused as the scratch value for each two-byte field. When a switch below has no
            // case for the current type, a keeps the previous field's value and that value is
            // written again. The BLDC types, for instance, repeat the duty cycle in bytes 11–12.
            float a = 0;

            // Sets the function code in initCtrl[0]. Some types choose between two codes depending
            // on control mode. A type not listed leaves initCtrl[0] as it was.
            switch (pmsmType)
            {
                case BraviBexPmsm.FunctionType.ThreePhase:
                    initCtrl[0] = 17; //Three-phase inverter with standard IGBTs (1700V)
                    break;
                case BraviBexPmsm.FunctionType.ThreePhase2kW:
                    initCtrl[0] = 37; //3-phase inverter with high speed IGBT (1200V)
                    break;
                case BraviBexPmsm.FunctionType.BrushlessDCMotor:
                    if (pmsmControlMode == BraviBexPmsm.ControlModeEnum.SixStepsPwm)
                        initCtrl[0] = 18;   //BLDC motor Drive with 6 step PWM (1700V)
                    else
                        initCtrl[0] = 19;       //PM Motor Controller with DC voltage feedback (1700V)
                    break;
                case BraviBexPmsm.FunctionType.BrushlessDCMotor2kW:
                    if (pmsmControlMode == BraviBexPmsm.ControlModeEnum.SixStepsPwm)
                        initCtrl[0] = 38;  //BLDC motor drive with high speed IGBT (1200V)  
                    else
                        initCtrl[0] = 39;   //AC motor controller with high speed IGBT (1200V) 
                    break;
                case BraviBexPmsm.FunctionType.PmsmController:
                    if (pmsmControlMode == BraviBexPmsm.ControlModeEnum.ConstantVfRatio)
                        initCtrl[0] = 20;   //PM Motor Controller with constant V/f ratio(1700V)
                    else
                        initCtrl[0] = 21; //PM Motor Controller with field oriented control(1700V)
                    break;
                case BraviBexPmsm.FunctionType.PmsmController2kW:
                    initCtrl[0] = 41;    //Advanced AC motor controller with high speed IGBT (1200V)
                    break;
                case BraviBexPmsm.FunctionType.PmsgController:
                    initCtrl[0] = 22;   // PMSM Generator Control with field oriented control(1700V)
                    break;
            }
            // Each output state is a two-bit code from GetQState. Byte 1 holds ch1P in bits 2–3
            // and ch1N in bits 0–1. Byte 2 holds ch2P, ch2N, ch3P and ch3N from the high bits
            // down. For example, ch1P as PWM (2) and ch1N as On (1) give 2 × 4 | 1 = 9.
            initCtrl[1] = (byte)(GetQState(pmsmCh1P) * 4);
            initCtrl[1] |= GetQState(pmsmCh1N);
            initCtrl[2] = (byte)(GetQState(pmsmCh2P) * 64);
            initCtrl[2] |= (byte)(GetQState(pmsmCh2N) * 16);
            initCtrl[2] |= (byte)(GetQState(pmsmCh3P) * 4);
            initCtrl[2] |= GetQState(pmsmCh3N);
            // The network code goes in bits 5 and up. The byte cast keeps only the low eight bits.
            // Power is added as bit 0.
            initCtrl[3] = (byte)(((int)dataReceiver.ACNetwork + 1) * 32); //Network
            initCtrl[3] += (byte)(pmsmPower ? 1 : 0);
            // This switch adds 2 or 6 to byte 3, setting bit 1 or bits 1–2, when the setpoint
            // source is not the knob. For the generator it depends on the MPP tracker being on.
            // With network index 0, power on and a non-knob three-phase source, byte 3 is 32 + 1 +
            // 2 = 35.
            switch (pmsmType)
            {
                case BraviBexPmsm.FunctionType.ThreePhase:
                case BraviBexPmsm.FunctionType.ThreePhase2kW:
                    if (pmsmFrequencyControl != BraviBexPmsm.FrequencyControlEnum.Knob)
                        initCtrl[3] += 2;
                    break;
                case BraviBexPmsm.FunctionType.PmsmController:
                case BraviBexPmsm.FunctionType.PmsmController2kW:
                    if (pmsmControlMode == BraviBexPmsm.ControlModeEnum.ConstantVfRatio)
                    {
                        if (pmsmFrequencyControl != BraviBexPmsm.FrequencyControlEnum.Knob)
                            initCtrl[3] += 2;
                    }
                    else
                    {
                        if (pmsmCommandInput != BraviBexPmsm.CommandInputEnum.Knob)
                            initCtrl[3] += 6;
                    }
                    break;
                case BraviBexPmsm.FunctionType.PmsgController:
                    if (pmsmMPPTracker == BraviBexPmsm.MPPTrackerEnum.On)
                        initCtrl[3] += 6;
                    break;
            }
            initCtrl[4] = 0;//Input / Output Phase Sequence
            // Bit 0 of byte 4 selects reverse. The three-phase types and field-oriented PMSM
            // control also treat FwdRev as reverse when the sign of frequency or speed is
            // negative.
            switch (pmsmType)
            {
                case BraviBexPmsm.FunctionType.ThreePhase:
                case BraviBexPmsm.FunctionType.ThreePhase2kW:
                    if (pmsmPhaseSequence == BraviBexPmsm.PhaseSequenceEnum.Rev132 || (pmsmPhaseSequence == BraviBexPmsm.PhaseSequenceEnum.FwdRev && pmsmFrequency < 0))
                        initCtrl[4] += 1;
                    break;
                case BraviBexPmsm.FunctionType.BrushlessDCMotor:
                case BraviBexPmsm.FunctionType.BrushlessDCMotor2kW:
                    if (pmsmPhaseSequence == BraviBexPmsm.PhaseSequenceEnum.Reverse)
                        initCtrl[4] += 1;
                    break;
                case BraviBexPmsm.FunctionType.PmsmController:
                case BraviBexPmsm.FunctionType.PmsmController2kW:
                    if (pmsmControlMode == BraviBexPmsm.ControlModeEnum.ConstantVfRatio)
                    {
                        if (pmsmPhaseSequence == BraviBexPmsm.PhaseSequenceEnum.Reverse)
                            initCtrl[4] += 1;
                    }
                    else
                    {
                        if (pmsmPhaseSequence == BraviBexPmsm.PhaseSequenceEnum.Reverse ||
                            (pmsmPhaseSequence == BraviBexPmsm.PhaseSequenceEnum.FwdRev && pmsmSpeedCommand < 0))
                            initCtrl[4] += 1;
                    }
                    break;
                case BraviBexPmsm.FunctionType.PmsgController:
                    if (pmsmPhaseSequence == BraviBexPmsm.PhaseSequenceEnum.Reverse)
                        initCtrl[4] += 1;
                    break;
            }
            // FwdRev sets bit 2 for every type, so a reversed FwdRev drive gives 5 and a forward
            // one gives 4.
            if (pmsmPhaseSequence == BraviBexPmsm.PhaseSequenceEnum.FwdRev)
                initCtrl[4] += 4;
            int delay1 = 0, delay2 = 0;
            // The count is rounded to the nearest integer by adding 0.5 before truncation. A
            // switching frequency of 20000 gives 3600.5, truncated to 3600.
            int PWM = (int)((72000000 / pmsmSwitchingFrequency) + 0.5);
            Factorize(PWM, ref delay1, ref delay2);
            // The swap puts the smaller of the two values from Factorize in delay1 before the
            // decrement.
            if (delay2 < delay1)
            {
                int tmp = delay1; delay1 = delay2; delay2 = tmp;
            }
            delay1--;//Correction for HW delay

            // Six-step BLDC drive ignores the switching frequency. It always sends delay1 = 0 and
            // delay2 = 3600, without the decrement.
            if (pmsmType == BraviBexPmsm.FunctionType.BrushlessDCMotor || pmsmType == BraviBexPmsm.FunctionType.BrushlessDCMotor2kW)
            {
                if (pmsmControlMode == BraviBexPmsm.ControlModeEnum.SixStepsPwm)
                {
                    delay1 = 0;
                    delay2 = 3600;
                }
            }
            // Both delays are written big-endian, high byte first, in bytes 5–8.
            initCtrl[5] = (byte)(delay1 >> 8);
            initCtrl[6] = (byte)(delay1 & 0xff);
            initCtrl[7] = (byte)(delay2 >> 8);
            initCtrl[8] = (byte)(delay2 & 0xff);
            // Setpoint for bytes 9–10: duty cycle for BLDC, absolute speed command for PMSM, and
            // computed or commanded speed for the generator. The three-phase types match no case
            // and send the initial 0.
            switch (pmsmType)
            {
                case BraviBexPmsm.FunctionType.BrushlessDCMotor:
                case BraviBexPmsm.FunctionType.BrushlessDCMotor2kW:
                    a = pmsmDutyCycle;
                    break;
                case BraviBexPmsm.FunctionType.PmsmController:
                case BraviBexPmsm.FunctionType.PmsmController2kW:
                    a = Math.Abs(pmsmSpeedCommand);
                    break;
                case BraviBexPmsm.FunctionType.PmsgController:
                    if (pmsmMPPTracker == BraviBexPmsm.MPPTrackerEnum.On)
                        a = pmsmTipSpeed * 60 * pmsmTotalGearRatio / pmsmTurbineDiameter / (float)Math.PI * 10;
                    else
                        a = pmsmSpeedCommand;
                    break;
            }
            Utils.ConvertFloatInTwoBytes(a, ref initCtrl[9], ref initCtrl[10]);
            // Bytes 11–12 carry frequency × 10 for three-phase and V/f PMSM, so 300 Hz sends 3000.
            // Field-oriented PMSM and the generator send Iq × 10, so the default 3 sends 30.
            switch (pmsmType)
            {
                case BraviBexPmsm.FunctionType.ThreePhase:
                case BraviBexPmsm.FunctionType.ThreePhase2kW:
                    a = (float)(Math.Abs(pmsmFrequency) * 10);
                    break;
                case BraviBexPmsm.FunctionType.PmsmController:
                case BraviBexPmsm.FunctionType.PmsmController2kW:
                    if (pmsmControlMode == BraviBexPmsm.ControlModeEnum.ConstantVfRatio)
                    {
                        a = (float)(Math.Abs(pmsmFrequency) * 10);
                    }
                    else
                    {
                        a = pmsmIq * 10;
                    }
                    break;
                case BraviBexPmsm.FunctionType.PmsgController:
                    a = pmsmIq * 10;
                    break;
            }
            Utils.ConvertFloatInTwoBytes(a, ref initCtrl[11], ref initCtrl[12]);
            // Bytes 13–14 hold the two one-byte ramp codes for six-step BLDC and V/f PMSM.
            // Otherwise they hold Id × 10 as a two-byte value. The three-phase types leave these
            // bytes as the buffer already held them.
            switch (pmsmType)
            {
                case BraviBexPmsm.FunctionType.BrushlessDCMotor:
                case BraviBexPmsm.FunctionType.BrushlessDCMotor2kW:
                    if (pmsmControlMode == BraviBexPmsm.ControlModeEnum.SixStepsPwm)
                    {
                        initCtrl[13] = RampCode(pmsmAccelerationRamp);
                        initCtrl[14] = RampCode(pmsmDecelerationRamp);
                    }
                    else
                    {
                        a = pmsmId * 10;
                        Utils.ConvertFloatInTwoBytes(a, ref initCtrl[13], ref initCtrl[14]);
                    }
                    break;
                case BraviBexPmsm.FunctionType.PmsmController:
                case BraviBexPmsm.FunctionType.PmsmController2kW:
                    if (pmsmControlMode == BraviBexPmsm.ControlModeEnum.ConstantVfRatio)
                    {
                        initCtrl[13] = RampCode(pmsmAccelerationRamp);
                        initCtrl[14] = RampCode(pmsmDecelerationRamp);
                    }
                    else
                    {
                        a = pmsmId * 10;
                        Utils.ConvertFloatInTwoBytes(a, ref initCtrl[13], ref initCtrl[14]);
                    }
                    break;
                case BraviBexPmsm.FunctionType.PmsgController:
                    a = pmsmId * 10;
                    Utils.ConvertFloatInTwoBytes(a, ref initCtrl[13], ref initCtrl[14]);
                    break;
            }

            // Only V/f PMSM control fills bytes 15–20 with knee voltage × 10, knee frequency × 10
            // and boost voltage × 100, and it leaves bytes 21–22 untouched. Every other type,
            // three-phase included, gets ramp codes and flux and torque gains there.
            if ((pmsmType == BraviBexPmsm.FunctionType.PmsmController ||
                 pmsmType == BraviBexPmsm.FunctionType.PmsmController2kW) &&
                 pmsmControlMode == BraviBexPmsm.ControlModeEnum.ConstantVfRatio)
            {
                a = (float)(pmsmKneeVoltage * 10);
                Utils.ConvertFloatInTwoBytes(a, ref initCtrl[15], ref initCtrl[16]);
                a = pmsmKneeFrequency * 10;
                Utils.ConvertFloatInTwoBytes(a, ref initCtrl[17], ref initCtrl[18]);
                a = (float)(pmsmBoostVoltage * 100);
                Utils.ConvertFloatInTwoBytes(a, ref initCtrl[19], ref initCtrl[20]);
            }
            else
            {

                initCtrl[15] = RampCode(pmsmAccelerationRamp);
                initCtrl[16] = RampCode(pmsmDecelerationRamp);
                // Proportional gains are scaled by 512. Integral gains are scaled by 32767 / 200.
                // The defaults give 0.1 × 512 = 51.2 for flux Kp and 0.05 / 200 × 32767 ≈ 8.19 for
                // flux Ki.
                a = pmsmFluxKp * 512;
                Utils.ConvertFloatInTwoBytes(a, ref initCtrl[17], ref initCtrl[18]);
                a = pmsmFluxKi / 200.0f * 32767;
                Utils.ConvertFloatInTwoBytes(a, ref initCtrl[19], ref initCtrl[20]);
                a = pmsmTorqueKp * 512;
                Utils.ConvertFloatInTwoBytes(a, ref initCtrl[21], ref initCtrl[22]);
            }
            // Bytes 23–28 are written for every type. With the defaults, torque Ki ≈ 8.19, speed
            // Kp = 25 × 512 = 12800 and speed Ki = 2 / 200 × 32767 ≈ 327.67.
            a = pmsmTorqueKi / 200.0f * 32767;
            Utils.ConvertFloatInTwoBytes(a, ref initCtrl[23], ref initCtrl[24]);
            a = pmsmSpeedKp * 512;
            Utils.ConvertFloatInTwoBytes(a, ref initCtrl[25], ref initCtrl[26]);
            a = pmsmSpeedKi / 200.0f * 32767;
            Utils.ConvertFloatInTwoBytes(a, ref initCtrl[27], ref initCtrl[28]);

            BraviBexCommand cmd = new BraviBexCommand();
            cmd.name = BraviBexGlobal.Commands.SetInitControl;
            // The command gets the initCtrl array itself, not a copy, so any later rebuild writes
            // into the same array.
            cmd.command = initCtrl;
            cmd.length = 0;
            cmd.module = BraviBexGlobal.Module.Module9063;
            return dataReceiver.AddCommand9063(cmd, BraviBexGlobal.PoolAdding.Always);
        }

        /// <summary>
        /// Ramps are sent as a logarithmic code: 85 plus the log of the ramp in base 1.0274595,
        /// keeping only the low byte. A ramp of 1 gives 85; a ramp of 2 gives about 85 + 25.6. A
        /// zero ramp would give negative infinity, so it is sent as 0.
        /// </summary>
        private static byte RampCode(float ramp)
        {
            if (ramp == 0)
                return 0;
            byte msb = 0, lsb = 0;
            Utils.ConvertFloatInTwoBytes((float)((Math.Log(ramp) / Math.Log(1.0274595)) + 85.0), ref msb, ref lsb);
            return lsb;
        }

        private int SaturateSine(int x)
        {
            return (int)(0.0061774 * Math.Pow(x, 3) - 1.8737 * Math.Pow(x, 2) + 190.86 * x - 6426.8);
        }

        /// <summary>
        /// Maps an output state to the two-bit code packed into bytes 1 and 2. Off gives 0 and On
        /// gives 1. PWM, Modulation180, SixStep120 and SixSteps all give 2.
        /// </summary>
        private byte GetQState(BraviBexPmsm.QState qState)
        {
            switch (qState)
            {
                case BraviBexPmsm.QState.Off:
                    return 0;
                case BraviBexPmsm.QState.On:
                    return 1;
                case BraviBexPmsm.QState.PWM:
                    return 2;
                case BraviBexPmsm.QState.Modulation180:
                    return 2;
                case BraviBexPmsm.QState.SixStep120:
                    return 2;
                case BraviBexPmsm.QState.SixSteps:
                    return 2;
            }
            // Any state not matched above is sent as 0, the same as Off.
            return 0;
        }
    }
}
