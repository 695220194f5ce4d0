/*
 * Queues byte commands for a 9063 acquisition device, sends them one at a time from a worker
 * thread, reads each reply and passes the decoded values to per-function controllers and events.
 * Callers and a one-second watchdog timer add commands through AddCommand9063 under a shared lock.
 * Process9063 then picks the next command with SelectCommand and writes it, and when the command
 * declares a reply length it reads that reply on the next pass through ProcessCommand9063 and the
 * matching Process method. Scope and metering replies first poll a ready flag and queue a waiting
 * command while the device is not ready. A failed write or read is counted as a deconnection and
 * leads to Reconnect9063, which compares the device ID with the one captured by InitModule9063 and
 * reopens each controller that was open.
 */
using System;
using System.Windows.Forms;
using RaltaLia.Acq;
using System.Collections;
using System.Threading;
using System.Timers;
using RaltaLia.GarmeTec.PrivoTia;
using RaltaLia.GarmeTec.Acq.Resources.Translation;

namespace RaltaLia.GarmeTec.Acq
{
    /// <summary>
    /// Members run on three kinds of thread: public calls on the caller's thread, OnTimerWatchDog
    /// on a timer thread, and Process9063 with every Process method on the acquisition worker
    /// thread.
    /// </summary>
    internal class LVAcqEmsDaiDataReceiver
    {
        /// <summary>
        /// Registry of data buffers grouped by data type; AddBuffer and RemoveBuffer change it and
        /// WriteBuffer writes to every buffer of one type.
        /// </summary>
        protected LVAcqDataVirtualBuffer virtualBuffer;
        /// <summary>
        /// Pending commands as BraviBexCommand items; the worker removes an item only after it has
        /// been written, so a failed write leaves it queued for the next attempt.
        /// </summary>
        private ArrayList commands9063 = new ArrayList();
        /// <summary>
        /// Guards commands9063 in AddCommand9063, Commands9063Count and the selection step of
        /// Process9063.
        /// </summary>
        private object thisLock = new object();
        /// <summary>
        /// Reply length in bytes of the last command written; above zero, the next loop pass reads
        /// that reply instead of sending a command, and every Process method sets it back to zero.
        /// </summary>
        private int waiting9063Bytes = 0;
        /// <summary>
        /// Keeps the worker loop running; the loop also goes on while commands remain queued, so
        /// clearing the queue is needed for it to end once this is false.
        /// </summary>
        private bool acqOn = false;
        /// <summary>
        /// Replaced by a new thread on each Start, because a thread that has finished cannot be
        /// started again.
        /// </summary>
        private Thread threadProcess9063;
        /// <summary>
        /// Device index passed to the acquisition link; -1 means no hardware device is selected,
        /// and InitModule9063 then creates nothing unless simulating.
        /// </summary>
        private int module9063Index = -1;
        /// <summary>
        /// Device ID read in InitModule9063; Reconnect9063 compares it with the ID read after
        /// reconnecting to detect that another device was plugged in.
        /// </summary>
        private uint[] deviceId = new uint[3];
        private BraviBexGlobal.EncoderEnum encoderPPR = BraviBexGlobal.EncoderEnum.Encoder360;
        private string serialNumber = "";
        private BraviBexGlobal.ACNetwork acNetwork;
        private BraviBexGlobal.FormFactor formFactor;
        private int units = 0;
        private BraviBexGlobal.ErrorType errorType9063;
        /// <summary>
        /// Tick count stored as a double; GetErrorType9063 measures the time since stop from it,
        /// and it is set at construction, in Stop, on RECONNECTION and on a device change.
        /// </summary>
        private double timeWhenStop = DateTime.Now.Ticks;
        /// <summary>
        /// Counts each failed write or reply read to the device; it is never reset here.
        /// </summary>
        private int nb9063Deconnection = 0;
        /// <summary>
        /// True from the moment a scope reply is requested until it has been read; it changes which
        /// command SelectCommand picks and makes AskScopeInterrupt go straight to the device.
        /// </summary>
        private bool waitingScopeData = false;
        /// <summary>
        /// True while a metering reply is requested and not yet read; SelectCommand then skips
        /// init-table commands.
        /// </summary>
        private bool waitingMeteringData = false;
        /// <summary>
        /// Fires every second once started and queues a WatchDog9063 command.
        /// </summary>
        private System.Timers.Timer watchDogTimer;
        private ModuleConnectionMode connectionMode;
        private LVOutputController outputController;
        private LVScopeController scopeController;
        private LVHarmonicController harmonicController;
        private LVPhasorController phasorController;
        private VelleNoController meteringController;
        private LVChopperController chopperController;
        private LVPmsmController pmsmController;
        private LVGeneratorController generatorController;
        private LVHomeEnergyController homeEnergyController;
        private LVThyristorController thyristorController;
        private LVSvcController svcController;
        private LVSeriesCompensationController seriesCompensationController;
        private LVPwmRectifierController pwmRectifierController;
        private LVSynchroscopeController synchroscopeController;
        private LVStatComController statComController;
        private LVDfigController dfigController;
        /// <summary>
        /// Holds the input range settings, input limits, clipping flags and the conversion of raw
        /// samples, and also keeps the Acq9063 link itself.
        /// </summary>
        private LV9063Controller _9063Controller;
        /// <summary>
        /// Once set to true, AddCommand9063 refuses every new command.
        /// </summary>
        private bool ended = false;
        /// <summary>
        /// Selects the longer sampling window in ProcessPhasorRef; it is set after a reading at the
        /// short window gives a zero frequency and cleared by the next reading.
        /// </summary>
        private bool lowFreq;

        /// <summary>
        /// Each event is raised on the worker thread inside a Process method, so handlers run there
        /// and delay the next command; only TransferPwmRectifierEvent and TransferDfigEvent are
        /// checked for subscribers before being raised.
        /// </summary>
        public event BraviBexGlobal.TransferScopeHandler TransferScopeEvent;
        public event BraviBexGlobal.TransferPhasorHandler TransferPhasorEvent;
        public event BraviBexGlobal.TransferHarmonicHandler TransferHarmonicEvent;
        public event BraviBexGlobal.TransferThyristorHandler TransferThyristorEvent;
        public event BraviBexGlobal.TransferSynchroscopeHandler TransferSynchroscopeEvent;
        public event BraviBexGlobal.TransferHomeEnergyHandler TransferHomeEnergyEvent;
        public event BraviBexGlobal.TransferPwmRectifierHandler TransferPwmRectifierEvent;
        public event BraviBexGlobal.TransferSvcHandler TransferSvcEvent;
        public event BraviBexGlobal.TransferStatComHandler TransferStatComEvent;
        public event BraviBexGlobal.TransferGeneratorCtrlHandler TransferGeneratorCtrlEvent;
        public event BraviBexGlobal.TransferPmsmHandler TransferPmsmEvent;
        public event BraviBexGlobal.TransferChopperHandler TransferChopperEvent;
        public event BraviBexGlobal.TransferDfigHandler TransferDfigEvent;
        public event BraviBexGlobal.TransferMeteringHandler TransferMeteringEvent;


        /// <summary>
        /// Creates the worker thread without starting it and sets a 1000 ms watchdog interval; the
        /// timer starts only in Start or in a successful hardware InitModule9063.
        /// </summary>
        public LVAcqEmsDaiDataReceiver()
        {
            virtualBuffer = new LVAcqDataVirtualBuffer();
            threadProcess9063 = new Thread(new ThreadStart(Process9063));
            threadProcess9063.Name = "ThreadAcq9063";
            commands9063.Clear();
            watchDogTimer = new System.Timers.Timer();
            watchDogTimer.Elapsed += new ElapsedEventHandler(OnTimerWatchDog);
            watchDogTimer.Interval = 1000;
            _9063Controller = new LV9063Controller();
        }

        /// <summary>
        /// Disposes the acquisition link and clears it; with no link it does nothing.
        /// </summary>
        public virtual void Dispose() {
            if (Acq9063 != null)
            {
                Acq9063.Dispose();
                Acq9063 = null;
            }
        }

        /// <summary>
        /// The link lives in _9063Controller, so both objects see the same instance. The setter
        /// also reads the module serial number into serialNumber; assigning null leaves the last
        /// serial number in place.
        /// </summary>
        public LVDacEmsPtsServer Acq9063 {
            get { return _9063Controller.Acq9063; }
            set {
                _9063Controller.Acq9063 = value;
                BraviBexFunctionality braviBexFunctionality = new BraviBexFunctionality();
                if (Acq9063 != null) {
                    Acq9063.GetModuleSerialNumber(ref braviBexFunctionality.serialNumber);
                    serialNumber = braviBexFunctionality.ExtractSerialNumber();
                }
            }
        }

        /// <summary>
        /// Setting this to true makes AddCommand9063 reject further commands; nothing here sets it
        /// back.
        /// </summary>
        public bool Ended { set { ended = value; } }

        /// <summary>
        /// The controller setters only store references. Reconnect9063 skips unset controllers, but
        /// each Process method uses its controller directly, so the controller has to be set before
        /// its data request is queued.
        /// </summary>
        public void SetOutputController(LVOutputController oc) {
            outputController = oc;
        }

        public void SetScopeController(LVScopeController pc) {
            scopeController = pc;
        }

        public void SetPhasorController(LVPhasorController pc) {
            phasorController = pc;
        }

        public void SetMeteringController(VelleNoController pc) {
            meteringController = pc;
        }

        public void SetSeriesCompensationController(LVSeriesCompensationController pc) {
            seriesCompensationController = pc;
        }

        public void SetChopperController(LVChopperController pc) {
            chopperController = pc;
        }

        public void SetPmsmController(LVPmsmController pc) {
            pmsmController = pc;
        }

        public void SetGeneratorCtrlController(LVGeneratorController pc) {
            generatorController = pc;
        }

        public void SetHomeEnergyController(LVHomeEnergyController pc) {
            homeEnergyController = pc;
        }

        public void SetThyristorController(LVThyristorController pc) {
            thyristorController = pc;
        }

        public void SetSvcController(LVSvcController pc) {
            svcController = pc;
        }

        public void SetHarmonicController(LVHarmonicController pc) {
            harmonicController = pc;
        }

        public void SetPwmRectifierController(LVPwmRectifierController pc) {
            pwmRectifierController = pc;
        }

        public void SetSynchroscopeController(LVSynchroscopeController pc) {
            synchroscopeController = pc;
        }

        public void SetStatComController(LVStatComController pc) {
            statComController = pc;
        }

        public void SetDfigController(LVDfigController pc) {
            dfigController = pc;
        }

        /// <summary>
        /// Both output limits are read from the link, so Acq9063 must exist before these are
        /// called.
        /// </summary>
        public int GetOutputAOMax(int index) {
            return Acq9063.GetOutputAOMax(index);
        }

        public int GetOutputAOMin(int index) {
            return Acq9063.GetOutputAOMin(index);
        }

        /// <summary>
        /// Number of failed writes or reads since construction, including those that reconnected.
        /// </summary>
        public int Get9063NbDeconnection() {
            return nb9063Deconnection;
        }

        /// <summary>
        /// Buffers are grouped by their data type inside virtualBuffer; WriteBuffer writes to every
        /// buffer of the requested type.
        /// </summary>
        public void AddBuffer(LVAcqDataBuffer acqBuffer) {
            virtualBuffer.AddBuffer(acqBuffer);
        }

        public void RemoveBuffer(LVAcqDataBuffer acqBuffer) {
            virtualBuffer.RemoveBuffer(acqBuffer);
        }

        /// <summary>
        /// Sets acqOn before starting the worker so its loop condition is already true. A worker
        /// that is still alive is reused, for example when Stop(false) left it draining queued
        /// commands.
        /// </summary>
        public void Start()
        {
            acqOn = true;
            if (!threadProcess9063.IsAlive)
            {
                threadProcess9063 = new Thread(new ThreadStart(Process9063));
                threadProcess9063.Start();
            }
            watchDogTimer.Start();
        }

        /// <summary>
        /// The stop time is recorded for GetErrorType9063. With endProcess the queue is emptied. A
        /// worker that is still alive is aborted, even in the middle of waiting for a reply.
        /// </summary>
        public void Stop(bool endProcess)
        {
            acqOn = false;
            timeWhenStop = DateTime.Now.Ticks;
            watchDogTimer.Stop();
            if (endProcess)
            {
                commands9063.Clear();
            }
            if (threadProcess9063.IsAlive)
            {
                threadProcess9063.Abort();
            }
        }

        /// <summary>
        /// Returns false when the receiver has ended or when an IfNotAdded command is already
        /// queued; otherwise returns true. Runs under thisLock, so callers on any thread see a
        /// consistent queue.
        /// </summary>
        public bool AddCommand9063(BraviBexCommand cmd, BraviBexGlobal.PoolAdding poolAdding) {
            lock (thisLock) {
                if (ended) {
                    return false;
                }

                // A duplicate needs both the same name and equal command bytes; IsEqual treats
                // null byte arrays as different, so such commands are always added.
                if (poolAdding == BraviBexGlobal.PoolAdding.IfNotAdded) {
                    for (int i = 0; i < commands9063.Count; i++) {
                        if (IsEqual(((BraviBexCommand)commands9063[i]).command, cmd.command) &&
                            ((BraviBexCommand)commands9063[i]).name == cmd.name) {
                            return false;
                        }
                    }
                    commands9063.Add(cmd);
                } else if (poolAdding == BraviBexGlobal.PoolAdding.Replace) {
                    for (int i = 0; i < commands9063.Count; i++) {
                        if (((BraviBexCommand)commands9063[i]).name == cmd.name) {
                            ((BraviBexCommand)commands9063[i]).command = cmd.command;
                            return true;
                        }
                    }
                    commands9063.Add(cmd);
                }
                else if (poolAdding == BraviBexGlobal.PoolAdding.Always) {
                    // An interrupt drops every queued scope request and is never queued itself; it
                    // is written at once only while a scope reply is pending, and otherwise it has
                    // no effect.
                    if (cmd.name == BraviBexGlobal.Commands.AskScopeInterrupt) {
                        for (int i = commands9063.Count - 1; i >= 0; i--) {
                            if (((BraviBexCommand)commands9063[i]).name == BraviBexGlobal.Commands.AskScopeData ||
                                ((BraviBexCommand)commands9063[i]).name == BraviBexGlobal.Commands.AskScopeHardData) {
                                commands9063.RemoveAt(i);
                            }
                        }
                        // Writes from the calling thread while holding thisLock, beside the worker
                        // that polls the same link.
                        if (waitingScopeData) {
                            Acq9063.WriteAcq(cmd);
                        }
                    } else {
                        commands9063.Add(cmd);
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Mirrors waitingScopeData: true between the scope request and the read of its full reply.
        /// </summary>
        public bool WaitingAcqData { get { return waitingScopeData; } }

        /// <summary>
        /// The number of commands waiting to be sent to the 9063.
        /// </summary>
        public int Commands9063Count { get { lock (thisLock) { return commands9063.Count; } } }

        /// <summary>
        /// version stays 0 with no link or with the simulator; model does not affect the result.
        /// </summary>
        public void GetFirmwareVersion(int model, ref int version) {
            version = 0;
            if (Acq9063 != null &&
                Acq9063.GetType() != typeof(LVDacEmsPtsSimulator))
            {
                version = ((LVDacEmsPtsAcq)Acq9063).GetFirmwareVersion();
            }
        }

        /// <summary>
        /// Does nothing for the simulator; any other link is cast to LVDacEmsPtsAcq, so Acq9063
        /// must be set.
        /// </summary>
        public void UpdateFirmwareAuto9063() {
            if (Acq9063.GetType() == typeof(LVDacEmsPtsSimulator))
            {
                return;
            }
            ((LVDacEmsPtsAcq)Acq9063).UpdateFirmwareAuto9063();
        }

        /// <summary>
        /// Returns 0 for the simulator; the hardware value is read from the device on each call.
        /// </summary>
        public byte Get9063FormFactor() {
            byte b = 0;
            if (Acq9063.GetType() != typeof(LVDacEmsPtsSimulator))
            {
                b = ((LVDacEmsPtsAcq)Acq9063).Get9063FormFactor();
            }
            return b;
        }

        /// <summary>
        /// Returns 0 for the simulator, as in Get9063FormFactor.
        /// </summary>
        public int Get9063RevisionBoard() {
            int result = 0;
            if (Acq9063.GetType() != typeof(LVDacEmsPtsSimulator)) {
                result = ((LVDacEmsPtsAcq)Acq9063).Get9063RevisionBoard();
            }
            return result;
        }

        /// <summary>
        /// Value cached when Acq9063 was last set to a non-null link; empty until then.
        /// </summary>
        public string GetModuleSerialNumber() {
            return serialNumber;
        }

        /// <summary>
        /// Stores the setting, then ControllerTestInputRange recomputes the ranges and writes the
        /// High or Low range of every E input to the link.
        /// </summary>
        public void SetInputRangeE(int index, BraviBexGlobal.InputRangeE value)
        {
            _9063Controller.inputRangeE[index] = value;
            ControllerTestInputRange();
        }

        public void SetInputRangeI(int index, BraviBexGlobal.InputRangeI value) {
            _9063Controller.inputRangeI[index] = value;
            ControllerTestInputRange();
            Acq9063.SetInputRangeI(index, value);
        }

        /// <summary>
        /// With no link nothing is stored or recomputed.
        /// </summary>
        public void SetAIInputRange(int index, float rangeMin, float rangeMax) {
            if (Acq9063 != null)
            {
                Acq9063.SetAIInputRange(index, rangeMin, rangeMax);
                ControllerTestInputRange();
            }
        }

        /// <summary>
        /// Simulation setters: each does something only when the link is the simulator and is
        /// ignored for hardware or with no link.
        /// </summary>
        public void SetSimulationParameter(int parameter, BraviBexSignal signal) {
            if (Acq9063 != null &&
                Acq9063.GetType() == typeof(LVDacEmsPtsSimulator))
            {
                ((LVDacEmsPtsSimulator)Acq9063).InitParameters(parameter, signal);
            }
        }

        public void SetThyristorSimParam(ArrayList data) {
            if (Acq9063 != null &&
                Acq9063.GetType() == typeof(LVDacEmsPtsSimulator))
            {
                ((LVDacEmsPtsSimulator)Acq9063).SetThyristorSimParam(data);
            }
        }

        public void SetEncoderValue(float value) {
            if (Acq9063 != null &&
                Acq9063.GetType() == typeof(LVDacEmsPtsSimulator))
            {
                ((LVDacEmsPtsSimulator)Acq9063).SetEncoderValue(value);
            }
        }

        /// <summary>
        /// Stored here and pushed to the output controller by Reconnect9063 after a reconnection.
        /// </summary>
        public void SetEncoderPPR(BraviBexGlobal.EncoderEnum value) {
            encoderPPR = value;
        }

        public BraviBexGlobal.EncoderEnum GetEncoderPPR() {
            return encoderPPR;
        }

        /// <summary>
        /// Reports the flag kept by _9063Controller; nothing here clears it.
        /// </summary>
        public bool IsInputRangeChanged()
        {
            return _9063Controller.InputRangeChanged;
        }

        /// <summary>
        /// Returns the range the controller reports as in use, which can differ from the stored
        /// setting returned by GetInputRangeSettingE.
        /// </summary>
        public BraviBexGlobal.InputRangeE GetInputRangeE(int index) {
            return _9063Controller.GetInputRangeE(index);
        }

        public BraviBexGlobal.InputRangeE GetInputRangeSettingE(int index) {
            return _9063Controller.inputRangeE[index];
        }

        /// <summary>
        /// As for E inputs: GetInputRangeI asks the controller, GetInputRangeSettingI returns the
        /// stored setting.
        /// </summary>
        public BraviBexGlobal.InputRangeI GetInputRangeI(int index) {
            return _9063Controller.GetInputRangeI(index);
        }

        public BraviBexGlobal.InputRangeI GetInputRangeSettingI(int index) {
            return _9063Controller.inputRangeI[index];
        }

        /// <summary>
        /// The network value is kept here, in _9063Controller and in the link; a link created later
        /// does not receive it from this setter.
        /// </summary>
        public BraviBexGlobal.ACNetwork ACNetwork {
            get { return acNetwork; }
            set {
                acNetwork = value;
                _9063Controller.ACNetwork = acNetwork;
                if (Acq9063 != null) {
                    Acq9063.ACNetwork = acNetwork;
                }
            }
        }

        /// <summary>
        /// Copied the same way as ACNetwork: here, to _9063Controller and to the link if one
        /// exists.
        /// </summary>
        public BraviBexGlobal.FormFactor FormFactor {
            get { return formFactor; }
            set {
                formFactor = value;
                _9063Controller.FormFactor = formFactor;
                if (Acq9063 != null) {
                    Acq9063.FormFactor = formFactor;
                }
            }
        }

        /// <summary>
        /// An index outside the clipping array gives false instead of throwing; for example input 7
        /// with four flags returns false.
        /// </summary>
        public bool Clipping(int input)
        {
            return (input >= 0 &&
                input < _9063Controller.clipping.Length &&
                _9063Controller.clipping[input]);
        }

        public int Units { get { return units; } set { units = value; } }

        public int Module9063Index { get { return module9063Index; } set { module9063Index = value; } }

        /// <summary>
        /// The stored error is overridden when acquisition has been off more than 10 seconds and
        /// the stored error is not DECONNECTED. Ticks are 100 ns, so dividing by 10,000,000 gives
        /// seconds; stopping at T and asking at T plus 12 s yields 12 &gt; 10 and
        /// DECONNECTION_9063.
        /// </summary>
        public BraviBexGlobal.ErrorType GetErrorType9063() {
            BraviBexGlobal.ErrorType result = errorType9063;
            if (!acqOn &&
                ((DateTime.Now.Ticks - timeWhenStop) / 10000000.0) > 10 &&
                result != BraviBexGlobal.ErrorType.DECONNECTED)
            {
                result = BraviBexGlobal.ErrorType.DECONNECTION_9063;
            }
            return result;
        }

        /// <summary>
        /// RECONNECTION restarts the 10-second window that GetErrorType9063 measures from
        /// timeWhenStop.
        /// </summary>
        public void SetErrorType9063(BraviBexGlobal.ErrorType error)
        {
            errorType9063 = error;
            if (error == BraviBexGlobal.ErrorType.RECONNECTION) {
                timeWhenStop = DateTime.Now.Ticks;
            }
        }

        /// <summary>
        /// Conversion uses the ranges and limits held by _9063Controller for that input.
        /// </summary>
        public float GetConvertedValue(float level, int input) {
            return _9063Controller.GetConvertedValue(level, input);
        }

        /// <summary>
        /// Read by InitModule9063 to choose between the simulator and the hardware link, so it has
        /// to be set before that call.
        /// </summary>
        public void SetConnectionMode(ModuleConnectionMode mode) {
            connectionMode = mode;
        }

        /// <summary>
        /// Same as Dispose: the link is disposed and cleared, and the serial number is kept.
        /// </summary>
        public void DeleteModule9063() {
            if (Acq9063 != null)
            {
                Acq9063.Dispose();
                Acq9063 = null;
            }
        }

        public ModuleConnectionMode GetConnectionMode() {
            return connectionMode;
        }

        /// <summary>
        /// Creates the simulator or the hardware link and caches the input limits of the 4 inputs.
        /// With no simulation and an index of -1, nothing is created and this still returns true.
        /// It returns false when the device ID is rejected or opening the device throws.
        /// </summary>
        public bool InitModule9063()
        {
            uint[] device = new uint[3];
            // The previous link is disposed before being replaced; with no simulation and index -1
            // it stays assigned while disposed.
            if (Acq9063 != null)
            {
                Acq9063.Dispose();
            }

            // The simulator is built for the current index, even -1, and its input limits are
            // copied for inputs 0 to 3.
            if (connectionMode == ModuleConnectionMode.Simulation)
            {
                Acq9063 = new LVDacEmsPtsSimulator(module9063Index);
                for (int i = 0; i < 4; i++)
                {
                    _9063Controller.inputMax[i] = Acq9063.GetInputHighMax(i);
                    _9063Controller.inputMin[i] = Acq9063.GetInputHighMin(i);
                }
            }
            else if (module9063Index != -1)
            {
                // Any exception while opening or reading the device makes this return false
                // without showing a message.
                try
                {
                    Acq9063 = new LVDacEmsPtsAcq(BraviBexGlobal.Module.Module9063, module9063Index);
                    // The ID is copied into deviceId before it is validated, so even a rejected ID
                    // becomes the value Reconnect9063 compares against.
                    device = ((LVDacEmsPtsAcq)Acq9063).GetDeviceId();
                    deviceId[0] = device[0];
                    deviceId[1] = device[1];
                    deviceId[2] = device[2];
                    // A rejected ID shows a dialog on the calling thread, which has to be able to
                    // show a window, and stops without caching the input limits.
                    if (((LVDacEmsPtsAcq)Acq9063).ValidateDeviceId() == false) {
                        MessageBox.Show(Strings.DeviceId9063FailedDlgText,
                            Strings.DeviceIdFailedDlgTitle,
                            MessageBoxButtons.OK);
                        return false;
                    }
                    // Only the hardware path starts the watchdog here; for the simulator it starts
                    // in Start.
                    watchDogTimer.Start();
                }
                catch { return false; }

                // Runs only after the link opened and its ID was accepted.
                for (int i = 0; i < 4; i++)
                {
                    _9063Controller.inputMax[i] = Acq9063.GetInputHighMax(i);
                    _9063Controller.inputMin[i] = Acq9063.GetInputHighMin(i);
                }
            }
            return true;
        }

        /// <summary>
        /// Queued once at most, like the watchdog command; the reply length of 0 means no reply is
        /// read.
        /// </summary>
        public void DisableWatchDog() {
            BraviBexCommand item = new BraviBexCommand {
                name = BraviBexGlobal.Commands.DisableWatchDog,
                command = new byte[1] { 0x14 },
                length = 0,
                module = BraviBexGlobal.Module.Module9063
            };
            AddCommand9063(item, BraviBexGlobal.PoolAdding.IfNotAdded);
        }

        /// <summary>
        /// Alternates two phases: send the next selected command, then, when it declares a reply
        /// length, read that reply on the following pass. Each pass ends with a 10 ms sleep, so the
        /// loop checks for work about 100 times per second.
        /// </summary>
        private void Process9063()
        {
            #region Process for 9063

            int commandNumber = -1;
            BraviBexGlobal.Module module = BraviBexGlobal.Module.Module9063;
            // Index used when a reconnection is needed; it is refreshed from module9063Index
            // before each attempt, so a change of index is followed.
            int lastModule = module9063Index;
            // When Acq9063 is null no write happens and this keeps its previous value, which
            // starts as true, so the command is removed as if sent.
            bool successCommand = true;
            BraviBexCommand item;
            int index = 0;
            waiting9063Bytes = 0;
            // The loop keeps draining queued commands after acqOn turns false, and ends once the
            // queue is empty.
            while (acqOn || commands9063.Count > 0)
            {
                if (waiting9063Bytes > 0)
                {
                    if (module == BraviBexGlobal.Module.Module9063)
                    {
                        // The Process method reads the reply and resets waiting9063Bytes to zero,
                        // so the next pass sends again.
                        successCommand = ProcessCommand9063(commandNumber, ref waiting9063Bytes);
                        lastModule = module9063Index;
                        if (!successCommand)
                        {
                            nb9063Deconnection++;
                            CheckConnection9063(lastModule);
                        }
                    }
                }
                else
                {
                    // Reconnection is deferred until thisLock is released, so the 500 ms wait in
                    // Reconnect9063 does not block AddCommand9063 on other threads.
                    bool checkConnection = false;
                    lock (thisLock)
                    {
                        if (commands9063.Count > 0)
                        {
                            // SelectCommand may return Count when every queued command is skipped;
                            // nothing is sent on that pass.
                            index = SelectCommand();
                            if (index < commands9063.Count)
                            {
                                item = (BraviBexCommand)commands9063[index];
                                commandNumber = (int)item.name;
                                // Set before the write, so a command with a non-zero length always
                                // leads to a reply read on the next pass.
                                waiting9063Bytes = item.length;
                                module = item.module;
                                if (module == BraviBexGlobal.Module.Module9063)
                                {
                                    lastModule = module9063Index;
                                    if (Acq9063 != null) {
                                        successCommand = Acq9063.WriteAcq(item);
                                    }
                                    // A failed write keeps the command queued so it is sent again
                                    // after the reconnection attempt.
                                    if (!successCommand)
                                    {
                                        nb9063Deconnection++;
                                        checkConnection = true;
                                    }
                                    else
                                    {
                                        try
                                        {
                                            // Any exception from the removal is ignored, so a
                                            // failure here leaves the command queued.
                                            commands9063.RemoveAt(index);
                                        }
                                        catch { }
                                    }
                                }

                                // CloseLVDAM empties the whole queue and cancels a pending
                                // reconnection, even when its write failed.
                                if (item.name == BraviBexGlobal.Commands.CloseLVDAM)
                                {
                                    checkConnection = false;
                                    commands9063.Clear();
                                }
                            }
                            else if (!acqOn)
                            {
                                // With acquisition off and every queued command skipped, the queue
                                // is dropped so the loop can end.
                                commands9063.Clear();
                            }
                        }
                    }
                    if (checkConnection)
                    {
                        // The module is checked again because a command for another module never
                        // reaches the reconnection path.
                        if (module == BraviBexGlobal.Module.Module9063)
                        {
                            CheckConnection9063(lastModule);
                        }
                    }
                }
                Thread.Sleep(10);
            }
            #endregion
        }

        /// <summary>
        /// Returns the index of the next command to send; 0 when no reply is pending. While a reply
        /// is pending it skips commands that would disturb the device: SetRelayOrEncoderTable,
        /// SetInitTableForPhasorRef with its AskPhasorRef, and SetInitTable with the data request
        /// after it. For example, with a scope reply pending, [SetInitTable, AskScopeData,
        /// WatchDog9063] gives 2. When every command is skipped the result equals Count.
        /// </summary>
        private int SelectCommand() {
            bool found = false;
            int i = 0;
            if (waitingScopeData) {
                while (!found && i < commands9063.Count) {
                    found = true;
                    // In scope mode a SetInitTable not followed by a data request is selected and
                    // sent.
                    if (((BraviBexCommand)commands9063[i]).name == BraviBexGlobal.Commands.SetInitTable) {
                        if (i + 1 < commands9063.Count &&
                            (
                                ((BraviBexCommand)commands9063[i+1]).name == BraviBexGlobal.Commands.AskScopeData
                                || ((BraviBexCommand)commands9063[i+1]).name == BraviBexGlobal.Commands.AskScopeHardData
                                || ((BraviBexCommand)commands9063[i+1]).name == BraviBexGlobal.Commands.AskMeteringData
                                || ((BraviBexCommand)commands9063[i+1]).name == BraviBexGlobal.Commands.AskPhasorData
                                || ((BraviBexCommand)commands9063[i+1]).name == BraviBexGlobal.Commands.AskHarmonicData
                                || ((BraviBexCommand)commands9063[i+1]).name == BraviBexGlobal.Commands.AskHarmonicDataAutomatic
                            ))
                        {
                            // The table and its request are skipped together so they stay next to
                            // each other and are sent later in order.
                            i += 2;
                            found = false;
                        }
                    }
                    else if (((BraviBexCommand)commands9063[i]).name == BraviBexGlobal.Commands.SetInitTableForPhasorRef) {
                        if (i + 1 < commands9063.Count &&
                            ((BraviBexCommand)commands9063[i + 1]).name == BraviBexGlobal.Commands.AskPhasorRef) {
                            i += 2;
                            found = false;
                        }
                    }
                    else if (((BraviBexCommand)commands9063[i]).name == BraviBexGlobal.Commands.SetRelayOrEncoderTable) {
                        i++;
                        found = false;
                    }
                }
            } else if (waitingMeteringData) {
                while (!found && i < commands9063.Count) {
                    found = true;
                    // In metering mode a SetInitTable is skipped in every case, together with the
                    // next command when that is a data request; for example [SetInitTable,
                    // WatchDog9063] gives 1.
                    if (((BraviBexCommand)commands9063[i]).name == BraviBexGlobal.Commands.SetInitTable) {
                        found = false;
                        if (i + 1 < commands9063.Count &&
                            (
                                ((BraviBexCommand)commands9063[i + 1]).name == BraviBexGlobal.Commands.AskScopeData ||
                                ((BraviBexCommand)commands9063[i + 1]).name == BraviBexGlobal.Commands.AskScopeHardData ||
                                ((BraviBexCommand)commands9063[i + 1]).name == BraviBexGlobal.Commands.AskMeteringData ||
                                ((BraviBexCommand)commands9063[i + 1]).name == BraviBexGlobal.Commands.AskPhasorData ||
                                ((BraviBexCommand)commands9063[i + 1]).name == BraviBexGlobal.Commands.AskHarmonicData ||
                                ((BraviBexCommand)commands9063[i + 1]).name == BraviBexGlobal.Commands.AskHarmonicDataAutomatic ))
                        {
                            i += 1;
                        }
                        i += 1;
                    }
                    else if (((BraviBexCommand)commands9063[i]).name == BraviBexGlobal.Commands.SetInitTableForPhasorRef) {
                        if (i + 1 < commands9063.Count && ((BraviBexCommand)commands9063[i + 1]).name == BraviBexGlobal.Commands.AskPhasorRef) {
                            i += 2;
                            found = false;
                        }
                    } else if (((BraviBexCommand)commands9063[i]).name == BraviBexGlobal.Commands.SetRelayOrEncoderTable) {
                        i++;
                        found = false;
                    }
                }
            }
            // Also reached after the loop passes the end, with i equal to Count, or with i one
            // past it when a pair is skipped last.
            return i;
        }

        /// <summary>
        /// Passes the command number saved when the command was written to the reader for its
        /// reply; each reader returns false only when reading from the device fails.
        /// </summary>
        private bool ProcessCommand9063(int commandNo, ref int waitingBytes) {
            bool result = true;
            switch ((BraviBexGlobal.Commands)commandNo) {
                // Scope requests and the waiting command queued while a scope reply is not ready
                // all share ProcessScopeData; only the trigHard argument differs.
                case BraviBexGlobal.Commands.AskScopeData:
                    result = ProcessScopeData(ref waitingBytes, false);
                    break;
                case BraviBexGlobal.Commands.AskScopeHardData:
                    result = ProcessScopeData(ref waitingBytes, true);
                    break;
                case BraviBexGlobal.Commands.AskScopeInterrupt:
                    result = ProcessScopeData(ref waitingBytes, true);
                    break;
                case BraviBexGlobal.Commands.WaitingScopeData:
                    result = ProcessScopeData(ref waitingBytes, false);
                    break;
                case BraviBexGlobal.Commands.AskHarmonicData:
                    result = ProcessHarmonicData(ref waitingBytes);
                    break;
                case BraviBexGlobal.Commands.AskHarmonicDataAutomatic:
                    result = ProcessHarmonicDataAutomatic(ref waitingBytes);
                    break;
                case BraviBexGlobal.Commands.AskPhasorRef:
                    result = ProcessPhasorRef(ref waitingBytes);
                    break;
                case BraviBexGlobal.Commands.AskPhasorData:
                    result = ProcessPhasorData(ref waitingBytes);
                    break;
                case BraviBexGlobal.Commands.AskMeteringData:
                    result = ProcessMeteringData(ref waitingBytes);
                    break;
                case BraviBexGlobal.Commands.AskAutoMeteringData:
                    result = ProcessMeteringData(ref waitingBytes);
                    break;
                case BraviBexGlobal.Commands.WaitingMeteringData:
                    result = ProcessMeteringData(ref waitingBytes);
                    break;
                case BraviBexGlobal.Commands.AskChopperData:
                    result = ProcessChopperData(ref waitingBytes);
                    break;
                case BraviBexGlobal.Commands.AskPmsmData:
                    result = ProcessPmsmData(ref waitingBytes);
                    break;
                case BraviBexGlobal.Commands.AskGeneratorCtrlData:
                    result = ProcessGeneratorCtrlData(ref waitingBytes);
                    break;
                case BraviBexGlobal.Commands.AskHomeEnergyData:
                    result = ProcessHomeEnergyData(ref waitingBytes);
                    break;
                case BraviBexGlobal.Commands.AskThyristorData:
                    result = ProcessThyristorData(ref waitingBytes);
                    break;
                case BraviBexGlobal.Commands.AskSvcData:
                    result = ProcessSvcData(ref waitingBytes);
                    break;
                case BraviBexGlobal.Commands.AskSeriesCompensationData:
                    result = ProcessSeriesCompensationData(ref waitingBytes);
                    break;
                case BraviBexGlobal.Commands.AskPwmRectifierData:
                    result = ProcessPwmRectifierData(ref waitingBytes);
                    break;
                case BraviBexGlobal.Commands.AskStatComData:
                    result = ProcessStatComData(ref waitingBytes);
                    break;
                case BraviBexGlobal.Commands.AskSynchroscopeData:
                    result = ProcessSynchroscopeData(ref waitingBytes);
                    break;
                case BraviBexGlobal.Commands.AskDfigData:
                    result = ProcessDfigData(ref waitingBytes);
                    break;
                // An unknown command drops the reply length without reading, and reports success.
                default:
                    waitingBytes = 0;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Asks the device whether the scope data is ready and reads one flag byte. When the flag
        /// is 0 it queues WaitingScopeData with the same length and raises no event, so the read is
        /// retried later. Otherwise it reads the full reply, converts it and raises
        /// TransferScopeEvent. trigHard does not change what this method does.
        /// </summary>
        private bool ProcessScopeData(ref int nbBytes, bool trigHard) {
            byte[] packet = new byte[nbBytes];
            float[] rawData = new float[nbBytes / 2];
            byte[] readyFlag = new byte[1];
            // Returned to subscribers as is; when a write or read fails the event still carries
            // this buffer, untouched by conversion.
            float[] dataBuffer = new float[9217];
            bool ok = true;
            if (Acq9063 != null) {
                // Stays true until the flag reports the data ready, which keeps SelectCommand in
                // scope mode between polls.
                waitingScopeData = true;
                BraviBexCommand item = new BraviBexCommand {
                    name = BraviBexGlobal.Commands.AskFlagForData,
                    command = new byte[1] { 0x10 },
                    length = 0,
                    module = BraviBexGlobal.Module.Module9063
                };
                ok = Acq9063.WriteAcq(item);
                bool notPending = true;
                if (ok) {
                    ok = Acq9063.ReadAcq(1, readyFlag, 129);
                    if (ok) {
                        if (readyFlag[0] == 0) {
                            notPending = false;
                            BraviBexCommand item2 = new BraviBexCommand {
                                name = BraviBexGlobal.Commands.WaitingScopeData,
                                command = new byte[1] { 1 },
                                length = nbBytes,
                                module = BraviBexGlobal.Module.Module9063
                            };
                            // IfNotAdded keeps a single waiting command queued however many times
                            // the device reports not ready.
                            AddCommand9063(item2, BraviBexGlobal.PoolAdding.IfNotAdded);
                        }
                        else {
                            waitingScopeData = false;
                            ok = Acq9063.ReadAcq(nbBytes, packet, 130);
                            if (ok) {
                                _9063Controller.ResetInputMinMax();
                                int nbInput = scopeController.NbInput;
                                int nbSamplePerInput = scopeController.NbSamplePerInput;
                                // Counts the inputs from the reply itself: for example 8192 bytes
                                // of two-byte samples at 1024 samples per input give 4 inputs,
                                // which then overrides the controller's count.
                                int nbInputInReply = nbBytes / 2 / nbSamplePerInput;
                                int[] inputs = scopeController.GetInputs();
                                if (nbInput != nbInputInReply) {
                                    nbInput = nbInputInReply;
                                }
                                // Conversion errors are ignored, so rawData may be left partly
                                // filled and the event still fires.
                                try {
                                    _9063Controller.Convert9063Data(nbInput, inputs, nbSamplePerInput, packet, rawData);
                                }
                                catch { }
                                ControllerTestInputRange();
                                scopeController.ConvertDataForScope(rawData, dataBuffer);
                            }
                        }
                    }
                }
                // Fires after a failed flag write or read too, as notPending is still true then;
                // only a not-ready flag suppresses it.
                if (notPending) {
                    TransferScopeEvent(dataBuffer);
                }
            }
            // Always cleared so Process9063 goes back to sending, whatever the result.
            nbBytes = 0;
            return ok;
        }

        /// <summary>
        /// After the controller recomputes its ranges, each E input whose computed maximum is
        /// exactly 800 is set to High on the link and every other one to Low. Acq9063 has to be
        /// set, because it is used with no null check.
        /// </summary>
        private void ControllerTestInputRange()
        {
            _9063Controller.TestInputRange();
            for (int i = 0; i < _9063Controller.inputRangeE.Length; i++)
            {
                if (_9063Controller.inputRangeMax[i] == 800)
                {
                    Acq9063.SetInputRangeE(i, BraviBexGlobal.InputRangeE.High);
                }
                else
                {
                    Acq9063.SetInputRangeE(i, BraviBexGlobal.InputRangeE.Low);
                }
            }
        }

        /// <summary>
        /// Like the other readers here: with no link it reports success without reading, a failed
        /// read returns false so the worker counts a deconnection, and nbBytes is always reset.
        /// </summary>
        private bool ProcessHarmonicData(ref int nbBytes) {
            byte[] packet = new byte[nbBytes];
            float[] rawData = new float[nbBytes / 2];
            float[] dataBuffer = new float[129];
            if (Acq9063 != null) {
                if (Acq9063.ReadAcq(nbBytes, packet, 130)) {
                    _9063Controller.ResetInputMinMax();
                    int numInput = harmonicController.NbInput;
                    int[] inputs = harmonicController.GetInputs();
                    // Every two-byte sample in the reply is passed as the per-input sample count,
                    // unlike the scope reader, which divides by the number of inputs.
                    _9063Controller.Convert9063Data(numInput, inputs, nbBytes / 2, packet, rawData);
                    ControllerTestInputRange();
                    harmonicController.ConvertDataForHarmonic(rawData, dataBuffer);
                    TransferHarmonicEvent(dataBuffer);
                    nbBytes = 0;
                    return true;
                }
                nbBytes = 0;
                return false;
            }
            nbBytes = 0;
            return true;
        }

        /// <summary>
        /// Reads the same kind of reply as ProcessHarmonicData but raises no event; the fundamental
        /// frequency found in rawData is passed to the harmonic controller to end the automatic
        /// acquisition.
        /// </summary>
        private bool ProcessHarmonicDataAutomatic(ref int nbBytes) {
            byte[] packet = new byte[nbBytes];
            float[] rawData = new float[nbBytes / 2];
            if (Acq9063 != null) {
                if (Acq9063.ReadAcq(nbBytes, packet, 130)) {
                    _9063Controller.ResetInputMinMax();
                    int numInput = harmonicController.NbInput;
                    int[] inputs = harmonicController.GetInputs();
                    _9063Controller.Convert9063Data(numInput, inputs, nbBytes / 2, packet, rawData);
                    ControllerTestInputRange();
                    float freq = (float)harmonicController.FindFundamentalFreq(rawData, 8192f);
                    harmonicController.FinishAutomaticAcq(freq);
                    nbBytes = 0;
                    return true;
                }
                nbBytes = 0;
                return false;
            }
            nbBytes = 0;
            return true;
        }

        /// <summary>
        /// Reads 2048 samples of the phasor reference input, estimates their frequency and either
        /// ends the phasor acquisition or, after one zero reading, restarts it with the longer
        /// window.
        /// </summary>
        private bool ProcessPhasorRef(ref int nbBytes) {
            byte[] packet = new byte[nbBytes];
            float[] rawData = new float[nbBytes / 2];
            if (Acq9063 != null) {
                if (Acq9063.ReadAcq(nbBytes, packet, 130)) {
                    _9063Controller.ResetInputMinMax();
                    int[] inputs = new int[1] { phasorController.GetPhasorRef() };
                    _9063Controller.Convert9063Data(1, inputs, 2048, packet, rawData);
                    LVInstrumentsCalcul instrumentsCalcul = new LVInstrumentsCalcul(rawData);
                    // Seconds per sample for 2048 samples over the window: 0.16 / 2048 =
                    // 0.000078125 s normally, 1 / 2048 ≈ 0.000488 s in low-frequency mode.
                    float sampleTime = (lowFreq ? 1f : 0.16f) / 2048f;
                    float freq = (float)instrumentsCalcul.CalculFrequency(sampleTime);
                    // A zero reading at the short window switches to the long one and restarts; at
                    // the long window any result, zero included, ends the acquisition and clears
                    // the mode.
                    if (freq == 0f && !lowFreq) {
                        lowFreq = true;
                        phasorController.SetStartPhasorAcq(true);
                    }
                    else {
                        lowFreq = false;
                        phasorController.FinishPhasorAcq(freq);
                    }
                    nbBytes = 0;
                    return true;
                }
                nbBytes = 0;
                return false;
            }
            nbBytes = 0;
            return true;
        }

        /// <summary>
        /// Here nbBytes is treated as a sample count: rawData holds nbBytes samples, the packet is
        /// twice as large, yet only nbBytes bytes are requested from the device.
        /// </summary>
        private bool ProcessPhasorData(ref int nbBytes) {
            byte[] packet = new byte[nbBytes * 2];
            float[] rawData = new float[nbBytes];
            float[] dataBuffer = new float[24];
            if (Acq9063 != null) {
                if (Acq9063.ReadAcq(nbBytes, packet, 130)) {
                    _9063Controller.ResetInputMinMax();
                    int nbInput = phasorController.NbInput;
                    int nbInputInReply = nbBytes / phasorController.NbSamplePerInput;
                    int[] inputs = phasorController.GetInputs();
                    // Converts the smaller of the configured input count and the count implied by
                    // the reply; for example 3 configured inputs with a reply holding 2 convert 2.
                    if (nbInput < nbInputInReply) {
                        _9063Controller.Convert9063Data(nbInput, inputs, phasorController.NbSamplePerInput, packet, rawData);
                    }
                    else {
                        _9063Controller.Convert9063Data(nbInputInReply, inputs, phasorController.NbSamplePerInput, packet, rawData);
                    }
                    ControllerTestInputRange();
                    phasorController.ConvertDataForPhasor(rawData, dataBuffer);
                    TransferPhasorEvent(dataBuffer);
                    nbBytes = 0;
                    return true;
                }
                nbBytes = 0;
                return false;
            }
            nbBytes = 0;
            return true;
        }

        /// <summary>
        /// Follows the scope pattern: request the ready flag, queue WaitingMeteringData while the
        /// flag is 0, otherwise read and convert the reply and raise TransferMeteringEvent with the
        /// module index in the last slot.
        /// </summary>
        private bool ProcessMeteringData(ref int nbBytes) {
            byte[] packet = new byte[nbBytes];
            byte[] readyFlag = new byte[1];
            float[] rawData = new float[nbBytes / 2];
            float[] dataBuffer = new float[32770];
            bool ok = true;
            bool notPending = true;
            BraviBexCommand item = new BraviBexCommand {
                name = BraviBexGlobal.Commands.AskFlagForData,
                command = new byte[1] { 0x10 },
                length = 0,
                module = BraviBexGlobal.Module.Module9063
            };
            if (Acq9063 != null) {
                // Set for the whole wait and cleared only when the flag reports the data ready.
                waitingMeteringData = true;
                ok = Acq9063.WriteAcq(item);
                if (ok) {
                    ok = Acq9063.ReadAcq(1, readyFlag, 129);
                }
                // When the flag write or read fails, nothing is queued and notPending stays true,
                // so the code below raises the event with an empty buffer and returns false.
                if (ok && readyFlag[0] == 0) {
                    notPending = false;
                    BraviBexCommand item2 = new BraviBexCommand {
                        name = BraviBexGlobal.Commands.WaitingMeteringData,
                        command = new byte[1] { 1 },
                        length = nbBytes,
                        module = BraviBexGlobal.Module.Module9063
                    };
                    AddCommand9063(item2, BraviBexGlobal.PoolAdding.IfNotAdded);
                }
                if (ok && notPending) {
                    waitingMeteringData = false;
                    ok = Acq9063.ReadAcq(nbBytes, packet, 130);
                }
                if (notPending) {
                    if (ok) {
                        _9063Controller.ResetInputMinMax();
                        int nbInput = meteringController.NbInput;
                        int[] inputs = meteringController.GetInputs();
                        // With no inputs and no encoder the reply is dropped and no event is
                        // raised.
                        if (nbInput == 0 && !meteringController.Encoder) {
                            nbBytes = 0;
                            return true;
                        }
                        int nbSamplePerInput;
                        // The encoder takes the last 512 bytes of the reply; with no analog inputs
                        // no samples are converted.
                        if (meteringController.Encoder && nbInput == 0) {
                            nbSamplePerInput = 0;
                        }
                        else if (meteringController.Encoder) {
                            // For example a 4608-byte reply with 2 inputs gives (4608 - 512) / 2 /
                            // 2 = 1024 samples per input.
                            nbSamplePerInput = (nbBytes - 512) / 2 / nbInput;
                        }
                        else {
                            nbSamplePerInput = nbBytes / 2 / nbInput;
                        }
                        _9063Controller.Convert9063Data(nbInput, inputs, nbSamplePerInput, packet, rawData);
                        if (meteringController.Encoder)
                        {
                            // Combines the two bytes 512 and 511 places from the end, the later
                            // one as the high byte, and subtracts 32768; bytes 0x00 and 0x80 give
                            // 32768 - 32768 = 0. The result goes in the last raw sample slot.
                            int encoderValue = (packet[packet.Length - 511] << 8) + packet[packet.Length - 512] - 32768;
                            rawData[rawData.Length - 1] = encoderValue;
                        }
                        ControllerTestInputRange();
                        meteringController.ConvertData(rawData, dataBuffer);
                        // The last of the 32770 slots carries the module index so handlers can
                        // tell which module the data came from.
                        dataBuffer[32769] = module9063Index;
                        TransferMeteringEvent(dataBuffer);
                        nbBytes = 0;
                        return true;
                    }
                    // A failed reply read still raises the event with a buffer that was never
                    // filled, then returns false so a deconnection is counted.
                    TransferMeteringEvent(dataBuffer);
                    nbBytes = 0;
                    return false;
                }
                // Reached when the reply was not ready; a waiting command has been queued and this
                // counts as success.
                nbBytes = 0;
                return true;
            }
            nbBytes = 0;
            return true;
        }

        /// <summary>
        /// The control-function readers pass the raw packet straight to their controller, without
        /// the sample conversion and range update that the measurement readers apply.
        /// </summary>
        private bool ProcessChopperData(ref int nbBytes) {
            byte[] packet = new byte[nbBytes];
            float[] dataBuffer = new float[5];
            if (Acq9063 != null) {
                if (Acq9063.ReadAcq(nbBytes, packet, 131)) {
                    chopperController.ConvertData(packet, dataBuffer);
                    TransferChopperEvent(dataBuffer);
                    nbBytes = 0;
                    return true;
                }
                nbBytes = 0;
                return false;
            }
            nbBytes = 0;
            return true;
        }

        private bool ProcessPmsmData(ref int nbBytes) {
            byte[] packet = new byte[nbBytes];
            float[] dataBuffer = new float[5];
            if (Acq9063 != null) {
                if (Acq9063.ReadAcq(nbBytes, packet, 131)) {
                    pmsmController.ConvertData(packet, dataBuffer);
                    TransferPmsmEvent(dataBuffer);
                    nbBytes = 0;
                    return true;
                }
                nbBytes = 0;
                return false;
            }
            nbBytes = 0;
            return true;
        }

        private bool ProcessGeneratorCtrlData(ref int nbBytes) {
            byte[] packet = new byte[nbBytes];
            float[] dataBuffer = new float[12];
            if (Acq9063 != null) {
                if (Acq9063.ReadAcq(nbBytes, packet, 131)) {
                    generatorController.ConvertData(packet, dataBuffer);
                    TransferGeneratorCtrlEvent(dataBuffer);
                    nbBytes = 0;
                    return true;
                }
                nbBytes = 0;
                return false;
            }
            nbBytes = 0;
            return true;
        }

        private bool ProcessHomeEnergyData(ref int nbBytes) {
            byte[] packet = new byte[nbBytes];
            float[] dataBuffer = new float[7];
            if (Acq9063 != null) {
                if (Acq9063.ReadAcq(nbBytes, packet, 131)) {
                    homeEnergyController.ConvertData(packet, dataBuffer);
                    TransferHomeEnergyEvent(dataBuffer);
                    // For this function type the controller is also asked for feed-forward data,
                    // after the event has already been raised with dataBuffer.
                    if (homeEnergyController.GetHomeEnergyType() == BraviBexHomeEnergy.FunctionType.SolarPowerInverterLF) {
                        homeEnergyController.GetFeedForwardData(dataBuffer);
                    }
                    nbBytes = 0;
                    return true;
                }
                nbBytes = 0;
                return false;
            }
            nbBytes = 0;
            return true;
        }

        private bool ProcessThyristorData(ref int nbBytes) {
            byte[] packet = new byte[nbBytes];
            float[] dataBuffer = new float[7];
            if (Acq9063 != null) {
                if (Acq9063.ReadAcq(nbBytes, packet, 131)) {
                    thyristorController.ConvertData(packet, dataBuffer);
                    // The last slot carries the module index; the SVC and STATCOM readers do the
                    // same in their own last slot.
                    dataBuffer[6] = module9063Index;
                    TransferThyristorEvent(dataBuffer);
                    nbBytes = 0;
                    return true;
                }
                nbBytes = 0;
                return false;
            }
            nbBytes = 0;
            return true;
        }

        private bool ProcessSvcData(ref int nbBytes) {
            byte[] packet = new byte[nbBytes];
            float[] dataBuffer = new float[4];
            if (Acq9063 != null) {
                if (Acq9063.ReadAcq(nbBytes, packet, 131)) {
                    svcController.ConvertData(packet, dataBuffer);
                    dataBuffer[3] = module9063Index;
                    TransferSvcEvent(dataBuffer);
                    nbBytes = 0;
                    return true;
                }
                nbBytes = 0;
                return false;
            }
            nbBytes = 0;
            return true;
        }

        private bool ProcessPwmRectifierData(ref int nbBytes) {
            byte[] packet = new byte[nbBytes];
            float[] dataBuffer = new float[8];
            if (Acq9063 != null) {
                if (Acq9063.ReadAcq(nbBytes, packet, 131)) {
                    pwmRectifierController.ConvertData(packet, dataBuffer);
                    if (TransferPwmRectifierEvent != null) {
                        TransferPwmRectifierEvent(dataBuffer);
                    }
                    nbBytes = 0;
                    return true;
                }
                nbBytes = 0;
                return false;
            }
            nbBytes = 0;
            return true;
        }

        private bool ProcessSynchroscopeData(ref int nbBytes) {
            byte[] packet = new byte[nbBytes];
            float[] dataBuffer = new float[11];
            if (Acq9063 != null) {
                if (Acq9063.ReadAcq(nbBytes, packet, 131)) {
                    synchroscopeController.ConvertData(packet, dataBuffer);
                    TransferSynchroscopeEvent(dataBuffer);
                    nbBytes = 0;
                    return true;
                }
                nbBytes = 0;
                return false;
            }
            nbBytes = 0;
            return true;
        }

        /// <summary>
        /// Series compensation data goes out through TransferMeteringEvent, with the module index
        /// in slot 32768 instead of 32769 as in ProcessMeteringData.
        /// </summary>
        private bool ProcessSeriesCompensationData(ref int nbBytes) {
            byte[] packet = new byte[nbBytes];
            float[] rawData = new float[nbBytes / 2];
            float[] dataBuffer = new float[32769];
            if (Acq9063 != null) {
                if (Acq9063.ReadAcq(nbBytes, packet, 130)) {
                    _9063Controller.ResetInputMinMax();
                    int numInput = seriesCompensationController.NbInput;
                    int[] inputs = seriesCompensationController.GetInputs();
                    // With no inputs the reply is read but dropped, as the per-input sample count
                    // would otherwise divide by zero.
                    if (numInput == 0) {
                        nbBytes = 0;
                        return true;
                    }
                    int nbSample = nbBytes / 2 / numInput;
                    _9063Controller.Convert9063Data(numInput, inputs, nbSample, packet, rawData);
                    ControllerTestInputRange();
                    seriesCompensationController.ConvertData(rawData, dataBuffer);
                    dataBuffer[32768] = module9063Index;
                    TransferMeteringEvent(dataBuffer);
                    nbBytes = 0;
                    return true;
                }
                nbBytes = 0;
                return false;
            }
            nbBytes = 0;
            return true;
        }

        private bool ProcessStatComData(ref int nbBytes) {
            byte[] packet = new byte[nbBytes];
            float[] dataBuffer = new float[5];
            if (Acq9063 != null) {
                if (Acq9063.ReadAcq(nbBytes, packet, 131)) {
                    statComController.ConvertData(packet, dataBuffer);
                    dataBuffer[4] = module9063Index;
                    TransferStatComEvent(dataBuffer);
                    nbBytes = 0;
                    return true;
                }
                nbBytes = 0;
                return false;
            }
            nbBytes = 0;
            return true;
        }

        private bool ProcessDfigData(ref int nbBytes)
        {
            byte[] packet = new byte[nbBytes];
            float[] dataBuffer = new float[7];
            if (Acq9063 != null) {
                if (Acq9063.ReadAcq(nbBytes, packet, 131)) {
                    dfigController.ConvertData(packet, dataBuffer);
                    if (TransferDfigEvent != null) {
                        TransferDfigEvent(dataBuffer);
                    }
                    nbBytes = 0;
                    return true;
                }
                nbBytes = 0;
                return false;
            }
            nbBytes = 0;
            return true;
        }

        /// <summary>
        /// Returns NO_ERROR after a reconnection that keeps the same valid device, or after any
        /// exception, as the catch swallows it. A failed connect returns whatever GetErrorType9063
        /// reports; an invalid or changed ID returns the matching error.
        /// </summary>
        private BraviBexGlobal.ErrorType Reconnect9063(int moduleIndex)
        {
            uint[] device = new uint[3];
            try
            {
                // Each attempt first waits half a second, so the repeated calls made by
                // CheckConnection9063 are spaced out.
                Thread.Sleep(500);
                // Any non-zero result is a failed connect; the rest of the restore is skipped and
                // acquisition goes on.
                if (Acq9063.Connect(BraviBexGlobal.Module.Module9063, moduleIndex) != 0)
                {
                    return GetErrorType9063();
                }
                // The cast assumes a hardware link; with the simulator it throws and the attempt
                // ends in the catch.
                if (((LVDacEmsPtsAcq)Acq9063).ValidateDeviceId())
                {
                    device = ((LVDacEmsPtsAcq)Acq9063).GetDeviceId();
                    if (deviceId[0] != device[0] ||
                        deviceId[1] != device[1] ||
                        deviceId[2] != device[2])
                    {
                        return BraviBexGlobal.ErrorType.DAI_DEVICE_ID_DIFFERENT;
                    }
                }
                else
                {
                    return BraviBexGlobal.ErrorType.DAI_DEVICE_ID_INVALID;
                }
                // Stale wait flags, the pending reply length and all queued commands are dropped,
                // so the worker starts fresh after reconnecting.
                waitingScopeData = false;
                waitingMeteringData = false;
                waiting9063Bytes = 0;
                commands9063.Clear();
                // Output ranges, encoder pulses per revolution and analog outputs are sent to the
                // device again.
                if (outputController != null) {
                    outputController.UpdateRange();
                    outputController.UpdateEncoderPPR(encoderPPR);
                    outputController.UpdateAnalogOutputs();
                }
                // Each control function that was open is opened again and its initial control is
                // sent again; functions that were closed, or whose controller was never set, are
                // left alone.
                if (chopperController != null) {
                    if (chopperController.ChopperOpened) {
                        chopperController.OpenChoppers();
                        chopperController.SetInitControl();
                    }
                }
                if (pmsmController != null) {
                    if (pmsmController.PmsmOpened) {
                        pmsmController.OpenPmsm();
                        pmsmController.SetInitControl();
                    }
                }
                if (generatorController != null) {
                    if (generatorController.GeneratorCtrlOpened) {
                        generatorController.OpenGeneratorCtrl();
                        generatorController.SetInitControl();
                    }
                }
                if (homeEnergyController != null) {
                    if (homeEnergyController.HomeEnergyOpened) {
                        homeEnergyController.OpenHomeEnergy();
                        homeEnergyController.SetInitControl();
                    }
                }
                if (thyristorController != null) {
                    if (thyristorController.ThyristorOpened) {
                        thyristorController.OpenThyristors();
                        thyristorController.SetInitControl();
                    }
                }
                if (svcController != null) {
                    if (svcController.SvcOpened) {
                        svcController.OpenSvc();
                        svcController.SetInitControl();
                    }
                }
                if (pwmRectifierController != null) {
                    if (pwmRectifierController.PwmRectifierOpened) {
                        pwmRectifierController.OpenPwmRectifier();
                        pwmRectifierController.SetInitControl();
                    }
                }
                if (statComController != null) {
                    if (statComController.StatComOpened) {
                        statComController.OpenStatCom();
                        statComController.SetInitControl();
                    }
                }
                if (synchroscopeController != null) {
                    if (synchroscopeController.SynchroscopeOpened) {
                        synchroscopeController.OpenSynchroscope();
                        synchroscopeController.SetInitControl();
                    }
                }
                if (dfigController != null) {
                    if (dfigController.DfigOpened) {
                        dfigController.OpenDfig();
                        dfigController.SetInitControl();
                    }
                }
            }
            catch { }
            return BraviBexGlobal.ErrorType.NO_ERROR;
        }

        /// <summary>
        /// Called by the worker after a failed write or read. With acquisition off it only empties
        /// the queue so the loop can end.
        /// </summary>
        private void CheckConnection9063(int moduleIndex) {
            if (!acqOn) {
                commands9063.Clear();
                return;
            }
            errorType9063 = Reconnect9063(moduleIndex);
            switch (errorType9063) {
                case BraviBexGlobal.ErrorType.DAI_DEVICE_ID_INVALID:
                    // An invalid device ID leads to another attempt right away, each one after the
                    // 500 ms wait in Reconnect9063, until a different result comes back.
                    CheckConnection9063(moduleIndex);
                    break;
                // A different device stops acquisition the same way Stop does, minus the thread
                // abort; the worker then leaves its loop because acqOn is false and the queue is
                // empty.
                case BraviBexGlobal.ErrorType.DAI_DEVICE_ID_DIFFERENT:
                    errorType9063 = BraviBexGlobal.ErrorType.DAI_DEVICE_ID_DIFFERENT;
                    commands9063.Clear();
                    acqOn = false;
                    timeWhenStop = DateTime.Now.Ticks;
                    watchDogTimer.Stop();
                    break;
            }
        }

        /// <summary>
        /// Writes the whole byte array to every buffer registered for dataType; with no buffers for
        /// that type nothing is written.
        /// </summary>
        private void WriteBuffer(byte[] tempbuffer, LVAcqDataType dataType) {
            ArrayList arrayList = virtualBuffer.FindBuffers((int)dataType);
            if (arrayList != null) {
                for (int i = 0; i < arrayList.Count; i++) {
                    ((LVAcqDataBuffer)arrayList[i]).Write(tempbuffer, 0, tempbuffer.Length);
                }
            }
        }

        /// <summary>
        /// True only for two non-null arrays of the same length with equal bytes; for example {1}
        /// and {1} are equal, while null and null are not.
        /// </summary>
        private bool IsEqual(byte[] a, byte[] b) {
            if (a != null && b != null &&
                (a.GetLength(0) == b.GetLength(0))) {
                for (int i = 0; i < a.GetLength(0); i++) {
                    if (a[i] != b[i]) {
                        return false;
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Runs on a timer thread every 1000 ms; IfNotAdded keeps at most one watchdog command
        /// queued, and once ended is set the command is refused.
        /// </summary>
        private void OnTimerWatchDog(Object source, ElapsedEventArgs e) {
            BraviBexCommand item = new BraviBexCommand {
                name = BraviBexGlobal.Commands.WatchDog9063,
                command = new byte[1] { 0x0f },
                length = 0,
                module = BraviBexGlobal.Module.Module9063
            };
            AddCommand9063(item, BraviBexGlobal.PoolAdding.IfNotAdded);
        }
    }
}
