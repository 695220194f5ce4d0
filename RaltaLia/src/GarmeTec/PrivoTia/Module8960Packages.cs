using System.Collections.Generic;
using RaltaLia.GarmeTec.Acq;

namespace RaltaLia.GarmeTec.PrivoTia
{
	/// <summary>
	/// Packages of a module 8960, from the feature numbers its keys unlock (bit n of the flags
	/// for feature n). No package is active without its key.
	/// </summary>
	internal class Module8960Packages
	{
		/// <summary>
		/// Feature number of the SDK package (LV8960EntryPoint).
		/// </summary>
		public const int FEATURE_SDK = 6;

		private int flags;

		public Module8960Packages(int flags)
		{
			this.flags = flags;
		}

		public bool SDKActive { get { return (flags & (1 << FEATURE_SDK)) != 0; } }

		/// <summary>
		/// One entry per module listed by ModuleFunctionality, in the same order.
		/// </summary>
		public static List<Module8960Packages> GetPackages(List<BraviBexFunctionality> functionalities)
		{
			List<Module8960Packages> list = new List<Module8960Packages>();
			foreach (BraviBexFunctionality func in functionalities)
			{
				int mask = 0;
				foreach (int feature in func.functionality)
				{
					if (feature >= 0 && feature < 32)
						mask |= 1 << feature;
				}
				list.Add(new Module8960Packages(mask));
			}
			return list;
		}
	}
}
