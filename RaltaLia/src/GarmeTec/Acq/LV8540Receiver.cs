/*
 * Keeps a shared queue of BraviBexCommand objects and drains it on a dedicated worker thread. The
 * worker writes each command to the 8540 acquisition object and, when the command expects reply
 * bytes, reads and dispatches the reply before sending the next one. Callers add commands through
 * AddCommand8540, which shares a lock with the worker's dequeue step. SetConnectionMode and
 * Module8540Index must be set before InitModule8540 creates a simulator or a real acquisition
 * object; Start and Stop then run and end the worker. Decoded poll replies go through the
 * registered LV8540Controller and out through Transfer8540Event.
 */
using System.Collections;
using System.Threading;
using System.Windows.Forms;
using RaltaLia.GarmeTec.PrivoTia;

namespace RaltaLia.GarmeTec.Acq;

internal class LV8540Receiver
{
    /// <summary>
    /// Collects buffers added through AddBuffer and RemoveBuffer; WriteBuffer looks them up by data
    /// type.
    /// </summary>
    protected RaltaLia.Acq.LVAcqDataVirtualBuffer virtualBuffer;

    private LV8540Controller _8540Controller;

    private LVDacEmsPtsServer acq8540;

    /// <summary>
    /// Pending commands in send order; index 0 is the next one the worker writes.
    /// </summary>
    private ArrayList commands8540 = new ArrayList();

    /// <summary>
    /// Reply bytes still expected from the last command written; while above zero, the worker reads
    /// instead of sending.
    /// </summary>
    private int waiting8540Bytes;

    /// <summary>
    /// Keeps the worker looping; after it turns false, the worker still runs until the queue is
    /// empty.
    /// </summary>
    private bool acqOn;

    private object thisLock = new object();

    private Thread threadProcess8540;

    private int portCom8540;

    private ModuleConnectionMode connectionMode;

    /// <summary>
    /// Stays -1 until set; InitModule8540 passes it to the acquisition object it creates.
    /// </summary>
    private int module8540Index = -1;

    public event BraviBexGlobal.Transfer8540Handler Transfer8540Event;

    public int PortCom8540
    {
        set
        {
            // Needs InitModule8540 to have run outside simulation mode, because the value is
            // forwarded to acq8540 through a cast to LVDacEmsPtsAcq.
            portCom8540 = value;
            ((LVDacEmsPtsAcq)(object)acq8540).SetPortCom8540(value);
        }
    }

    public int Module8540Index
    {
        get
        {
            return module8540Index;
        }
        set
        {
            module8540Index = value;
        }
    }

    public LV8540Receiver()
    {
        virtualBuffer = new RaltaLia.Acq.LVAcqDataVirtualBuffer();
        threadProcess8540 = new Thread(Process8540);
        threadProcess8540.Name = "ThreadAcq8540";
        commands8540.Clear();
    }

    public virtual void Dispose()
    {
        if (acq8540 != null)
        {
            acq8540.Dispose();
            acq8540 = null;
        }
    }

    public void Set8540Controller(LV8540Controller pc)
    {
        _8540Controller = pc;
    }

    public void AddBuffer(RaltaLia.Acq.LVAcqDataBuffer acqBuffer)
    {
        virtualBuffer.AddBuffer(acqBuffer);
    }

    public void RemoveBuffer(RaltaLia.Acq.LVAcqDataBuffer acqBuffer)
    {
        virtualBuffer.RemoveBuffer(acqBuffer);
    }

    public void Start()
    {
        acqOn = true;
        // A finished Thread cannot be started again, so a Stopped one is replaced by a new thread.
        // If the thread is still alive, only the flag is set.
        if (threadProcess8540.ThreadState == ThreadState.Unstarted)
        {
            threadProcess8540.Start();
        }
        else if (threadProcess8540.ThreadState == ThreadState.Stopped)
        {
            threadProcess8540 = new Thread(Process8540);
            threadProcess8540.Start();
        }
    }

    public void Stop()
    {
        acqOn = false;
        // Returns only after the worker has drained the remaining commands and exited.
        while (threadProcess8540.IsAlive)
        {
        }
    }

    public bool AddCommand8540(BraviBexCommand cmd, BraviBexGlobal.PoolAdding poolAdding)
    {
        // The lock is shared with the worker's dequeue in Process8540, so adding and removing
        // never interleave.
        lock (thisLock)
        {
            switch (poolAdding)
            {
                case BraviBexGlobal.PoolAdding.IfNotAdded:
                    {
                        // A command counts as already queued only if both its name and its payload
                        // bytes match, as decided by IsEqual. A match returns false and adds
                        // nothing.
                        for (int j = 0; j < commands8540.Count; j++)
                        {
                            if (IsEqual((byte[])((BraviBexCommand)commands8540[j]).command, cmd.command) && ((BraviBexCommand)commands8540[j]).name == cmd.name)
                            {
                                return false;
                            }
                        }
                        commands8540.Add(cmd);
                        return true;
                    }
                case BraviBexGlobal.PoolAdding.Replace:
                    {
                        // Overwrites the payload of the first queued command with the same name,
                        // keeping its place in the queue. The new command is appended only if no
                        // such command exists.
                        for (int i = 0; i < commands8540.Count; i++)
                        {
                            if (((BraviBexCommand)commands8540[i]).name == cmd.name)
                            {
                                ((BraviBexCommand)commands8540[i]).command = (byte[])cmd.command;
                                return true;
                            }
                        }
                        commands8540.Add(cmd);
                        return true;
                    }
                case BraviBexGlobal.PoolAdding.Always:
                    commands8540.Add(cmd);
                    return true;
                // An unknown mode returns true without queuing anything.
                default:
                    return true;
            }
        }
    }

    public void SetConnectionMode(ModuleConnectionMode mode)
    {
        connectionMode = mode;
    }

    public ModuleConnectionMode GetConnectionMode()
    {
        return connectionMode;
    }

    public void InitModule8540()
    {
        if (connectionMode == ModuleConnectionMode.Simulation)
        {
            acq8540 = new LVDacEmsPtsSimulator(module8540Index);
        }
        else
        {
            acq8540 = new LVDacEmsPtsAcq(BraviBexGlobal.Module.Module8540, module8540Index);
        }
    }

    private void Process8540()
    {
        // commandNo and module survive across iterations, so the reply read later belongs to the
        // command written earlier.
        int commandNo = -1;
        BraviBexGlobal.Module module = BraviBexGlobal.Module.Module8540;
        waiting8540Bytes = 0;
        while (acqOn || commands8540.Count > 0)
        {
            // Sending and reading alternate: a command with a nonzero length blocks further sends
            // until its reply is handled.
            if (waiting8540Bytes > 0)
            {
                if (module == BraviBexGlobal.Module.Module8540)
                {
                    ProcessCommand8540(commandNo, ref waiting8540Bytes);
                }
            }
            else
            {
                lock (thisLock)
                {
                    if (commands8540.Count > 0)
                    {
                        BraviBexCommand braviBexCommand = (BraviBexCommand)commands8540[0];
                        commandNo = (int)braviBexCommand.name;
                        waiting8540Bytes = braviBexCommand.length;
                        module = braviBexCommand.module;
                        if (module == BraviBexGlobal.Module.Module8540)
                        {
                            // Without an acquisition object, the command is removed without being
                            // written.
                            if (acq8540 != null)
                            {
                                acq8540.WriteAcq(braviBexCommand);
                            }
                            commands8540.RemoveAt(0);
                        }
                    }
                }
            }
            // Paces the loop to one send or one reply step about every 10 ms.
            Thread.Sleep(10);
        }
    }

    private bool ProcessCommand8540(int commandNo, ref int waitingBytes)
    {
        bool result = true;
        switch (commandNo)
        {
            // Only the data poll has a reply handler; any other command with a nonzero length just
            // has its count cleared.
            case (int)BraviBexGlobal.Commands.Ask8540Data:
                result = Process8540Data(ref waitingBytes);
                break;
            default:
                waitingBytes = 0;
                break;
        }
        return result;
    }

    private bool Process8540Data(ref int nbBytes)
    {
        byte[] reply = new byte[4];
        float[] data = new float[2];
        // ReadAcq fills the 4-byte reply, and the registered controller decodes it into the two
        // values passed to subscribers.
        if (acq8540.ReadAcq(reply))
        {
            _8540Controller.ConvertData(reply, data);
            Transfer8540Event(data);
            nbBytes = 0;
            return true;
        }
        // The count is cleared on failure too, so a failed read is not retried and the worker
        // moves on to the next command.
        nbBytes = 0;
        return false;
    }

    private void WriteBuffer(byte[] tempbuffer, RaltaLia.Acq.LVAcqDataType dataType)
    {
        // A null lookup means no buffer is registered for this type; otherwise the whole array is
        // written to each buffer found.
        ArrayList arrayList = virtualBuffer.FindBuffers((int)dataType);
        if (arrayList == null)
        {
            return;
        }
        for (int i = 0; i < arrayList.Count; i++)
        {
            ((RaltaLia.Acq.LVAcqDataBuffer)arrayList[i]).Write(tempbuffer, 0, tempbuffer.Length);
        }
    }

    private bool IsEqual(byte[] a, byte[] b)
    {
        // A null array on either side, or differing lengths, counts as different. Two empty arrays
        // are equal, which is how repeated Ask8540Data polls are detected.
        if (a != null && b != null && a.GetLength(0) == b.GetLength(0))
        {
            for (int i = 0; i < a.GetLength(0); i++)
            {
                if (a[i] != b[i])
                {
                    return false;
                }
            }
            return true;
        }
        return false;
    }
}
