using System;
using RaltaLia.GarmeTec.PrivoTia;

namespace RaltaLia.GarmeTec.Acq
{
    /// <summary>
    /// Class that manage the commands related to DFIG
    /// </summary>
    internal class LVDfigController : BraviBexInstrumentController
    {
        /// <summary>
        /// Internal member containing the DFIG Type
        /// </summary>
        BraviBexDfig.FunctionType dfigType;

        /// <summary>
        /// Internal member containing the DFIG current state
        /// </summary>
        bool dfigOpened;

        /// <summary>
        /// Internal member containing the DFIG Speed
        /// </summary>
        int dfigSpeedCommand = 1000;

        /// <summary>
        /// Internal member containing the DFIG Power state
        /// </summary>
        bool dfigPower;

        /// <summary>
        /// Internal member containing the DFIG Speed Control
        /// </summary>
        BraviBexDfig.SpeedControlEnum dfigSpeedControl;

        /// <summary>
        /// Internal member containing the DFIG Speed Kp
        /// </summary>
        float dfigSpeedKp = 25;

        /// <summary>
        /// Internal member containing the DFIG Speed Ki
        /// </summary>
        float dfigSpeedKi = 25;

        /// <summary>
        /// Internal member containing the DFIG Iq
        /// </summary>
        float dfigIq = 3;

        /// <summary>
        /// Internal member containing the DFIG Flux Kp
        /// </summary>
        float dfigFluxKp = 1;

        /// <summary>
        /// Internal member containing the DFIG Flux Ki
        /// </summary>
        float dfigFluxKi = 2;

        /// <summary>
        /// Internal member containing the DFIG Torque Kp
        /// </summary>
        float dfigTorqueKp = 1;

        /// <summary>
        /// Internal member containing the DFIG Torque Ki
        /// </summary>
        float dfigTorqueKi = 2;

        /// <summary>
        /// Internal member containing the DFIG Reactive Kp
        /// </summary>
        float dfigReactiveKp = 5;

        /// <summary>
        /// Internal member containing the DFIG Reactive Ki
        /// </summary>
        float dfigReactiveKi = 15;

        /// <summary>
        /// Internal member containing the DFIG Nominal Voltage
        /// </summary>
        float dfigNominalVoltage = 208;

        /// <summary>
        /// Internal member containing the DFIG Live Bus Voltage Threshold
        /// </summary>
        float dfigLiveBusVoltageThreshold = 90;

        /// <summary>
        /// Internal member containing the DFIG Voltage Difference
        /// </summary>
        float dfigVoltageDifference = 5;

        /// <summary>
        /// Internal member containing the DFIG Frequency Difference
        /// </summary>
        float dfigFrequencyDifference = (float)0.2;

        /// <summary>
        /// Internal member containing the DFIG Phase Difference
        /// </summary>
        float dfigPhaseDifference = 20;

        /// <summary>
        /// Internal member containing the DFIG CB Operate Time
        /// </summary>
        float dfigCBOperateTime = (float)0.05;

        /// <summary>
        /// Internal member containing the DFIG Relay Output
        /// </summary>
        BraviBexDfig.RelayOutputEnum dfigRelayOutput;

        /// <summary>
        /// Internal member containing the DFIG Dead Bus Voltage Threshold
        /// </summary>
        float dfigDeadBusVoltageThreshold = 10;

        /// <summary>
        /// Internal member containing the DFIG Dead Time
        /// </summary>
        float dfigDeadTime = 1;

        /// <summary>
        /// Internal member containing the DFIG Tip Speed
        /// </summary>
        float dfigTipSpeed = (float)8.000;

        /// <summary>
        /// Internal member containing the DFIG Turbine Diameter
        /// </summary>
        float dfigTurbineDiameter = (float)1.150;

        /// <summary>
        /// Internal member containing the DFIG Total Gear Ratio
        /// </summary>
        float dfigTotalGearRatio = 12;

        /// <summary>
        /// Constructor
        /// Save a reference to Acq to have easy access in the DFIG class
        /// </summary>
        /// <param name="dr"></param>
        public LVDfigController(LVAcqEmsDaiDataReceiver dr)
        {
            // The base class reads instrument and dataReceiver, so both must be set here before
            // any command is built or queued.
            instrument = BraviBexGlobal.Instrument.Dfig;
            dataReceiver = dr;
        }

        /// <summary>
        /// Open the DFIG
        /// </summary>
        public bool OpenDfig()
        {
            // Registration comes first so the data receiver can route this controller's returned
            // data once the open command is queued.
            dataReceiver.SetDfigController(this);
            // The flag is set before the command is queued and stays true even when AddCommand9063
            // returns false.
            dfigOpened = true;
            BraviBexCommand command = new BraviBexCommand();
            command.name = BraviBexGlobal.Commands.OpenDfig;
            command.command = new byte[1];
            // The open command is this single opcode byte; length 0 means no reply bytes are
            // expected.
            command.command[0] = 0x12;
            command.length = 0;
            command.module = BraviBexGlobal.Module.Module9063;
            // Always queues the command even if an identical one is already pending, so a repeated
            // open is sent again.
            return dataReceiver.AddCommand9063(command, BraviBexGlobal.PoolAdding.Always);
        }

        /// <summary>
        /// Close the DFIG
        /// </summary>
        public bool CloseDfig()
        {
            // The flag is cleared before queuing, so DfigOpened reads false even if the close
            // command is not accepted.
            dfigOpened = false;
            BraviBexCommand command = new BraviBexCommand();
            command.name = BraviBexGlobal.Commands.CloseDfig;
            command.command = new byte[1];
            command.command[0] = 0x13;
            command.length = 0;
            command.module = BraviBexGlobal.Module.Module9063;
            return dataReceiver.AddCommand9063(command, BraviBexGlobal.PoolAdding.Always);
        }

        /// <summary>
        /// Property get the status of the DFIG (opened or closed)
        /// </summary>
        public bool DfigOpened
        {
            get
            {
                return dfigOpened;
            }
        }

        /// <summary>
        /// Change the DFIG Type
        /// </summary>
        /// <param name="type"></param>
        public void SetDfigType(BraviBexDfig.FunctionType type)
        {
            dfigType = type;
            // Every setter resends the full configuration, so changing one value queues two
            // SetInitControl packets each time.
            SetInitControl();
        }

        /// <summary>
        /// Get the DFIG Function Type
        /// </summary>
        /// <returns></returns>
        public BraviBexDfig.FunctionType GetDfigType()
        {
            return dfigType;
        }

        /// <summary>
        /// Set the DFIG Nominal Voltage
        /// </summary>
        /// <param name="nominalVoltage"></param>
        public void SetDfigNominalVoltage(float nominalVoltage)
        {
            dfigNominalVoltage = nominalVoltage;
            SetInitControl();
        }

        /// <summary>
        /// Enable or disable the DFIG Power
        /// </summary>
        /// <param name="power"></param>
        public void SetDfigPower(bool power)
        {
            dfigPower = power;
            SetInitControl();
        }

        /// <summary>
        /// Get the DFIG Power
        /// </summary>
        /// <returns></returns>
        public bool GetDfigPower()
        {
            return dfigPower;
        }

        /// <summary>
        /// Set the DFIG Live BUs Voltage Threshold
        /// </summary>
        /// <param name="liveBusVoltageThreshold"></param>
        public void SetDfigLiveBusVoltageThreshold(float liveBusVoltageThreshold)
        {
            dfigLiveBusVoltageThreshold = liveBusVoltageThreshold;
            SetInitControl();
        }

        /// <summary>
        /// Set the DFIG Voltage Difference
        /// </summary>
        /// <param name="voltageDifference"></param>
        public void SetDfigVoltageDifference(float voltageDifference)
        {
            dfigVoltageDifference = voltageDifference;
            SetInitControl();
        }


        /// <summary>
        /// Set the DFIG Frequency Difference
        /// </summary>
        /// <param name="frequencyDifference"></param>
        public void SetDfigFrequencyDifference(float frequencyDifference)
        {
            dfigFrequencyDifference = frequencyDifference;
            SetInitControl();
        }

        /// <summary>
        /// Set the DFIG Phase Difference
        /// </summary>
        /// <param name="phaseDifference"></param>
        public void SetDfigPhaseDifference(float phaseDifference)
        {
            dfigPhaseDifference = phaseDifference;
            SetInitControl();
        }

        /// <summary>
        /// Set the DFIG CB Operate Time
        /// </summary>
        /// <param name="cbOperateTime"></param>
        public void SetDfigCBOperateTime(float cbOperateTime)
        {
            dfigCBOperateTime = cbOperateTime;
            SetInitControl();
        }

        /// <summary>
        /// Set the DFIG Relay Output
        /// </summary>
        /// <param name="relayOutput"></param>
        public void SetDfigRelayOutput(BraviBexDfig.RelayOutputEnum relayOutput)
        {
            dfigRelayOutput = relayOutput;
            SetInitControl();
        }

        /// <summary>
        /// Set the DFIG Dead BUs Voltage Threshold
        /// </summary>
        /// <param name="deadBusVoltageThreshold"></param>
        public void SetDfigDeadBusVoltageThreshold(float deadBusVoltageThreshold)
        {
            dfigDeadBusVoltageThreshold = deadBusVoltageThreshold;
            SetInitControl();
        }

        /// <summary>
        /// Set the DFIG Reclosing Time
        /// </summary>
        /// <param name="deadTime"></param>
        public void SetDfigDeadTime(float deadTime)
        {
            dfigDeadTime = deadTime;
            SetInitControl();
        }

        /// <summary>
        /// Set the DFiG Tip Speed
        /// </summary>
        /// <param name="value"></param>
        public void SetDfigTipSpeed(float value)
        {
            dfigTipSpeed = value;
            SetInitControl();
        }

        /// <summary>
        /// Set the DFIG Turbine Diameter
        /// </summary>
        /// <param name="value"></param>
        public void SetDfigTurbineDiameter(float value)
        {
            dfigTurbineDiameter = value;
            SetInitControl();
        }

        /// <summary>
        /// Set the DFIG Total Gear Ratio
        /// </summary>
        /// <param name="value"></param>
        public void SetDfigTotalGearRatio(float value)
        {
            dfigTotalGearRatio = value;
            SetInitControl();
        }

        /// <summary>
        /// Get the DFIG Speed Control
        /// </summary>
        /// <returns></returns>
        public BraviBexDfig.SpeedControlEnum GetDfigSpeedControl()
        {
            return dfigSpeedControl;
        }


        /// <summary>
        /// Set the DFIG Speed Control
        /// </summary>
        /// <param name="value"></param>
        public void SetDfigSpeedControl(BraviBexDfig.SpeedControlEnum value)
        {
            dfigSpeedControl = value;
            SetInitControl();
        }


        /// <summary>
        /// Set the DFIG Speed Command
        /// </summary>
        /// <param name="value"></param>
        public void SetDfigSpeedCommand(int value)
        {
            dfigSpeedCommand = value;
            SetInitControl();
        }

        /// <summary>
        /// Set the DFIG Speed Kp
        /// </summary>
        /// <param name="value"></param>
        public void SetDfigSpeedKp(float value)
        {
            dfigSpeedKp = value;
            SetInitControl();
        }

        /// <summary>
        /// Set the DFIG Speed Ki
        /// </summary>
        /// <param name="value"></param>
        public void SetDfigSpeedKi(float value)
        {
            dfigSpeedKi = value;
            SetInitControl();
        }

        /// <summary>
        /// Set the DFIG Iq
        /// </summary>
        /// <param name="value"></param>
        public void SetDfigIq(float value)
        {
            dfigIq = value;
            SetInitControl();
        }

        /// <summary>
        /// Set the DFIG Flux Kp
        /// </summary>
        /// <param name="value"></param>
        public void SetDfigFluxKp(float value)
        {
            dfigFluxKp = value;
            SetInitControl();
        }

        /// <summary>
        /// Set the DFIG Flux Ki
        /// </summary>
        /// <param name="value"></param>
        public void SetDfigFluxKi(float value)
        {
            dfigFluxKi = value;
            SetInitControl();
        }

        /// <summary>
        /// Set the DFIG Torque Kp
        /// </summary>
        /// <param name="value"></param>
        public void SetDfigTorqueKp(float value)
        {
            dfigTorqueKp = value;
            SetInitControl();
        }

        /// <summary>
        /// Set the DFIG Torque Ki
        /// </summary>
        /// <param name="value"></param>
        public void SetDfigTorqueKi(float value)
        {
            dfigTorqueKi = value;
            SetInitControl();
        }

        /// <summary>
        /// Set the DFIG Reactive Kp
        /// </summary>
        /// <param name="value"></param>
        public void SetDfigReactiveKp(float value)
        {
            dfigReactiveKp = value;
            SetInitControl();
        }

        /// <summary>
        /// Set the DFIG Reactive Ki
        /// </summary>
        /// <param name="value"></param>
        public void SetDfigReactiveKi(float value)
        {
            dfigReactiveKi = value;
            SetInitControl();
        }

        /// <summary>
        /// Refresh the DFIG
        /// </summary>
        public void RefreshDfig()
        {
            // The return value of AskDfigData is dropped; a refresh gives no sign of whether the
            // request was queued.
            AskDfigData();
        }

        /// <summary>
        /// Dfig get Data from instrument
        /// </summary>
        bool AskDfigData()
        {
            BraviBexCommand command = new BraviBexCommand();
            command.name = BraviBexGlobal.Commands.AskDfigData;
            command.command = new byte[0];
            // No command bytes are sent and 20 reply bytes are expected, which ConvertData then
            // decodes.
            command.length = 20;
            command.module = BraviBexGlobal.Module.Module9063;
            // IfNotAdded keeps repeated refreshes from piling up several data requests in the
            // queue.
            return dataReceiver.AddCommand9063(command, BraviBexGlobal.PoolAdding.IfNotAdded);
        }

        /// <summary>
        /// Dfig convert data
        /// </summary>
        /// <param name="data"></param>
        /// <param name="realData"></param>
        public void ConvertData(byte[] data, float[] realData)
        {
            // data must hold at least 11 bytes and realData at least 7 entries, or an index
            // exception is thrown.
            realData[0] = data[0];//status
            realData[1] = data[1];//warning
            realData[2] = data[2];//fault
            // Each two-byte value is big-endian and unsigned: bytes 0x03 and 0xE8 give 3 * 256 +
            // 232 = 1000, so a negative reading never comes out.
            realData[3] = (256 * (int)data[3]) + (int)data[4];//speed
            realData[4] = (256 * (int)data[5]) + (int)data[6];//armature Voltage
            realData[5] = (256 * (int)data[7]) + (int)data[8];//armature Current
            realData[6] = (256 * (int)data[9]) + (int)data[10];//torque
        }

        /// <summary>
        /// Gestion du Control
        /// </summary>
        public bool SetInitControl()
        {
            // value is reused for every field in turn; it stays 0 only when the type matches none
            // of the switch cases.
            float value = 0;
            byte unused = 0;
            // Byte 0 selects the control type; an unlisted type leaves whatever byte 0 held from
            // the last call.
            switch (dfigType)
            {
                case BraviBexDfig.FunctionType.VectorControl:
                    initCtrl[0] = 0x22;//control type
                    break;
                case BraviBexDfig.FunctionType.DfigSingleConverter:
                    initCtrl[0] = 0x23;//control type
                    break;
                case BraviBexDfig.FunctionType.DfigDualConverter:
                    initCtrl[0] = 0x24;//control type
                    break;
            }
            // Byte 1 is 0 for the first packet and 0x10 for the second, which marks the two
            // packets apart.
            initCtrl[1] = 0;
            // The network index lives in bits 5 to 7: index 0 gives 32 and index 2 gives 96. An
            // index of 7 or more overflows the byte.
            initCtrl[3] = (byte)(((byte)dataReceiver.ACNetwork + 1) * 32);//AC
            // Bit 1 set means the speed comes from AI1, and bit 0 is power on, so both can be
            // added without carry.
            initCtrl[3] += (byte)(dfigSpeedControl == BraviBexDfig.SpeedControlEnum.AI1 ? 0x02 : 0x00);
            initCtrl[3] += (byte)(dfigPower == true ? 1 : 0);
            initCtrl[4] = 0;//Relay Output
            // Only High and Low set bits 6 and 7; any other relay value leaves byte 4 at 0.
            if (dfigRelayOutput == BraviBexDfig.RelayOutputEnum.High)
            {
                initCtrl[4] = 0x40;
            }
            if (dfigRelayOutput == BraviBexDfig.RelayOutputEnum.Low)
            {
                initCtrl[4] = 0x80;
            }
            // Thresholds are percent of nominal voltage: 90 % of 208 V gives 187.2, which is sent
            // in two bytes.
            value = dfigLiveBusVoltageThreshold * dfigNominalVoltage / 100;
            Utils.ConvertFloatInTwoBytes(value, ref initCtrl[5], ref initCtrl[6]);
            value = dfigVoltageDifference * dfigNominalVoltage / 100;
            // Only the low byte is kept for one-byte fields; the high byte goes to a throw-away
            // local, so values above one byte get cut.
            Utils.ConvertFloatInTwoBytes(value, ref unused, ref initCtrl[7]);
            // Frequency difference is sent in hundredths: 0.2 Hz gives 20.
            value = dfigFrequencyDifference * 100;
            Utils.ConvertFloatInTwoBytes(value, ref unused, ref initCtrl[8]);
            value = dfigPhaseDifference;
            Utils.ConvertFloatInTwoBytes(value, ref unused, ref initCtrl[9]);
            // Breaker operate time is sent in hundredths of a second: 0.05 s gives 5.
            value = dfigCBOperateTime * 100;
            Utils.ConvertFloatInTwoBytes(value, ref unused, ref initCtrl[10]);
            value = dfigDeadBusVoltageThreshold * dfigNominalVoltage / 100;
            Utils.ConvertFloatInTwoBytes(value, ref initCtrl[11], ref initCtrl[12]);
            // Dead time is sent in tenths of a second: 1 s gives 10.
            value = dfigDeadTime * 10;
            Utils.ConvertFloatInTwoBytes(value, ref unused, ref initCtrl[13]);
            switch (dfigType)
            {
                case BraviBexDfig.FunctionType.VectorControl:
                    // Only the magnitude is sent, so the sign of the speed command is lost in
                    // vector control.
                    value = Math.Abs(dfigSpeedCommand);
                    break;
                case BraviBexDfig.FunctionType.DfigSingleConverter:
                    // Tip speed becomes shaft speed in tenths of rpm: 8 * 60 * 12 / 1.15 / pi * 10
                    // is about 15943. A zero diameter gives infinity here.
                    value = dfigTipSpeed * 60 * dfigTotalGearRatio / dfigTurbineDiameter / 3.1415927f * 10;
                    break;
                case BraviBexDfig.FunctionType.DfigDualConverter:
                    value = dfigTipSpeed * 60 * dfigTotalGearRatio / dfigTurbineDiameter / 3.1415927f * 10;
                    break;
            }
            Utils.ConvertFloatInTwoBytes(value, ref initCtrl[14], ref initCtrl[15]);
            switch (dfigType)
            {
                case BraviBexDfig.FunctionType.VectorControl:
                case BraviBexDfig.FunctionType.DfigSingleConverter:
                case BraviBexDfig.FunctionType.DfigDualConverter:
                    // Iq is sent in tenths: 3 gives 30.
                    value = (dfigIq * 10);
                    break;
            }
            Utils.ConvertFloatInTwoBytes(value, ref initCtrl[16], ref initCtrl[17]);
            // Proportional gains are sent scaled by 512: a Kp of 1 gives 512.
            value = dfigFluxKp * 512;
            Utils.ConvertFloatInTwoBytes(value, ref initCtrl[18], ref initCtrl[19]);
            // Integral gains are sent as a fraction of 200 on a 32767 scale: a Ki of 2 gives about
            // 327.67.
            value = dfigFluxKi / 200 * 32767;
            Utils.ConvertFloatInTwoBytes(value, ref initCtrl[20], ref initCtrl[21]);
            value = dfigTorqueKp * 512;
            Utils.ConvertFloatInTwoBytes(value, ref initCtrl[22], ref initCtrl[23]);
            value = dfigTorqueKi / 200 * 32767;
            Utils.ConvertFloatInTwoBytes(value, ref initCtrl[24], ref initCtrl[25]);
            value = dfigSpeedKp * 512;
            Utils.ConvertFloatInTwoBytes(value, ref initCtrl[26], ref initCtrl[27]);
            value = dfigSpeedKi / 200 * 32767;
            Utils.ConvertFloatInTwoBytes(value, ref initCtrl[28], ref initCtrl[29]);
            BraviBexCommand command = new BraviBexCommand();
            command.name = BraviBexGlobal.Commands.SetInitControl;
            // The command holds a reference to the shared initCtrl array, not a copy, so a later
            // call rewrites bytes of a command still in the queue.
            command.command = initCtrl;
            command.length = 0;
            command.module = BraviBexGlobal.Module.Module9063;
            // The result of queuing the first packet is not checked; only the second packet's
            // result is returned.
            dataReceiver.AddCommand9063(command, BraviBexGlobal.PoolAdding.Always);

            switch (dfigType)
            {
                case BraviBexDfig.FunctionType.VectorControl:
                    initCtrlPkt2[0] = 0x22;//control type
                    break;
                case BraviBexDfig.FunctionType.DfigSingleConverter:
                    initCtrlPkt2[0] = 0x23;//control type
                    break;
                case BraviBexDfig.FunctionType.DfigDualConverter:
                    initCtrlPkt2[0] = 0x24;//control type
                    break;
            }
            // The second packet repeats the type and AC byte so it can be read on its own, and
            // carries only the reactive gains.
            initCtrlPkt2[1] = 0x10;//Header
            initCtrlPkt2[3] = (byte)(((byte)dataReceiver.ACNetwork + 1) * 32);//AC
            initCtrlPkt2[3] += (byte)(dfigSpeedControl == BraviBexDfig.SpeedControlEnum.AI1 ? 0x02 : 0x00);
            initCtrlPkt2[3] += (byte)(dfigPower == true ? 1 : 0);
            value = dfigReactiveKp * 512;
            Utils.ConvertFloatInTwoBytes(value, ref initCtrlPkt2[4], ref initCtrlPkt2[5]);
            value = dfigReactiveKi / 200 * 32767;
            Utils.ConvertFloatInTwoBytes(value, ref initCtrlPkt2[6], ref initCtrlPkt2[7]);
            command = new BraviBexCommand();
            command.name = BraviBexGlobal.Commands.SetInitControl;
            // This packet too shares its array with every earlier queued command.
            command.command = initCtrlPkt2;
            command.length = 0;
            command.module = BraviBexGlobal.Module.Module9063;
            return dataReceiver.AddCommand9063(command, BraviBexGlobal.PoolAdding.Always);
        }
    }
}
