using System;
using RaltaLia.GarmeTec.PrivoTia;

namespace RaltaLia.GarmeTec.Acq
{
    /// <summary>
    /// Class that manage the commands related to Generator Controller 
    /// </summary>
    internal class LVGeneratorController : BraviBexInstrumentController
    {
        /// <summary>
        /// Internal member containing the Generator Controller Type
        /// </summary>
        BraviBexGeneratorCtrl.FunctionType generatorCtrlType;

        /// <summary>
        /// Internal member containing the Generator Controller current state
        /// </summary>
        bool generatorCtrlOpened;

        /// <summary>
        /// Internal member containing the Generator Controller Power state
        /// </summary>
        bool generatorCtrlPower;

        /// <summary>
        /// Internal member containing the Generator Controller Nominal Voltage
        /// </summary>
        float generatorCtrlNominalVoltage = 208;

        /// <summary>
        /// Internal member containing the Generator Controller Live Bus Voltage Threshold
        /// </summary>
        float generatorCtrlLiveBusVoltageThreshold = 90;

        /// <summary>
        /// Internal member containing the Generator Controller Voltage Difference
        /// </summary>
        float generatorCtrlVoltageDifference = 5;

        /// <summary>
        /// Internal member containing the Generator Controller Frequency Difference
        /// </summary>
        float generatorCtrlFrequencyDifference = (float)0.2;

        /// <summary>
        /// Internal member containing the Generator Controller Phase Difference
        /// </summary>
        float generatorCtrlPhaseDifference = 20;

        /// <summary>
        /// Internal member containing the Generator Controller CB Operate Time
        /// </summary>
        float generatorCtrlCBOperateTime = (float)0.05;

        /// <summary>
        /// Internal member containing the Generator Controller Relay Output
        /// </summary>
        BraviBexGeneratorCtrl.RelayOutputEnum generatorCtrlRelayOutput;

        /// <summary>
        /// Internal member containing the Generator Controller Dead Bus Voltage Threshold
        /// </summary>
        float generatorCtrlDeadBusVoltageThreshold = 10;

        /// <summary>
        /// Internal member containing the Generator Controller Dead Time
        /// </summary>
        float generatorCtrlDeadTime = 1;

        /// <summary>
        /// Internal member containing the Generator Controller Generator Voltage Command
        /// </summary>
        float generatorCtrlGeneratorVoltageCommand = 208;

        /// <summary>
        /// Internal member containing the Generator Controller Voltage Droop	
        /// </summary>
        float generatorCtrlVoltageDroop = 5;

        /// <summary>
        /// Internal member containing the Generator Controller Voltage Ramp
        /// </summary>
        float generatorCtrlVoltageRamp = 200;

        /// <summary>
        /// Internal member containing the Generator Controller Control Mode
        /// </summary>
        BraviBexGeneratorCtrl.ControlModeEnum generatorCtrlControlMode = BraviBexGeneratorCtrl.ControlModeEnum.Automatic;

        /// <summary>
        /// Internal member containing the Generator Controller Firing Angle
        /// </summary>
        float generatorCtrlFiringAngle = 120;

        /// <summary>
        /// Internal member containing the Generator Controller Min Firing Angle Limit
        /// </summary>
        float generatorCtrlMinFiringAngleLimit = 40;

        /// <summary>
        /// Internal member containing the Generator Controller Max Firing Angle Limit
        /// </summary>
        float generatorCtrlMaxFiringAngleLimit = 120;

        /// <summary>
        /// Internal member containing the Generator Controller Voltage Kp
        /// </summary>
        float generatorCtrlVoltageKp = 5;

        /// <summary>
        /// Internal member containing the Generator Controller Voltage Ki
        /// </summary>
        float generatorCtrlVoltageKi = 20;

        /// <summary>
        /// Internal member containing the Generator Controller Gov Control Mode
        /// </summary>
        BraviBexGeneratorCtrl.GovControlModeEnum generatorCtrlGovControlMode = BraviBexGeneratorCtrl.GovControlModeEnum.Engine;

        /// <summary>
        /// Internal member containing the Generator Controller Speed Command
        /// </summary>
        float generatorCtrlSpeedCommand = 1800;

        /// <summary>
        /// Internal member containing the Generator Controller Speed Droop
        /// </summary>
        float generatorCtrlSpeedDroop = 5;

        /// <summary>
        /// Internal member containing the Generator Controller Acceleration
        /// </summary>
        float generatorCtrlAcceleration = 30;

        /// <summary>
        /// Internal member containing the Generator Controller PID Speed Kp
        /// </summary>
        float generatorCtrlKp = 20;

        /// <summary>
        /// Internal member containing the Generator Controller PID Speed Ki
        /// </summary>
        float generatorCtrlKi;

        /// <summary>
        /// Internal member containing the Generator Controller PID Speed Kd
        /// </summary>
        float generatorCtrlKd = 40;

        /// <summary>
        /// Constructor
        /// Save a reference to Acq to have easy access in the Generator Controller class
        /// </summary>
        /// <param name="dr"></param>
        public LVGeneratorController(LVAcqEmsDaiDataReceiver dr)
        {
            // The generator controller uses the Pmsm instrument id, which other code may look up.
            instrument = BraviBexGlobal.Instrument.Pmsm;
            dataReceiver = dr;
        }

        /// <summary>
        /// Open the Generator Controller
        /// </summary>
        public bool OpenGeneratorCtrl()
        {
            // Registration comes first so returned data can be routed to this controller once the
            // open command is queued.
            dataReceiver.SetGeneratorCtrlController(this);
            // The flag is set before queuing and stays true even if AddCommand9063 returns false.
            generatorCtrlOpened = true;
            BraviBexCommand command = new BraviBexCommand();
            command.name = BraviBexGlobal.Commands.OpenGeneratorCtrl;
            command.command = new byte[1];
            // The open command is this single opcode byte; length 0 means no reply bytes are
            // expected.
            command.command[0] = 0x0e;
            command.length = 0;
            command.module = BraviBexGlobal.Module.Module9063;
            // Always queues the command even when an identical one is pending, so a repeated open
            // is sent again.
            return dataReceiver.AddCommand9063(command, BraviBexGlobal.PoolAdding.Always);
        }

        /// <summary>
        /// Close the Generator Controller
        /// </summary>
        public bool CloseGeneratorCtrl()
        {
            // The flag is cleared before queuing, so GeneratorCtrlOpened reads false even if the
            // close command is not queued.
            generatorCtrlOpened = false;
            BraviBexCommand command = new BraviBexCommand();
            command.name = BraviBexGlobal.Commands.CloseGeneratorCtrl;
            command.command = new byte[1];
            command.command[0] = 0x0f;
            command.length = 0;
            command.module = BraviBexGlobal.Module.Module9063;
            return dataReceiver.AddCommand9063(command, BraviBexGlobal.PoolAdding.Always);
        }

        /// <summary>
        /// Change the Generator Controller Type
        /// </summary>
        /// <param name="type"></param>
        public void SetGeneratorCtrlType(BraviBexGeneratorCtrl.FunctionType type)
        {
            generatorCtrlType = type;
            // Every setter resends both configuration packets, so one change queues two commands.
            SetInitControl();
        }

        /// <summary>
        /// Get the Generator Controller Type
        /// </summary>
        /// <returns></returns>
        public BraviBexGeneratorCtrl.FunctionType GetGeneratorCtrlType()
        {
            return generatorCtrlType;
        }

        /// <summary>
        /// Enable or disable the Generator Controller Power
        /// </summary>
        /// <param name="power"></param>
        public void SetGeneratorCtrlPower(bool power)
        {
            generatorCtrlPower = power;
            SetInitControl();
        }

        /// <summary>
        /// Get the Generator Controller Power
        /// </summary>
        /// <returns></returns>
        public bool GetGeneratorCtrlPower()
        {
            return generatorCtrlPower;
        }

        /// <summary>
        /// Set the Generator Controller Nominal Voltage
        /// </summary>
        /// <param name="nominalVoltage"></param>
        public void SetGeneratorCtrlNominalVoltage(float nominalVoltage)
        {
            generatorCtrlNominalVoltage = nominalVoltage;
            SetInitControl();
        }

        /// <summary>
        /// Set the Generator Controller Live Bus Voltage Threshold
        /// </summary>
        /// <param name="liveBusVoltageThreshold"></param>
        public void SetGeneratorCtrlLiveBusVoltageThreshold(float liveBusVoltageThreshold)
        {
            generatorCtrlLiveBusVoltageThreshold = liveBusVoltageThreshold;
            SetInitControl();
        }

        /// <summary>
        /// Set the Generator Controller Voltage Difference
        /// </summary>
        /// <param name="voltageDifference"></param>
        public void SetGeneratorCtrlVoltageDifference(float voltageDifference)
        {
            generatorCtrlVoltageDifference = voltageDifference;
            SetInitControl();
        }

        /// <summary>
        /// Set the Generator Controller Frequency Difference
        /// </summary>
        /// <param name="frequencyDifference"></param>
        public void SetGeneratorCtrlFrequencyDifference(float frequencyDifference)
        {
            generatorCtrlFrequencyDifference = frequencyDifference;
            SetInitControl();
        }

        /// <summary>
        /// Set the Generator Controller Phase Difference
        /// </summary>
        /// <param name="phaseDifference"></param>
        public void SetGeneratorCtrlPhaseDifference(float phaseDifference)
        {
            generatorCtrlPhaseDifference = phaseDifference;
            SetInitControl();
        }

        /// <summary>
        /// Set the Generator Controller CB Operate Time
        /// </summary>
        /// <param name="cbOperateTime"></param>
        public void SetGeneratorCtrlCBOperateTime(float cbOperateTime)
        {
            generatorCtrlCBOperateTime = cbOperateTime;
            SetInitControl();
        }

        /// <summary>
        /// Set the Generator Controller Relay Output
        /// </summary>
        /// <param name="relayOutput"></param>
        public void SetGeneratorCtrlRelayOutput(BraviBexGeneratorCtrl.RelayOutputEnum relayOutput)
        {
            generatorCtrlRelayOutput = relayOutput;
            SetInitControl();
        }

        /// <summary>
        /// Set the Generator Controller Dead Bus Voltage Threshold
        /// </summary>
        /// <param name="deadBusVoltageThreshold"></param>
        public void SetGeneratorCtrlDeadBusVoltageThreshold(float deadBusVoltageThreshold)
        {
            generatorCtrlDeadBusVoltageThreshold = deadBusVoltageThreshold;
            SetInitControl();
        }

        /// <summary>
        /// Set the Generator Controller Reclosing Time
        /// </summary>
        /// <param name="deadTime"></param>
        public void SetGeneratorCtrlDeadTime(float deadTime)
        {
            generatorCtrlDeadTime = deadTime;
            SetInitControl();
        }

        /// <summary>
        /// Set the Generator Controller Generator Voltage Command
        /// </summary>
        /// <param name="generatorVoltageCommand"></param>
        public void SetGeneratorCtrlGeneratorVoltageCommand(float generatorVoltageCommand)
        {
            generatorCtrlGeneratorVoltageCommand = generatorVoltageCommand;
            SetInitControl();
        }

        /// <summary>
        /// Set the Generator Controller Voltage Droop
        /// </summary>
        /// <param name="voltageDroop"></param>
        public void SetGeneratorCtrlVoltageDroop(float voltageDroop)
        {
            generatorCtrlVoltageDroop = voltageDroop;
            SetInitControl();
        }

        /// <summary>
        /// Set the Generator Controller Voltage Ramp
        /// </summary>
        /// <param name="voltageRamp"></param>
        public void SetGeneratorCtrlVoltageRamp(float voltageRamp)
        {
            generatorCtrlVoltageRamp = voltageRamp;
            SetInitControl();
        }

        /// <summary>
        /// Set the Generator Controller Control Mode
        /// </summary>
        /// <param name="controlMode"></param>
        public void SetGeneratorCtrlControlMode(BraviBexGeneratorCtrl.ControlModeEnum controlMode)
        {
            generatorCtrlControlMode = controlMode;
            SetInitControl();
        }

        /// <summary>
        /// Set the Generator Controller firing angle
        /// </summary>
        /// <param name="firingAngle"></param>
        public void SetGeneratorCtrlFiringAngle(float firingAngle)
        {
            generatorCtrlFiringAngle = firingAngle;
            SetInitControl();
        }

        /// <summary>
        /// Set the Generator Controller Min Firing Angle Limit
        /// </summary>
        /// <param name="minFiringAngleLimit"></param>
        public void SetGeneratorCtrlMinFiringAngleLimit(float minFiringAngleLimit)
        {
            generatorCtrlMinFiringAngleLimit = minFiringAngleLimit;
            SetInitControl();
        }

        /// <summary>
        /// Set the Generator Controller Max Firing Angle Limit
        /// </summary>
        /// <param name="maxFiringAngleLimit"></param>
        public void SetGeneratorCtrlMaxFiringAngleLimit(float maxFiringAngleLimit)
        {
            generatorCtrlMaxFiringAngleLimit = maxFiringAngleLimit;
            SetInitControl();
        }

        /// <summary>
        /// Set the Generator Controller Voltage Kp
        /// </summary>
        /// <param name="voltageKp"></param>
        public void SetGeneratorCtrlVoltageKp(float voltageKp)
        {
            generatorCtrlVoltageKp = voltageKp;
            SetInitControl();
        }

        /// <summary>
        /// Set the Generator Controller Voltage Ki
        /// </summary>
        /// <param name="voltageKi"></param>
        public void SetGeneratorCtrlVoltageKi(float voltageKi)
        {
            generatorCtrlVoltageKi = voltageKi;
            SetInitControl();
        }

        /// <summary>
        /// Set The Generator Controller Gov Control Mode (Engine or Load Torque)
        /// </summary>
        /// <param name="govControlMode"></param>
        public void SetGeneratorCtrlGovControlMode(BraviBexGeneratorCtrl.GovControlModeEnum govControlMode)
        {
            generatorCtrlGovControlMode = govControlMode;
            SetInitControl();
        }

        /// <summary>
        /// Set the Generator Controller Speed Command
        /// </summary>
        /// <param name="speedCommand"></param>
        public void SetGeneratorCtrlSpeedCommand(float speedCommand)
        {
            generatorCtrlSpeedCommand = speedCommand;
            SetInitControl();
        }

        /// <summary>
        /// Set the Generator Controller Speed Droop
        /// </summary>
        /// <param name="speedDroop"></param>
        public void SetGeneratorCtrlSpeedDroop(float speedDroop)
        {
            generatorCtrlSpeedDroop = speedDroop;
            SetInitControl();
        }

        /// <summary>
        /// Set the Generator Controller Acceleration
        /// </summary>
        /// <param name="acceleration"></param>
        public void SetGeneratorCtrlAcceleration(float acceleration)
        {
            generatorCtrlAcceleration = acceleration;
            SetInitControl();
        }

        /// <summary>
        /// Set the Generator Controller Kp
        /// </summary>
        /// <param name="kp"></param>
        public void SetGeneratorCtrlKp(float kp)
        {
            generatorCtrlKp = kp;
            SetInitControl();
        }

        /// <summary>
        /// Set the Generator Controller Ki
        /// </summary>
        /// <param name="ki"></param>
        public void SetGeneratorCtrlKi(float ki)
        {
            generatorCtrlKi = ki;
            SetInitControl();
        }

        /// <summary>
        /// Set the Generator Controller Kd
        /// </summary>
        /// <param name="kd"></param>
        public void SetGeneratorCtrlKd(float kd)
        {
            generatorCtrlKd = kd;
            SetInitControl();
        }

        /// <summary>
        /// Property get the status of the Generator Controller (opened or closed)
        /// </summary>
        public bool GeneratorCtrlOpened
        {
            get
            {
                return generatorCtrlOpened;
            }
        }

        /// <summary>
        /// Refresh the Generator Controller
        /// </summary>
        public void RefreshGeneratorCtrl(BraviBexGlobal.PoolAdding poolAdding)
        {
            // The caller chooses the pool mode, unlike the DFIG refresh, which always uses
            // IfNotAdded. The result is dropped.
            AskGeneratorCtrlData(poolAdding);
        }

        /// <summary>
        /// Generator Controller get Data from instrument
        /// </summary>
        bool AskGeneratorCtrlData(BraviBexGlobal.PoolAdding poolAdding)
        {
            BraviBexCommand command = new BraviBexCommand();
            command.name = BraviBexGlobal.Commands.AskGeneratorCtrlData;
            command.command = new byte[0];
            // No command bytes are sent and 20 reply bytes are expected, which fills data[0] to
            // data[19] in ConvertData.
            command.length = 20;
            command.module = BraviBexGlobal.Module.Module9063;
            return dataReceiver.AddCommand9063(command, poolAdding);
        }

        /// <summary>
        /// Generator Controller convert data
        /// </summary>
        /// <param name="data"></param>
        /// <param name="realData"></param>
        public void ConvertData(byte[] data, float[] realData)
        {
            // data must hold 20 bytes and realData 12 entries, or an index exception is thrown.
            realData[0] = data[0];//status
            realData[1] = data[1];//warning
            realData[2] = data[2];//fault
            // Byte 3 is still copied so the later fields keep their fixed positions in realData.
            realData[3] = data[3];//unused
            // Values are big-endian and unsigned, from 0 to 65535, so a negative reading cannot
            // come out of this decode.
            realData[4] = (256 * (int)data[4]) + (int)data[5];//Ambient Temperature
            realData[5] = (256 * (int)data[6]) + (int)data[7];//State of Charge
            realData[6] = (256 * (int)data[8]) + (int)data[9];//Active Power ABC
            realData[7] = (256 * (int)data[10]) + (int)data[11];//Reactive Power ABC
            realData[8] = (256 * (int)data[12]) + (int)data[13];//Voltage AB
            realData[9] = (256 * (int)data[14]) + (int)data[15];//Voltage BC
            realData[10] = (256 * (int)data[16]) + (int)data[17];//Voltage CA
            realData[11] = (256 * (int)data[18]) + (int)data[19];//Frequency
        }

        /// <summary>
        /// Gestion du Control
        /// </summary>
        public bool SetInitControl()
        {
            byte unused = 0;
            // Microgrid uses a fixed code; every other type maps to its enum number plus 0x1E, so
            // reordering the enum changes the code that is sent.
            if (generatorCtrlType == BraviBexGeneratorCtrl.FunctionType.Microgrid)
            {
                initCtrl[0] = 0x2D;//control type
            }
            else
            {
                initCtrl[0] = (byte)((int)generatorCtrlType + 0x1e);//control type
            }
            // Byte 1 is 0 here and 0x10 in the second packet, which marks the two packets apart.
            initCtrl[1] = 0;
            // The network index lives in bits 5 to 7: index 1 gives 64. An index of 7 or more
            // overflows the byte.
            initCtrl[3] = (byte)(((byte)dataReceiver.ACNetwork + 1) * 32);//AC
            // Bit 0 is set with an OR, so the AC bits are kept.
            initCtrl[3] |= (byte)(generatorCtrlPower == true ? 1 : 0);
            initCtrl[4] = 0;//Relay Output
            // Relay High sets 0x40 and Low sets 0x80; any other value leaves these bits clear.
            if (generatorCtrlRelayOutput == BraviBexGeneratorCtrl.RelayOutputEnum.High)
            {
                initCtrl[4] = 0x40;
            }
            if (generatorCtrlRelayOutput == BraviBexGeneratorCtrl.RelayOutputEnum.Low)
            {
                initCtrl[4] = 0x80;
            }
            // Automatic mode adds bit 5 and Engine mode adds bit 4; they are separate bits from
            // the relay bits, so the additions cannot carry.
            if (generatorCtrlControlMode == BraviBexGeneratorCtrl.ControlModeEnum.Automatic)
            {
                initCtrl[4] += 0x20;
            }
            if (generatorCtrlGovControlMode == BraviBexGeneratorCtrl.GovControlModeEnum.Engine)
            {
                initCtrl[4] += 0x10;
            }
            // Bus thresholds are percent of nominal voltage: 90 % of 208 V gives 187.2.
            Utils.ConvertFloatInTwoBytes(generatorCtrlLiveBusVoltageThreshold * generatorCtrlNominalVoltage / 100, ref initCtrl[5], ref initCtrl[6]);
            // For one-byte fields the high byte goes into a throw-away local and only the low byte
            // is sent.
            Utils.ConvertFloatInTwoBytes(generatorCtrlVoltageDifference * generatorCtrlNominalVoltage / 100, ref unused, ref initCtrl[7]);
            // Frequency is sent in hundredths (0.2 gives 20), breaker time in hundredths (0.05
            // gives 5), and dead time in tenths (1 gives 10).
            Utils.ConvertFloatInTwoBytes(generatorCtrlFrequencyDifference * 100, ref unused, ref initCtrl[8]);
            Utils.ConvertFloatInTwoBytes(generatorCtrlPhaseDifference, ref unused, ref initCtrl[9]);
            Utils.ConvertFloatInTwoBytes(generatorCtrlCBOperateTime * 100, ref unused, ref initCtrl[10]);
            Utils.ConvertFloatInTwoBytes(generatorCtrlDeadBusVoltageThreshold * generatorCtrlNominalVoltage / 100, ref initCtrl[11], ref initCtrl[12]);
            Utils.ConvertFloatInTwoBytes(generatorCtrlDeadTime * 10, ref unused, ref initCtrl[13]);
            // The speed command is sent as it stands: 1800 goes in two bytes.
            Utils.ConvertFloatInTwoBytes(generatorCtrlSpeedCommand, ref initCtrl[14], ref initCtrl[15]);
            Utils.ConvertFloatInTwoBytes(generatorCtrlSpeedDroop, ref unused, ref initCtrl[16]);
            Utils.ConvertFloatInTwoBytes(generatorCtrlAcceleration, ref unused, ref initCtrl[17]);
            // Kp and Kd are sent scaled by 512: a Kp of 20 gives 10240 and a Kd of 40 gives 20480.
            Utils.ConvertFloatInTwoBytes(generatorCtrlKp * 512, ref initCtrl[18], ref initCtrl[19]);
            Utils.ConvertFloatInTwoBytes(generatorCtrlKd * 512, ref initCtrl[20], ref initCtrl[21]);
            // The voltage command is sent in tenths: 208 V gives 2080.
            Utils.ConvertFloatInTwoBytes(generatorCtrlGeneratorVoltageCommand * 10, ref initCtrl[22], ref initCtrl[23]);
            // Droop is percent of nominal on a 32767-per-800 scale: 5 % of 208 is 10.4, which
            // times 32767 / 800 is about 426.
            Utils.ConvertFloatInTwoBytes(generatorCtrlVoltageDroop * generatorCtrlNominalVoltage / 100 * 32767 / 800, ref initCtrl[24], ref initCtrl[25]);
            // Angles are sent on a 0 to 4095 scale over 180 degrees: 120 degrees gives 2730 and 40
            // degrees gives 910.
            Utils.ConvertFloatInTwoBytes(generatorCtrlFiringAngle / 180 * 4095, ref initCtrl[26], ref initCtrl[27]);
            Utils.ConvertFloatInTwoBytes(generatorCtrlMinFiringAngleLimit / 180 * 4095, ref initCtrl[28], ref initCtrl[29]);
            Utils.ConvertFloatInTwoBytes(generatorCtrlMaxFiringAngleLimit / 180 * 4095, ref initCtrl[30], ref initCtrl[31]);
            BraviBexCommand command = new BraviBexCommand();
            command.name = BraviBexGlobal.Commands.SetInitControl;
            // The queued command shares the initCtrl array, so the next call rewrites it while the
            // command may still be waiting in the queue.
            command.command = initCtrl;
            command.length = 0;
            command.module = BraviBexGlobal.Module.Module9063;
            // The first packet's queue result is ignored; only the second packet's result is
            // returned.
            dataReceiver.AddCommand9063(command, BraviBexGlobal.PoolAdding.Always);

            if (generatorCtrlType == BraviBexGeneratorCtrl.FunctionType.Microgrid)
            {
                initCtrlPkt2[0] = 0x2D;//control type
            }
            else
            {
                initCtrlPkt2[0] = (byte)((int)generatorCtrlType + 0x1e);//control type
            }
            initCtrlPkt2[1] = 0x10;//Header
            initCtrlPkt2[3] = (byte)(((byte)dataReceiver.ACNetwork + 1) * 32);//AC
            initCtrlPkt2[3] |= (byte)(generatorCtrlPower == true ? 1 : 0);
            Utils.ConvertFloatInTwoBytes(generatorCtrlVoltageKp * 512, ref initCtrlPkt2[4], ref initCtrlPkt2[5]);
            // Integral gains are sent as a fraction of 200 on a 32767 scale: a Ki of 20 gives
            // about 3276.7. The speed Ki defaults to 0, so it sends 0.
            Utils.ConvertFloatInTwoBytes(generatorCtrlVoltageKi / 200 * 32767, ref initCtrlPkt2[6], ref initCtrlPkt2[7]);
            Utils.ConvertFloatInTwoBytes(generatorCtrlKi / 200 * 32767, ref initCtrlPkt2[8], ref initCtrlPkt2[9]);
            // The voltage ramp is sent as it stands: 200 goes in two bytes.
            Utils.ConvertFloatInTwoBytes(generatorCtrlVoltageRamp, ref initCtrlPkt2[10], ref initCtrlPkt2[11]);
            command = new BraviBexCommand();
            command.name = BraviBexGlobal.Commands.SetInitControl;
            command.command = initCtrlPkt2;
            command.length = 0;
            command.module = BraviBexGlobal.Module.Module9063;
            return dataReceiver.AddCommand9063(command, BraviBexGlobal.PoolAdding.Always);
        }
    }
}
