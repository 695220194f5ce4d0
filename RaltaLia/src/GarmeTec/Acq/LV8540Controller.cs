using RaltaLia.GarmeTec.PrivoTia;
using static RaltaLia.GarmeTec.PrivoTia.BraviBex8540;

namespace RaltaLia.GarmeTec.Acq;

internal class LV8540Controller : BraviBexInstrumentController
{
    private Power powerBtnState;

    private float torque;

    private float speed;

    private LV8540Receiver data8540Receiver;

    /// <summary>
    /// The default function is clockwise speed, so Start before any Set8540Function sends
    /// StartSpeedForward.
    /// </summary>
    private Function function = Function.CSPrimeMoverCW;

    public LV8540Controller(LVAcqEmsDaiDataReceiver dr, LV8540Receiver dr2)
    {
        instrument = BraviBexGlobal.Instrument._8540Ctrl;
        dataReceiver = dr;
        data8540Receiver = dr2;
    }

    public bool Start8540()
    {
        BraviBexCommand braviBexCommand2 = new BraviBexCommand();
        braviBexCommand2.name = BraviBexGlobal.Commands.Initialize8540;
        braviBexCommand2.command = new byte[0];
        braviBexCommand2.length = 0;
        braviBexCommand2.module = BraviBexGlobal.Module.Module8540;
        BraviBexCommand cmd = braviBexCommand2;
        // Each of these commands is queued with Always, so repeated clicks queue repeated
        // commands, and each one is sent once.
        return data8540Receiver.AddCommand8540(cmd, BraviBexGlobal.PoolAdding.Always);
    }

    public bool Close8540()
    {
        return true;
    }

    public void Set8540Function(Function value)
    {
        function = value;
        switch (function)
        {
            case Function.Torque:
                {
                    BraviBexCommand braviBexCommand4 = new BraviBexCommand();
                    braviBexCommand4.name = BraviBexGlobal.Commands.SetTorqueMode8540;
                    braviBexCommand4.command = new byte[0];
                    braviBexCommand4.length = 0;
                    braviBexCommand4.module = BraviBexGlobal.Module.Module8540;
                    BraviBexCommand cmd2 = braviBexCommand4;
                    data8540Receiver.AddCommand8540(cmd2, BraviBexGlobal.PoolAdding.Always);
                    break;
                }
            case Function.CSPrimeMoverCW:
            case Function.CSPrimeMoverCCW:
            // Any function other than Torque selects speed mode on the drive.
            default:
                {
                    BraviBexCommand braviBexCommand3 = new BraviBexCommand();
                    braviBexCommand3.name = BraviBexGlobal.Commands.SetSpeedMode8540;
                    braviBexCommand3.command = new byte[0];
                    braviBexCommand3.length = 0;
                    braviBexCommand3.module = BraviBexGlobal.Module.Module8540;
                    BraviBexCommand cmd = braviBexCommand3;
                    data8540Receiver.AddCommand8540(cmd, BraviBexGlobal.PoolAdding.Always);
                    break;
                }
        }
    }

    public void Set8540StartStop(Power value)
    {
        powerBtnState = value;
        if (powerBtnState == Power.Start)
        {
            // The start command depends on the last function set. For an unknown function value,
            // nothing is queued on Start, but Stop still sends StopSpeed.
            switch (function)
            {
                case Function.Torque:
                    {
                        BraviBexCommand braviBexCommand3 = new BraviBexCommand();
                        braviBexCommand3.name = BraviBexGlobal.Commands.StartTorque8540;
                        braviBexCommand3.command = new byte[0];
                        braviBexCommand3.length = 0;
                        braviBexCommand3.module = BraviBexGlobal.Module.Module8540;
                        BraviBexCommand cmd4 = braviBexCommand3;
                        data8540Receiver.AddCommand8540(cmd4, BraviBexGlobal.PoolAdding.Always);
                        break;
                    }
                case Function.CSPrimeMoverCW:
                    {
                        BraviBexCommand braviBexCommand2 = new BraviBexCommand();
                        braviBexCommand2.name = BraviBexGlobal.Commands.StartSpeedForward8540;
                        braviBexCommand2.command = new byte[0];
                        braviBexCommand2.length = 0;
                        braviBexCommand2.module = BraviBexGlobal.Module.Module8540;
                        BraviBexCommand cmd3 = braviBexCommand2;
                        data8540Receiver.AddCommand8540(cmd3, BraviBexGlobal.PoolAdding.Always);
                        break;
                    }
                case Function.CSPrimeMoverCCW:
                    {
                        BraviBexCommand braviBexCommand = new BraviBexCommand();
                        braviBexCommand.name = BraviBexGlobal.Commands.StartSpeedReverse8540;
                        braviBexCommand.command = new byte[0];
                        braviBexCommand.length = 0;
                        braviBexCommand.module = BraviBexGlobal.Module.Module8540;
                        BraviBexCommand cmd2 = braviBexCommand;
                        data8540Receiver.AddCommand8540(cmd2, BraviBexGlobal.PoolAdding.Always);
                        break;
                    }
            }
        }
        else
        {
            switch (function)
            {
                case Function.Torque:
                    {
                        BraviBexCommand braviBexCommand4 = new BraviBexCommand();
                        braviBexCommand4.name = BraviBexGlobal.Commands.StopTorque8540;
                        braviBexCommand4.command = new byte[1];
                        braviBexCommand4.command[0] = 0;
                        braviBexCommand4.length = 0;
                        braviBexCommand4.module = BraviBexGlobal.Module.Module8540;
                        BraviBexCommand cmd2 = braviBexCommand4;
                        data8540Receiver.AddCommand8540(cmd2, BraviBexGlobal.PoolAdding.Always);
                        break;
                    }
                case Function.CSPrimeMoverCW:
                case Function.CSPrimeMoverCCW:
                default:
                    {
                        BraviBexCommand braviBexCommand3 = new BraviBexCommand();
                        braviBexCommand3.name = BraviBexGlobal.Commands.StopSpeed8540;
                        braviBexCommand3.command = new byte[1];
                        braviBexCommand3.command[0] = 0;
                        braviBexCommand3.length = 0;
                        braviBexCommand3.module = BraviBexGlobal.Module.Module8540;
                        BraviBexCommand cmd = braviBexCommand3;
                        data8540Receiver.AddCommand8540(cmd, BraviBexGlobal.PoolAdding.Always);
                        break;
                    }
            }
        }
    }

    public void Set8540Speed(float value)
    {
        speed = value;
        BraviBexCommand braviBexCommand = new BraviBexCommand();
        braviBexCommand.name = BraviBexGlobal.Commands.Set8540Speed;
        braviBexCommand.command = new byte[2];
        // The float is packed into the two-byte payload. The value is also kept in the speed
        // field.
        Utils.ConvertFloatInTwoBytes(speed, ref braviBexCommand.command[0], ref braviBexCommand.command[1]);
        braviBexCommand.length = 0;
        braviBexCommand.module = BraviBexGlobal.Module.Module8540;
        BraviBexCommand cmd = braviBexCommand;
        data8540Receiver.AddCommand8540(cmd, BraviBexGlobal.PoolAdding.Always);
    }

    public void Set8540Torque(float value)
    {
        torque = value;
        BraviBexCommand braviBexCommand = new BraviBexCommand();
        braviBexCommand.name = BraviBexGlobal.Commands.Set8540Torque;
        braviBexCommand.command = new byte[2];
        Utils.ConvertFloatInTwoBytes(torque, ref braviBexCommand.command[0], ref braviBexCommand.command[1]);
        braviBexCommand.length = 0;
        braviBexCommand.module = BraviBexGlobal.Module.Module8540;
        BraviBexCommand cmd = braviBexCommand;
        data8540Receiver.AddCommand8540(cmd, BraviBexGlobal.PoolAdding.Always);
    }

    public void Refresh8540()
    {
        data8540Receiver.Set8540Controller(this);
        // The controller is registered before the data request so that the receiver thread can
        // call ConvertData when the reply arrives.
        Ask8540data();
    }

    public void Init8540()
    {
        data8540Receiver.Set8540Controller(this);
    }

    public void ConvertData(byte[] data, float[] realData)
    {
        // Bytes 0–1 form a signed 16-bit big-endian value, so 0xFF 0xFE gives -2. Bytes 2–3 form
        // an unsigned value divided by 100, so 0x01 0xF4 gives 5.00.
        realData[0] = (short)(data[0] * 256 + data[1]);
        realData[1] = (float)(data[2] * 256 + data[3]) / 100f;
    }

    private bool Ask8540data()
    {
        BraviBexCommand braviBexCommand2 = new BraviBexCommand();
        braviBexCommand2.name = BraviBexGlobal.Commands.Ask8540Data;
        braviBexCommand2.command = new byte[0];
        // A length of 4 tells the receiver thread to read a 4-byte reply after sending. IfNotAdded
        // stops repeated refreshes from piling up requests in the queue.
        braviBexCommand2.length = 4;
        braviBexCommand2.module = BraviBexGlobal.Module.Module8540;
        BraviBexCommand cmd = braviBexCommand2;
        return data8540Receiver.AddCommand8540(cmd, BraviBexGlobal.PoolAdding.IfNotAdded);
    }
}
