using System;
using RaltaLia;

namespace RaltaLia.Instruments.LVGraph
{
	/// <summary>
	/// Module of the graph instrument: holds the graph settings and the module form. It has no
	/// acquisition of its own; the data table hands it the columns to plot through the form proxy.
	/// </summary>
	public class LVGraphModule : LVModule
	{
		/// <summary>
		/// The settings are created before the form, whose panels read them once the LVGraph app
		/// built on this module exists.
		/// </summary>
		public LVGraphModule(IntPtr hParent) : base()
		{
			mSettings = new LVGraphSettings();
			Controls.Add(new LVGraphModuleForm(hParent));
		}

		/// <summary>
		/// The modular start (LVModularApp) creates the module it is given by its type alone.
		/// </summary>
		public LVGraphModule() : this(IntPtr.Zero)
		{
		}

		public override void StartInstrument(Type instrument)
		{
		}

		protected override void InitializeAcq()
		{
		}

		protected override void InitRemotingRelationship(Type[] types, string knownInstrumentName, string channelUri)
		{
		}

		protected override void OnInstrumentClosing(LVInstrumentEventArgs e)
		{
		}

		protected override void OnInstrumentLoaded(LVInstrumentEventArgs e)
		{
		}
	}
}
