namespace RaltaLia.GarmeTec.PrivoTia
{
	/// <summary>
	/// Packages of a module 9063, from the feature numbers its keys unlock (-1 for none). No
	/// package is active without its key.
	/// </summary>
	internal class Module9063Packages
	{
		/// <summary>
		/// Feature number of the static VAR compensator package.
		/// </summary>
		public const int FEATURE_SVC = 9;

		/// <summary>
		/// The SVC functions the package brings.
		/// </summary>
		public static readonly BraviBexSvc.FunctionType[] SVCPack = { BraviBexSvc.FunctionType.StaticVarCompensator };

		private bool svcActive;

		public Module9063Packages(int[] features)
		{
			if (features != null)
			{
				foreach (int feature in features)
				{
					if (feature == FEATURE_SVC)
						svcActive = true;
				}
			}
		}

		public bool SVCActive { get { return svcActive; } }
	}
}
