/*
 * Keeps the rectifier's settings in fields and turns them into command packets that it queues on
 * the data receiver for module 9063. OpenPwmRectifier registers this controller with the receiver
 * and then queues a one-byte open command. ClosePwmRectifier queues a one-byte close command.
 * Every setter stores its value and then calls SetInitControl, which rebuilds both init-control
 * packets from all the fields, so each single change resends the whole configuration.
 * RefreshPwmRectifier queues a data request, and ConvertData unpacks the returned bytes into raw
 * floats.
 */
namespace RaltaLia.GarmeTec.Acq;
using RaltaLia.GarmeTec.PrivoTia;

internal class LVPwmRectifierController : BraviBexInstrumentController
{
    /// <summary>
    /// Set only by OpenPwmRectifier and ClosePwmRectifier, whether or not the queued command
    /// succeeds.
    /// </summary>
    bool pwmRectifierOpened = false;
    /// <summary>
    /// Picks which byte layout SetInitControl writes: battery storage, grid-tied solar inverter, or
    /// the shared rectifier layout.
    /// </summary>
    BraviBexPwmRectifier.FunctionType pwmRectifierType = BraviBexPwmRectifier.FunctionType.ThreePhasePWMRectifier;
    bool pwmRectifierPower = false;
    float pwmRectifierActiveCurrentCommand = 0f;
    float pwmRectifierReactiveCurrentCommand = 0f;
    float pwmRectifierReactivePowerCommand = 0f;
    int pwmRectifierPhaseAjuster = 0;
    /// <summary>
    /// The active, reactive and controller gains are sent for every non-battery type except the
    /// grid-tied solar inverter.
    /// </summary>
    float pwmRectifierActiveCurrentKp = 0.3f;
    float pwmRectifierActiveCurrentKi = 4f;
    float pwmRectifierReactiveCurrentKp = 0.3f;
    float pwmRectifierReactiveCurrentKi = 4f;
    /// <summary>
    /// The Id, Iq, DcBus gains and the power limit are sent in place of the gains above only when
    /// the type is the grid-tied solar inverter.
    /// </summary>
    float pwmRectifierIdKp = 1f;
    float pwmRectifierIdKi = 15f;
    float pwmRectifierIqKp = 1f;
    float pwmRectifierIqKi = 15f;
    float pwmRectifierDCBusVoltage = 180f;
    float pwmRectifierControllerKp = 3f;
    float pwmRectifierControllerKi = 4f;
    float pwmRectifierDcBusKp = 5f;
    float pwmRectifierDcBusKi = 15f;
    float pwmRectifierPowerLimit = 225f;
    float pwmRectifierPowerIntGain = 25f;
    BraviBexPwmRectifier.ArrayConfigurationEnum pwmRectifierArrayConfiguration = BraviBexPwmRectifier.ArrayConfigurationEnum.Panel8806;
    float pwmRectifierDutyCycle = 25f;
    BraviBexPwmRectifier.ControlTypeEnum pwmRectifierControlType = BraviBexPwmRectifier.ControlTypeEnum.Feeding;
    float pwmRectifierRefFrequency = 60f;
    /// <summary>
    /// The Id/Iq/Ed/Eq prop and int gains, reference voltage, ramp, frequency and powers are used
    /// only in the battery storage layout.
    /// </summary>
    float pwmRectifierIdPropGain = 4f;
    float pwmRectifierIdIntGain = 1f;
    float pwmRectifierIqPropGain = 4f;
    float pwmRectifierIqIntGain = 1f;
    float pwmRectifierEdPropGain = 5f;
    float pwmRectifierEdIntGain = 3f;
    float pwmRectifierEqPropGain = 5f;
    float pwmRectifierEqIntGain = 3f;
    float pwmRectifierRefVoltage = 83f;
    float pwmRectifierRefVoltageRamp = 83f;
    float pwmRectifierRefActivePower = 0.0f;
    float pwmRectifierRefReactivePower = 0.0f;
    float pwmRectifierVoltageReference = 180f;
    /// <summary>
    /// instrument and dataReceiver are inherited fields, and every command builder below relies on
    /// dataReceiver.
    /// </summary>
    public LVPwmRectifierController(LVAcqEmsDaiDataReceiver dr)
    {
        instrument = BraviBexGlobal.Instrument.PwmRectifier;
        dataReceiver = dr;
    }
    public bool OpenPwmRectifier()
    {
        // Registration happens before the open command is queued, and it is repeated on every
        // call.
        dataReceiver.SetPwmRectifierController(this);
        pwmRectifierOpened = true;
        BraviBexCommand command = new BraviBexCommand();
        command.name = BraviBexGlobal.Commands.OpenPwmRectifier;
        command.command = new byte[1]; command.command[0] = 0x04;
        command.length = 0x00;
        command.module = BraviBexGlobal.Module.Module9063;
        // The command is queued with PoolAdding.Always, unlike the data request, which uses
        // IfNotAdded.
        return dataReceiver.AddCommand9063(command, BraviBexGlobal.PoolAdding.Always);
    }
    public bool ClosePwmRectifier()
    {
        // The flag is cleared before queuing, so it reads closed even if AddCommand9063 returns
        // false.
        pwmRectifierOpened = false;
        BraviBexCommand command = new BraviBexCommand();
        command.name = BraviBexGlobal.Commands.ClosePwmRectifier;
        command.command = new byte[1]; command.command[0] = 0x05;
        command.length = 0x00;
        command.module = BraviBexGlobal.Module.Module9063;
        return dataReceiver.AddCommand9063(command, BraviBexGlobal.PoolAdding.Always);
    }
    /// <summary>
    /// Each setter sends two packets, so changing five values one after another queues ten
    /// init-control commands.
    /// </summary>
    public void SetPwmRectifierType(BraviBexPwmRectifier.FunctionType type) { pwmRectifierType = type; SetInitControl(); }
    public BraviBexPwmRectifier.FunctionType GetPwmRectifierType() { return pwmRectifierType; }
    public void SetPwmRectifierPower(bool power) { pwmRectifierPower = power; SetInitControl(); }
    public bool GetPwmRectifierPower() { return pwmRectifierPower; }
    public bool PwmRectifierOpened { get => pwmRectifierOpened; }
    public void SetPwmRectifierActiveCurrentCommand(float activeCurrentCommand) { pwmRectifierActiveCurrentCommand = activeCurrentCommand; SetInitControl(); }
    public void SetPwmRectifierReactiveCurrentCommand(float reactiveCurrentCommand) { pwmRectifierReactiveCurrentCommand = reactiveCurrentCommand; SetInitControl(); }
    public void SetPwmRectifierReactivePowerCommand(float reactivePowerCommand) { pwmRectifierReactivePowerCommand = reactivePowerCommand; SetInitControl(); }
    public void SetPwmRectifierPhaseAjuster(int phaseAjuster) { pwmRectifierPhaseAjuster = phaseAjuster; SetInitControl(); }
    public void SetPwmRectifierActiveCurrentKp(float activeCurrentKp) { pwmRectifierActiveCurrentKp = activeCurrentKp; SetInitControl(); }
    public void SetPwmRectifierActiveCurrentKi(float activeCurrentKi) { pwmRectifierActiveCurrentKi = activeCurrentKi; SetInitControl(); }
    public void SetPwmRectifierReactiveCurrentKp(float reactiveCurrentKp) { pwmRectifierReactiveCurrentKp = reactiveCurrentKp; SetInitControl(); }
    public void SetPwmRectifierReactiveCurrentKi(float reactiveCurrentKi) { pwmRectifierReactiveCurrentKi = reactiveCurrentKi; SetInitControl(); }
    public void SetPwmRectifierIdKp(float idKp) { pwmRectifierIdKp = idKp; SetInitControl(); }
    public void SetPwmRectifierIdKi(float idKi) { pwmRectifierIdKi = idKi; SetInitControl(); }
    public void SetPwmRectifierIqKp(float iqKp) { pwmRectifierIqKp = iqKp; SetInitControl(); }
    public void SetPwmRectifierIqKi(float iqKi) { pwmRectifierIqKi = iqKi; SetInitControl(); }
    public void SetPwmRectifierDCBusVoltage(float value) { pwmRectifierDCBusVoltage = value; SetInitControl(); }
    public void SetPwmRectifierControllerKp(float value) { pwmRectifierControllerKp = value; SetInitControl(); }
    public void SetPwmRectifierControllerKi(float value) { pwmRectifierControllerKi = value; SetInitControl(); }
    public void SetPwmRectifierDcBusKp(float value) { pwmRectifierDcBusKp = value; SetInitControl(); }
    public void SetPwmRectifierDcBusKi(float value) { pwmRectifierDcBusKi = value; SetInitControl(); }
    public void SetPwmRectifierPowerLimit(float value) { pwmRectifierPowerLimit = value; SetInitControl(); }
    public void SetPwmRectifierPowerIntGain(float value) { pwmRectifierPowerIntGain = value; SetInitControl(); }
    public void SetPwmRectifierArrayConfiguration(BraviBexPwmRectifier.ArrayConfigurationEnum value) { pwmRectifierArrayConfiguration = value; SetInitControl(); }
    public void SetPwmRectifierDutyCycle(float value) { pwmRectifierDutyCycle = value; SetInitControl(); }
    public void SetPwmRectifierControlType(BraviBexPwmRectifier.ControlTypeEnum value) { pwmRectifierControlType = value; SetInitControl(); }
    public void SetPwmRectifierIdPropGain(float value) { pwmRectifierIdPropGain = value; SetInitControl(); }
    public void SetPwmRectifierIdIntGain(float value) { pwmRectifierIdIntGain = value; SetInitControl(); }
    public void SetPwmRectifierIqPropGain(float value) { pwmRectifierIqPropGain = value; SetInitControl(); }
    public void SetPwmRectifierIqIntGain(float value) { pwmRectifierIqIntGain = value; SetInitControl(); }
    public void SetPwmRectifierRefVoltage(float value) { pwmRectifierRefVoltage = value; SetInitControl(); }
    public void SetPwmRectifierRefVoltageRamp(float value) { pwmRectifierRefVoltageRamp = value; SetInitControl(); }
    public void SetPwmRectifierRefFrequency(float value) { pwmRectifierRefFrequency = value; SetInitControl(); }
    public void SetPwmRectifierEdPropGain(float value) { pwmRectifierEdPropGain = value; SetInitControl(); }
    public void SetPwmRectifierEdIntGain(float value) { pwmRectifierEdIntGain = value; SetInitControl(); }
    public void SetPwmRectifierEqPropGain(float value) { pwmRectifierEqPropGain = value; SetInitControl(); }
    public void SetPwmRectifierEqIntGain(float value) { pwmRectifierEqIntGain = value; SetInitControl(); }
    public void SetPwmRectifierRefActivePower(float value) { pwmRectifierRefActivePower = value; SetInitControl(); }
    public void SetPwmRectifierRefReactivePower(float value) { pwmRectifierRefReactivePower = value; SetInitControl(); }
    public void SetPwmRectifierVoltageReference(float value) { pwmRectifierVoltageReference = value; SetInitControl(); }
    /// <summary>
    /// The result of AskPwmRectifierData is discarded here.
    /// </summary>
    public void RefreshPwmRectifier()
    {
        AskPwmRectifierData();
    }
    /// <summary>
    /// The request has an empty payload but length 0x14, while the write commands use length 0. It
    /// is queued with IfNotAdded, so repeated refreshes go through that pooling mode instead of
    /// Always.
    /// </summary>
    private bool AskPwmRectifierData()
    {
        BraviBexCommand command = new BraviBexCommand();
        command.name = BraviBexGlobal.Commands.AskPwmRectifierData;
        command.command = new byte[0];
        command.length = 0x14;
        command.module = BraviBexGlobal.Module.Module9063;
        return dataReceiver.AddCommand9063(command, BraviBexGlobal.PoolAdding.IfNotAdded);
    }
    /// <summary>
    /// Bytes 0 and 1 are copied as they are, and bytes 2 to 13 are read as big-endian unsigned
    /// 16-bit pairs with no scaling. For example, data[2]=0x01 and data[3]=0x2C give
    /// realData[2]=300. data needs at least 14 bytes and realData at least 8, or an
    /// IndexOutOfRangeException is thrown.
    /// </summary>
    public void ConvertData(byte[] data, float[] realData)
    {
        realData[0] = data[0];
        realData[1] = data[1];
        realData[2] = data[2] * 256 + data[3];
        realData[3] = data[4] * 256 + data[5];
        realData[4] = data[6] * 256 + data[7];
        realData[5] = data[8] * 256 + data[9];
        realData[6] = data[10] * 256 + data[11];
        realData[7] = data[12] * 256 + data[13];
    }
    /// <summary>
    /// Fills two reused buffers, initCtrl and initCtrlPkt2, which differ only in byte 1 (0x00 or
    /// 0x10), and queues each one. Byte 2 is never written. Bytes not written for the current type
    /// keep whatever the buffer last held. Only the second queue result is returned.
    /// </summary>
    public bool SetInitControl()
    {
        initCtrl[0x00] = (byte)pwmRectifierType;
        initCtrl[0x01] = 0x00;
        // Byte 3 packs (ACNetwork+1)*32 with the power flag in bit 0. For example, ACNetwork value
        // 1 with power on gives 64+1=65. Once (ACNetwork+1)*32 reaches 256 the byte cast keeps
        // only the low 8 bits.
        initCtrl[0x03] = (byte)((((int)dataReceiver.ACNetwork + 1) * 32));
        initCtrl[0x03] += (byte)(pwmRectifierPower == true ? 0x01 : 0x00);
        // In the battery storage layout, bytes 0x0B-0x0E and 0x19-0x1C are left untouched.
        if (pwmRectifierType == BraviBexPwmRectifier.FunctionType.TypeThreePhaseBatteryEnergyStorageSystem)
        {
            initCtrl[0x04] = (byte)pwmRectifierControlType;
            // The frequency is sent in tenths: 60 becomes 600.
            float temp = pwmRectifierRefFrequency * 10;
            Utils.ConvertFloatInTwoBytes(temp, ref initCtrl[0x05], ref initCtrl[0x06]);
            // The voltage is scaled so that 800 maps to 32767. The default 83 gives about 3399.6
            // before conversion.
            temp = pwmRectifierRefVoltage / 800 * 32767;
            Utils.ConvertFloatInTwoBytes(temp, ref initCtrl[0x07], ref initCtrl[0x08]);
            // The ramp is sent unscaled, unlike the reference voltage.
            temp = pwmRectifierRefVoltageRamp;
            Utils.ConvertFloatInTwoBytes(temp, ref initCtrl[0x09], ref initCtrl[0x0A]);
            // Proportional gains are multiplied by 512 (4 becomes 2048). Integral gains are
            // divided by 200 and scaled to 32767 (1 becomes about 163.8).
            temp = pwmRectifierIdPropGain * 512;
            Utils.ConvertFloatInTwoBytes(temp, ref initCtrl[0x0F], ref initCtrl[0x10]);
            temp = pwmRectifierIdIntGain / 200f * 32767f;
            Utils.ConvertFloatInTwoBytes(temp, ref initCtrl[0x11], ref initCtrl[0x12]);
            temp = pwmRectifierIqPropGain * 512;
            Utils.ConvertFloatInTwoBytes(temp, ref initCtrl[0x13], ref initCtrl[0x14]);
            temp = pwmRectifierIqIntGain / 200f * 32767f;
            Utils.ConvertFloatInTwoBytes(temp, ref initCtrl[0x15], ref initCtrl[0x16]);
            temp = pwmRectifierVoltageReference / 800 * 32767;
            Utils.ConvertFloatInTwoBytes(temp, ref initCtrl[0x17], ref initCtrl[0x18]);
            // An offset of 4000 keeps negative power positive. A power of 0 gives 4000, and -400
            // gives 0.
            temp = (pwmRectifierRefActivePower * 10) + 4000;
            Utils.ConvertFloatInTwoBytes(temp, ref initCtrl[0x1D], ref initCtrl[0x1E]);
        }
        else
        {
            // The current is sent times 100 plus an offset of 200. For example, 1.5 gives 350, and
            // -2 gives 0.
            float temp;
            if (pwmRectifierType == BraviBexPwmRectifier.FunctionType.ThreePhasePWMRectifier)
                temp = pwmRectifierActiveCurrentCommand * 100 + 200;
            else
                temp = pwmRectifierActiveCurrentCommand * 100 + 200;
            Utils.ConvertFloatInTwoBytes(temp, ref initCtrl[0x09], ref initCtrl[0x0A]);
            temp = pwmRectifierReactiveCurrentCommand * 100 + 200;
            Utils.ConvertFloatInTwoBytes(temp, ref initCtrl[0x0B], ref initCtrl[0x0C]);
            // The phase is offset by 90, so -90 gives 0 and the default 0 gives 90.
            temp = pwmRectifierPhaseAjuster + 90;
            Utils.ConvertFloatInTwoBytes(temp, ref initCtrl[0x0D], ref initCtrl[0x0E]);
            // With the defaults, the non-solar path sends 0.3*512=153.6 and the solar path sends
            // 1*512=512.
            if (pwmRectifierType == BraviBexPwmRectifier.FunctionType.TypeThreePhaseGridTiedSolarInverter)
                temp = pwmRectifierIdKp * 512f;
            else
                temp = pwmRectifierActiveCurrentKp * 512f;
            Utils.ConvertFloatInTwoBytes(temp, ref initCtrl[0x0F], ref initCtrl[0x10]);
            if (pwmRectifierType == BraviBexPwmRectifier.FunctionType.TypeThreePhaseGridTiedSolarInverter)
                temp = pwmRectifierIdKi / 200f * 32767f;
            else
                temp = pwmRectifierActiveCurrentKi / 200f * 32767f;
            Utils.ConvertFloatInTwoBytes(temp, ref initCtrl[0x11], ref initCtrl[0x12]);
            if (pwmRectifierType == BraviBexPwmRectifier.FunctionType.TypeThreePhaseGridTiedSolarInverter)
                temp = pwmRectifierIqKp * 512f;
            else
                temp = pwmRectifierReactiveCurrentKp * 512f;
            Utils.ConvertFloatInTwoBytes(temp, ref initCtrl[0x13], ref initCtrl[0x14]);
            if (pwmRectifierType == BraviBexPwmRectifier.FunctionType.TypeThreePhaseGridTiedSolarInverter)
                temp = pwmRectifierIqKi / 200f * 32767f;
            else
                temp = pwmRectifierReactiveCurrentKi / 200f * 32767f;
            Utils.ConvertFloatInTwoBytes(temp, ref initCtrl[0x15], ref initCtrl[0x16]);
            // The same 800-to-32767 scaling applies here: the default 180 gives about 7372.6.
            temp = pwmRectifierDCBusVoltage * 32767f / 800;
            Utils.ConvertFloatInTwoBytes(temp, ref initCtrl[0x17], ref initCtrl[0x18]);
            // The DC bus gains go to 0x19-0x1C, a range the battery layout never writes.
            if (pwmRectifierType == BraviBexPwmRectifier.FunctionType.TypeThreePhaseGridTiedSolarInverter)
                temp = pwmRectifierDcBusKp * 512f;
            else
                temp = pwmRectifierControllerKp * 512f;
            Utils.ConvertFloatInTwoBytes(temp, ref initCtrl[0x19], ref initCtrl[0x1A]);
            if (pwmRectifierType == BraviBexPwmRectifier.FunctionType.TypeThreePhaseGridTiedSolarInverter)
                temp = pwmRectifierDcBusKi / 200f * 32767f;
            else
                temp = pwmRectifierControllerKi / 200f * 32767f;
            Utils.ConvertFloatInTwoBytes(temp, ref initCtrl[0x1B], ref initCtrl[0x1C]);
            // For the solar inverter, 225 becomes 225*10+4000=6250. Other types send the duty
            // cycle raw, so 25 stays 25.
            if (pwmRectifierType == BraviBexPwmRectifier.FunctionType.TypeThreePhaseGridTiedSolarInverter)
                temp = pwmRectifierPowerLimit * 10f + 4000f;
            else
                temp = pwmRectifierDutyCycle;
            Utils.ConvertFloatInTwoBytes(temp, ref initCtrl[0x1D], ref initCtrl[0x1E]);
            // The array configuration enum is sent as a single byte.
            initCtrl[0x1F] = (byte)pwmRectifierArrayConfiguration;
        }
        BraviBexCommand command = new BraviBexCommand();
        command.name = BraviBexGlobal.Commands.SetInitControl;
        // The command holds a reference to the buffer, not a copy, and the next SetInitControl
        // call writes into the same array.
        command.command = initCtrl;
        command.length = 0x00;
        command.module = BraviBexGlobal.Module.Module9063;
        // The result of this first queue call is discarded.
        dataReceiver.AddCommand9063(command, BraviBexGlobal.PoolAdding.Always);
        // The second packet repeats the type and byte 3 header, and byte 1 becomes 0x10.
        initCtrlPkt2[0x00] = (byte)pwmRectifierType;
        initCtrlPkt2[0x01] = 0x10;
        initCtrlPkt2[0x03] = (byte)((((int)dataReceiver.ACNetwork + 1) * 32));
        initCtrlPkt2[0x03] += (byte)(pwmRectifierPower == true ? 0x01 : 0x00);
        if (pwmRectifierType == BraviBexPwmRectifier.FunctionType.TypeThreePhaseBatteryEnergyStorageSystem)
        {
            // The reactive power uses the same times-10 plus 4000 encoding as active power in the
            // first packet: 0 gives 4000.
            float temp = pwmRectifierRefReactivePower * 10 + 4000;
            Utils.ConvertFloatInTwoBytes(temp, ref initCtrlPkt2[0x04], ref initCtrlPkt2[0x05]);
            temp = pwmRectifierEdPropGain * 512;
            Utils.ConvertFloatInTwoBytes(temp, ref initCtrlPkt2[0x06], ref initCtrlPkt2[0x07]);
            temp = pwmRectifierEdIntGain / 200f * 32767f;
            Utils.ConvertFloatInTwoBytes(temp, ref initCtrlPkt2[0x08], ref initCtrlPkt2[0x09]);
            temp = pwmRectifierEqPropGain * 512;
            Utils.ConvertFloatInTwoBytes(temp, ref initCtrlPkt2[0x0A], ref initCtrlPkt2[0x0B]);
            temp = pwmRectifierEqIntGain / 200f * 32767f;
            Utils.ConvertFloatInTwoBytes(temp, ref initCtrlPkt2[0x0C], ref initCtrlPkt2[0x0D]);
        }
        else
        {
            // The offset here is 2000, not 4000. A reactive power command of 0 gives 2000, and
            // -200 gives 0.
            float temp = pwmRectifierReactivePowerCommand * 10 + 2000;
            Utils.ConvertFloatInTwoBytes(temp, ref initCtrlPkt2[0x04], ref initCtrlPkt2[0x05]);
            // The default integral gain of 25 gives 25/200*32767, about 4095.9. Bytes 0x08-0x0D
            // keep their earlier contents on this path.
            temp = pwmRectifierPowerIntGain / 200f * 32767f;
            Utils.ConvertFloatInTwoBytes(temp, ref initCtrlPkt2[0x06], ref initCtrlPkt2[0x07]);
        }
        command = new BraviBexCommand();
        command.name = BraviBexGlobal.Commands.SetInitControl;
        command.command = initCtrlPkt2;
        command.length = 0x00;
        command.module = BraviBexGlobal.Module.Module9063;
        // Only this second packet's queue result reaches the caller.
        return dataReceiver.AddCommand9063(command, BraviBexGlobal.PoolAdding.Always);
    }
}
