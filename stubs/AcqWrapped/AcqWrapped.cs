// Stand-in for the native USB driver RaltaLia.BraviBexDaiComm.AcqWrapped (not available here).
// It finds no module: a handle is valid only for a module listed in Plugged (its type, serial
// number and stored keys), which is empty unless a caller lists one. It carries no traffic, so
// reads and writes fail.
using System.Collections.Generic;

namespace RaltaLia.BraviBexDaiComm
{
	internal class AcqWrapped
	{
		/// <summary>
		/// A module on the bus, as the driver reports it.
		/// </summary>
		internal class Module
		{
			public int Type;
			public string SerialNumber = "";
			public uint[] Keys = new uint[32];
		}

		/// <summary>
		/// The modules on the bus; empty, so no module is found.
		/// </summary>
		internal static readonly List<Module> Plugged = new List<Module>();

		private Module module;

		public AcqWrapped(int moduleType, int index, int timeout)
		{
			int n = 0;
			lock (Plugged)
			{
				foreach (Module m in Plugged)
				{
					if (m.Type == moduleType && n++ == index)
						module = m;
				}
			}
		}

		public bool GetModuleValid()
		{
			return module != null;
		}

		public bool GetFunctionality(uint[] keys, int moduleId)
		{
			if (module == null)
				return false;
			module.Keys.CopyTo(keys, 0);
			return true;
		}

		public void GetModuleSerialNumber(ref string serialNumber)
		{
			if (module != null)
				serialNumber = module.SerialNumber;
		}

		public bool GetDeviceId(uint[] id)
		{
			return false;
		}

		public bool ReadFirmwareVersion(int command, int length, int endPoint)
		{
			return false;
		}

		public uint GetFirmwareVersion()
		{
			return 0;
		}

		public byte Get9063FormFactor(int command)
		{
			return 0;
		}

		public byte Get8960FormFactor(int command)
		{
			return 0;
		}

		public bool Write(byte[] data, int length)
		{
			return false;
		}

		public bool Read(byte[] buffer, int length, int endPoint)
		{
			return false;
		}

		public void Dispose()
		{
			module = null;
		}
	}
}
