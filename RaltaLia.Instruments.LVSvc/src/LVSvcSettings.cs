/*
 * Holds the editable SVC settings of one module, shows them as property-grid properties, and
 * pushes each change to the module through an IEmsDaiController. The constructor hooks
 * OnSettingsChanged to each listed setting. Each change is first written by WriteSetting and may
 * then reset dependent settings, re-check input ranges in UpdateInputRange and refresh visibility
 * in UpdateInterface. SetModule9063Index must run before writes reach the controller, while
 * SetInputRange and SetACNetwork fill the cached ranges and network that the range check, the
 * reference limits and the metering frequency read. GetOpcData copies knob limits, units and
 * values into an OPC data object.
 */
using System;
using System.ComponentModel;
using RaltaLia.Settings;
using RaltaLia.Instruments.LVSvc.Resources.Translation;
using BraviBexSvcConstant = RaltaLia.GarmeTec.PrivoTia.BraviBexSvc;

namespace RaltaLia.Instruments.LVSvc
{
	/// <summary>
	/// Summary description for LVSvcSettings.
	/// </summary>
	public class LVSvcSettings : Setting
	{
		/// <summary>
		/// Defines the order in which is selected the settings for the function.
		/// </summary>
		public const int FunctionSelectionOrder	= 2;
		/// <summary>
		/// Defines the order in which are configured the settings for the function.
		/// </summary>
		public const int FunctionSettingsOrder = 1;

		/// <summary>
		/// Backing fields start at the same values as the DefaultValue attributes on their
		/// properties: 180 for the angle, 120 for the reference, 1 for Kp and 4 for Ki.
		/// </summary>
		private float					firingAngle									= 180;
		private float					svcReference								= 120;
		private float					kp											= 1;
		private float					ki											= 4;

		/// <summary>
		/// Form that owns these settings; it is the owner of the warning boxes, supplies the
		/// start/stop button of its graphic panel and raises errors.
		/// </summary>
		private LVSvcModuleForm			moduleForm;
		private RaltaLia.GarmeTec.PrivoTia.BraviBexSvc.FunctionType						svcType;
		private RaltaLia.GarmeTec.PrivoTia.BraviBexSvc.FiringAngleControlEnum			firingAngleControl;
		private StartStopStatus			startStop;
		/// <summary>
		/// Set when the start state, control mode or SVC type changes; UpdateInputRange clears it
		/// once it has warned or sent a range request, so an unsuitable range is reported once per
		/// change rather than on every check.
		/// </summary>
		private bool					fctChanged									= false;
		/// <summary>
		/// Position of this module in the EMS box; SetInputRange and SetDAIOpened act only on calls
		/// that carry this same index.
		/// </summary>
		private int						module9063Index;
		/// <summary>
		/// Cached network from SetACNetwork; it picks the SVCReference limits and defaults, the
		/// reference help text and the metering base frequency.
		/// </summary>
		private RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.ACNetwork						acNetwork;
		private RaltaLia.GarmeTec.PrivoTia.BraviBexSvc.CtrlModeSVC						ctrlModeSVC;
		private RaltaLia.GarmeTec.PrivoTia.BraviBexSvc.TscControlEnum					tscControl;
		private RaltaLia.GarmeTec.PrivoTia.BraviBexSvc.TscState						tsc1;
		private RaltaLia.GarmeTec.PrivoTia.BraviBexSvc.TscState						tsc2;
		private float					phaseAdjuster								= 0;
		/// <summary>
		/// True only while the DAI is open on this module; range problems then ask the user before
		/// requesting new ranges instead of requesting them directly.
		/// </summary>
		private bool					daiOpened									= false;
		/// <summary>
		/// Controller that WriteSetting calls for every write; it is assigned only by
		/// SetModule9063Index.
		/// </summary>
		private RaltaLia.GarmeTec.PrivoTia.IEmsDaiController				moduleEms;

		// For module initialization
		private RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.InputRangeE					rangeTmpE3;
		/// <summary>
		/// Last input ranges stored by SetInputRange for this module; UpdateInputRange compares
		/// them with what the current type and control mode require.
		/// </summary>
		private RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.InputRangeI					rangeTmpI3;
		private RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.InputRangeE					rangeTmpE4;
		private RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.InputRangeI					rangeTmpI4;

		/// <summary>
		/// Creates the settings and listens to their changes.
		/// </summary>
		/// <param name="form">The module form.</param>
		public LVSvcSettings(LVSvcModuleForm form)
		{
			// Each registration below routes changes of one setting to OnSettingsChanged, which
			// writes it to the module and applies its side effects; a setting left off this list
			// would not reach that handler.
			moduleForm = form;
			this["SvcType"].SettingsChanged+=new SettingsHandler(this.OnSettingsChanged);
			this["StartStop"].SettingsChanged+=new SettingsHandler(this.OnSettingsChanged);
			this["FiringAngleControl"].SettingsChanged+=new SettingsHandler(this.OnSettingsChanged);
			this["FiringAngle"].SettingsChanged+=new SettingsHandler(this.OnSettingsChanged);
			this["CtrlModeSVC"].SettingsChanged+=new SettingsHandler(this.OnSettingsChanged);
			this["TscControl"].SettingsChanged+=new SettingsHandler(this.OnSettingsChanged);
			this["Tsc1"].SettingsChanged+=new SettingsHandler(this.OnSettingsChanged);
			this["Tsc2"].SettingsChanged+=new SettingsHandler(this.OnSettingsChanged);
			this["SVCReference"].SettingsChanged+=new SettingsHandler(this.OnSettingsChanged);
			this["Kp"].SettingsChanged+=new SettingsHandler(this.OnSettingsChanged);
			this["Ki"].SettingsChanged+=new SettingsHandler(this.OnSettingsChanged);
			this["PhaseAdjuster"].SettingsChanged+=new SettingsHandler(this.OnSettingsChanged);
		}

		/// <summary>
		/// SVC Function.
		/// </summary>
		[Translation("RaltaLia.Instruments.LVSvc.Resources.Translation.Strings", 2, "LKEY_124", "LKEY_123", "")]
		[Browsable(true),ReadOnly(false)]
		[DefaultValue(RaltaLia.GarmeTec.PrivoTia.BraviBexSvc.FunctionType.StaticVarCompensator)]
		[Localizable(true),TypeConverter(typeof(EnumerationConverter))]
		public RaltaLia.GarmeTec.PrivoTia.BraviBexSvc.FunctionType SvcType
		{
			// Chosen from the values SetPackages allows; a change stops the function, resets the
			// firing angle and, for enum value 0, loads the whole manual setup.
			get { return svcType; }
			set { svcType = value; }
		}
		/// <summary>
		/// Control Mode for SVC function.
		/// </summary>
		[Translation("RaltaLia.Instruments.LVSvc.Resources.Translation.Strings", 1, "LKEY_125", "SVCControlModeSVC", "")]
		[Browsable(true),ReadOnly(false)]
		[DefaultValue(RaltaLia.GarmeTec.PrivoTia.BraviBexSvc.CtrlModeSVC.Manual)]
		[Localizable(true),TypeConverter(typeof(EnumerationConverter))]
		public RaltaLia.GarmeTec.PrivoTia.BraviBexSvc.CtrlModeSVC CtrlModeSVC
		{
			// Decides which settings UpdateInterface shows and which input ranges UpdateInputRange
			// demands before Start is allowed.
			get { return ctrlModeSVC; }
			set { ctrlModeSVC = value; }
		}

		/// <summary>
		/// Firing Angle Control Mode.
		/// </summary>
		[Translation("RaltaLia.Instruments.LVSvc.Resources.Translation.Strings", 1, "LKEY_125", "FiringAngleControl", "")]
		[Browsable(true),ReadOnly(false)]
		[DefaultValue(RaltaLia.GarmeTec.PrivoTia.BraviBexSvc.FiringAngleControlEnum.Knob)]
		[Localizable(true),TypeConverter(typeof(EnumerationConverter))]
		public RaltaLia.GarmeTec.PrivoTia.BraviBexSvc.FiringAngleControlEnum FiringAngleControl
		{
			// Only Knob shows the FiringAngle setting, and only in Manual mode.
			get { return firingAngleControl; }
			set { firingAngleControl = value; }
		}
                
		/// <summary>
		/// SCR Firing Angle.
		/// </summary>
		[Translation("RaltaLia.Instruments.LVSvc.Resources.Translation.Strings", 1, "LKEY_125", "TCRFiringAngle", "")]
		[Browsable(true),ReadOnly(false)]
		[TypeConverter(typeof(FloatTypeConverter))]
		[Step(10.0F, 1.0F)]
		[Validation(typeof(Single), 0f, 180f, "0.0", false)]
		[DefaultValue(180f)]
		[Localizable(true)]
		public float FiringAngle
		{
			// Limited to 0 through 180 by its Validation attribute; GetOpcData reports the
			// setting's Bottom and Up as the knob bounds.
			get { return firingAngle; }
			set { firingAngle = value; }
		}

		/// <summary>
		/// SVC TSC control.
		/// </summary>
		[Translation("RaltaLia.Instruments.LVSvc.Resources.Translation.Strings", 1, "LKEY_125", "SVCTscControl", "")]
		[Browsable(true),ReadOnly(false)]
		[DefaultValue(RaltaLia.GarmeTec.PrivoTia.BraviBexSvc.TscControlEnum.Button)]
		[Localizable(true),TypeConverter(typeof(EnumerationConverter))]
		public RaltaLia.GarmeTec.PrivoTia.BraviBexSvc.TscControlEnum TscControl
		{
			// Only Button shows the Tsc1 and Tsc2 states, and only in Manual mode.
			get { return tscControl; }
			set { tscControl = value; }
		}

		/// <summary>
		/// TSC 1 State.
		/// </summary>
		[Translation("RaltaLia.Instruments.LVSvc.Resources.Translation.Strings", 1, "LKEY_125", "SVCTsc1", "")]
		[Browsable(true),ReadOnly(false)]
		[DefaultValue(RaltaLia.GarmeTec.PrivoTia.BraviBexSvc.TscState.SwitchedOut)]
		[Localizable(true),TypeConverter(typeof(EnumerationConverter))]
		public RaltaLia.GarmeTec.PrivoTia.BraviBexSvc.TscState Tsc1
		{
			// The declared default is SwitchedOut, while a mode or type change and
			// SetSettingsAsDefault set SwitchedIn.
			get { return tsc1; }
			set { tsc1 = value; }
		}

		/// <summary>
		/// TSC 2 State.
		/// </summary>
		[Translation("RaltaLia.Instruments.LVSvc.Resources.Translation.Strings", 1, "LKEY_125", "SVCTsc2", "")]
		[Browsable(true),ReadOnly(false)]
		[DefaultValue(RaltaLia.GarmeTec.PrivoTia.BraviBexSvc.TscState.SwitchedOut)]
		[Localizable(true),TypeConverter(typeof(EnumerationConverter))]
		public RaltaLia.GarmeTec.PrivoTia.BraviBexSvc.TscState Tsc2
		{
			get { return tsc2; }
			set { tsc2 = value; }
		}

		/// <summary>
		/// SVC Voltage Command Function.
		/// </summary>
		[Translation("RaltaLia.Instruments.LVSvc.Resources.Translation.Strings", 1, "LKEY_125", "SVCVoltageCommand", "")]
		[Browsable(true),ReadOnly(false)]
		[TypeConverter(typeof(FloatTypeConverter))]
		[Step(10.0F, 1.0F)]
		[Validation(typeof(Single), 90f, 150f, "0.0", false)]
		[DefaultValue(120f)]
		[Localizable(true)]
		public float SVCReference
		{
			// The Validation range matches the limits SetACNetwork gives Net120_60; SetACNetwork
			// replaces Bottom and Up at run time, for example 160 to 440 with value 220 on the
			// 220/230 networks.
			get { return svcReference; }
			set { svcReference = value; }
		}

		/// <summary>
		/// SVC Kp Function.
		/// </summary>
		[Translation("RaltaLia.Instruments.LVSvc.Resources.Translation.Strings", 1, "LKEY_125", "Kp", "")]
		[Browsable(true),ReadOnly(false)]
		[TypeConverter(typeof(FloatTypeConverter))]
		[Step(0.1F, 0.01F)]
		[Validation(typeof(Single), 0f, 10f, "0.00", false)]
		[DefaultValue(1f)]
		[Localizable(true)]
		public float Kp
		{
			// Shown only outside Manual mode; mode changes set it to 1 for voltage control and 0.5
			// for reactive power control.
			get { return kp; }
			set { kp = value; }
		}

		/// <summary>
		/// SVC Ki Function.
		/// </summary>
		[Translation("RaltaLia.Instruments.LVSvc.Resources.Translation.Strings", 1, "LKEY_125", "Ki", "")]
		[Browsable(true),ReadOnly(false)]
		[TypeConverter(typeof(FloatTypeConverter))]
		[Step(0.1F, 0.01F)]
		[Validation(typeof(Single), 0f, 200f, "0.00", false)]
		[DefaultValue(4f)]
		[Localizable(true)]
		public float Ki
		{
			// Paired with Kp: 4 for voltage control, 6 for reactive power control.
			get { return ki; }
			set { ki = value; }
		}

		/// <summary>
		/// Phase adjuster.
		/// </summary>
		[Translation("RaltaLia.Instruments.LVSvc.Resources.Translation.Strings", 1, "LKEY_125", "PhaseAdjuster", "")]
		[Browsable(true),ReadOnly(false)]
		[TypeConverter(typeof(FloatTypeConverter))]
		[Step(1.0F, 1.0F)]
		[Validation(typeof(Single), -90f, 90f, "0", false)]
		[DefaultValue(0f)]
		[Localizable(true)]
		public float PhaseAdjuster
		{
			// Allowed from -90 to 90 in whole steps; shown only in AutomaticReactivePower mode,
			// and that mode resets it to 0.
			get { return phaseAdjuster; }
			set { phaseAdjuster = value; }
		}

		/// <summary>
		/// Start / Stop processing.
		/// </summary>
		[Translation("RaltaLia.Instruments.LVSvc.Resources.Translation.Strings", 1, "LKEY_125", "LKEY_129", "")]
		[Browsable(true),ReadOnly(false)]
		[DefaultValue(StartStopStatus.Stopped)]
		[Localizable(true),TypeConverter(typeof(EnumerationConverter))]
		public StartStopStatus StartStop
		{
			// Forced back to Stopped and made read-only by UpdateInputRange whenever the cached
			// input ranges do not fit the current type and mode.
			get { return startStop; }
			set { startStop = value; }
		}

		/// <summary>
		/// Setting OPC datas.
		/// </summary>
		public OpcUtil.LVDacEms.DataInstSvc GetOpcData(OpcUtil.LVDacEms.DataInstSvc data)
		{
			// Bounds come from the setting's current Bottom and Up, so after SetACNetwork the
			// command knob reports the network's limits rather than the attribute's.
			data.FiringAngleKnob.Min	= Convert.ToDouble(this["FiringAngle"].Bottom);
			data.FiringAngleKnob.Max	= Convert.ToDouble(this["FiringAngle"].Up);

			string temp					= this["FiringAngle"].DisplayName;
			// Units are the text between the first '(' and the first ')' of the display name: for
			// "Angle (deg)" the '(' is at 6, so first is 7, last is 10 and the substring is "deg".
			// A display name without both brackets gives a negative length, and Substring throws.
			int first					= temp.IndexOf('(')+1;
			int last					= temp.IndexOf(')');
			data.FiringAngleKnob.Units	= temp.Substring(first, last-first);
			data.FiringAngleKnob.Value	= Convert.ToDouble(this["FiringAngle"].Value);

			data.CommandKnob.Min		= Convert.ToDouble(this["SVCReference"].Bottom);
			data.CommandKnob.Max		= Convert.ToDouble(this["SVCReference"].Up);

			temp						= this["SVCReference"].DisplayName;
			first						= temp.IndexOf('(')+1;
			last						= temp.IndexOf(')');
			data.CommandKnob.Units		= temp.Substring(first, last-first);
			data.CommandKnob.Value		= Convert.ToDouble(this["SVCReference"].Value);

			// The switch is on only for Started and false for any other status; the data object
			// passed in is filled and returned.
			data.StartStopSwitch.Value	= ((((StartStopStatus)this["StartStop"].Value)==(StartStopStatus.Started))? true : false);
			return data;
		}

		/// <summary>
		/// Setting FctChanged.
		/// </summary>
		public bool FctChanged
		{set	{fctChanged = value; }}

		#region Update Method

		/// <summary>
		/// Writes a setting on the EMS.
		/// </summary>
		/// <param name="name">The setting name to be written.</param>
		public override void WriteSetting(String name)
		{
			// Without a running LVSvc application nothing is sent, including the refresh cases.
			if( LVSvc.GetApp() == null )
			{
				return;
			}
			RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.ErrorType	errorType			= RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.ErrorType.NO_ERROR;
			// Each case reads the setting's current value, casts it to the controller's type and
			// passes it on; a name with no case sends nothing.
			switch(name)
			{
				case "SvcType":
					moduleEms.SetSvcType((RaltaLia.GarmeTec.PrivoTia.BraviBexSvc.FunctionType)this["SvcType"].Value);
					break;

				case "FiringAngleControl":
					moduleEms.SetSvcFiringAngleControl((RaltaLia.GarmeTec.PrivoTia.BraviBexSvc.FiringAngleControlEnum)this["FiringAngleControl"].Value);
					break;

				case "FiringAngle":
					// Values are unboxed with direct casts, so each setting's Value must hold
					// exactly the property's type, a float for the numeric settings.
					moduleEms.SetSvcFiringAngle((float)this["FiringAngle"].Value);
					break;

				case "StartStop":
					// Power is on only for Started.
					moduleEms.SetSvcPower(((StartStopStatus)this["StartStop"].Value == StartStopStatus.Started) ? true : false);
					break;

				case "CtrlModeSVC":
					moduleEms.SetSvcModeSVC((RaltaLia.GarmeTec.PrivoTia.BraviBexSvc.CtrlModeSVC)this["CtrlModeSVC"].Value);
					break;

				case "TscControl":
					moduleEms.SetSvcTscControl((RaltaLia.GarmeTec.PrivoTia.BraviBexSvc.TscControlEnum)this["TscControl"].Value);
					break;

				case "Tsc1":
					moduleEms.SetSvcTsc1((RaltaLia.GarmeTec.PrivoTia.BraviBexSvc.TscState)this["Tsc1"].Value);
					break;

				case "Tsc2":
					moduleEms.SetSvcTsc2((RaltaLia.GarmeTec.PrivoTia.BraviBexSvc.TscState)this["Tsc2"].Value);
					break;

				case "SVCReference":
					moduleEms.SetSvcReference((float)this["SVCReference"].Value);
					break;

				case "Kp":
					moduleEms.SetSvcKp((float)this["Kp"].Value);
					break;

				case "Ki":
					moduleEms.SetSvcKi((float)this["Ki"].Value);
					break;

				case "PhaseAdjuster":
					moduleEms.SetSvcPhaseAdjuster((float)this["PhaseAdjuster"].Value);
					break;

				case "Refresh":
					// Refresh belongs to no setting; callers pass this name to refresh the SVC
					// data, which is added to the pool only if it is not there yet.
					moduleEms.RefreshSvc(RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.PoolAdding.IfNotAdded);
					break;

				// Channel 0 reads I3, channel 1 reads I4 and channel 2 reads E3 and E4, at 2048
				// samples per input over 8 cycles.
				case "RefreshScadaMeters":
					System.Collections.ArrayList liste1 = new System.Collections.ArrayList();
					liste1.Add(RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.Input.CS3);
					moduleEms.SetMeteringInputs(0, liste1);
					liste1 = new System.Collections.ArrayList();
					liste1.Add(RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.Input.CS4);
					moduleEms.SetMeteringInputs(1, liste1);
					liste1 = new System.Collections.ArrayList();
					liste1.Add(RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.Input.L3);
					liste1.Add(RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.Input.L4);
					moduleEms.SetMeteringInputs(2, liste1);
					moduleEms.SetNbSamplePerInput(2048);
					moduleEms.SetNbCycles(8);
					// The 60 Hz networks set base frequency 60 on index 0 and the 50 Hz networks
					// set 50; any other network value makes no base-frequency call.
					switch (acNetwork)
					{
						case RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.ACNetwork.Net120_60:
						case RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.ACNetwork.Net220_60:
							moduleEms.SetBaseFrequency(0, 60);
							break;
						case RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.ACNetwork.Net230_50:
						case RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.ACNetwork.Net220_50:
						case RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.ACNetwork.Net240_50:
							moduleEms.SetBaseFrequency(0, 50);
							break;
					}
					// Acquisition is started without the input check, since these meters read the SVC's
					// own inputs, and then a periodic refresh is requested.
					moduleEms.SetStartMeteringAcq(false);
					moduleEms.RefreshSvc(RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.PoolAdding.IfNotAdded);
					break;
			}
			
			if (errorType != RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.ErrorType.NO_ERROR)
				moduleForm.RaiseError(errorType);
		}

		/// <summary>
		/// Write all the setting of the desired page on the EMS.
		/// </summary>
		public override void WriteAllSettings()
		{
			// Sends each registered setting except SvcType, starting with StartStop; the module
			// receives the writes in this call order.
			WriteSetting("StartStop");
			WriteSetting("FiringAngleControl");
			WriteSetting("FiringAngle");
			WriteSetting("CtrlModeSVC");
			WriteSetting("TscControl");
			WriteSetting("Tsc1");
			WriteSetting("Tsc2");
			WriteSetting("SVCReference");
			WriteSetting("Kp");
			WriteSetting("Ki");
			WriteSetting("PhaseAdjuster");
		}

		/// <summary>
		/// Select packages for functions of this module.
		/// </summary>
		public void SetPackages(int[] package)
		{
			// Builds the SvcType choice list from the package array: with the SVC package active
			// the list holds the SVCPack entries, otherwise it is empty.
			int total = 0;
			RaltaLia.GarmeTec.PrivoTia.Module9063Packages module9063Packages = new RaltaLia.GarmeTec.PrivoTia.Module9063Packages(package);
			if (module9063Packages.SVCActive)
			{
				total += RaltaLia.GarmeTec.PrivoTia.Module9063Packages.SVCPack.Length;
			}
			this["SvcType"].AllowedEnumValues = new object[total];
			// The grid offers every type for an empty list, so without the package the type
			// cannot be chosen at all.
			this["SvcType"].ReadOnly = !module9063Packages.SVCActive;
			// g is the copy offset into the allowed-values array; with this single package group
			// the copy starts at 0.
			int g = 0;
			if (module9063Packages.SVCActive)
			{
				RaltaLia.GarmeTec.PrivoTia.Module9063Packages.SVCPack.CopyTo((System.Array)this["SvcType"].AllowedEnumValues, g);
				g += RaltaLia.GarmeTec.PrivoTia.Module9063Packages.SVCPack.Length;
			}
			if (module9063Packages.SVCActive)
			{
				// A type is selected only when the package is active; WriteAllSettings then sends
				// the other settings either way.
				this["SvcType"].Value =				RaltaLia.GarmeTec.PrivoTia.BraviBexSvc.FunctionType.StaticVarCompensator;
			}
			WriteAllSettings();
		}
		
		/// <summary>
		/// Sets the index of the module in the EMS box.
		/// </summary>
		/// <param name="index">The module index.</param>
		public void SetModule9063Index(int index, RaltaLia.GarmeTec.PrivoTia.IEmsDaiController controller)
		{
			// Must run before any setting change or write reaches the controller, because
			// WriteSetting calls moduleEms directly.
			module9063Index = index;
			moduleEms = controller;
		}

		/// <summary>
		/// Set module9063 as the active module on the DAI
		/// </summary>
		/// <param name="moduleIndex"></param>
		public void SetDAIOpened(int moduleIndex)
		{
			// Opening the DAI for another module index clears the flag, so warnings are shown only
			// for this module.
			daiOpened = (module9063Index == moduleIndex ? true : false);
		}
		public void SetDAIClosed()
		{
			// Closing clears the flag, so later range problems send the range request without
			// asking.
			daiOpened = false;
		}
        
		/// <summary>
		/// Gets the AC network from the class.
		/// </summary>
		/// <returns></returns>
		public RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.ACNetwork GetACNetwork()
		{
			return acNetwork;
		}

		/// <summary>
		/// Sets AC Network frequency because of limits differences.
		/// </summary>
		/// <param name="networkFreq"></param>
		public void SetACNetwork(RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.ACNetwork networkFreq)
		{
			// Example: Net120_60 gives 90 to 150 with 120; the 230/50, 220/50 and 220/60 networks
			// share 160 to 440 with 220; Net240_50 gives 180 to 475 with 240. Any other value only
			// updates the cached network. Each listed network resets the value, so a user's
			// reference is replaced.
			acNetwork = networkFreq;

			if (acNetwork == RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.ACNetwork.Net120_60)
			{
				this["SVCReference"].Bottom = 90f;
				this["SVCReference"].Up		= 150f;
				this["SVCReference"].Value	= 120f;
				return;
			}
			// Net220_60 is grouped here by voltage with the 220/230 networks, while WriteSetting
			// groups it with the 60 Hz networks for the base frequency.
			if (acNetwork == RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.ACNetwork.Net230_50		||
				acNetwork == RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.ACNetwork.Net220_50		||
				acNetwork == RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.ACNetwork.Net220_60)
			{
				this["SVCReference"].Bottom = 160f;
				this["SVCReference"].Up		= 440f;
				this["SVCReference"].Value	= 220f;
				return;
			}
			if (acNetwork == RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.ACNetwork.Net240_50)
			{
				this["SVCReference"].Bottom = 180f;
				this["SVCReference"].Up		= 475f;
				this["SVCReference"].Value	= 240f;
			}
		}
		
		/// <summary>
		/// Sets the default setting by the choice of the AC network.
		/// </summary>
		public void SetSettingsAsDefault()
		{
			// Reads the cached ctrlModeSVC field to pick the gains: voltage control gets Kp 1 and
			// Ki 4, any other mode 0.5 and 6.
			bool isAC60	= (acNetwork == RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.ACNetwork.Net120_60);
			bool isAC50	= (acNetwork == RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.ACNetwork.Net230_50 ||
				acNetwork == RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.ACNetwork.Net220_50 ||
				acNetwork == RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.ACNetwork.Net220_60);

			bool isAutomatic = (ctrlModeSVC == RaltaLia.GarmeTec.PrivoTia.BraviBexSvc.CtrlModeSVC.AutomaticVoltage);

			this["StartStop"].Value = StartStopStatus.Stopped;
			this["FiringAngle"].Value = 180.0f;
			this["Tsc1"].Value = RaltaLia.GarmeTec.PrivoTia.BraviBexSvc.TscState.SwitchedIn;
			this["Tsc2"].Value = RaltaLia.GarmeTec.PrivoTia.BraviBexSvc.TscState.SwitchedIn;
			// Example: Net120_60 gives 120, the 230/50, 220/50 and 220/60 group gives 220, and
			// every other network gives 240.
			this["SVCReference"].Value = ((isAC60) ? 120.0f : isAC50 ? 220.0f : 240.0f);
			this["Kp"].Value = isAutomatic ? 1.0f : 0.5f;
			this["Ki"].Value = (isAutomatic ? 4.0f : 6.0f);
			this["PhaseAdjuster"].Value = 0.0f;
		}

		/// <summary>
		/// Validate module settings.
		/// </summary>
		public void SetInputRange(int[] inputRange, int index)
		{
			// Only ranges for this module's index are taken. The array needs at least eight
			// entries: E3 and E4 come from positions 2 and 3, I3 and I4 from 6 and 7. The cached
			// ranges are then checked at once against the current type and mode.
			if (index == module9063Index)
			{
				rangeTmpE3 = (RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.InputRangeE)inputRange[2];
				rangeTmpI3 = (RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.InputRangeI)inputRange[6];
				rangeTmpE4 = (RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.InputRangeE)inputRange[3];
				rangeTmpI4 = (RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.InputRangeI)inputRange[7];
				UpdateInputRange();
			}
		}

		/// <summary>
		/// Update the module when any setting has been modified.
		/// </summary>
		protected void OnSettingsChanged(Object sender, SettingEventArgs args)
		{
			// The write comes first, so the changed value reaches the module before any dependent
			// settings are reset below.
			this.WriteSetting(args.Setting.PropertyName);

			switch(args.Setting.PropertyName) 
			{
				// Plain value changes need nothing beyond the write.
				case "FiringAngle" :
				case "SVCReference" :
				case "Kp" :
				case "Ki" :
				case "PhaseAdjuster" :	
					break;
				case "StartStop" :
					// A start or stop arms the range warning, so the next UpdateInputRange that
					// finds unsuitable ranges warns or requests them.
					fctChanged = true;
					break;
				case "FiringAngleControl" :
					// Only visibility depends on this choice.
					UpdateInterface();
					break;
				case "CtrlModeSVC" :
					fctChanged = true;
					// The range check runs before the resets below, so it sees the previous
					// StartStop value and may already stop the function.
					this.UpdateInputRange();
					this.UpdateInterface();
					// A mode change always ends stopped with both TSCs switched in; Manual keeps
					// its other values, while the two automatic modes load their own gains.
					this["StartStop"].Value = StartStopStatus.Stopped;
					this["Tsc1"].Value = BraviBexSvcConstant.TscState.SwitchedIn;
					this["Tsc2"].Value = BraviBexSvcConstant.TscState.SwitchedIn;
					switch ((BraviBexSvcConstant.CtrlModeSVC)this["CtrlModeSVC"].Value)
					{
						case BraviBexSvcConstant.CtrlModeSVC.AutomaticReactivePower:
							this["Kp"].Value = 0.5f;
							this["Ki"].Value = 6.0f;
							this["PhaseAdjuster"].Value = 0.0f;
							break;
						case BraviBexSvcConstant.CtrlModeSVC.AutomaticVoltage :
							// The reference default follows the same network grouping as
							// SetACNetwork: 120, 220, or 240 for any other network.
							if (acNetwork == RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.ACNetwork.Net120_60)
							{
								this["SVCReference"].Value = 120.0f;
							}
							else if (acNetwork == RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.ACNetwork.Net230_50	||
									 acNetwork == RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.ACNetwork.Net220_50	||
									 acNetwork == RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.ACNetwork.Net220_60)
							{
								this["SVCReference"].Value = 220.0f;
							}
							else
							{
								this["SVCReference"].Value = 240.0f;
							}
							this["Kp"].Value = 1.0f;
							this["Ki"].Value = 4.0f;
							break;
					}
					break;
				case "TscControl" :
					UpdateInterface();
					break;
				case "SvcType" :
					fctChanged = true;
					this["StartStop"].Value = StartStopStatus.Stopped;
					// For every type the firing angle is unlocked and reset to 180 before any
					// type-specific defaults are applied.
					this["FiringAngle"].ReadOnly = false;
					this["FiringAngle"].Value = 180f;
					// Enum value 0 loads the full manual set: Manual mode, knob, button, both TSCs
					// in, angle 180, reference 180, Kp 1, Ki 4 and phase 0.
					if ((int)this["SvcType"].Value == 0) // SCR with Firing Angle
					{
						this["CtrlModeSVC"].Value = BraviBexSvcConstant.CtrlModeSVC.Manual;
						this["FiringAngleControl"].Value = BraviBexSvcConstant.FiringAngleControlEnum.Knob;
						this["TscControl"].Value = BraviBexSvcConstant.TscControlEnum.Button;
						this["Tsc1"].Value = BraviBexSvcConstant.TscState.SwitchedIn;
						this["Tsc2"].Value = BraviBexSvcConstant.TscState.SwitchedIn;
						this["FiringAngle"].Value = 180f;
						this["SVCReference"].Value = 180f;
						this["Kp"].Value = 1f;
						this["Ki"].Value = 4f;
						this["PhaseAdjuster"].Value = 0f;
					}
					// The range check and display updates run after the resets, so they see the
					// new type and values; UpdateInterface runs last, so visibility reflects the
					// final mode.
					UpdateInputRange();
					UpdateInitValue();
					UpdateCategories();
					UpdateDisplayName();
					UpdateReadOnly();
					UpdateAllowedValue();
					UpdateInterface();
					break;
			}
		}
		
		private void UpdateInitValue()
		{	}

		private void UpdateReadOnly()
		{	}

		private void UpdateCategories()
		{	}

		/// <summary>
		/// Updates the display name with one or more units.
		/// </summary>
		public void UpdateDisplayName()
		{	}

		/// <summary>
		/// Updates allowed enum values.
		/// </summary>
		private void UpdateAllowedValue()
		{	}

		/// <summary>
		/// The Interface is updated.
		/// </summary>
		private void UpdateInterface()
		{
			// Visibility follows the mode: Manual shows the angle and TSC controls,
			// AutomaticVoltage the reference, every non-Manual mode Kp and Ki, and
			// AutomaticReactivePower the phase adjuster.
			bool isFired				= ((BraviBexSvcConstant.CtrlModeSVC)this["CtrlModeSVC"].Value == BraviBexSvcConstant.CtrlModeSVC.Manual);
			bool isAutomatic			= ((BraviBexSvcConstant.CtrlModeSVC)this["CtrlModeSVC"].Value == BraviBexSvcConstant.CtrlModeSVC.AutomaticVoltage);
			bool isFixed				= ((BraviBexSvcConstant.CtrlModeSVC)this["CtrlModeSVC"].Value == BraviBexSvcConstant.CtrlModeSVC.AutomaticReactivePower);
			// Example: Manual with Knob and Button shows FiringAngleControl, FiringAngle,
			// TscControl, Tsc1 and Tsc2 and hides SVCReference, Kp, Ki and PhaseAdjuster;
			// AutomaticVoltage shows SVCReference, Kp and Ki among these.
			bool autoFiringAngleControl	= ((BraviBexSvcConstant.FiringAngleControlEnum)this["FiringAngleControl"].Value == BraviBexSvcConstant.FiringAngleControlEnum.Knob);
			bool isManualTSCControl		= ((BraviBexSvcConstant.TscControlEnum)this["TscControl"].Value == BraviBexSvcConstant.TscControlEnum.Button);

			// StartStop and the mode selector are shown in every mode.
			this["StartStop"].Visible				= true;
			this["CtrlModeSVC"].Visible				= true;

			this["FiringAngleControl"].Visible		= isFired;
			this["FiringAngle"].Visible				= (isFired && autoFiringAngleControl);
			this["SVCReference"].Visible			= isAutomatic;
			this["TscControl"].Visible				= isFired;
			this["Tsc1"].Visible					= (isFired && isManualTSCControl);
			this["Tsc2"].Visible					= (isFired && isManualTSCControl);
			this["Kp"].Visible						= (!isFired);
			this["Ki"].Visible						= (!isFired);
			this["PhaseAdjuster"].Visible			= isFixed;
		}

		/// <summary>
		/// Updates all the description of the page that are translated and specific to the ac network.
		/// </summary>
		public void UpdateHelp()
		{
			// Each description is first set to its general text, and the mode and network
			// overrides below then replace some of them.
			RaltaLia.GarmeTec.PrivoTia.BraviBexSvc.CtrlModeSVC m_eSVCControlMode = (RaltaLia.GarmeTec.PrivoTia.BraviBexSvc.CtrlModeSVC)this["CtrlModeSVC"].Value;
			this["SvcType"].SetDescription(Strings.HelpFunction);
			
			this["FiringAngleControl"].SetDescription(Strings.HelpFiringAngleControl);
			this["FiringAngle"].SetDescription(Strings.HelpFiringAngle);
			this["CtrlModeSVC"].SetDescription(Strings.HelpCtrlMode);
			this["TscControl"].SetDescription(Strings.HelpTscControl);
			this["Tsc1"].SetDescription(Strings.HelpTsc1);
			this["Tsc2"].SetDescription(Strings.HelpTsc2);
			this["SVCReference"].SetDescription(Strings.HelpSVCReference120);
			this["Kp"].SetDescription(Strings.HelpKp);
			this["Ki"].SetDescription(Strings.HelpKi);
			this["PhaseAdjuster"].SetDescription(Strings.HelpPhaseAdjuster);
			this["StartStop"].SetDescription(Strings.HelpStartStop);

			// Voltage control swaps in help text specific to the voltage gains.
			if (m_eSVCControlMode == RaltaLia.GarmeTec.PrivoTia.BraviBexSvc.CtrlModeSVC.AutomaticVoltage)
			{
				this["Kp"].SetDescription(Strings.HelpVoltageKp);
				this["Ki"].SetDescription(Strings.HelpVoltageKi);
			}
			
			// Net120_60 and any network not listed keep the 120 reference help set above.
			switch (acNetwork)
			{
				case RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.ACNetwork.Net240_50:
					this["SVCReference"].SetDescription(Strings.HelpSVCReference240);
					break;
				case RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.ACNetwork.Net230_50:
				case RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.ACNetwork.Net220_50:
				case RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.ACNetwork.Net220_60:
					this["SVCReference"].SetDescription(Strings.HelpSVCReference220);
					break;
			}
		}
		
		/// <summary>
		/// Updates the input ranges E3, E4, I3 and I4 for the networks limits and Ctrl Mode SVC.
		/// </summary>
		private void UpdateInputRange()
		{
			// Nothing is checked while the LVSvc application is not available.
			LVSvc localSVC = (RaltaLia.Instruments.LVSvc.LVSvc)LVApp.GetApp(typeof(RaltaLia.Instruments.LVSvc.LVSvc));
			if (localSVC == null)
			{
				return;
			}

			// The UI culture is set to the configured language, so the Strings used in the
			// warnings below come out in that language.
			System.Threading.Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.CreateSpecificCulture(RaltaLia.Localization.LVLanguage.GetLanguage());

			// Each branch names the input ranges its type and mode need and handles a mismatch the
			// same way: stop, lock StartStop and the panel's button, then, once per change, ask
			// for or request the range selection.
			if ((BraviBexSvcConstant.FunctionType)this["SvcType"].Value == BraviBexSvcConstant.FunctionType.StaticVarCompensator)// SCR with Firing Angle
			{
				// Input range E4/E3.
				if ((BraviBexSvcConstant.CtrlModeSVC)this["CtrlModeSVC"].Value == BraviBexSvcConstant.CtrlModeSVC.AutomaticVoltage)
				{
					// Voltage control needs E3 and E4 both High; either one being different blocks
					// start.
					if (rangeTmpE4 != RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.InputRangeE.High	||
						rangeTmpE3 != RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.InputRangeE.High)
					{
						if ((StartStopStatus)this["StartStop"].Value != StartStopStatus.Stopped)
						{
							this["StartStop"].Value = StartStopStatus.Stopped;
						}
						this["StartStop"].ReadOnly = true;
						this.moduleForm.SvcGraphicPanel.ButtonStartStop.Enabled = false;
						// The flag is cleared before asking, so the warning appears once per type,
						// mode or start change even if the user answers No.
						if (fctChanged)
						{
							fctChanged = false;
							if (daiOpened)
							{
								// With the DAI open on this module the user confirms first; Yes
								// requests the SVCModeOverI range selection, No leaves the ranges
								// and the lock as they are.
								if(System.Windows.Forms.MessageBox.Show(this.moduleForm, Strings.WarningRangeE4HE3H + "\n\n" + Strings.RangeChangingOption, Strings.LKEY_102, System.Windows.Forms.MessageBoxButtons.YesNo) ==  System.Windows.Forms.DialogResult.Yes)
								{
									localSVC.SendRangeUpdateNeeded(RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.RangeSelection.SVCModeOverI);
								}
							}
							else
							{
								// With the DAI not open on this module, the selection is requested
								// without asking.
								localSVC.SendRangeUpdateNeeded(RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.RangeSelection.SVCModeOverI);
							}
						}
					}
					else
					{
						// Matching ranges lift the lock set by an earlier failed check.
						this["StartStop"].ReadOnly = false;
						this.moduleForm.SvcGraphicPanel.ButtonStartStop.Enabled = true;
					}
				}
				else if ((BraviBexSvcConstant.CtrlModeSVC)this["CtrlModeSVC"].Value == BraviBexSvcConstant.CtrlModeSVC.AutomaticReactivePower)
				{
					// Reactive power control needs E4 High and both I3 and I4 Low.
					if( rangeTmpE4 != RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.InputRangeE.High	||
						rangeTmpI3 != RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.InputRangeI.Low		||
						rangeTmpI4 != RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.InputRangeI.Low)
					{
						if ((StartStopStatus)this["StartStop"].Value != StartStopStatus.Stopped)
						{
							this["StartStop"].Value = StartStopStatus.Stopped;
						}
						this["StartStop"].ReadOnly = true;
						this.moduleForm.SvcGraphicPanel.ButtonStartStop.Enabled = false;
						if (fctChanged)
						{
							fctChanged = false;
							if (daiOpened)
							{
								if(System.Windows.Forms.MessageBox.Show(this.moduleForm, Strings.WarningRangeE4HI3LI4L + "\n\n" + Strings.RangeChangingOption, Strings.LKEY_102, System.Windows.Forms.MessageBoxButtons.YesNo) ==  System.Windows.Forms.DialogResult.Yes)
								{
									localSVC.SendRangeUpdateNeeded(RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.RangeSelection.SVCModeFixed);
								}
							}
							else
							{
								localSVC.SendRangeUpdateNeeded(RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.RangeSelection.SVCModeFixed);
							}
						}
					}
					else
					{
						this["StartStop"].ReadOnly = false;
						this.moduleForm.SvcGraphicPanel.ButtonStartStop.Enabled = true;
					}
				}
				else if ((BraviBexSvcConstant.CtrlModeSVC)this["CtrlModeSVC"].Value == BraviBexSvcConstant.CtrlModeSVC.Manual)
				{
					// Manual mode checks only E4, which must be High.
					if (rangeTmpE4 != RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.InputRangeE.High)
					{
						if ((StartStopStatus)this["StartStop"].Value != StartStopStatus.Stopped)
						{
							this["StartStop"].Value = StartStopStatus.Stopped;
						}
						this["StartStop"].ReadOnly = true;
						this.moduleForm.SvcGraphicPanel.ButtonStartStop.Enabled = false;
						if (fctChanged)
						{
							fctChanged = false;
							if (daiOpened)
							{
								if(System.Windows.Forms.MessageBox.Show((this.moduleForm), Strings.WarningRangeE4H + "\n\n" + Strings.RangeChangingOption, Strings.LKEY_102, System.Windows.Forms.MessageBoxButtons.YesNo) ==  System.Windows.Forms.DialogResult.Yes)
								{
									localSVC.SendRangeUpdateNeeded(RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.RangeSelection.SVCMode);
								}
							}
							else
							{
								localSVC.SendRangeUpdateNeeded(RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.RangeSelection.SVCMode);
							}
						}
						
					}
					else
					{
						this["StartStop"].ReadOnly = false;
						this.moduleForm.SvcGraphicPanel.ButtonStartStop.Enabled = true;
					}
				}
			}
			else
			{
				// Any other type needs E4 Low, and its request uses SVCModeWithoutAngle.
				if (rangeTmpE4 !=  RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.InputRangeE.Low)
				{
					if ((StartStopStatus)this["StartStop"].Value != StartStopStatus.Stopped)
					{
						this["StartStop"].Value = StartStopStatus.Stopped;
					}
					this["StartStop"].ReadOnly = true;
					this.moduleForm.SvcGraphicPanel.ButtonStartStop.Enabled = false;
					if (fctChanged)
					{
						fctChanged = false;
						if (daiOpened)
						{
							if(System.Windows.Forms.MessageBox.Show(this.moduleForm, Strings.WarningRangeE4L + "\n\n" + Strings.RangeChangingOption, Strings.LKEY_102, System.Windows.Forms.MessageBoxButtons.YesNo) ==  System.Windows.Forms.DialogResult.Yes)
							{
								localSVC.SendRangeUpdateNeeded(RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.RangeSelection.SVCModeWithoutAngle);
							}
						}
						else
						{
							localSVC.SendRangeUpdateNeeded(RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.RangeSelection.SVCModeWithoutAngle);
						}
					}
				}
				else
				{
					this["StartStop"].ReadOnly = false;
					this.moduleForm.SvcGraphicPanel.ButtonStartStop.Enabled = true;
				}
			}
		}
		#endregion
	}
}
