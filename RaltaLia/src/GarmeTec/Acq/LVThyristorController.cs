/*
 * Builds and queues the configuration and control frames for a thyristor module on the 9063
 * command path. Each setter stores one setting in a field and then calls SetInitControl.
 * SetInitControl packs every field into the initCtrl byte buffer and queues it through the data
 * receiver, so each change resends the whole configuration. OpenThyristors registers this
 * controller with the receiver before its command is queued. RefreshThyristor queues a data
 * request, and ConvertData turns a raw reply into float values. Start, stop and reset are one-shot
 * flags that are true only while a single frame is being built.
 */
using System;

using RaltaLia.GarmeTec.PrivoTia;

namespace RaltaLia.GarmeTec.Acq
{
    /// <summary>
    /// The instrument, dataReceiver and the initCtrl buffer come from the base class. Every method
    /// that queues a command needs dataReceiver to be non-null, and that is set only by the
    /// constructor.
    /// </summary>
    class LVThyristorController : BraviBexInstrumentController
    {
        /// <summary>
        /// These defaults are encoded by SetInitControl until the matching setters replace them.
        /// With the defaults, the inverter limit encodes as 3412.5 and the full-load current as
        /// 120.
        /// </summary>
        int thyristorPeriod = 15;
        int thyristorInverterLimit = 150;
        float thyristorMotorFullLoadAmps = 1.2f;

        BraviBexThyristor.FunctionType thyristorType;
        BraviBexThyristor.LoadConfiguration thyristorLoadConfig;
        BraviBexThyristor.InitialTorqueEnum thyristorInitialTorque = BraviBexThyristor.InitialTorqueEnum.IT25;
        BraviBexThyristor.CurrentLimitEnum thyristorCurrentLimit = BraviBexThyristor.CurrentLimitEnum.Limit150;
        int thyristorTStart = 2;

        BraviBexThyristor.OverloadState thyristorOverload = BraviBexThyristor.OverloadState.On;

        BraviBexThyristor.ClassEnum thyristorOverloadClass = BraviBexThyristor.ClassEnum.Class5;
        BraviBexThyristor.CtrlModeSinglePhase ctrlModeSinglePhase;
        BraviBexThyristor.CtrlModeThreePhase ctrlModeThreePhase;
        /// <summary>
        /// Records which of OpenThyristors or CloseThyristors ran last; it is exposed through
        /// ThyristorOpened.
        /// </summary>
        bool thyristorOpened;
        bool thyristorPower;
        float thyristorFiringAngle;
        int thyristorOnTime;      
        float thyristorStartTime;
        float thyristorStopTime;
        BraviBexThyristor.RelayControlState thyristorRelayControl;
        BraviBexThyristor.QState thyristorCh1P;
        BraviBexThyristor.QState thyristorCh1N;
        BraviBexThyristor.QState thyristorCh2P;
        BraviBexThyristor.QState thyristorCh2N;
        BraviBexThyristor.QState thyristorCh3P;
        BraviBexThyristor.QState thyristorCh3N;
        BraviBexThyristor.ControlInputEnum thyristorControlInput;
        BraviBexThyristor.OnTimeControlEnum thyristorOnTimeControl;
        BraviBexThyristor.ArcCosineState thyristorArcCosine;
        BraviBexThyristor.ZeroCrossingState thyristorZeroCrossing;
        BraviBexThyristor.CommandInputEnum thyristorCommandInput;
        BraviBexThyristor.StarterModeEnum thyristorStarterMode;
        BraviBexThyristor.KickStartTimeEnum thyristorKickStartTime;
        BraviBexThyristor.SoftStopEnum thyristorSoftStop;
        BraviBexThyristor.FeedbackEnum thyristorFeedback;
        /// <summary>
        /// One-shot flags: each is set by its own method, encoded into exactly one frame, then
        /// cleared again.
        /// </summary>
        bool thyristorReset;
        bool thyristorStart;
        bool thyristorStop;
        /// <summary>
        /// With Knob as the command input, a command of 100 and a feedback max of 1 encode as 4095
        /// in bytes 19 and 20.
        /// </summary>
        float thyristorCommand = 100f, thyristorKp = 1f, thyristorKi = 1f;
        /// <summary>
        /// The default of 20 gives a filter coefficient of about -9875 in bytes 25 and 26.
        /// </summary>
        int thyristorCutOffFreq = 20;
        float thyristorFeedbackMax = 1f;
        BraviBexThyristor.ApplicationType thyristorAppType;

        
        /// <summary>
        /// Only sets the instrument and keeps the receiver; no command is queued until a setter or
        /// open call runs.
        /// </summary>
        public LVThyristorController(LVAcqEmsDaiDataReceiver dr)
        {
            instrument = BraviBexGlobal.Instrument.Thyristor;
            dataReceiver = dr;
        }

        /// <summary>
        /// Registers this controller with the receiver and marks it opened. It then queues a
        /// one-byte command holding 2 with length 0 and returns whatever AddCommand9063 reports.
        /// </summary>
        public bool OpenThyristors()
        {
            dataReceiver.SetThyristorController(this);
            thyristorOpened = true;
            BraviBexCommand command = new BraviBexCommand();
            command.name = BraviBexGlobal.Commands.OpenThyristor;
            command.command = new byte[1];
            command.command[0] = 2;
            command.length = 0;
            command.module = BraviBexGlobal.Module.Module9063;
            return dataReceiver.AddCommand9063(command, BraviBexGlobal.PoolAdding.Always);
        }

        /// <summary>
        /// Clears the opened flag and queues the matching one-byte command holding 3. It leaves in
        /// place the registration made by OpenThyristors.
        /// </summary>
        public bool CloseThyristors()
        {
            thyristorOpened = false;
            BraviBexCommand command = new BraviBexCommand();
            command.name = BraviBexGlobal.Commands.CloseThyristor;
            command.command = new byte[1];
            command.command[0] = 3;
            command.length = 0;
            command.module = BraviBexGlobal.Module.Module9063;
            return dataReceiver.AddCommand9063(command, BraviBexGlobal.PoolAdding.Always);
        }
               

        /// <summary>
        /// Like every setter here except SetThyristorApplication, this stores the value and then
        /// rebuilds and queues the full frame. Setting five fields in a row therefore queues five
        /// frames, each carrying the settings known so far. Because byte 0 and several later bytes
        /// depend on the type, the type changes how every other field is encoded.
        /// </summary>
        public void SetThyristorType(BraviBexThyristor.FunctionType type)
        {
            thyristorType = type;
            SetInitControl();
        }
        public void SetThyristorLoadConfig(BraviBexThyristor.LoadConfiguration loadConfig)
        {
            thyristorLoadConfig = loadConfig;
            SetInitControl();
        }
        public void SetCtrlModeSinglePhase(BraviBexThyristor.CtrlModeSinglePhase mode)
        {
            
            ctrlModeSinglePhase = mode;
            SetInitControl();
        }

        public void SetCtrlModeThreePhase(BraviBexThyristor.CtrlModeThreePhase mode)
        {
            ctrlModeThreePhase = mode;
            SetInitControl();
        }

        public BraviBexThyristor.FunctionType GetThyristorType()
        {
            return thyristorType;
        }
        public BraviBexThyristor.CtrlModeSinglePhase GetThyristorModeSinglePhase()
        {
            return ctrlModeSinglePhase;
        }
        public void SetThyristorFiringAngle(float firingAngle)
        {
            thyristorFiringAngle = firingAngle;
            SetInitControl();
        }
        /// <summary>
        /// The value is stored as given and later sent as bytes 9 and 10 for every type except the
        /// soft starter.
        /// </summary>
        public void SetThyristorPeriodInCycles(int period)
        {
            thyristorPeriod = period;
            SetInitControl();
        }
        /// <summary>
        /// Scales by 1000 and rounds half up by adding 0.5 before truncation: 0.0154 becomes 15.4 +
        /// 0.5 = 15.9, which is stored as 15.
        /// </summary>
        public void SetThyristorPeriodInS(float period)
        {
            thyristorPeriod = (int)(period * 1000f + 0.5f);
            SetInitControl();
        }
        public void SetThyristorOnTimeInCycles(int onTime)
        {
            thyristorOnTime = onTime;
            SetInitControl();
        }
        /// <summary>
        /// Uses the same scaling as the period: 0.25 becomes 250.5, which is stored as 250.
        /// </summary>
        public void SetThyristorOnTimeInS(float onTime)
        {
            thyristorOnTime = (int)(onTime * 1000f + 0.5f);
            SetInitControl();
        }
        public void SetThyristorStartTime(float startTime)
        {
            thyristorStartTime = startTime;
            SetInitControl();
        }
        public void SetThyristorStopTime(float stopTime)
        {
            thyristorStopTime = stopTime;
            SetInitControl();
        }

        /// <summary>
        /// The six output states become 2-bit codes packed into bytes 1 and 2 of the frame.
        /// </summary>
        public void SetThyristorOutput1P(BraviBexThyristor.QState ch1P)
        {
            thyristorCh1P = ch1P;
            SetInitControl();
        }
        public void SetThyristorOutput1N(BraviBexThyristor.QState ch1N)
        {
            thyristorCh1N = ch1N;
            SetInitControl();
        }
        public void SetThyristorOutput2P(BraviBexThyristor.QState ch2P)
        {
            thyristorCh2P = ch2P;
            SetInitControl();
        }
        public void SetThyristorOutput2N(BraviBexThyristor.QState ch2N)
        {
            thyristorCh2N = ch2N;
            SetInitControl();
        }
        public void SetThyristorOutput3P(BraviBexThyristor.QState ch3P)
        {
            thyristorCh3P = ch3P;
            SetInitControl();
        }
        public void SetThyristorOutput3N(BraviBexThyristor.QState ch3N)
        {
            thyristorCh3N = ch3N;
            SetInitControl();
        }
        /// <summary>
        /// Drives bit 0 of byte 3 of the frame.
        /// </summary>
        public void SetThyristorPower(bool power)
        {
            thyristorPower = power;
            SetInitControl();
        }
        public void SetThyristorRelayControl(BraviBexThyristor.RelayControlState state)
        {
            thyristorRelayControl = state;
            SetInitControl();
        }
        public bool ThyristorOpened
        {
            get { return thyristorOpened; }
        }
        public bool GetThyristorPower()
        {
            return thyristorPower;
        }
        public void SetThyristorControlInput(BraviBexThyristor.ControlInputEnum controlInput)
        {
            thyristorControlInput = controlInput;
            SetInitControl();
        }

        public void SetThyristorOnTimeControl(BraviBexThyristor.OnTimeControlEnum onTimeCtrl)
        {
               thyristorOnTimeControl = onTimeCtrl;
                SetInitControl();            
        }

        public BraviBexThyristor.ControlInputEnum GetThyristorRefInput()
        {
            return thyristorControlInput;
        }

        

        public void SetThyristorArcCosine(BraviBexThyristor.ArcCosineState arcCosine)
        {
            thyristorArcCosine = arcCosine;
            SetInitControl();
        }
        public void SetThyristorZeroCrossing(BraviBexThyristor.ZeroCrossingState zeroCrossing)
        {
            thyristorZeroCrossing = zeroCrossing;
            SetInitControl();
        }
        public BraviBexThyristor.CommandInputEnum GetThyristorCommandInput()
        {
            return thyristorCommandInput;
        }
        public void SetThyristorCommandInput(BraviBexThyristor.CommandInputEnum commandInput)
        {
            thyristorCommandInput = commandInput;
            SetInitControl();
        }       
        public void SetThyristorInverterLimit(int inverterLimit)
        {
            thyristorInverterLimit = inverterLimit;
            SetInitControl();
        }
        public void SetThyristorStarterMode(BraviBexThyristor.StarterModeEnum value)
        {
            thyristorStarterMode = value;
            SetInitControl();
        }   
        public void SetThyristorMotorFullLoadAmps(float value)
        {
            thyristorMotorFullLoadAmps = value;
            SetInitControl();
        }
        public void SetThyristorInitialTorque(BraviBexThyristor.InitialTorqueEnum value)
        {
            thyristorInitialTorque = value;
            SetInitControl();
        }
        public void SetThyristorCurrentLimit(BraviBexThyristor.CurrentLimitEnum value)
        {
            thyristorCurrentLimit = value;
            SetInitControl();
        }
        /// <summary>
        /// For the soft starter this value is cast straight into byte 10, so only its low eight
        /// bits are sent.
        /// </summary>
        public void SetThyristorTSTart(int value)
        {
            thyristorTStart = value;
            SetInitControl();
        }
        public void SetThyristorKickStartTime(BraviBexThyristor.KickStartTimeEnum value)
        {
            thyristorKickStartTime = value;
            SetInitControl();
        }
        public void SetThyristorSoftStop(BraviBexThyristor.SoftStopEnum value)
        {
            thyristorSoftStop = value;
            SetInitControl();
        }
        public void SetThyristorOverload(BraviBexThyristor.OverloadState value)
        {
            thyristorOverload = value;
            SetInitControl();
        }
        public void SetThyristorOverloadClass(BraviBexThyristor.ClassEnum value)
        {
            thyristorOverloadClass = value;
            SetInitControl();
        }
        /// <summary>
        /// The reset bit, 64 in byte 4, appears only in the single frame built here, and only for
        /// the two starter types. For any other type this call just resends the current settings.
        /// </summary>
        public void SetThyristorReset()
        {
            thyristorReset = true;
            SetInitControl();
            thyristorReset = false;
        }
        /// <summary>
        /// Same one-shot pattern as reset, contributing 16 to byte 4.
        /// </summary>
        public void SetThyristorStart()
        {
            thyristorStart = true;
            SetInitControl();
            thyristorStart = false;
        }
        /// <summary>
        /// Same one-shot pattern as reset, contributing 32 to byte 4.
        /// </summary>
        public void SetThyristorStop()
        {
            thyristorStop = true;
            SetInitControl();
            thyristorStop = false;
        }
        public void SetThyristorCommand(float command)
        {
            thyristorCommand = command;
            SetInitControl();
        }
        public void SetThyristorFC(int cutOffFreq)
        {
            thyristorCutOffFreq = cutOffFreq;
            SetInitControl();
        }
        public void SetThyristorKp(float kp)
        {
            thyristorKp = kp;
            SetInitControl();
        }
        public void SetThyristorKi(float ki)
        {
            thyristorKi = ki;
            SetInitControl();
        }

        public void SetThyristorFeedback(BraviBexThyristor.FeedbackEnum feedback)
        {
            thyristorFeedback = feedback;
            SetInitControl();
        }
        public BraviBexThyristor.FeedbackEnum GetThyristorFeedback()
        {
            return thyristorFeedback;
        }
        public void SetThyristorFeedbackMax(float feedbackMax)
        {
            thyristorFeedbackMax = feedbackMax;
            SetInitControl();
        }
        /// <summary>
        /// Only stores the value. Unlike the other setters it queues no frame, and SetInitControl
        /// never reads it.
        /// </summary>
        public void SetThyristorApplication(BraviBexThyristor.ApplicationType appType)
        {
            thyristorAppType = appType;
        }
        public BraviBexThyristor.ApplicationType GetThyristorApplication()
        {
            return thyristorAppType;
        }
        /// <summary>
        /// Queues a data request and discards its boolean result.
        /// </summary>
        public void RefreshThyristor()
        {
            AskThyristorData();
        }

        /// <summary>
        /// Sends an empty payload with length 20. It is queued with IfNotAdded, whereas every other
        /// command here uses Always.
        /// </summary>
        bool AskThyristorData()
        {
            BraviBexCommand command = new BraviBexCommand();
            command.name = BraviBexGlobal.Commands.AskThyristorData;
            command.command = new byte[0];
            command.length = 20;
            command.module = BraviBexGlobal.Module.Module9063;
            return dataReceiver.AddCommand9063(command,BraviBexGlobal.PoolAdding.IfNotAdded);
        }

        /// <summary>
        /// Joins each byte pair with the first byte as the high part: 0x01 and 0x2C give 300. The
        /// ready entries keep their masked bit in place, so they read 0 or 1, 0 or 2, and 0 or 4.
        /// data needs at least 7 bytes and realData at least 6 entries.
        /// </summary>
        public void ConvertData(byte[] data, float[] realData)
        {
            realData[0] = data[0] * 256 + data[1];//apparent power in W / VA                                                 = P_2_H:P_2_L
            realData[1] = data[2] & 0x01;//thyristor 1 RDY
            realData[2] = data[2] & 0x02;//thyristor 2 RDY
            realData[3] = data[2] & 0x04;//thyristor 3 RDY
            realData[4] = data[3] * 256 + data[4];//angle value of the three bridges                                    = CMD:DIAG
            realData[5] = data[5] * 256 + data[6];//motor current                                                                = MOTORC
        }


        /// <summary>
        /// Rewrites bytes 0 to 28 of initCtrl from the stored settings, queues the buffer as
        /// SetInitThyristor, and returns the queuing result. Which setting lands in a byte often
        /// depends on the function type.
        /// </summary>
        public bool SetInitControl()
        {
            float zcValue;
            // Derives a first-order filter coefficient from the cutoff, using 10000 as the rate. A
            // cutoff of 0 makes the tangent 0, fNyquist becomes infinity, and the coefficient
            // becomes NaN.
            float fc = 2f * (float)Math.PI * thyristorCutOffFreq / 10000f;
            float fNyquist = 1 / (float)Math.Tan(.5f * fc);
            // Byte 0 starts at the type's enum value plus 64, then is adjusted per type below.
            // Types that match no branch keep that base value.
            initCtrl[0] = (byte)((int)thyristorType + 64);
            if (thyristorType == BraviBexThyristor.FunctionType.SinglePhaseACPower)
            {
                // Single-phase AC adds 1 for synchronous burst firing and 2 for asynchronous;
                // phase control adds nothing.
                if (ctrlModeSinglePhase == BraviBexThyristor.CtrlModeSinglePhase.BurstFireSync)
                {
                    initCtrl[0] += (byte)(1);
                }
                if (ctrlModeSinglePhase == BraviBexThyristor.CtrlModeSinglePhase.BurstFireAsync)
                {
                    initCtrl[0] += (byte)(2);
                }
            }
            else if (thyristorType == BraviBexThyristor.FunctionType.ThreePhaseACPower)
            {
                // A load configuration with enum value n adds n + 2. Star4Wires then adds 1 more
                // for burst fire. Delta6Wires always adds 1 and adds another 1 for burst fire, so
                // it can rise by n + 4 in total.
                initCtrl[0] += (byte)((int)thyristorLoadConfig + 2);
                if (thyristorLoadConfig == BraviBexThyristor.LoadConfiguration.Star4Wires)
                {
                    if (ctrlModeThreePhase == BraviBexThyristor.CtrlModeThreePhase.BurstFire)
                    {
                        initCtrl[0] += (byte)(1);
                    }
                }
                else if (thyristorLoadConfig == BraviBexThyristor.LoadConfiguration.Delta6Wires)
                {
                    initCtrl[0]++;
                    if (ctrlModeThreePhase == BraviBexThyristor.CtrlModeThreePhase.BurstFire)
                    {
                        initCtrl[0] += (byte)(1);
                    }
                }

            }
            else if (thyristorType == BraviBexThyristor.FunctionType.DirectOnLineStarter)
            {
                // The starter types replace byte 0 outright instead of adding to the type-based
                // value.
                initCtrl[0] = 80;
            }
            else if (thyristorType == BraviBexThyristor.FunctionType.SoftStarter)
            {
                // Starter mode SoftStart gives 81; any other mode gives 82.
                if (thyristorStarterMode == BraviBexThyristor.StarterModeEnum.SoftStart)
                {
                    initCtrl[0] = 81;
                }
                else
                {
                    initCtrl[0] = 82;
                }

            }


            // For the single-phase solid-state relay, a code of 2 (PhaseControl or RelayControl)
            // is resolved by the relay control state. It becomes 0 when the relay is Open and 1
            // otherwise, so byte 1 never carries 2 for this type.
            if (thyristorType == BraviBexThyristor.FunctionType.SinglePhaseSolidStateRelay)
            {
                byte ch1P = GetQState(thyristorCh1P);
                byte ch1N = GetQState(thyristorCh1N);
                if (thyristorRelayControl == BraviBexThyristor.RelayControlState.Open)
                {
                    if (ch1P == 2)
                    {
                        ch1P = 0;

                    }
                    if (ch1N == 2)
                    {
                        ch1N = 0;
                    }
                }
                else
                {
                    if (ch1P == 2)
                    {
                        ch1P = 1;
                    }
                    if (ch1N == 2)
                    {
                        ch1N = 1;
                    }
                }
                // Channel 1 positive takes bits 2 and 3 and negative takes bits 0 and 1. For
                // example, P On and N resolved to 0 give 4.
                initCtrl[1] = (byte)(ch1P * 4);
                initCtrl[1] |= ch1N;
            }
            else
            {
                // Every other type sends the raw codes, including 2.
                initCtrl[1] = (byte)(GetQState(thyristorCh1P) * 4);
                initCtrl[1] |= GetQState(thyristorCh1N);
            }


            // Byte 2 holds four 2-bit fields, from high to low: 2P, 2N, 3P and 3N. Codes never
            // exceed 2, so the fields do not overlap; all On gives 64 + 16 + 4 + 1 = 85.
            initCtrl[2] = (byte)(GetQState(thyristorCh2P) * 64);
            initCtrl[2] |= (byte)(GetQState(thyristorCh2N) * 16);
            initCtrl[2] |= (byte)(GetQState(thyristorCh3P) * 4);
            initCtrl[2] |= GetQState(thyristorCh3N);

            // The AC network index plus one goes into bits 5 and up: index 0 gives 32.
            initCtrl[3] = (byte)(((int)dataReceiver.ACNetwork+1) * 32);

            // Adds the input source. For the bridge feedback type, AI1 on the command input adds 2
            // and CompAI1 adds 4. For example, index 0 with CompAI1 and power on gives 32 + 4 + 1
            // = 37.
            if (thyristorType == BraviBexThyristor.FunctionType.ThreePhaseBridgeFeedback)
            {
                switch(thyristorCommandInput)
                {
                    case BraviBexThyristor.CommandInputEnum.AI1: initCtrl[3] += 2; break;
                    case BraviBexThyristor.CommandInputEnum.CompAI1: initCtrl[3] += 4; break;
                }
               
            }
            else
            {
                // If either AC power type is in a mode other than PhaseControl, only the on-time
                // source counts, and AI1 adds 2. Every other type or mode uses the control input,
                // where AI1 adds 2 and CompAI1 adds 4. Any other enum value adds nothing.
                if ((thyristorType == BraviBexThyristor.FunctionType.SinglePhaseACPower && ctrlModeSinglePhase != BraviBexThyristor.CtrlModeSinglePhase.PhaseControl) || (thyristorType == BraviBexThyristor.FunctionType.ThreePhaseACPower && ctrlModeThreePhase != BraviBexThyristor.CtrlModeThreePhase.PhaseControl))
                {
                    if (thyristorOnTimeControl == BraviBexThyristor.OnTimeControlEnum.AI1)
                    {
                        initCtrl[3] += 2;
                    }
                }
                else
                {
                    switch (thyristorControlInput)
                    {
                        case BraviBexThyristor.ControlInputEnum.AI1: initCtrl[3] += 2; break;
                        case BraviBexThyristor.ControlInputEnum.CompAI1: initCtrl[3] += 4; break;
                    }
                }
            }

            initCtrl[3] |= (byte)(thyristorPower == true ? 1 : 0);

            // Byte 4 is rebuilt from zero: bit 0 is arc cosine and bit 1 is zero crossing.
            initCtrl[4] = 0;
            if (thyristorArcCosine == BraviBexThyristor.ArcCosineState.On) { initCtrl[4] += 1; }
            if (thyristorZeroCrossing == BraviBexThyristor.ZeroCrossingState.On) { initCtrl[4] += 2; }
            // For starters, bits 4 to 7 carry start, stop, reset and overload. The first three are
            // set only during the one-shot calls.
            if (thyristorType == BraviBexThyristor.FunctionType.DirectOnLineStarter || thyristorType == BraviBexThyristor.FunctionType.SoftStarter)
            {
                if (thyristorStart) { initCtrl[4] += (byte)16; }
                if (thyristorStop) { initCtrl[4] += (byte)32; }
                if (thyristorReset) { initCtrl[4] += (byte)64; }
                if (thyristorOverload == BraviBexThyristor.OverloadState.On) { initCtrl[4] += (byte)128; }

            }
            else
            {
                // Other types put the feedback enum value, times 32, into bits 5 and up.
                initCtrl[4] |= (byte)((int)thyristorFeedback * 32);
            }

            // Bytes 5 and 6 hold the full-load current times 100 for starters: 1.2 gives 120.
            // Other types send the firing angle mapped so that 180 degrees is 4095: 90 gives
            // 2047.5.
            if(thyristorType == BraviBexThyristor.FunctionType.DirectOnLineStarter || thyristorType == BraviBexThyristor.FunctionType.SoftStarter)
            {
                zcValue = thyristorMotorFullLoadAmps * 100;
            }
            else
            {
                zcValue = thyristorFiringAngle * 4095f / 180f;
            }
           
            Utils.ConvertFloatInTwoBytes(zcValue, ref initCtrl[5], ref initCtrl[6]);//firing angle
            // Bytes 7 and 8 hold the overload class enum value for starters, and the on-time for
            // other types.
            if (thyristorType == BraviBexThyristor.FunctionType.DirectOnLineStarter || thyristorType == BraviBexThyristor.FunctionType.SoftStarter)
            {
                zcValue = (float)thyristorOverloadClass;
            }
            else
            {
                zcValue = thyristorOnTime;
            }
            Utils.ConvertFloatInTwoBytes(zcValue, ref initCtrl[7], ref initCtrl[8]);            

            // Only the soft starter packs soft stop into bits 6 and 7 of byte 9 and kick start
            // time into bits 4 and 5. The low bits hold initial torque or current limit according
            // to the starter mode, and byte 10 holds TStart. Direct-on-line starters fall to the
            // period branch like the power types.
            if (thyristorType == BraviBexThyristor.FunctionType.SoftStarter)
            {
                initCtrl[9] = (byte)((int)thyristorSoftStop * 64);
                initCtrl[9] |= (byte)((int)thyristorKickStartTime * 16);
                if (thyristorStarterMode == BraviBexThyristor.StarterModeEnum.SoftStart)
                {
                    initCtrl[9] |= (byte)thyristorInitialTorque;
                }
                else
                {
                    initCtrl[9] |= (byte)thyristorCurrentLimit;
                }
                initCtrl[10] = (byte)thyristorTStart;

            }
            else
            {
                zcValue = thyristorPeriod;
                Utils.ConvertFloatInTwoBytes(zcValue, ref initCtrl[9], ref initCtrl[10]);
            }            
            // For the bridge feedback type, the time is first divided by the feedback max; a max
            // of 1 leaves it unchanged.
            if (thyristorType == BraviBexThyristor.FunctionType.ThreePhaseBridgeFeedback)
            {
                zcValue = thyristorStartTime / thyristorFeedbackMax * 10000f;
            }
            else
            {
                zcValue = thyristorStartTime * 10000f;
            }

            // The scaled time is sent as four bytes, most significant first: 1.5 becomes 15000,
            // which is sent as 00 00 3A 98.
            initCtrl[11] = (byte)((uint)zcValue >> 24);
            initCtrl[12] = (byte)((uint)zcValue >> 16);
            initCtrl[13] = (byte)((uint)zcValue >> 8);
            initCtrl[14] = (byte)((uint)zcValue);

            // The stop time uses the same scaling and byte order in bytes 15 to 18.
            if (thyristorType == BraviBexThyristor.FunctionType.ThreePhaseBridgeFeedback)
            {
                zcValue = thyristorStopTime / thyristorFeedbackMax * 10000f;
            }
            else
            {
                zcValue = thyristorStopTime * 10000f;
            }
            initCtrl[15] = (byte)((uint)zcValue >> 24);
            initCtrl[16] = (byte)((uint)zcValue >> 16);
            initCtrl[17] = (byte)((uint)zcValue >> 8);
            initCtrl[18] = (byte)((uint)zcValue);
            // Any command input other than Knob sends the feedback max times 4095. With Knob, the
            // command's absolute value is scaled so that 100 with a max of 1 gives 4095, and -50
            // gives 2047.5.
            if(thyristorCommandInput != BraviBexThyristor.CommandInputEnum.Knob)
            {
                zcValue = thyristorFeedbackMax * 4095;
            }
            else
            {
                zcValue = (float)Math.Abs(thyristorCommand) * thyristorFeedbackMax * 40.95f;
            }
            Utils.ConvertFloatInTwoBytes(zcValue, ref initCtrl[19], ref initCtrl[20]);
            // The proportional gain is scaled by 512, so the default of 1 gives 512.
            zcValue = thyristorKp * 512f;
            Utils.ConvertFloatInTwoBytes(zcValue, ref initCtrl[21], ref initCtrl[22]);
            // The integral gain is divided by 200 before scaling: 1 gives 0.005 × 32767 = 163.835.
            zcValue = thyristorKi / 200 * 32767f;
            Utils.ConvertFloatInTwoBytes(zcValue, ref initCtrl[23], ref initCtrl[24]);
            // For the default 20, fc is 0.012566 and fNyquist is about 159.15. That gives (1 -
            // 159.15) / (1 + 159.15) ≈ -0.9875, which is scaled to about -9875.
            zcValue = ((1 - fNyquist) / (1 + fNyquist)) * 10000;
            Utils.ConvertFloatInTwoBytes(zcValue, ref initCtrl[25], ref initCtrl[26]);
            // Uses the same 180-to-4095 mapping as the firing angle: the default 150 gives 3412.5.
            zcValue = thyristorInverterLimit * 4095f / 180f;
            Utils.ConvertFloatInTwoBytes(zcValue, ref initCtrl[27], ref initCtrl[28]);

            // The whole initCtrl buffer is queued with length 0 and the Always option.
            BraviBexCommand command = new BraviBexCommand();
            command.name = BraviBexGlobal.Commands.SetInitThyristor;
            command.command = initCtrl;
            command.length = 0;
            command.module = BraviBexGlobal.Module.Module9063;
            return dataReceiver.AddCommand9063(command, BraviBexGlobal.PoolAdding.Always);
        }

        /// <summary>
        /// Maps a channel state to a 2-bit code. PhaseControl and RelayControl share code 2, and
        /// any unlisted value falls back to 0.
        /// </summary>
        private byte GetQState(BraviBexThyristor.QState qState)
        {
            switch (qState)
            {
                case BraviBexThyristor.QState.Off: return 0;
                case BraviBexThyristor.QState.On: return 1;
                case BraviBexThyristor.QState.PhaseControl: return 2;
                case BraviBexThyristor.QState.RelayControl: return 2;
                default: return 0;
            }
        }
    }
}
