/*
 * Keeps one 8960 device connection and a worker thread that drains a queue of commands. Callers
 * queue commands with AddCommand8960 under thisLock. Process8960 takes the head of the queue and
 * writes it to the device; if the command declares a reply length, a later loop pass reads the
 * reply, converts it through the controller and may raise Transfer8960Event. Failed writes and
 * reads increase the disconnection count and call CheckConnection8960. That method empties the
 * queue when acquisition is stopped, and otherwise rebuilds the device through Reconnect8960.
 */
using System;
using System.Collections;
using System.Threading;
using System.Windows.Forms;

using RaltaLia.GarmeTec.PrivoTia;



namespace RaltaLia.GarmeTec.Acq
{
	/// <summary>
	/// Summary description for LV8960Receiver.
	/// </summary>
	internal class LV8960Receiver
	{
		/// <summary>
		/// Registered data buffers; WriteBuffer looks up the buffers for a data type here.
		/// </summary>
		protected RaltaLia.Acq.LVAcqDataVirtualBuffer virtualBuffer;
		
		/// <summary>
		/// Set by SetEndSweep and used up by the next data or switch reply, which adds 4 to its
		/// first value and clears the flag.
		/// </summary>
		private bool endSweep;

		/// <summary>
		/// Converts raw reply bytes and restores device state after a reconnection; it must be set
		/// through Set8960Controller before any reply is processed.
		/// </summary>
		private LV8960Controller _8960Controller;

		/// <summary>
		/// Guards commands8960 in AddCommand8960, in the take step of Process8960 and in
		/// Reconnect8960.
		/// </summary>
		private object thisLock = new object();

		/// <summary>
		/// Either an LVDacEmsPtsSimulator or an LVDacEmsPtsAcq; the device-only methods exclude the
		/// simulator type before casting to LVDacEmsPtsAcq.
		/// </summary>
		private LVDacEmsPtsServer acq8960;
		private RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.ACNetwork acNetwork;
		private RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.FormFactor formFactor;

		private uint [] deviceId = new uint [3];

		private RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.ErrorType errorType8960;
		/// <summary>
		/// Nonzero means the last written command expects a reply, so the worker handles that reply
		/// instead of taking a new command; each reply handler sets it back to 0.
		/// </summary>
		private int waiting8960Bytes;
		private bool acqOn;
		/// <summary>
		/// Ticks (100 ns units) at the last Stop or RECONNECTION; GetErrorType8960 uses it to
		/// measure how long acquisition has been stopped.
		/// </summary>
		private double timeWhenStop = System.DateTime.Now.Ticks;

		//thread
		private Thread threadProcess8960;

		//seuils de deconnexion
		private int nb8960Deconnection;

		//pool
		private ArrayList commands8960 = new ArrayList();
		private ModuleConnectionMode connectionMode;

		/// <summary>
		/// -1 means no device index; InitModule8960 then opens no real device.
		/// </summary>
		private int module8960Index = -1;

		/// <summary>
		/// Once true, AddCommand8960 refuses every command.
		/// </summary>
		private bool ended;


		/// <summary>
		/// Empty until InitModule8960 reads a serial number from a device.
		/// </summary>
		private string serialNumber = "";


		public LV8960Receiver()
		{
			virtualBuffer = new RaltaLia.Acq.LVAcqDataVirtualBuffer();
			
			// The thread is created here but only started by Start.
			threadProcess8960 = new Thread(new ThreadStart(Process8960));
			threadProcess8960.Name = "ThreadAcq8960";

			commands8960.Clear();
		}
		public virtual void Dispose()
		{
			if (acq8960 != null)
			{
				acq8960.Dispose();
				acq8960 = null;
			}
		}
		public LVDacEmsPtsServer Acq8960 { get { return acq8960; } }
		public bool Ended { set { ended = value; } }
		public void Set8960Controller(LV8960Controller pc)
		{
			_8960Controller = pc;
		}
		public BraviBexGlobal.ACNetwork ACNetwork { get { return acNetwork; } set { acNetwork = value; } }
		public BraviBexGlobal.FormFactor FormFactor { get { return formFactor; } set { formFactor = value; } }


		#region Public
		public int Get8960NbDeconnection()
		{
			return nb8960Deconnection;
		}
		public void Reset8960NbDeconnection()
		{
			nb8960Deconnection = 0;
		}
		public void AddBuffer(RaltaLia.Acq.LVAcqDataBuffer acqBuffer)
		{
			virtualBuffer.AddBuffer(acqBuffer);
		}
		public void RemoveBuffer(RaltaLia.Acq.LVAcqDataBuffer acqBuffer)
		{
			virtualBuffer.RemoveBuffer(acqBuffer);
		}
		/// <summary>
		/// A stopped thread cannot be restarted, so a finished worker is replaced by a new thread;
		/// a worker that is still running just keeps looping because acqOn is true again.
		/// </summary>
		public void Start()
		{
			acqOn = true;
			if (threadProcess8960.ThreadState == ThreadState.Unstarted)
				threadProcess8960.Start();
			else if (threadProcess8960.ThreadState == ThreadState.Stopped)
			{	
				threadProcess8960 = new Thread(new ThreadStart(Process8960));
				threadProcess8960.Start();
			}
		}
		/// <summary>
		/// The worker keeps running after this until the queue is empty.
		/// </summary>
		public void Stop()
		{
			acqOn = false;
			timeWhenStop = System.DateTime.Now.Ticks;
		}
		/// <summary>
		/// Returns false when ended. IfNotAdded rejects a command when a queued one has the same
		/// name and byte-equal command bytes. Replace overwrites only the command bytes of the
		/// first queued command with the same name, keeping its place in the queue. Always appends.
		/// For example, queuing DisableWatchDog8960 twice with IfNotAdded returns false the second
		/// time.
		/// </summary>
		public bool AddCommand8960(BraviBexCommand cmd, RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.PoolAdding poolAdding)
		{
			lock (thisLock)
			{
				if (!ended)
				{
					switch (poolAdding)
					{
						case RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.PoolAdding.IfNotAdded:
							for (int i = 0; i < commands8960.Count; i++) 
								if (((IsEqual(((BraviBexCommand) commands8960[i]).command, cmd.command))
									 && (((BraviBexCommand)commands8960[i]).name == cmd.name))) return false;
							commands8960.Add(cmd);
							break;
						case RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.PoolAdding.Replace:
							for (int i = 0; i < commands8960.Count; i++) 
								if (((BraviBexCommand)commands8960[i]).name == cmd.name) 
								{
									((BraviBexCommand)commands8960[i]).command = cmd.command;
									return true;
								}
							commands8960.Add(cmd);
							break;
						case RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.PoolAdding.Always:
							commands8960.Add(cmd);
							break;

					}
					return true;
				}
				return false;
			}
		}
		public void GetFirmwareVersion(int model, ref int version)
		{
			// Stays 0 for the simulator or when no device exists.
			version = 0;
			if (acq8960 != null && acq8960.GetType() != typeof(LVDacEmsPtsSimulator))
				version = ((LVDacEmsPtsAcq)acq8960).GetFirmwareVersion();
		}
		public string GetModuleSerialNumber()
		{
			return serialNumber;
		}
		/// <summary>
		/// Reads from the device first; for the simulator or no device the ref arguments are left
		/// unchanged.
		/// </summary>
		public void Get8960LangAndUnits(ref byte language, ref byte units, ref byte nScale, ref byte control)
		{
			if (acq8960 != null && acq8960.GetType() != typeof(LVDacEmsPtsSimulator))
			{
				((LVDacEmsPtsAcq)acq8960).Read8960LangAndUnits();
				language = (byte)((LVDacEmsPtsAcq)acq8960).Get8960Language();
				units = (byte)((LVDacEmsPtsAcq)acq8960).Get8960Units();
				nScale = (byte)((LVDacEmsPtsAcq)acq8960).Get8960nScale();
				control = (byte)((LVDacEmsPtsAcq)acq8960).Get8960Control();
			}
		}
		/// <summary>
		/// Returns false and leaves the flags unchanged for the simulator or when no device exists.
		/// </summary>
		public bool Get8960CalibrationState(ref bool calibrated, ref bool compensated, ref bool speedCalibrated)
		{
			bool result = false;
			if (acq8960 != null && acq8960.GetType() != typeof(LVDacEmsPtsSimulator))
			{
				result = ((LVDacEmsPtsAcq)acq8960).Get8960CalibrationState(ref calibrated, ref compensated, ref speedCalibrated);
			}
			return result;
		}
		public void SendCustomCmd()
		{
			if (acq8960 != null && acq8960.GetType() != typeof(LVDacEmsPtsSimulator))
			{
				((LVDacEmsPtsAcq)acq8960).SendCustomCmd();
			}
		}
		public void UpdateFirmwareAuto8960()
		{
			if (acq8960.GetType() != typeof(LVDacEmsPtsSimulator))
			{
				((LVDacEmsPtsAcq)acq8960).UpdateFirmwareAuto8960();
			}
		}
		public byte Get8960FormFactor()
		{
			byte result = 0;
			if (acq8960.GetType() != typeof(LVDacEmsPtsSimulator))
			{
				result = ((LVDacEmsPtsAcq)acq8960).Get8960FormFactor();
			}
			return result;
		}
		public int Get8960RevisionBoard()
		{
			int result = 0;
			if (acq8960.GetType() != typeof(LVDacEmsPtsSimulator))
			{
				result = ((LVDacEmsPtsAcq)acq8960).Get8960RevisionBoard();
			}
			return result;
		}

		/// <summary>
		/// Acts only on the simulator; for a real device the call does nothing.
		/// </summary>
		public void SetSourceLoadSwitch(int state)
		{
			if (acq8960 != null && acq8960.GetType() == typeof(LVDacEmsPtsSimulator))
				((LVDacEmsPtsSimulator)acq8960).InitSourceLoadSwitch(state);
		}
		public void SetEndSweep(bool state)
		{
			endSweep = state;
		}
		#endregion

		#region	public properties
		public int Module8960Index
		{
			get { return module8960Index; }
			set { module8960Index = value; }
		}
		/// <summary>
		/// When acquisition has been stopped for more than 10 s, reports DECONNECTION_8960 unless
		/// the stored error is already DECONNECTED. Ticks divided by 1E7 give seconds: a stop 12 s
		/// ago is 1.2e8 ticks, 12 &gt; 10. The stored errorType8960 is not changed.
		/// </summary>
		public RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.ErrorType GetErrorType8960()
		{
			RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.ErrorType error = errorType8960;
			//Conditions to detect deconnection when accquisition stop
			if (acqOn == false) 
			{
				if ((((System.DateTime.Now.Ticks - timeWhenStop)/1E7 > 10)
					&& (error != RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.ErrorType.DECONNECTED)))
					error = RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.ErrorType.DECONNECTION_8960;
			}
			return error;
		}
		public void SetErrorType8960(RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.ErrorType error) 
		{
			errorType8960 = error;
			// A RECONNECTION restarts the 10-second window used by GetErrorType8960.
			if (error == RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.ErrorType.RECONNECTION)
				timeWhenStop = System.DateTime.Now.Ticks;
		}
		public void SetConnectionMode(ModuleConnectionMode mode) { connectionMode = mode; }
		public void DeleteModule8960()
		{
			if (Acq8960 != null)
			{
				Acq8960.Dispose();
				acq8960 = null;
			}
		}
		public ModuleConnectionMode GetConnectionMode() { return connectionMode; }

		/// <summary>
		/// In simulation mode the index is ignored; with index -1 and no simulation acq8960 stays
		/// as it was. An exception from opening the device or reading its id returns false.
		/// </summary>
		public bool InitModule8960()
		{
			uint [] id = new uint [3] {0,0,0};
			
			// The simulator is created with the current index even when it is -1.
			if (connectionMode == ModuleConnectionMode.Simulation)
				acq8960 = new LVDacEmsPtsSimulator(module8960Index);
			else if (module8960Index != -1)
			{
				try
				{
					acq8960 = new LVDacEmsPtsAcq(RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.Module.Module8960, module8960Index);
					id = ((LVDacEmsPtsAcq)acq8960).GetDeviceId();
					deviceId[0] = id[0];
					deviceId[1] = id[1];
					deviceId[2] = id[2];
					// Validation runs after the id has been copied into deviceId, so deviceId
					// holds the id even when this fails.
					if (!((LVDacEmsPtsAcq) acq8960).ValidateDeviceId())
					{
						MessageBox.Show(BraviBex8960.ParseString8960(RaltaLia.GarmeTec.Acq.Resources.Translation.Strings.DeviceId8960FailedDlgText),
							RaltaLia.GarmeTec.Acq.Resources.Translation.Strings.DeviceIdFailedDlgTitle, MessageBoxButtons.OK);
						return false;
					}
				}
				catch
				{
					return false;
				}
			}
			// The serial number is read from whichever device exists, simulator included.
			BraviBexFunctionality functionality = new BraviBexFunctionality();
			if (acq8960 != null)
			{
				acq8960.GetModuleSerialNumber(ref functionality.serialNumber);
				serialNumber = functionality.ExtractSerialNumber();
			}
			return true;
		}
		public void DisableWatchDog8960()
		{
			BraviBexCommand cmd = new BraviBexCommand();
			cmd.name = RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.Commands.DisableWatchDog8960;
			cmd.command = new byte [1];
			cmd.command [0] = 0x19;
			// Length 0 means the worker writes this command and expects no reply.
			cmd.length = 0;
			cmd.module = BraviBexGlobal.Module.Module8960;
			this.AddCommand8960(cmd, RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.PoolAdding.IfNotAdded);
		}
		#endregion
		
		#region private proccess
		/// <summary>
		/// Each pass either handles the pending reply of the last command or takes the head of the
		/// queue, then sleeps 10 ms. The loop ends only when acquisition is off and the queue is
		/// empty.
		/// </summary>
		private void Process8960()
		{
			int currentCommand = -1;
			RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.Module module = RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.Module.Module8960;
			int module8960Index_temp = module8960Index;
			bool state = true;

			BraviBexCommand cmd;
			int i = 0;
			waiting8960Bytes = 0;
            while ((acqOn) || (commands8960.Count > 0))
			{
				if (waiting8960Bytes > 0)
				{
					if (module == RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.Module.Module8960)
					{
						state = ProcessCommand8960(currentCommand, ref waiting8960Bytes);
						// Index is refreshed so that a reconnection uses the current module index.
						module8960Index_temp = module8960Index;
						//conditions de deconnexion
						if (!state) 
						{
							nb8960Deconnection++;
							CheckConnection8960(module8960Index_temp);
						}
					}			
				}
				else //get a command
				{
					bool connected = false;
					lock (thisLock)
					{
						if (commands8960.Count > 0)
						{
							// The worker always takes index 0, so the queue runs in order of
							// arrival.
							i = 0;
							if (i < commands8960.Count)
							{
								//get info in cmd
								cmd = (BraviBexCommand) commands8960[i];
								currentCommand = (int) cmd.name;
								// The reply is not read here; the next pass sees waiting8960Bytes
								// > 0 and reads it.
								waiting8960Bytes = cmd.length;
								module = cmd.module;

								if (module == RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.Module.Module8960)
								{
									module8960Index_temp = module8960Index;
									if (acq8960 != null)
										state = acq8960.WriteAcq(cmd);
									// A failed write keeps the command at the head of the queue
									// and asks for a reconnection. A failed CloseLVDAM is neither
									// counted nor kept.
									if ((state == false) && (cmd.name != RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.Commands.CloseLVDAM))
									{
										//Connection conditions
										nb8960Deconnection++;
										connected = true;
									}
									else commands8960.RemoveAt(i);
								}
								// CloseLVDAM empties the whole queue after its write, even a
								// failed one, and cancels the reconnection.
								if (cmd.name == RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.Commands.CloseLVDAM)
								{
									connected = false;
									commands8960.Clear();
								}
							}
						}
					}
					// Reconnection runs after the lock is released; Reconnect8960 takes the lock
					// itself.
					if (connected)
					{
						CheckConnection8960(module8960Index_temp);
					}
				}
				Thread.Sleep(10);
			}
		}
		/// <summary>
		/// Commands with no handler set the pending count to 0 and return true, so their reply is
		/// skipped and no disconnection is counted.
		/// </summary>
		private bool ProcessCommand8960(int commandNo, ref int waitingBytes)
		{
			bool result = true;
					
			switch (commandNo)
			{
				case (int) RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.Commands.Ask8960Data:
					result = Process8960Data(ref waitingBytes);
					break;
				case (int) RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.Commands.Ask8960Switch:
					result = Process8960Switch(ref waitingBytes);
					break;
				case (int) RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.Commands.Ask8960Speed:
					result = Process8960Speed(ref waitingBytes);
					break;
				case (int) RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.Commands.Ask8960Irradiance:
					result = Process8960Irradiance(ref waitingBytes);
					break;
				case (int) RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.Commands.Ask8960SpeedsForInertia:
					result = Process8960ValuesForInertia(ref waitingBytes);
					break;
				case (int) RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.Commands.Ask8960kVrpm:
					result = Process8960ValuesForkVrpmFactor(ref waitingBytes);
					break;
				default: waitingBytes = 0; break;
			}
			return result;
		}
		private bool Process8960Data(ref int nbBytes)
		{
			byte [] temp = new byte [28];
			float [] data = new float [9];
			bool result = false;

			// The pending count is cleared before the read, so a failed reply is never read again.
			nbBytes = 0;
			if ((acq8960 != null) && (acq8960.ReadAcq(28, temp, 129)))
			{
				_8960Controller.ConvertData(temp, data);
				if (endSweep)
				{
					data [0] += 4;
					endSweep = false;
				}
				Transfer8960Event(data);
				result = true;
			}
			return result;
		}
		private bool Process8960Switch(ref int nbBytes)
		{
			byte [] temp = new byte [28];
			float [] data = new float [9];
			bool result = false;

			nbBytes = 0;
			if ((acq8960 != null) && (acq8960.ReadAcq(28, temp, 129)))
			{
				_8960Controller.ConvertData(temp, data);
				// Switch samples add 2, and 4 more at end of sweep: a converted first value of 1
				// reaches listeners as 7.
				data [0] += 2;
				if (endSweep)
				{
					data [0] += 4;
					endSweep = false;
				}
				Transfer8960Event(data);
				result = true;
			}
			return result;
		}
		private bool Process8960Speed(ref int nbBytes)
		{
			byte [] temp = new byte [28];
			float [] data = new float [9];
			bool result = false;

			nbBytes = 0;
			if ((acq8960 != null) && (acq8960.ReadAcq(28, temp, 129)))
			{
				// No event is raised; the only effect is what ConvertData does with the bytes.
				_8960Controller.ConvertData(temp, data);
				result = true;
			}
			return result;
		}
		private bool Process8960Irradiance(ref int nbBytes)
		{
			byte [] temp = new byte [28];
			float [] data = new float [9];
			bool result = false;

			nbBytes = 0;
			if ((acq8960 != null) && (acq8960.ReadAcq(28, temp, 129)))
			{
				_8960Controller.ConvertData(temp, data);
				result = true;
			}
			return result;
		}
		private bool Process8960ValuesForInertia(ref int nbBytes)
		{
			byte [] temp = new byte [8];
			bool result = false;

			nbBytes = 0;
			if ((acq8960 != null) && (acq8960.ReadAcq(8, temp, 132)))
			{
				_8960Controller.ConvertValuesForInertia(temp);
				result = true;
			}
			return result;
		}
		private bool Process8960ValuesForkVrpmFactor(ref int nbBytes)
		{
			byte [] temp = new byte [8];
			bool result = false;

			nbBytes = 0;
			// Reads a 2-byte reply into the 8-byte buffer; the other bytes stay zero.
			if ((acq8960 != null) && (acq8960.ReadAcq(2, temp, 132)))
			{
				_8960Controller.ConvertValuesForkVrmp(temp);
				result = true;
			}
			return result;
		}
		/// <summary>
		/// Waits 0.5 s, then, holding thisLock, disposes the device, waits 2 s, drops the pending
		/// reply and every queued command, and opens a new device. AddCommand8960 callers block
		/// during these waits. A firmware version of 0 counts as still disconnected and starts
		/// another check, which repeats until a version is read or acquisition stops. Exceptions
		/// are ignored, and NO_ERROR is returned in every case.
		/// </summary>
		private RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.ErrorType Reconnect8960(int moduleIndex)
		{
			try
			{
				Thread.Sleep(500);

				bool disconnected = false;
				lock (thisLock)
				{
					_8960Controller.SetReconnectedState(false);
					if (acq8960 != null) acq8960.Dispose();
					Thread.Sleep(2000);
					waiting8960Bytes = 0;
					commands8960.Clear();
					acq8960 = new LVDacEmsPtsAcq(RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.Module.Module8960, moduleIndex);
					if (((LVDacEmsPtsAcq)acq8960).GetFirmwareVersion() == 0)
					{
						disconnected = true;
					}
					else
					{
						_8960Controller.Start8960();

						_8960Controller.SetReconnectedState(true);
						_8960Controller.Update8960OpStatus();
						_8960Controller.SetInit8960();
						_8960Controller.ResetValues();
						// Friction tables are sent again only while the load switch is on; A5 gets
						// one table, other form factors also get the CCW table.
						if (_8960Controller.GetLoadSwitch())
						{
							if (formFactor == BraviBexGlobal.FormFactor.A5)
								_8960Controller.SendFrictionTable();
							else
							{
								_8960Controller.SendFrictionTable();
								_8960Controller.SendFrictionTableCCW();
							}
						}
					}
				}
				if (disconnected == true)
					CheckConnection8960(moduleIndex);
			}
			catch
			{
			}
			return RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.ErrorType.NO_ERROR;
		}
		//
		//CheckConnection
		private void CheckConnection8960(int moduleIndex)
		{
			//if acquisition is stopped, clear commands
			if (acqOn == false) 
			{
				commands8960.Clear();
			}
			else
				errorType8960 = Reconnect8960(moduleIndex);
		}
		#endregion
		
		//virtual buffer
		private void WriteBuffer(byte[] tempbuffer, RaltaLia.Acq.LVAcqDataType dataType)
		{
			// Copies the whole array into every buffer registered for the type; nothing happens
			// when none is found.
			System.Collections.ArrayList buffers = virtualBuffer.FindBuffers((int)dataType);
			if (buffers != null)
			{
				for (int n = 0 ; n < buffers.Count ; n++)
				{
					((RaltaLia.Acq.LVAcqDataBuffer)buffers[n]).Write(tempbuffer, 0, tempbuffer.Length);
				}
			}
		}
		/// <summary>
		/// False when either array is null or their lengths differ; two null arrays are not equal.
		/// </summary>
		private bool IsEqual(byte [] a, byte [] b)
		{
			if ((a != null) && (b != null) && (a.GetLength(0) == b.GetLength(0)))
			{
				uint u;
				for (u = 0; u < a.GetLength(0); u++) 
					if (a [u] != b [u]) return false;
				return true;
			}
			return false;
		}
		

		#region events
		/// <summary>
		/// Raised on the worker thread, so handlers do not run on the UI thread.
		/// </summary>
		public event RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.Transfer8960Handler Transfer8960Event;
		#endregion
	}
}
