/*
 * Drives the home-energy instrument on module 9063 by queuing commands through the data receiver
 * passed to the constructor. Configuration lives in private fields, and every setter stores its
 * value and at once rebuilds and queues the whole control frame through SetInitControl.
 * OpenHomeEnergy registers this controller with the receiver before its open command is queued.
 * RefreshHomeEnergy queues a data request, and ConvertData turns a raw reply into floats. In
 * grid-tied mode the frame also carries feedforward coefficients, which CalculateFeedforward
 * derives from the receiver's AC network and the current commands.
 */
using RaltaLia.GarmeTec.PrivoTia;
using System;
using static RaltaLia.GarmeTec.PrivoTia.BraviBexHomeEnergy;

namespace RaltaLia.GarmeTec.Acq
{
    internal class LVHomeEnergyController : BraviBexInstrumentController
    {
        /// <summary>
        /// Binds the controller to the home-energy instrument and keeps the receiver, which every
        /// command below is queued on and whose ACNetwork value shapes the control frame.
        /// </summary>
        public LVHomeEnergyController(LVAcqEmsDaiDataReceiver dr)
        {
            instrument = BraviBexGlobal.Instrument.HomeEnergy;
            dataReceiver = dr;
        }

        public bool OpenHomeEnergy()
        {
            // Registers this controller with the receiver before the open command is queued.
            dataReceiver.SetHomeEnergyController(this);
            homeEnergyOpened = true;
            // The one-byte payload 6 is the open command, sent with length 0 and
            // PoolAdding.Always.
            BraviBexCommand cmd = new BraviBexCommand();
            cmd.name = BraviBexGlobal.Commands.OpenHomeEnergy;
            cmd.command = new byte[1];
            cmd.command[0] = 6;
            cmd.length = 0;
            cmd.module = BraviBexGlobal.Module.Module9063;
            return dataReceiver.AddCommand9063(cmd, BraviBexGlobal.PoolAdding.Always);
        }

        public bool CloseHomeEnergy()
        {
            // The flag is cleared before the close command is queued, so HomeEnergyOpened reads
            // false even if AddCommand9063 returns false.
            homeEnergyOpened = false;
            BraviBexCommand cmd = new BraviBexCommand();
            cmd.name = BraviBexGlobal.Commands.CloseHomeEnergy;
            cmd.command = new byte[1];
            cmd.command[0] = 7;
            cmd.length = 0;
            cmd.module = BraviBexGlobal.Module.Module9063;
            return dataReceiver.AddCommand9063(cmd, BraviBexGlobal.PoolAdding.Always);
        }

        public void SetHomeEnergyType(FunctionType type)
        {
            // Every setter follows this pattern: store the field, then call SetInitControl, so
            // each call queues a full frame and the bool it returns is dropped. Setting five
            // values in a row queues five frames.
            this.homeEnergyType = type;
            SetInitControl();
        }

        public FunctionType GetHomeEnergyType()
        {
            return homeEnergyType;
        }

        public void SetHomeEnergyMPPTracker(MPPTrackerEnum source)
        {
            this.homeEnergyMPPT = source;
            SetInitControl();
        }

        public void SetHomeEnergyOutput1P(QState ch1P)
        {
            this.homeEnergyCh1P = ch1P;
            SetInitControl();
        }

        public void SetHomeEnergyOutput1N(QState ch1N)
        {
            this.homeEnergyCh1N = ch1N;
            SetInitControl();
        }

        public void SetHomeEnergyOutput2P(QState ch2P)
        {
            this.homeEnergyCh2P = ch2P;
            SetInitControl();
        }

        public void SetHomeEnergyOutput2N(QState ch2N)
        {
            this.homeEnergyCh2N = ch2N;
            SetInitControl();
        }

        public void SetHomeEnergyOutput3P(QState ch3P)
        {
            this.homeEnergyCh3P = ch3P;
            SetInitControl();
        }

        public void SetHomeEnergyOutput3N(QState ch3N)
        {
            this.homeEnergyCh3N = ch3N;
            SetInitControl();
        }

        public void SetHomeEnergyPower(bool power)
        {
            homeEnergyPower = power;
            SetInitControl();
        }

        public bool GetHomeEnergyPower()
        {
            return homeEnergyPower;
        }

        public bool HomeEnergyOpened
        {
            get => homeEnergyOpened;
        }

        public ActiveCurrentControlEnum GetHomeEnergyActiveCurrentControl()
        {
            return homeEnergyActiveCurrentControl;
        }

        public void SetHomeEnergyActiveCurrentControl(ActiveCurrentControlEnum activeCurrentControl)
        {
            homeEnergyActiveCurrentControl = activeCurrentControl;
            SetInitControl();
        }

        public void SetHomeEnergyActiveCurrentCommand(float activeCurrentCommand)
        {
            homeEnergyActiveCurrentCommand = activeCurrentCommand;
            SetInitControl();
        }

        public ReactiveCurrentControlEnum GetHomeEnergyReactiveCurrentControl()
        {
            return homeEnergyReactiveCurrentControl;
        }

        public void SetHomeEnergyReactiveCurrentControl(ReactiveCurrentControlEnum reactiveCurrentControl)
        {
            homeEnergyReactiveCurrentControl = reactiveCurrentControl;
            SetInitControl();
        }

        public void SetHomeEnergyReactiveCurrentCommand(float reactiveCurrentCommand)
        {
            homeEnergyReactiveCurrentCommand = reactiveCurrentCommand;
            SetInitControl();
        }

        public void SetHomeEnergyKp(float kp)
        {
            this.homeEnergyKp = kp;
            SetInitControl();
        }

        public void SetHomeEnergyKi(float ki)
        {
            this.homeEnergyKi = ki;
            SetInitControl();
        }

        public void SetHomeEnergyFFCoeffCosCommand(float ffCoeffCosCommand)
        {
            this.homeEnergyFfCoeffCosCommand = ffCoeffCosCommand;
            SetInitControl();
        }

        public void SetHomeEnergyFFCoeffSinCommand(float ffCoeffSinCommand)
        {
            this.homeEnergyFfCoeffSinCommand = ffCoeffSinCommand;
            SetInitControl();
        }

        public void SetHomeEnergyDCBusVoltageCmd(float voltage)
        {
            this.homeEnergyDCBusVoltageCmd = voltage;
            SetInitControl();
        }

        public void SetHomeEnergyDCVoltageKp(float value)
        {
            this.homeEnergyDCVoltageKp = value;
            SetInitControl();
        }

        public void SetHomeEnergyDCVoltageKi(float value)
        {
            this.homeEnergyDCVoltageKi = value;
            SetInitControl();
        }

        public void SetHomeEnergyPeakOutputVoltage(int voltage)
        {
            this.homeEnergyPeakOutputVoltage = voltage;
            SetInitControl();
        }

        public void SetHomeEnergyOutputPowerLimit(float power)
        {
            this.homeEnergyOutputPowerLimit = power;
            SetInitControl();
        }

        public void SetHomeEnergyOutputFrequency(float frequency)
        {
            this.homeEnergyOutputFrequency = frequency;
            SetInitControl();
        }

        public void SetHomeEnergyBatteryMinimumVoltage(float voltage)
        {
            this.homeEnergyBatteryMinimumVoltage = voltage;
            SetInitControl();
        }

        public void SetHomeEnergyDCBusCutOffFreq(int value)
        {
            this.homeEnergyDCBusCutOffFreq = value;
            SetInitControl();
        }


        /// <summary>
        /// Public entry for polling. It only queues the data request, and the reply is handled
        /// elsewhere.
        /// </summary>
        public void RefreshHomeEnergy()
        {
            AskHomeEnergyData();
        }

        private bool AskHomeEnergyData()
        {
            // Unlike the other commands, this one has an empty payload and a length of 20. It is
            // queued with PoolAdding.IfNotAdded rather than Always.
            BraviBexCommand cmd = new BraviBexCommand();
            cmd.name = BraviBexGlobal.Commands.AskHomeEnergyData;
            cmd.command = new byte[0];
            cmd.length = 20;
            cmd.module = BraviBexGlobal.Module.Module9063;
            return dataReceiver.AddCommand9063(cmd, BraviBexGlobal.PoolAdding.IfNotAdded);
        }

        /// <summary>
        /// Unpacks a reply of at least 13 bytes into seven floats, and realData must hold at least
        /// seven. Byte 0 has 13 taken off, the inverse of the +13 applied to the type in
        /// SetInitControl. Each later pair is read high byte first as an unsigned 16-bit value. For
        /// example, bytes 0x01 and 0x2C give 1*256+44 = 300.
        /// </summary>
        public void ConvertData(byte[] data, float[] realData)
        {
            realData[0] = data[0] - 13;
            realData[1] = data[1] * 256 + data[2];
            realData[2] = data[3] * 256 + data[4];
            realData[3] = data[5] * 256 + data[6];
            realData[4] = data[7] * 256 + data[8];
            realData[5] = data[9] * 256 + data[10];
            realData[6] = data[11] * 256 + data[12];
        }

        /// <summary>
        /// Rebuilds the shared initCtrl frame from every stored setting and queues it as a
        /// SetInitControl command. Fields that don't apply to the current FunctionType are written
        /// as 0 or take a type-specific value.
        /// </summary>
        public bool SetInitControl()
        {
            // The function type's numeric value plus 13; ConvertData subtracts the same offset.
            initCtrl[0] = ((byte)((byte)homeEnergyType + 13));
            // Each output state is a two-bit code from GetQState. Byte 1 holds channel 1 P in bits
            // 2-3 and N in bits 0-1. For example, P On (1) and N PWM (2) give 4|2 = 6.
            initCtrl[1] = (byte)(GetQState(homeEnergyCh1P) * 4);
            initCtrl[1] |= (GetQState(homeEnergyCh1N));
            // Byte 2 packs four two-bit codes from the high bits down: 2P in bits 6-7, 2N in 4-5,
            // 3P in 2-3 and 3N in 0-1.
            initCtrl[2] = (byte)(GetQState(homeEnergyCh2P) * 64);
            initCtrl[2] |= (byte)(GetQState(homeEnergyCh2N) * 16);
            initCtrl[2] |= (byte)(GetQState(homeEnergyCh3P) * 4);
            initCtrl[2] |= (GetQState(homeEnergyCh3N));
            // The receiver's AC network value plus one goes into bits 5 and up. Bit 1 marks AI1
            // active-current control and bit 0 the power flag. For example, network value 0 with
            // AI1 and power on gives 32+2+1 = 35.
            initCtrl[3] = (byte)((((byte)dataReceiver.ACNetwork) + 1) * 32);
            if (homeEnergyActiveCurrentControl == ActiveCurrentControlEnum.AI1)
            {
                initCtrl[3] += 2;
            }

            initCtrl[3] += (byte)(homeEnergyPower ? 1 : 0);
            initCtrl[4] = 0;
            // Bit 2 of byte 4 marks AI2 reactive-current control, and every other bit of that byte
            // is cleared.
            if (homeEnergyReactiveCurrentControl == ReactiveCurrentControlEnum.AI2)
            {
                initCtrl[4] += 4;
            }
            // Fixed bounds of 0 and 3600 are written high byte first. 3600 is 0x0E10, so bytes 7
            // and 8 become 14 and 16.
            int dcMinInt = 0;
            int dcMaxInt = 3600;
            initCtrl[5] = ((byte)(dcMinInt >> 8));
            initCtrl[6] = ((byte)(dcMinInt & 0x00FF));
            initCtrl[7] = ((byte)(dcMaxInt >> 8));
            initCtrl[8] = ((byte)(dcMaxInt & 0x00FF));
            // The coefficients must be computed before bytes 27-30 are filled from coeffSin and
            // coeffCos further down.
            if (homeEnergyType == FunctionType.GridTiedInverter)
            {
                CalculateFeedforward();
            }

            float outValue;
            // Bytes 9-10 depend on the type. Standalone gives peak voltage percent of 3600, so the
            // default 85 yields 3060. Grid-tied gives active current *100+200, so 1 yields 300.
            // Solar LF gives active current *100+1000, so 1 yields 1100.
            switch (this.homeEnergyType)
            {
                case FunctionType.StandAloneInverter:
                    outValue = homeEnergyPeakOutputVoltage / 100.0f * 3600.0f;
                    break;
                case FunctionType.GridTiedInverter:
                    outValue = homeEnergyActiveCurrentCommand * 100 + 200;
                    break;
                case FunctionType.SolarPowerInverterLF:
                    outValue = homeEnergyActiveCurrentCommand * 100 + 1000;
                    break;
                default:
                    outValue = 0;
                    break;
            }

            Utils.ConvertFloatInTwoBytes(outValue, ref initCtrl[9], ref initCtrl[10]);
            // Bytes 11-12: standalone sends the magnitude of the output frequency, and the other
            // two named types send the reactive current with the same offsets as above.
            switch (homeEnergyType)
            {
                case FunctionType.StandAloneInverter:
                    outValue = System.Math.Abs(homeEnergyOutputFrequency);
                    break;
                case FunctionType.GridTiedInverter:
                    outValue = homeEnergyReactiveCurrentCommand * 100 + 200;
                    break;
                case FunctionType.SolarPowerInverterLF:
                    outValue = homeEnergyReactiveCurrentCommand * 100 + 1000;
                    break;
                default:
                    outValue = 0;
                    break;
            }

            Utils.ConvertFloatInTwoBytes(outValue, ref initCtrl[11], ref initCtrl[12]);
            // Bytes 15-16 carry the DC bus command in tenths (default 200 gives 2000) for the
            // inverter types and for the default branch. The two solar types send the output power
            // limit as is.
            switch (this.homeEnergyType)
            {
                case FunctionType.StandAloneInverter:
                case FunctionType.GridTiedInverter:
                    outValue = homeEnergyDCBusVoltageCmd * 10;
                    break;
                case FunctionType.SolarPowerInverterLF:
                case FunctionType.SolarWindPowerInverterHF:
                    outValue = homeEnergyOutputPowerLimit;
                    break;
                default:
                    outValue = homeEnergyDCBusVoltageCmd * 10;
                    break;
            }

            Utils.ConvertFloatInTwoBytes(outValue, ref initCtrl[15], ref initCtrl[16]);
            // Bytes 17-18 carry the battery minimum voltage in tenths only for standalone, so the
            // default 44 gives 440. Every other type sends 0.
            if (homeEnergyType == FunctionType.StandAloneInverter)
            {
                outValue = homeEnergyBatteryMinimumVoltage * 10;
            }
            else
            {
                outValue = 0;
            }

            Utils.ConvertFloatInTwoBytes(outValue, ref initCtrl[17], ref initCtrl[18]);
            switch (this.homeEnergyType)
            {
                case FunctionType.StandAloneInverter:
                    // Standalone scales the power limit by the output voltage and caps the ratio
                    // at 40, then maps 0..40 onto 0..32767. With defaults, 200*85/100/√2 ≈ 120.2,
                    // so m = 250/120.2 ≈ 2.08 and the result is ≈ 1704. A zero voltage product
                    // takes the cap, giving 32767.
                    outValue = homeEnergyDCBusVoltageCmd * homeEnergyPeakOutputVoltage / 100.0f / ((float)System.Math.Sqrt(2.0f));
                    float m;
                    if (outValue == 0)
                    {
                        m = 40.0f;
                    }
                    else
                    {
                        m = homeEnergyOutputPowerLimit / outValue;
                        if (m > 40.0f)
                        {
                            m = 40.0f;
                        }
                    }
                    outValue = m / 40.0f * 32767.0f;
                    break;
                case FunctionType.GridTiedInverter:
                    // Gain scaled by 512, so the default DC Kp of 2 gives 1024.
                    outValue = homeEnergyDCVoltageKp * 512;
                    break;
                default:
                    outValue = 0;
                    break;
            }

            Utils.ConvertFloatInTwoBytes(outValue, ref initCtrl[19], ref initCtrl[20]);
            if (homeEnergyType == FunctionType.GridTiedInverter)
            {
                // Integral gain scaled by 32767/10000, so the default DC Ki of 20 gives about
                // 65.5.
                outValue = homeEnergyDCVoltageKi * 32767.0f / 10000.0f;
            }

            Utils.ConvertFloatInTwoBytes(outValue, ref initCtrl[21], ref initCtrl[22]);
            // Current-loop gains for grid-tied and solar LF use the same two scalings: Kp 6 gives
            // 3072 and Ki 250 gives about 819.2.
            switch (this.homeEnergyType)
            {
                case FunctionType.GridTiedInverter:
                case FunctionType.SolarPowerInverterLF:
                    outValue = homeEnergyKp * 512;
                    break;
            }

            Utils.ConvertFloatInTwoBytes(outValue, ref initCtrl[23], ref initCtrl[24]);
            switch (this.homeEnergyType)
            {
                case FunctionType.GridTiedInverter:
                case FunctionType.SolarPowerInverterLF:
                    outValue = homeEnergyKi * 32767.0f / 10000.0f;
                    break;
            }

            Utils.ConvertFloatInTwoBytes(outValue, ref initCtrl[25], ref initCtrl[26]);
            // The feedforward coefficients are sent with the same *100+200 offset as the current
            // commands, sine in bytes 27-28 and cosine in 29-30.
            if (homeEnergyType == FunctionType.GridTiedInverter)
            {
                outValue = (float)(coeffSin * 100 + 200);
            }

            Utils.ConvertFloatInTwoBytes(outValue, ref initCtrl[27], ref initCtrl[28]);
            if (homeEnergyType == FunctionType.GridTiedInverter)
            {
                outValue = (float)(coeffCos * 100 + 200);
            }

            Utils.ConvertFloatInTwoBytes(outValue, ref initCtrl[29], ref initCtrl[30]);
            // Only the solar types write byte 31, using the MPPT code from GetMPPTState.
            switch (this.homeEnergyType)
            {
                case FunctionType.SolarPowerInverterLF:
                case FunctionType.SolarWindPowerInverterHF:
                    initCtrl[31] = GetMPPTState(this.homeEnergyMPPT);
                    break;
            }

            BraviBexCommand cmd = new BraviBexCommand();
            cmd.name = BraviBexGlobal.Commands.SetInitControl;
            // The command refers to initCtrl itself, and the next SetInitControl call overwrites
            // that same array.
            cmd.command = initCtrl;
            cmd.length = 0;
            cmd.module = BraviBexGlobal.Module.Module9063;
            return dataReceiver.AddCommand9063(cmd, BraviBexGlobal.PoolAdding.Always);
        }

        private int SaturateSine(int x)
        {
            return (int)(0.0061774 * Math.Pow(x, 3) - 1.8737 * Math.Pow(x, 2) + 190.86 * x - 6426.8);
        }

        public void GetFeedForwardData(float[] realData)
        {
        }

        /// <summary>
        /// Produces the sine and cosine feedforward coefficients as fractions of the DC bus
        /// command. The current command is treated as a phasor, two terms are added to a base
        /// voltage, and the resulting vector is normalised. The results are kept in coeffCos and
        /// coeffSin for SetInitControl.
        /// </summary>
        private void CalculateFeedforward()
        {
            double tensionTotal = 0;
            double tensionK = 0;
            double tensionL = 0;
            double phaseT = 0;
            double argL = 0;
            // Default angular constant, replaced below for the two networks whose names end in
            // _60.
            double frequency = 314.1592653589793;

            double actCurr = 5.5;

            if (homeEnergyType == FunctionType.GridTiedInverter)
            {
                // Networks not listed here leave inductanceTotal and tensionVg at their previous
                // values, which start at 0, and leave actCurr at 5.5.
                switch (dataReceiver.ACNetwork)
                {
                    case BraviBexGlobal.ACNetwork.Net220_50:
                    case BraviBexGlobal.ACNetwork.Net230_50:
                    case BraviBexGlobal.ACNetwork.Net220_60:
                        inductanceTotal = 0.016000000759959220;
                        tensionVg = 312;
                        actCurr = 20.0;
                        break;
                    case BraviBexGlobal.ACNetwork.Net240_50:
                        inductanceTotal = 0.016000000759959220;
                        tensionVg = 340;
                        actCurr = 20.0;
                        break;
                    case BraviBexGlobal.ACNetwork.Net120_60:
                        inductanceTotal = 0.0080000003799796100;
                        tensionVg = 170;
                        actCurr = 5.5;
                        break;
                }

                // The divisor for the final coefficients. Double division does not throw, so a
                // zero DC bus command yields infinite or NaN coefficients.
                batteryVoltage = homeEnergyDCBusVoltageCmd;
            }

            if (dataReceiver.ACNetwork == BraviBexGlobal.ACNetwork.Net220_60 || dataReceiver.ACNetwork == BraviBexGlobal.ACNetwork.Net120_60)
            {
                frequency = 376.99111843077515;
            }

            // Phasor amplitude √(Iq²+Id²)·√2 and angle atan2(Iq, Id), with the angle moved into
            // [0, 2π).
            tensionTotal =
                Math.Sqrt(Math.Pow(
                    homeEnergyReactiveCurrentCommand, 2) +
                          Math.Pow(
                              homeEnergyActiveCurrentCommand, 2)) * Math.Sqrt(2);

            phaseT = Math.Atan2(homeEnergyReactiveCurrentCommand, homeEnergyActiveCurrentCommand);
            if (phaseT < 0)
            {
                phaseT += 2 * Math.PI;
            }

            // Real (K) and imaginary (L) parts of the summed vector. Take Net230_50 with Id=1 and
            // Iq=0: the amplitude is 1.414 and the angle 0. K = 312 + 0 + 20*1.414 ≈ 340.3, and L
            // = 314.16*0.016*1.414 ≈ 7.11.
            tensionK =
                tensionVg + frequency * inductanceTotal * tensionTotal *
                (Math.Cos(Math.PI / 2 + phaseT)) +
                actCurr * tensionTotal * (Math.Cos(phaseT));

            tensionL =
                frequency * inductanceTotal * tensionTotal *
                (Math.Sin(Math.PI / 2 + phaseT)) +
                actCurr * tensionTotal * (Math.Sin(
                    phaseT));

            tensionTotal =
                Math.Sqrt(Math.Pow(
                    tensionK, 2) +
                          Math.Pow(
                              tensionL, 2));

            argL =
                Math.Atan2(tensionL,
                    tensionK);
            if (argL < 0)
            {
                argL += 2 * Math.PI;
            }

            // Continuing the example with a bus command of 200: coeffCos ≈ 340.3/200 ≈ 1.70 and
            // coeffSin ≈ 7.11/200 ≈ 0.036. They go out as about 370 and 203.6 after the *100+200
            // offset.
            coeffCos = (tensionTotal * Math.Cos(argL)) / batteryVoltage;
            coeffSin = (tensionTotal * Math.Sin(argL)) / batteryVoltage;
        }

        /// <summary>
        /// Maps an output state to the two-bit code packed into bytes 1 and 2. Off gives 0 and On
        /// gives 1. PWM, Modulation180 and SixSteps all give 2, and any other value gives 0.
        /// </summary>
        private byte GetQState(QState qState)
        {
            switch (qState)
            {
                case QState.Off:
                    return 0;
                case QState.On:
                    return 1;
                case QState.PWM:
                case QState.Modulation180:
                case QState.SixSteps:
                    return 2;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Maps the tracker choice to byte 31. Solar panel and On share 0, wind turbine gives 1 and
        /// Off gives 2, with any other value falling back to 0.
        /// </summary>
        private byte GetMPPTState(MPPTrackerEnum mpptType)
        {
            switch (mpptType)
            {
                case MPPTrackerEnum.MPPTSolarPanel:
                case MPPTrackerEnum.MPPTOn:
                    return 0;
                case MPPTrackerEnum.MPPTWindTurbine:
                    return 1;
                case MPPTrackerEnum.MPPTOff:
                    return 2;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Grid values chosen per AC network in CalculateFeedforward, kept between calls.
        /// </summary>
        private double tensionVg;
        private double inductanceTotal;
        /// <summary>
        /// Last computed feedforward coefficients, updated only while the type is grid-tied.
        /// </summary>
        private double coeffCos;
        private double coeffSin;
        private FunctionType homeEnergyType;

        private bool homeEnergyOpened;
        private bool homeEnergyPower;

        /// <summary>
        /// Copy of the DC bus command taken when the coefficients are computed.
        /// </summary>
        private float batteryVoltage;

        private MPPTrackerEnum homeEnergyMPPT;
        private QState homeEnergyCh1P;
        private QState homeEnergyCh1N;
        private QState homeEnergyCh2P;
        private QState homeEnergyCh2N;
        private QState homeEnergyCh3P;
        private QState homeEnergyCh3N;
        /// <summary>
        /// These defaults feed the first frame built, such as the worked numbers above, until a
        /// setter changes them.
        /// </summary>
        private float homeEnergyDCBusVoltageCmd = 200;
        private ActiveCurrentControlEnum homeEnergyActiveCurrentControl;
        private ReactiveCurrentControlEnum homeEnergyReactiveCurrentControl;
        private float homeEnergyDCVoltageKp = 2;
        private float homeEnergyDCVoltageKi = 20;
        private int homeEnergyPeakOutputVoltage = 85;
        private float homeEnergyOutputPowerLimit = 250;
        private float homeEnergyOutputFrequency = 60;
        private float homeEnergyBatteryMinimumVoltage = 44;
        private float homeEnergyActiveCurrentCommand = 1;
        private float homeEnergyReactiveCurrentCommand;
        private float homeEnergyKp = 6;
        private float homeEnergyKi = 250;
        private float homeEnergyFfCoeffCosCommand;
        private float homeEnergyFfCoeffSinCommand;
        private int homeEnergyDCBusCutOffFreq = 1000;
    }
}
