using RaltaLia.GarmeTec.PrivoTia;

namespace RaltaLia.GarmeTec.Acq
{
	/// <summary>
	/// One queued request to a module: its name, the bytes sent, the number of reply bytes
	/// expected (0 for none) and the module. A class, so that a queue can replace the bytes of a
	/// queued command in place.
	/// </summary>
	internal class BraviBexCommand
	{
		public BraviBexGlobal.Commands name;
		public byte[] command;
		public int length;
		public BraviBexGlobal.Module module;
	}
}
