/*
 * Drives a synchroscope instrument on module 9063 in the same way. OpenSynchroscope registers the
 * controller with the receiver and queues an open command, and CloseSynchroscope queues a close
 * command. Every setter stores its value and calls SetInitControl, which re-encodes the whole
 * settings block in the inherited initCtrl buffer and queues it. The voltage thresholds are held
 * as percentages of the nominal voltage and are turned into volts only when encoded.
 * RefreshSynchroscope queues a data request, and ConvertData unpacks the reply.
 */
using RaltaLia.GarmeTec.PrivoTia;

namespace RaltaLia.GarmeTec.Acq
{
    class LVSynchroscopeController : BraviBexInstrumentController
    {
        private BraviBexSynchroscope.FunctionType synchroscopeType = BraviBexSynchroscope.FunctionType.Synchroscope;
        /// <summary>
        /// SetInitControl encodes these start values until the setters run. The voltage thresholds
        /// and difference are percentages of synchroscopeNominalVoltage, so 90% of 208 gives 187.2
        /// in the control block.
        /// </summary>
        private float synchroscopeNominalVoltage = 208;
        private float synchroscopeLiveBusVoltageThreshold = 90;
        private float synchroscopeVoltageDifference = 5f;
        private float synchroscopeFrequencyDifference = 0.2f;
        private float synchroscopePhaseDifference = 20f;
        private float synchroscopeCBOperateTime = 0.05f;
        private float synchroscopeDeadBusVoltageThreshold = 10f;
        private float synchroscopeDeadTime = 1f;

        private BraviBexSynchroscope.RelayOutputEnum synchroscopeRelayOutput;
        private bool synchroscopeOpened;
        private bool synchroscopePower;
        public LVSynchroscopeController(LVAcqEmsDaiDataReceiver dr)
        {
            instrument = BraviBexGlobal.Instrument.Synchroscope;
            dataReceiver = dr;
        }

        /// <summary>
        /// Registers with the receiver and sets the opened flag before queuing; the flag does not
        /// depend on whether AddCommand9063 succeeds.
        /// </summary>
        public bool OpenSynchroscope()
        {
            dataReceiver.SetSynchroscopeController(this);
            synchroscopeOpened = true;
            BraviBexCommand cmd = new BraviBexCommand();
            cmd.name = BraviBexGlobal.Commands.OpenSynchroscope;
            cmd.command = new byte[1];
            cmd.command[0] = 0x10;
            cmd.length = 0;
            cmd.module = BraviBexGlobal.Module.Module9063;
            return dataReceiver.AddCommand9063(cmd, BraviBexGlobal.PoolAdding.Always);
        }
        public bool CloseSynchroscope()
        {
            synchroscopeOpened = false;
            BraviBexCommand cmd = new BraviBexCommand();
            cmd.name = BraviBexGlobal.Commands.CloseSynchroscope;
            cmd.command = new byte[1];
            cmd.command[0] = 0x11;
            cmd.length = 0;
            cmd.module = BraviBexGlobal.Module.Module9063;
            return dataReceiver.AddCommand9063(cmd, BraviBexGlobal.PoolAdding.Always);
        }

        public void SetSynchroscopeType(BraviBexSynchroscope.FunctionType type)
        {
            synchroscopeType = type;
            SetInitControl();
        }
        public BraviBexSynchroscope.FunctionType GetSynchroscopeType()
        {
            return synchroscopeType;
        }
        public void SetSynchroscopePower(bool power)
        {
            synchroscopePower = power;
            SetInitControl();
        }
        public bool GetSynchroscopePower()
        {
            return synchroscopePower;
        }
        public void SetSynchroscopeNominalVoltage(float nominalVoltage)
        {
            synchroscopeNominalVoltage = nominalVoltage;
            SetInitControl();
        }
        public void SetSynchroscopeLiveBusVoltageThreshold(float liveBusVoltageThreshold)
        {
            synchroscopeLiveBusVoltageThreshold = liveBusVoltageThreshold;
            SetInitControl();
        }
        public void SetSynchroscopeVoltageDifference(float voltageDifference)
        {
            synchroscopeVoltageDifference = voltageDifference;
            SetInitControl();
        }
        public void SetSynchroscopeFrequencyDifference(float frequencyDifference)
        {
            synchroscopeFrequencyDifference = frequencyDifference;
            SetInitControl();
        }
        public void SetSynchroscopePhaseDifference(float phaseDifference)
        {
            synchroscopePhaseDifference = phaseDifference;
            SetInitControl();
        }
        public void SetSynchroscopeCBOperateTime(float cbOperateTime)
        {
            synchroscopeCBOperateTime = cbOperateTime;
            SetInitControl();
        }
        public void SetSynchroscopeRelayOutput(BraviBexSynchroscope.RelayOutputEnum relayOutput)
        {
            synchroscopeRelayOutput = relayOutput;
            SetInitControl();
        }
        public void SetSynchroscopeDeadBusVoltageThreshold(float deadBusVoltageThreshold)
        {
            synchroscopeDeadBusVoltageThreshold = deadBusVoltageThreshold;
            SetInitControl();
        }
        public void SetSynchroscopeDeadTime(float deadTime)
        {
            synchroscopeDeadTime = deadTime;
            SetInitControl();
        }
        public bool SynchroscopeOpened
        {
            get { return synchroscopeOpened; }
        }
        #region Receive data
        public void RefreshSynchroscope()
        {
            AskSynchroscopeData();
        }
        /// <summary>
        /// Queues an empty request with length 20 using IfNotAdded, unlike the Always used for the
        /// open, close and control commands.
        /// </summary>
        private bool AskSynchroscopeData()
        {
            BraviBexCommand cmd = new BraviBexCommand();
            cmd.name = BraviBexGlobal.Commands.AskSynchroscopeData;
            cmd.command = new byte[0];
            cmd.length = 20;
            cmd.module = BraviBexGlobal.Module.Module9063;
            return dataReceiver.AddCommand9063(cmd, BraviBexGlobal.PoolAdding.IfNotAdded);
        }
        /// <summary>
        /// Needs at least 18 input bytes and 11 output slots. Bytes 0 to 3 are copied as single
        /// values. Bytes 4 to 17 are read as seven big-endian 16-bit pairs, so 0x00, 0x3C gives 60.
        /// </summary>
        public void ConvertData(byte[] data, float[] realData)
        {
            realData[0] = data[0];
            realData[1] = data[1];
            realData[2] = data[2];
            realData[3] = data[3];
            realData[4] = data[4] * 256 + data[5];
            realData[5] = data[6] * 256 + data[7];
            realData[6] = data[8] * 256 + data[9];
            realData[7] = data[10] * 256 + data[11];
            realData[8] = data[12] * 256 + data[13];
            realData[9] = data[14] * 256 + data[15];
            realData[10] = data[16] * 256 + data[17];
        }
        #endregion

        /// <summary>
        /// bTemp receives the first output byte of each single-byte field and is overwritten on
        /// every call, so for those fields only the second byte reaches initCtrl.
        /// </summary>
        public bool SetInitControl()
        {
            byte bTemp = 0;
            // Byte 0 is the numeric value of the function type, cast directly to a byte.
            initCtrl[0] = (byte)synchroscopeType;
            // Network index plus one, times 0x20, with power on adding 1, so index 0 with power on
            // gives 0x21.
            initCtrl[3] = (byte)((((int)dataReceiver.ACNetwork) + 1) * 0x20);
            initCtrl[3] += (byte)((synchroscopePower ? 0x01 : 0x00));
            // Byte 4 is reset first, then set to 0x40 for High or 0x80 for Low; any other relay
            // output leaves it 0.
            initCtrl[4] = 0;
            if (synchroscopeRelayOutput == BraviBexSynchroscope.RelayOutputEnum.High) initCtrl[4] = 0x40;
            if (synchroscopeRelayOutput == BraviBexSynchroscope.RelayOutputEnum.Low) initCtrl[4] = 0x80;
            // Live-bus threshold in volts across bytes 5 and 6, which is 90 × 208 / 100 = 187.2
            // with the defaults.
            Utils.ConvertFloatInTwoBytes(synchroscopeLiveBusVoltageThreshold * synchroscopeNominalVoltage / 100f, ref initCtrl[5], ref initCtrl[6]);
            // Bytes 7 to 10 take one scaled byte each. The defaults give 5 × 208 / 100 = 10.4, 0.2
            // × 100 = 20, phase 20 as is, and 0.05 × 100 = 5.
            Utils.ConvertFloatInTwoBytes(synchroscopeVoltageDifference * synchroscopeNominalVoltage / 100f, ref bTemp, ref initCtrl[7]);
            Utils.ConvertFloatInTwoBytes(synchroscopeFrequencyDifference * 100f, ref bTemp, ref initCtrl[8]);
            Utils.ConvertFloatInTwoBytes(synchroscopePhaseDifference, ref bTemp, ref initCtrl[9]);
            Utils.ConvertFloatInTwoBytes(synchroscopeCBOperateTime * 100f, ref bTemp, ref initCtrl[10]);
            // The dead-bus threshold also becomes volts over two bytes, 11 and 12: 10 × 208 / 100
            // = 20.8 by default.
            Utils.ConvertFloatInTwoBytes(synchroscopeDeadBusVoltageThreshold * synchroscopeNominalVoltage / 100f, ref initCtrl[11], ref initCtrl[12]);
            // Dead time is scaled by ten, so the default 1 becomes 10 in byte 13.
            Utils.ConvertFloatInTwoBytes(synchroscopeDeadTime * 10f, ref bTemp, ref initCtrl[13]);

            // Bytes 1, 2 and 14 onward are not written here and keep whatever the buffer holds.
            BraviBexCommand cmd = new BraviBexCommand();
            cmd.name = BraviBexGlobal.Commands.SetInitControl;
            cmd.command = initCtrl;
            cmd.length = 0;
            cmd.module = BraviBexGlobal.Module.Module9063;
            return dataReceiver.AddCommand9063(cmd, BraviBexGlobal.PoolAdding.Always);
        }
    }
}
