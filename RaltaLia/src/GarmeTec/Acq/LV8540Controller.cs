/*
 * Turns requests for the 8540 into BraviBexCommand objects and queues them on an LV8540Receiver,
 * whose worker thread sends them in order. The chosen Function is kept between calls, so
 * Set8540Function decides which start and stop commands Set8540StartStop later queues. Polling
 * goes through Refresh8540. It registers this controller with the receiver so the receiver can
 * call ConvertData on each 4-byte reply and raise its transfer event with the two decoded values.
 */
using RaltaLia.GarmeTec.PrivoTia;
using static RaltaLia.GarmeTec.PrivoTia.BraviBex8540;

namespace RaltaLia.GarmeTec.Acq;

internal class LV8540Controller : BraviBexInstrumentController
{
    /// <summary>
    /// Holds the last value passed to Set8540StartStop. Only Power.Start takes the start branch;
    /// every other value takes the stop branch.
    /// </summary>
    private Power powerBtnState;

    private float torque;

    private float speed;

    private LV8540Receiver data8540Receiver;

    /// <summary>
    /// Starts as CSPrimeMoverCW, so a start before any Set8540Function queues the forward speed
    /// start.
    /// </summary>
    private Function function = Function.CSPrimeMoverCW;

    /// <summary>
    /// dr becomes the base class dataReceiver, while every 8540 command in this class goes to dr2.
    /// </summary>
    public LV8540Controller(LVAcqEmsDaiDataReceiver dr, LV8540Receiver dr2)
    {
        instrument = BraviBexGlobal.Instrument._8540Ctrl;
        dataReceiver = dr;
        data8540Receiver = dr2;
    }

    public bool Start8540()
    {
        // Initialization carries no payload and expects no reply bytes. Always appends it even if
        // one is already queued, and the receiver's return value is passed back.
        BraviBexCommand cmd = new BraviBexCommand();
        cmd.name = BraviBexGlobal.Commands.Initialize8540;
        cmd.command = new byte[0];
        cmd.length = 0;
        cmd.module = BraviBexGlobal.Module.Module8540;
        return data8540Receiver.AddCommand8540(cmd, BraviBexGlobal.PoolAdding.Always);
    }

    public bool Close8540()
    {
        return true;
    }

    public void Set8540Function(Function value)
    {
        function = value;
        // Only Torque selects torque mode; CW, CCW and any other value all queue the speed-mode
        // command.
        switch (function)
        {
            case Function.Torque:
                {
                    BraviBexCommand cmd = new BraviBexCommand();
                    cmd.name = BraviBexGlobal.Commands.SetTorqueMode8540;
                    cmd.command = new byte[0];
                    cmd.length = 0;
                    cmd.module = BraviBexGlobal.Module.Module8540;
                    data8540Receiver.AddCommand8540(cmd, BraviBexGlobal.PoolAdding.Always);
                    break;
                }
            case Function.CSPrimeMoverCW:
            case Function.CSPrimeMoverCCW:
            default:
                {
                    BraviBexCommand cmd = new BraviBexCommand();
                    cmd.name = BraviBexGlobal.Commands.SetSpeedMode8540;
                    cmd.command = new byte[0];
                    cmd.length = 0;
                    cmd.module = BraviBexGlobal.Module.Module8540;
                    data8540Receiver.AddCommand8540(cmd, BraviBexGlobal.PoolAdding.Always);
                    break;
                }
        }
    }

    public void Set8540StartStop(Power value)
    {
        powerBtnState = value;
        // When starting, the stored function picks torque, forward or reverse start; a function
        // outside these three queues nothing.
        if (powerBtnState == Power.Start)
        {
            switch (function)
            {
                case Function.Torque:
                    {
                        BraviBexCommand cmd = new BraviBexCommand();
                        cmd.name = BraviBexGlobal.Commands.StartTorque8540;
                        cmd.command = new byte[0];
                        cmd.length = 0;
                        cmd.module = BraviBexGlobal.Module.Module8540;
                        data8540Receiver.AddCommand8540(cmd, BraviBexGlobal.PoolAdding.Always);
                        break;
                    }
                case Function.CSPrimeMoverCW:
                    {
                        BraviBexCommand cmd = new BraviBexCommand();
                        cmd.name = BraviBexGlobal.Commands.StartSpeedForward8540;
                        cmd.command = new byte[0];
                        cmd.length = 0;
                        cmd.module = BraviBexGlobal.Module.Module8540;
                        data8540Receiver.AddCommand8540(cmd, BraviBexGlobal.PoolAdding.Always);
                        break;
                    }
                case Function.CSPrimeMoverCCW:
                    {
                        BraviBexCommand cmd = new BraviBexCommand();
                        cmd.name = BraviBexGlobal.Commands.StartSpeedReverse8540;
                        cmd.command = new byte[0];
                        cmd.length = 0;
                        cmd.module = BraviBexGlobal.Module.Module8540;
                        data8540Receiver.AddCommand8540(cmd, BraviBexGlobal.PoolAdding.Always);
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
                        BraviBexCommand cmd = new BraviBexCommand();
                        cmd.name = BraviBexGlobal.Commands.StopTorque8540;
                        // Stop commands carry a single zero payload byte but still expect no reply
                        // bytes.
                        cmd.command = new byte[1];
                        cmd.command[0] = 0;
                        cmd.length = 0;
                        cmd.module = BraviBexGlobal.Module.Module8540;
                        data8540Receiver.AddCommand8540(cmd, BraviBexGlobal.PoolAdding.Always);
                        break;
                    }
                case Function.CSPrimeMoverCW:
                case Function.CSPrimeMoverCCW:
                default:
                    {
                        BraviBexCommand cmd = new BraviBexCommand();
                        cmd.name = BraviBexGlobal.Commands.StopSpeed8540;
                        cmd.command = new byte[1];
                        cmd.command[0] = 0;
                        cmd.length = 0;
                        cmd.module = BraviBexGlobal.Module.Module8540;
                        data8540Receiver.AddCommand8540(cmd, BraviBexGlobal.PoolAdding.Always);
                        break;
                    }
            }
        }
    }

    public void Set8540Speed(float value)
    {
        speed = value;
        BraviBexCommand cmd = new BraviBexCommand();
        cmd.name = BraviBexGlobal.Commands.Set8540Speed;
        cmd.command = new byte[2];
        // The helper fills both payload bytes from the float, while the speed field keeps the
        // unencoded value.
        Utils.ConvertFloatInTwoBytes(speed, ref cmd.command[0], ref cmd.command[1]);
        cmd.length = 0;
        cmd.module = BraviBexGlobal.Module.Module8540;
        data8540Receiver.AddCommand8540(cmd, BraviBexGlobal.PoolAdding.Always);
    }

    public void Set8540Torque(float value)
    {
        torque = value;
        BraviBexCommand cmd = new BraviBexCommand();
        cmd.name = BraviBexGlobal.Commands.Set8540Torque;
        cmd.command = new byte[2];
        // Uses the same two-byte packing as Set8540Speed, under the torque command name.
        Utils.ConvertFloatInTwoBytes(torque, ref cmd.command[0], ref cmd.command[1]);
        cmd.length = 0;
        cmd.module = BraviBexGlobal.Module.Module8540;
        data8540Receiver.AddCommand8540(cmd, BraviBexGlobal.PoolAdding.Always);
    }

    public void Refresh8540()
    {
        // The controller must be registered before the poll is queued, because the receiver calls
        // ConvertData on it when the reply arrives.
        data8540Receiver.Set8540Controller(this);
        Ask8540data();
    }

    public void Init8540()
    {
        // Registers this controller for reply decoding without queuing a poll.
        data8540Receiver.Set8540Controller(this);
    }

    public void ConvertData(byte[] data, float[] realData)
    {
        // Both values are big-endian 16-bit numbers, and the first is read as signed. For example,
        // bytes FF 38 give 65336, which the cast to short turns into -200. realData must hold at
        // least two elements.
        realData[0] = (short)(data[0] * 256 + data[1]);
        // The second value stays unsigned and is divided by 100: bytes 04 B0 give 1200, stored as
        // 12.0.
        realData[1] = (float)(data[2] * 256 + data[3]) / 100f;
    }

    private bool Ask8540data()
    {
        BraviBexCommand cmd = new BraviBexCommand();
        cmd.name = BraviBexGlobal.Commands.Ask8540Data;
        cmd.command = new byte[0];
        // Length 4 makes the receiver read a 4-byte reply after sending. IfNotAdded skips the
        // request when an identical empty-payload poll is still queued, and the method then
        // returns false.
        cmd.length = 4;
        cmd.module = BraviBexGlobal.Module.Module8540;
        return data8540Receiver.AddCommand8540(cmd, BraviBexGlobal.PoolAdding.IfNotAdded);
    }
}
