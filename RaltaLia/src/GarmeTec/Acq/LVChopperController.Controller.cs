/*
 * Builds and queues configuration and polling commands for a chopper instrument on module 9063,
 * all through the data receiver passed to the constructor. Each setting lives in its own field,
 * and each setter stores one value and then calls SetInitControl, which rebuilds the whole
 * initialization frame from every field and queues it with the Always pooling option, so changing
 * several settings queues one frame per setter call. OpenChoppers registers this controller with
 * the receiver before queuing an open command, while CloseChoppers only clears the flag and queues
 * a close command. RefreshChopper queues a data request with the IfNotAdded option, and
 * ConvertData turns big-endian byte pairs from a reply into floats.
 */
using System;

using RaltaLia.GarmeTec.PrivoTia;

namespace RaltaLia.GarmeTec.Acq
{
    class LVChopperController : BraviBexInstrumentController
    {
        /// <summary>
        /// Set by OpenChoppers and cleared by CloseChoppers before their commands are queued, so
        /// the flag changes even when queuing returns false.
        /// </summary>
        bool chopperOpened = false;
        /// <summary>
        /// Sent as bit 0 of frame byte 3 by SetInitControl.
        /// </summary>
        bool chopperPower = false;
      
     
        /// <summary>
        /// Selects most of the branches in SetInitControl and SetChopperVoltage, so it decides how
        /// many other fields are encoded.
        /// </summary>
        BraviBexChopper.FunctionType chopperType = BraviBexChopper.FunctionType.BuckBoostChopper;
        // Control Bits
        BraviBexChopper.FrequencyControlEnum chopperFrequencyControl = BraviBexChopper.FrequencyControlEnum.Front;
        /// <summary>
        /// Divisor of 72000000 in SetInitControl; the default 1000 gives 72000 before it is passed
        /// to Factorize.
        /// </summary>
        float chopperSwitchingFrequency = 1000;
        float chopperFreq = 0;
        float chopperDutyCycle = 0;
        BraviBexChopper.VoltageControlEnum chopperVoltageControl = BraviBexChopper.VoltageControlEnum.Front;
        float chopperVoltage = 0;
        float chopperKneeVoltage = 0;
        float chopperKneeFrequency = 0;
        BraviBexChopper.ModulationTypeEnum chopperModulationType = BraviBexChopper.ModulationTypeEnum.PulseWidth;
        BraviBexChopper.QState chopperCh1P = BraviBexChopper.QState.Off;
        BraviBexChopper.QState chopperCh1N = BraviBexChopper.QState.Off;
        BraviBexChopper.QState chopperCh2P = BraviBexChopper.QState.Off;
        BraviBexChopper.QState chopperCh2N = BraviBexChopper.QState.Off;
        BraviBexChopper.QState chopperCh3P = BraviBexChopper.QState.Off;
        BraviBexChopper.QState chopperCh3N = BraviBexChopper.QState.Off;
        BraviBexChopper.ReferenceInputEnum chopperRefInput = BraviBexChopper.ReferenceInputEnum.FB;
        // Motor Control Bits
        float chopperSpeedCommand = 0;
        BraviBexChopper.PulleyRatio chopperPulleyRatio = BraviBexChopper.PulleyRatio._24_24;
        int chopperPeakOutputVoltage = 85;
        BraviBexChopper.FeedbackEnum chopperFeedback = BraviBexChopper.FeedbackEnum.Open;
        BraviBexChopper.RotationEnum chopperRotation = BraviBexChopper.RotationEnum.Fwd;
  
        /// <summary>
        /// Default 100 with chopperFbMax 1 encodes bytes 19-20 as 100 * 1 * 327.67 = 32767 when the
        /// reference input is FB.
        /// </summary>
        float chopperRef = 100f;
        float chopperCurrentCmd = 0f;
        int chopperCutOffFreq = 1000;
        float chopperCurrentLimit = 15;
        float chopperKp = 2;
        float chopperKi = 100;
        /// <summary>
        /// Scales the reference for bytes 19-20 and divides the ramp values for the two feedback
        /// chopper types.
        /// </summary>
        float chopperFbMax = 1f;
        float chopperAccelerationRamp = 3;
        float chopperDecelerationRamp = 3;
        int chopperDCBusCutOffFreq = 1000;
        float chopperCurrentControlKp = 15;
        float chopperCurrentControlKi = 1250;
        BraviBexChopper.FeedbackRange chopperFeedbackRange = BraviBexChopper.FeedbackRange.Range40;
        


        #region Constructor
        /// <summary>
        /// The receiver passed in is used for every command this class queues and also supplies
        /// ACNetwork for frame byte 3.
        /// </summary>
        public LVChopperController(LVAcqEmsDaiDataReceiver dr)
            : base()
        {
            this.instrument = BraviBexGlobal.Instrument.Chopper;
            this.dataReceiver = dr;
        }

      

        #endregion

        /// <summary>
        /// The controller is handed to the receiver before the open command is queued; the one-byte
        /// payload is 0 here and 1 in CloseChoppers.
        /// </summary>
        public bool OpenChoppers()
        {
            dataReceiver.SetChopperController(this);
            this.chopperOpened = true;
            BraviBexCommand cmd = new BraviBexCommand();
            cmd.name = BraviBexGlobal.Commands.OpenChopper;
            cmd.command = new byte[1];
            cmd.command[0] = (byte)0;
            cmd.length = 0;
            cmd.module = BraviBexGlobal.Module.Module9063;
            return this.dataReceiver.AddCommand9063(cmd, BraviBexGlobal.PoolAdding.Always);
        }

        /// <summary>
        /// Clears the opened flag before queuing and does not touch the registration made by
        /// OpenChoppers.
        /// </summary>
        public bool CloseChoppers()
        {
            this.chopperOpened = false;
            BraviBexCommand cmd = new BraviBexCommand();
            cmd.name = BraviBexGlobal.Commands.CloseChopper;
            cmd.command = new byte[1];
            cmd.command[0] = (byte)1;
            cmd.length = 0;
            cmd.module = BraviBexGlobal.Module.Module9063;
            return this.dataReceiver.AddCommand9063(cmd, BraviBexGlobal.PoolAdding.Always);
        }

        /// <summary>
        /// Like every setter below, this one stores the value and then calls SetInitControl, so
        /// each call queues a complete frame rather than just the changed field.
        /// </summary>
        public void SetChopperType(BraviBexChopper.FunctionType type)
        {
            this.chopperType = type;
            SetInitControl();
        }

        public BraviBexChopper.FunctionType GetChopperType()
        {
            return this.chopperType;
        }

        public void SetChopperSwitchingFrequency(float frequency)
        {
            this.chopperSwitchingFrequency = frequency;
            SetInitControl();
        }

        public void SetChopperDutyCycle(float dutyCycle)
        {
            this.chopperDutyCycle = dutyCycle;
            SetInitControl();
        }


        public BraviBexChopper.FrequencyControlEnum GetChopperFrequencyControl()
        {
            return this.chopperFrequencyControl;
        }

        public void SetChopperFrequencyControl(BraviBexChopper.FrequencyControlEnum frequencyControl)
        {
            this.chopperFrequencyControl = frequencyControl;
            SetInitControl();
        }
        
        public void SetChopperFrequency(float frequency)
        {
            this.chopperFreq = frequency;
            SetInitControl();
        }

        public BraviBexChopper.VoltageControlEnum GetChopperVoltageControl()
        {
            return this.chopperVoltageControl;
        }

        public void SetChopperVoltageControl(BraviBexChopper.VoltageControlEnum voltageControl)
        {
            this.chopperVoltageControl = voltageControl;
            SetInitControl();
        }
        
        /// <summary>
        /// Reads chopperType when it runs, so the ThreePhasePWM mapping depends on the type already
        /// having been set; setting the type afterwards does not re-map a stored voltage.
        /// </summary>
        public void SetChopperVoltage(float voltage)
        {
            if (this.chopperType == BraviBexChopper.FunctionType.ThreePhasePWM)
            {
                // Only ThreePhasePWM values above 100 go through SaturateSine; a value of exactly
                // 100 or less is stored as given.
                if (voltage > 100f)
                {
                    // The voltage is truncated to int before mapping; for example 101 maps to 101
                    // and 120 maps to 169.
                    this.chopperVoltage = SaturateSine((int)voltage);
                }
                else
                {
                    this.chopperVoltage = voltage;
                }
            }
            else
            {
                this.chopperVoltage = voltage;
            }
            SetInitControl();
        }

        public void SetChopperKneeVoltage(float voltage)
        {
            this.chopperKneeVoltage = voltage;
            SetInitControl();
        }

        public void SetChopperKneeFrequency(float frequency)
        {
            this.chopperKneeFrequency = frequency;
            SetInitControl();
        }

        public void SetChopperModulationType(BraviBexChopper.ModulationTypeEnum modulationType)
        {
            this.chopperModulationType = modulationType;
            SetInitControl();
        }

        public void SetChopperOutput1P(BraviBexChopper.QState ch1P)
        {
            this.chopperCh1P = ch1P;
            SetInitControl();
        }

        public void SetChopperOutput1N(BraviBexChopper.QState ch1N)
        {
            this.chopperCh1N = ch1N;
            SetInitControl();
        }

        public void SetChopperOutput2P(BraviBexChopper.QState ch2P)
        {
            this.chopperCh2P = ch2P;
            SetInitControl();
        }

        public void SetChopperOutput2N(BraviBexChopper.QState ch2N)
        {
            this.chopperCh2N = ch2N;
            SetInitControl();
        }

        public void SetChopperOutput3P(BraviBexChopper.QState ch3P)
        {
            this.chopperCh3P = ch3P;
            SetInitControl();
        }

        public void SetChopperOutput3N(BraviBexChopper.QState ch3N)
        {
            this.chopperCh3N = ch3N;
            SetInitControl();
        }
        /// <summary>
        /// Power is encoded in bit 0 of frame byte 3, so turning power on or off sends the full
        /// configuration again.
        /// </summary>
        public void SetChopperPower(bool power)
        {
            this.chopperPower = power;
            SetInitControl();
        }

        public bool GetChopperPower()
        {
            return this.chopperPower;
        }

        public bool ChopperOpened
        {
            get
            {
                return this.chopperOpened;
            }
        }

        public void SetChopperRefInput(BraviBexChopper.ReferenceInputEnum refInput)
        {
            this.chopperRefInput = refInput;
            SetInitControl();
        }

        public BraviBexChopper.ReferenceInputEnum GetChopperRefInput()
        {
            return this.chopperRefInput;
        }

        public void SetChopperReference(float reference)
        {
            this.chopperRef = reference;
            SetInitControl();
        }

        public void SetChopperSpeedCommand(float speedCommand)
        {
            this.chopperSpeedCommand = speedCommand;
            SetInitControl();
        }

        public void SetChopperPulleyRatio(BraviBexChopper.PulleyRatio value)
        {
            this.chopperPulleyRatio = value;
            SetInitControl();
        }

        public void SetChopperFC(int fc)
        {
            this.chopperCutOffFreq = fc;
            SetInitControl();
        }

        public void SetChopperCurrentLimit(float value)
        {
            this.chopperCurrentLimit = value;
            SetInitControl();
        }

        public void SetChopperKp(float kp)
        {
            this.chopperKp = kp;
            SetInitControl();
        }

        public void SetChopperKi(float ki)
        {
            this.chopperKi = ki;
            SetInitControl();
        }

        public void SetChopperCurrentControlKp(float value)
        {
            this.chopperCurrentControlKp = value;
            SetInitControl();
        }

        public void SetChopperCurrentControlKi(float value)
        {
            this.chopperCurrentControlKi = value;
            SetInitControl();
        }
       
        public void SetChopperFeedbackRange(BraviBexChopper.FeedbackRange value)
        {
            this.chopperFeedbackRange = value;
            SetInitControl();
        }
       
        public void SetChopperFeedback(BraviBexChopper.FeedbackEnum feedback)
        {
            this.chopperFeedback = feedback;
            SetInitControl();
        }

        public BraviBexChopper.FeedbackEnum GetChopperFeedback()
        {
            return this.chopperFeedback;
        }
       
        public void SetChopperFeedbackMax(float fbMax)
        {
            this.chopperFbMax = fbMax;
            SetInitControl();
        }
      
        public void SetChopperAccelerationRamp(float ramp)
        {
            this.chopperAccelerationRamp = ramp;
            SetInitControl();
        }
     
        public void SetChopperDecelerationRamp(float ramp)
        {
            this.chopperDecelerationRamp = ramp;
            SetInitControl();
        }
      
        public void SetChopperRotation(BraviBexChopper.RotationEnum rotation)
        {
            this.chopperRotation = rotation;
            SetInitControl();
        }

        public void SetChopperCurrentCmd(float value)
        {
            this.chopperCurrentCmd = value;
            SetInitControl();
        }
        
        public void SetChopperPeakOutputVoltage(int voltage)
        {
            this.chopperPeakOutputVoltage = voltage;
            SetInitControl();
        }
       
        public void SetChopperDCBusCutOffFreq(int value)
        {
            this.chopperDCBusCutOffFreq = value;
            SetInitControl();
        }
        
        /// <summary>
        /// Asks for fresh chopper data and ignores whether the request was queued.
        /// </summary>
        public void RefreshChopper()
        {
            AskChopperData();
        }

        /// <summary>
        /// IfNotAdded is used here, unlike the Always used by the other commands, so repeated
        /// refreshes do not pile up the same request.
        /// </summary>
        private bool AskChopperData()
        {
            BraviBexCommand cmd = new BraviBexCommand();
            cmd.name = BraviBexGlobal.Commands.AskChopperData;
            cmd.command = new byte[0];
            // This request sets length 20 with an empty payload, while the open, close and init
            // commands set length 0.
            cmd.length = 20;
            cmd.module = BraviBexGlobal.Module.Module9063;
            return this.dataReceiver.AddCommand9063(cmd, BraviBexGlobal.PoolAdding.IfNotAdded);
        }

        /// <summary>
        /// Fills realData from pairs of bytes, high byte first; data must hold at least twice as
        /// many bytes as realData has entries.
        /// </summary>
        public void ConvertData(byte[] data, float[] realData)
        {
            for (int i = 0; i < realData.GetLength(0); i++)
            {
                // Bytes 0x01 and 0x2C give 1 * 256 + 44 = 300.
                realData[i] = ((float)data[i*2] * 256) + (float)data[i*2+1];
            }
        }

        /// <summary>
        /// Writes bytes 0 through 28 of the inherited initCtrl buffer from the current fields and
        /// queues it as one SetInitControl command; every setter calls it, so it must stay
        /// consistent with all fields at once.
        /// </summary>
        public bool SetInitControl()
        {
            float tmpFloat;
            byte tmpByte = 0;
          
            // Byte 0 carries the chopper type as its underlying enum value.
            this.initCtrl[0] = (byte)this.chopperType;
            // Byte 1 holds channel 1: the P code in bits 2-3 and the N code in bits 0-1, so P on
            // PWM and N on On give 2 * 4 | 1 = 9.
            this.initCtrl[1] = (byte)(this.GetQState(this.chopperCh1P) * 4);
            this.initCtrl[1] |= this.GetQState(this.chopperCh1N);
            // Byte 2 packs channels 2 and 3 with two bits each: 2P in bits 6-7, 2N in 4-5, 3P in
            // 2-3 and 3N in 0-1.
            this.initCtrl[2] = (byte)(this.GetQState(this.chopperCh2P) * 64);
            this.initCtrl[2] |= (byte)(this.GetQState(this.chopperCh2N) * 16);
            this.initCtrl[2] |= (byte)(this.GetQState(this.chopperCh3P) * 4);
            this.initCtrl[2] |= this.GetQState(this.chopperCh3N);
            // Byte 3 starts from the receiver's AC network value plus one, times 32; a network
            // value of 0 gives 32.
            this.initCtrl[3] = (byte)(((int)this.dataReceiver.ACNetwork + 1) * 32);
            // Bit 1 is set when either the reference or the frequency control comes from AI1; with
            // power on as well, a network value of 0 gives 32 + 2 + 1 = 35.
            if ((this.chopperRefInput == BraviBexChopper.ReferenceInputEnum.AI1) ||
                (this.chopperRefInput == BraviBexChopper.ReferenceInputEnum.AI1Full) ||
                (this.chopperFrequencyControl == BraviBexChopper.FrequencyControlEnum.AI1))
            {
                this.initCtrl[3] += 2;
            }
            this.initCtrl[3] += (byte)((this.chopperPower == true) ? 1 : 0);
            // Byte 4 is rebuilt from zero each time: bit 0 is direction, bit 1 is pulley or
            // modulation, bit 2 is AI2 voltage control, and the feedback value is shifted up by 5.
            this.initCtrl[4] = (byte)0;
            // For FeedbackBuckChopper the direction bit follows the sign of the reference; for
            // every other type it follows the rotation setting, and in FwdRev mode a negative
            // frequency selects reverse.
            if (this.chopperType == BraviBexChopper.FunctionType.FeedbackBuckChopper)
            {
                if (this.chopperRef < 0.0f)
                {
                    this.initCtrl[4] += (byte)1;
                }
            }
            else if ((this.chopperRotation == BraviBexChopper.RotationEnum.Rev) ||
                ((this.chopperRotation == BraviBexChopper.RotationEnum.FwdRev) && (this.chopperFreq < 0.0f)))
            {
                this.initCtrl[4] += (byte)1;
            }
            // Bit 1 has two meanings: the 24/24 pulley for the two DC motor drive types, and
            // space-vector modulation for all other types.
            if ((this.chopperType == BraviBexChopper.FunctionType.DCMotorDriveWithoutCC) || (this.chopperType == BraviBexChopper.FunctionType.DCMotorDrive))
            {
                if (this.chopperPulleyRatio == BraviBexChopper.PulleyRatio._24_24)
                {
                    this.initCtrl[4] += (byte)2;
                }
            }
            else
            {
                if (this.chopperModulationType == BraviBexChopper.ModulationTypeEnum.SpaceVector)
                {
                    this.initCtrl[4] += (byte)2;
                }
            }
            if (this.chopperVoltageControl == BraviBexChopper.VoltageControlEnum.AI2)
            {
                this.initCtrl[4] += (byte)4;
            }
            // Ored in at bit 5 and up, so a feedback value of 1 adds 32 to the direction, mode and
            // AI2 bits.
            this.initCtrl[4] |= (byte)((int)(this.chopperFeedback) * 32);
            int sineSPart1 = 0, sineSPart2 = 0;
            // Rounds 72000000 divided by the switching frequency to the nearest integer; 1000 Hz
            // gives 72000.5, truncated to 72000.
            int res = (int)(72000000f / this.chopperSwitchingFrequency + 0.5);
            // Factorize fills the two parts from res; they are then ordered so the smaller comes
            // first.
            Factorize(res, ref sineSPart1, ref sineSPart2);
            if (sineSPart2 < sineSPart1)
            {
                int tmpInt = sineSPart1;
                sineSPart1 = sineSPart2;
                sineSPart2 = tmpInt;
            }
            // Only the smaller part is stored minus one; both parts are written high byte first
            // into bytes 5-8.
            sineSPart1--;
            this.initCtrl[5] = (byte)(sineSPart1 >> 8);
            this.initCtrl[6] = (byte)(sineSPart1 & 0xff);
            this.initCtrl[7] = (byte)(sineSPart2 >> 8);
            this.initCtrl[8] = (byte)(sineSPart2 & 0xff);
            // Bytes 9-10 depend on the type: a voltage scaled by the larger part for the PWM
            // types, an offset speed for the DC motor drives, and the duty cycle for everything
            // else.
            switch (this.chopperType)
            {
                case BraviBexChopper.FunctionType.SinglePhasePWM:
                case BraviBexChopper.FunctionType.ThreePhasePWM:
                    // Half of the voltage percentage of the larger part; a voltage of 50 with a
                    // larger part of 300 gives 50 / 100 * 300 / 2 = 75.
                    tmpFloat = (((float)this.chopperVoltage) / 100.0f * (float)sineSPart2) / 2.0f;
                    break;
                case BraviBexChopper.FunctionType.DCMotorDrive:
                case BraviBexChopper.FunctionType.DCMotorDriveWithoutCC:
                    // The speed is offset by 2500 and halved first for the 24/24 pulley, so a
                    // speed of 1000 gives 3000 with 24/24 and 3500 otherwise.
                    if (this.chopperPulleyRatio == BraviBexChopper.PulleyRatio._24_24)
                    {
                        tmpFloat = this.chopperSpeedCommand / 2.0f + 2500.0f;
                    }
                    else
                    {
                        tmpFloat = this.chopperSpeedCommand + 2500.0f;
                    }
                    break;
                default:
                    tmpFloat = (float)this.chopperDutyCycle;
                    break;
            }
            Utils.ConvertFloatInTwoBytes((float)tmpFloat, ref this.initCtrl[9], ref this.initCtrl[10]);
            // Bytes 11-12 carry the frequency magnitude times ten, so -50 gives 500; the sign is
            // carried only by the direction bit in byte 4.
            tmpFloat = (float)Math.Abs(this.chopperFreq) * 10.0f;
            Utils.ConvertFloatInTwoBytes((float)tmpFloat, ref this.initCtrl[11], ref this.initCtrl[12]);
            // A zero ramp is sent as 0 directly, which also keeps it out of the logarithm below.
            if (this.chopperAccelerationRamp == 0)
            {
                this.initCtrl[13] = 0;
            }
            else
            {
                if ((this.chopperType == BraviBexChopper.FunctionType.FeedbackBoostChopper) ||
                    (this.chopperType == BraviBexChopper.FunctionType.FeedbackBuckChopper))
                {
                    // For the feedback chopper types the ramp is first divided by chopperFbMax; a
                    // ratio of 1 gives log(1) / log(1.0274595) + 85 = 85.
                    tmpFloat = ((float)(Math.Log((this.chopperAccelerationRamp / this.chopperFbMax)) / Math.Log(1.0274595) + 85));
                }
                else
                {
                    tmpFloat = ((float)(Math.Log(this.chopperAccelerationRamp) / Math.Log(1.0274595) + 85));
                }
                // Only the second byte of the conversion is kept in byte 13; the first lands in
                // tmpByte and is thrown away.
                Utils.ConvertFloatInTwoBytes((float)tmpFloat, ref tmpByte, ref this.initCtrl[13]);
            }
            // The deceleration ramp is encoded into byte 14 the same way as the acceleration ramp
            // into byte 13.
            if (this.chopperDecelerationRamp == 0)
            {
                this.initCtrl[14] = 0;
            }
            else
            {
                if ((this.chopperType == BraviBexChopper.FunctionType.FeedbackBoostChopper) ||
                    (this.chopperType == BraviBexChopper.FunctionType.FeedbackBuckChopper))
                {
                    tmpFloat = ((float)(Math.Log((this.chopperDecelerationRamp / this.chopperFbMax)) / Math.Log(1.0274595) + 85));
                }
                else
                {
                    tmpFloat = ((float)(Math.Log(this.chopperDecelerationRamp) / Math.Log(1.0274595) + 85));
                }
                Utils.ConvertFloatInTwoBytes((float)tmpFloat, ref tmpByte, ref this.initCtrl[14]);
            }
            // Bytes 15-18 carry current-control gains for DCMotorDrive only; every other type,
            // including DCMotorDriveWithoutCC, sends the knee voltage and knee frequency instead.
            if (this.chopperType == BraviBexChopper.FunctionType.DCMotorDrive)
            {
                // The default current-control Kp of 15 gives 15 * 512 = 7680.
                tmpFloat = this.chopperCurrentControlKp * 512.0f;
            }
            else
            {
                tmpFloat = (float)this.chopperKneeVoltage;
            }
            Utils.ConvertFloatInTwoBytes((float)tmpFloat, ref this.initCtrl[15], ref this.initCtrl[16]);
            if (this.chopperType == BraviBexChopper.FunctionType.DCMotorDrive)
            {
                // The default current-control Ki of 1250 gives 1250 / 10000 * 32767 = 4095.875.
                tmpFloat = this.chopperCurrentControlKi / 10000.0f * 32767.0f;
            }
            else
            {
                tmpFloat = ((float)this.chopperKneeFrequency) * 10.0f;
            }
            Utils.ConvertFloatInTwoBytes((float)tmpFloat, ref this.initCtrl[17], ref this.initCtrl[18]);
            // For DCMotorDrive, bytes 19-20 scale the current limit against the range: the default
            // 15 on Range40 gives 15 / 40 * 32767 = 12287.625, and on Range04 the same limit would
            // give 122876.25.
            if (this.chopperType == BraviBexChopper.FunctionType.DCMotorDrive)
            {
                if (this.chopperFeedbackRange == BraviBexChopper.FeedbackRange.Range04)
                {
                    tmpFloat = this.chopperCurrentLimit / 4.0f * 32767.0f;
                }
                else
                {
                    tmpFloat = this.chopperCurrentLimit / 40.0f * 32767;
                }
            }
            else
            {
                // With FB as the reference input, the reference magnitude is scaled by
                // chopperFbMax so that 100 maps to 32767 when chopperFbMax is 1; any other input
                // sends chopperFbMax times 32767.
                if (this.chopperRefInput == BraviBexChopper.ReferenceInputEnum.FB)
                {
                    tmpFloat = (float)Math.Abs(this.chopperRef) * this.chopperFbMax * 327.67f;
                }
                else
                {
                    tmpFloat = this.chopperFbMax * 32767.0f;
                }
            }
            Utils.ConvertFloatInTwoBytes((float)tmpFloat, ref this.initCtrl[19], ref this.initCtrl[20]);
            // Bytes 21-22 come from the cut-off frequency; the default 1000 gives w = 0.6283, c =
            // 1 / tan(0.3142) = 3.078, and (1 - 3.078) / (1 + 3.078) * 10000 + 10000 = about 4905.
            float w = 2 * 3.1415926f * (float)(this.chopperCutOffFreq) / 10000.0f;
            float c = (float)(1.0f / Math.Tan(0.5 * w));
            tmpFloat = (float)((1.0f - c) / (1.0f + c)) * 10000.0f + 10000.0f;
            Utils.ConvertFloatInTwoBytes((float)tmpFloat, ref this.initCtrl[21], ref this.initCtrl[22]);
            // The default Kp of 2 gives 1024.
            tmpFloat = this.chopperKp * 512.0f;
            Utils.ConvertFloatInTwoBytes((float)tmpFloat, ref this.initCtrl[23], ref this.initCtrl[24]);
            // The default Ki of 100 gives 100 / 10000 * 32767 = 327.67.
            tmpFloat = this.chopperKi / 10000.0f * 32767.0f;
            Utils.ConvertFloatInTwoBytes((float)tmpFloat, ref this.initCtrl[25], ref this.initCtrl[26]);
            // For DCMotorDrive the current command is offset by half of the range, so a command of
            // 0 gives 0.5 * 65535 = 32767.5 on either range.
            if (this.chopperType == BraviBexChopper.FunctionType.DCMotorDrive)
            {
                if (this.chopperFeedbackRange == BraviBexChopper.FeedbackRange.Range04)
                {
                    tmpFloat = (this.chopperCurrentCmd / 8.0f + 0.5f) * 65535.0f;
                }
                else
                {
                    tmpFloat = (this.chopperCurrentCmd / 80.0f + 0.5f) * 65535.0f;
                }
            }
            Utils.ConvertFloatInTwoBytes((float)tmpFloat, ref this.initCtrl[27], ref this.initCtrl[28]);
            // The finished buffer is queued under the SetInitControl command name with the Always
            // pooling option.
            BraviBexCommand cmd = new BraviBexCommand();
            cmd.name = BraviBexGlobal.Commands.SetInitControl;
            cmd.command = this.initCtrl;
            cmd.length = 0;
            cmd.module = BraviBexGlobal.Module.Module9063;
            return this.dataReceiver.AddCommand9063(cmd, BraviBexGlobal.PoolAdding.Always);
        }

        /// <summary>
        /// Evaluates a cubic in x and truncates the result to int; for example x = 101 gives
        /// 101.027, which becomes 101.
        /// </summary>
        private int SaturateSine(int x)
        {
            return ((int)(0.0061774 * Math.Pow(((double)x), 3) - 1.8737 * Math.Pow(((double)x), 2) + 190.86 * ((double)x) - 6426.8));
        }

        public void GetFeedForwardData(float[] realData)
        {
        }

        /// <summary>
        /// Maps each output state to the two-bit code that SetInitControl packs: Off 0, On 1, and
        /// PWM, Modulation180 and SixSteps all 2.
        /// </summary>
        private byte GetQState(BraviBexChopper.QState qState)
        {
            switch (qState)
            {
                case BraviBexChopper.QState.Off:
                    return 0;
                case BraviBexChopper.QState.On:
                    return 1;
                case BraviBexChopper.QState.PWM:
                    return 2;
                case BraviBexChopper.QState.Modulation180:
                    return 2;
                case BraviBexChopper.QState.SixSteps:
                    return 2;
            }
            // Any state not listed above is sent as 0, the same code as Off.
            return 0;
        }
    }
}
