using System;
using System.IO.Ports;
using RaltaLia.BraviBexDaiComm;
using RaltaLia.GarmeTec.PrivoTia;

namespace RaltaLia.GarmeTec.Acq
{
	/// <summary>
	/// The link to a real module: the 9063 and 8960 through the native USB driver (AcqWrapped),
	/// the 8540 through a serial port. A command is sent as its bytes; a failed transfer
	/// returns false and the receivers then reconnect.
	/// </summary>
	internal class LVDacEmsPtsAcq : LVDacEmsPtsServer
	{
		private const int TIMEOUT = 1000;

		private AcqWrapped driver;
		private SerialPort port8540;
		private byte[] langAndUnits8960 = new byte[4];

		public LVDacEmsPtsAcq(BraviBexGlobal.Module module, int index)
			: base(module, index)
		{
			if (module != BraviBexGlobal.Module.Module8540)
				driver = new AcqWrapped((int)module, index, TIMEOUT);
		}

		public override int Connect(BraviBexGlobal.Module module, int index)
		{
			Dispose();
			this.module = module;
			moduleIndex = index;
			driver = new AcqWrapped((int)module, index, TIMEOUT);
			return driver.GetModuleValid() ? 0 : -1;
		}

		public override void Dispose()
		{
			if (driver != null)
			{
				driver.Dispose();
				driver = null;
			}
			if (port8540 != null)
			{
				port8540.Close();
				port8540 = null;
			}
		}

		public override bool WriteAcq(BraviBexCommand cmd)
		{
			byte[] data = cmd.command ?? new byte[0];
			if (module == BraviBexGlobal.Module.Module8540)
			{
				// The drive takes the command number followed by its payload.
				if (port8540 == null || !port8540.IsOpen)
					return false;
				try
				{
					byte[] frame = new byte[data.Length + 1];
					frame[0] = (byte)cmd.name;
					data.CopyTo(frame, 1);
					port8540.Write(frame, 0, frame.Length);
					return true;
				}
				catch
				{
					return false;
				}
			}
			return driver != null && driver.Write(data, data.Length);
		}

		public override bool ReadAcq(int nbBytes, byte[] buffer, int endPoint)
		{
			if (module == BraviBexGlobal.Module.Module8540)
			{
				if (port8540 == null || !port8540.IsOpen)
					return false;
				try
				{
					int read = 0;
					while (read < nbBytes)
						read += port8540.Read(buffer, read, nbBytes - read);
					return true;
				}
				catch
				{
					return false;
				}
			}
			return driver != null && driver.Read(buffer, nbBytes, endPoint);
		}

		public override void GetModuleSerialNumber(ref string serialNumber)
		{
			if (driver != null)
				driver.GetModuleSerialNumber(ref serialNumber);
		}

		/// <summary>
		/// The three words of the module's identifier (zeros when it cannot be read).
		/// </summary>
		public uint[] GetDeviceId()
		{
			uint[] id = new uint[3];
			if (driver != null)
				driver.GetDeviceId(id);
			return id;
		}

		public bool ValidateDeviceId()
		{
			uint[] id = new uint[3];
			return driver != null && driver.GetDeviceId(id) && (id[0] != 0 || id[1] != 0 || id[2] != 0);
		}

		public int GetFirmwareVersion()
		{
			if (driver == null)
				return 0;
			if (module == BraviBexGlobal.Module.Module9063)
				driver.ReadFirmwareVersion(5, 16, 129);
			else
				driver.ReadFirmwareVersion(3, 2, 131);
			return (int)driver.GetFirmwareVersion();
		}

		public byte Get9063FormFactor()
		{
			return driver == null ? (byte)0 : driver.Get9063FormFactor(17);
		}

		public byte Get8960FormFactor()
		{
			return driver == null ? (byte)0 : driver.Get8960FormFactor(21);
		}

		/// <summary>
		/// The board revision is the high byte of the firmware version.
		/// </summary>
		public int Get9063RevisionBoard()
		{
			return GetFirmwareVersion() >> 8;
		}

		public int Get8960RevisionBoard()
		{
			return GetFirmwareVersion() >> 8;
		}

		/// <summary>
		/// The firmware is updated by the module's own loader; the driver offers no update here.
		/// </summary>
		public void UpdateFirmwareAuto9063()
		{
		}

		public void UpdateFirmwareAuto8960()
		{
		}

		public void SetPortCom8540(int portCom)
		{
			try
			{
				if (port8540 != null)
					port8540.Close();
				port8540 = new SerialPort("COM" + portCom, 9600, Parity.None, 8, StopBits.One);
				port8540.ReadTimeout = TIMEOUT;
				port8540.Open();
			}
			catch
			{
				port8540 = null;
			}
		}

		/// <summary>
		/// Reads the language, units, scale and control bytes of the 8960 front panel.
		/// </summary>
		public bool Read8960LangAndUnits()
		{
			BraviBexCommand cmd = new BraviBexCommand();
			cmd.name = BraviBexGlobal.Commands.Set8960LanguageAndUnits;
			cmd.command = new byte[] { 0x1a };
			cmd.module = module;
			return WriteAcq(cmd) && ReadAcq(4, langAndUnits8960, 131);
		}

		public int Get8960Language() { return langAndUnits8960[0]; }
		public int Get8960Units() { return langAndUnits8960[1]; }
		public int Get8960nScale() { return langAndUnits8960[2]; }
		public int Get8960Control() { return langAndUnits8960[3]; }

		/// <summary>
		/// Bit 0 calibrated, bit 1 friction compensated, bit 2 speed calibrated.
		/// </summary>
		public bool Get8960CalibrationState(ref bool calibrated, ref bool compensated, ref bool speedCalibrated)
		{
			BraviBexCommand cmd = new BraviBexCommand();
			cmd.name = BraviBexGlobal.Commands.Start8960;
			cmd.command = new byte[] { 0x1b };
			cmd.module = module;
			byte[] state = new byte[1];
			if (!(WriteAcq(cmd) && ReadAcq(1, state, 131)))
				return false;
			calibrated = (state[0] & 0x01) != 0;
			compensated = (state[0] & 0x02) != 0;
			speedCalibrated = (state[0] & 0x04) != 0;
			return true;
		}

		public void SendCustomCmd()
		{
		}
	}
}
