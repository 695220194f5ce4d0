/*
 * Holds the editable settings for one analog output channel and turns them into controller writes
 * and an output counter value. Each subscribed setting change reaches OnSettingsChanged, which
 * first calls WriteSetting and then refreshes visibility, unit labels, ranges and the step
 * resolution. WriteSetting passes function-generator parameters to the controller, and
 * UpdateAOValue scales the command value into a counter value. The controller is null until
 * SetModule9063Index supplies it and replays the settings through WriteAllSettings; until then,
 * calls that need the controller skip it. UnitsChanged rescales the torque and wind-speed ranges
 * when the unit system changes between the international and imperial groups. GetOpcData copies
 * the current values into an OPC data object.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using RaltaLia;
using RaltaLia.Settings;
using RaltaLia.GarmeTec.PrivoTia;
using RaltaLia.GarmeTec.PrivoTia.Resources;
using OpcUtil.LVDacEms;
using RaltaLia.Acq;

namespace RaltaLia.Instruments.LVAnalogOutput
{
	/// <summary>
	/// Setting used for sending voltage change to device by software
	/// </summary>
	public class LVAnalogOutputSettings : RaltaLia.Settings.Setting
	{
		/// <summary>
		/// Order values passed to the Translation attributes: Function uses the selection value and
		/// every other setting uses the settings value.
		/// </summary>
		public const int FunctionSelectionOrder = 2;
		public const int FunctionSettingsOrder = 1;

		#region Members

		/// <summary>
		/// Owning form; WriteSetting uses its AnalogOutputIndex to address the controller.
		/// </summary>
		private LVAnalogOutputModuleForm moduleForm;

		/// <summary>
		/// Backing fields for the command range and the calibration voltages tied to its two ends.
		/// With these defaults, a command of -10..10 maps one-to-one onto -10..10.
		/// </summary>
		private float maxCommand = 10.0f;
        private float voltageForMaxCommand = 10.0f;
        private float minCommand = -10.0f;
        private float voltageForMinCommand = -10.0f;
        private float commandStep = 0.1f;
		private float frequency = 30.0f;
		private float amplitude = 5.0f;

        /// <summary>
        /// Only stored and returned, through SetACNetwork and GetACNetwork.
        /// </summary>
        private BraviBexGlobal.ACNetwork acNetwork;
        /// <summary>
        /// Starts at CommandButton, so UpdateInterface first shows the manual command group and
        /// hides the waveform group.
        /// </summary>
        private RaltaLia.GarmeTec.PrivoTia.BraviBexAnalogOutput.FunctionType function = RaltaLia.GarmeTec.PrivoTia.BraviBexAnalogOutput.FunctionType.CommandButton;
        private RaltaLia.GarmeTec.PrivoTia.BraviBexAnalogOutput.ButtonType buttonType = RaltaLia.GarmeTec.PrivoTia.BraviBexAnalogOutput.ButtonType.CommandKey;
        private RaltaLia.GarmeTec.PrivoTia.BraviBexAnalogOutput.CommandName commandName = RaltaLia.GarmeTec.PrivoTia.BraviBexAnalogOutput.CommandName.Voltage;
        private RaltaLia.GarmeTec.PrivoTia.BraviBexAnalogOutput.CommandNameImp commandNameImp = RaltaLia.GarmeTec.PrivoTia.BraviBexAnalogOutput.CommandNameImp.Voltage;
        private float commandValue = 0;
        private RaltaLia.GarmeTec.PrivoTia.BraviBexAnalogOutput.Waveform waveform = RaltaLia.GarmeTec.PrivoTia.BraviBexAnalogOutput.Waveform.Sinusoidal;
        private RaltaLia.Settings.StartStopStatus status = RaltaLia.Settings.StartStopStatus.Stopped;
		/// <summary>
		/// Current unit system. UnitsChanged compares it with the incoming system to decide whether
		/// to rescale. UpdateInterface, UpdateCommandName, ChangeAOSettings and UpdateAOValue also
		/// read it to choose labels and conversion factors.
		/// </summary>
		private BraviBexGlobal.UnitsEnum unitType = BraviBexGlobal.UnitsEnum.International;


		/// <summary>
		/// Stored by SetModule9063Index together with the controller.
		/// </summary>
		private int module9063Index = 0;
		/// <summary>
		/// Last accepted MinCommand and MaxCommand. OnSettingsChanged checks each new bound against
		/// the opposite stored bound and restores the stored one on rejection. ChangeAOSettings
		/// resets both after loading defaults.
		/// </summary>
		private float oldMinAOValue;
		private float oldMaxAOValue;
		/// <summary>
		/// Last accepted calibration voltages. They start at ±10 to match the initial
		/// VoltageForMinCommand and VoltageForMaxCommand.
		/// </summary>
		private float oldMinAOOutput = -10.0f;
		private float oldMaxAOOutput = 10.0f;
		/// <summary>
		/// Channel index from the constructor. GetOpcData reports 0 as AO1 and any other value as
		/// AO2. UpdateAOValue passes it to the controller for the counter limits and the output
		/// value.
		/// </summary>
		private int analogOutputIndex;
		/// <summary>
		/// Controller for the module. It is null until SetModule9063Index, and every call on it in
		/// this class is guarded by a null check.
		/// </summary>
		private IEmsDaiController moduleEms;
		#endregion

		/// <summary>
		/// Stores the form and channel index, routes setting changes to OnSettingsChanged, and
		/// loads the defaults for the initial command name.
		/// </summary>
		public LVAnalogOutputSettings(LVAnalogOutputModuleForm form, int index)
		{
			moduleForm = form;
			analogOutputIndex = index;

			// Every editable setting is routed to one handler, so any edit passes through
			// WriteSetting and then through the matching case of OnSettingsChanged.
			this["Function"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(this.OnSettingsChanged);
			this["ButtonType"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(this.OnSettingsChanged);
            this["CommandName"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(this.OnSettingsChanged);
            this["CommandNameImp"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(this.OnSettingsChanged);
            this["MaxCommand"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(this.OnSettingsChanged);
            this["VoltageForMaxCommand"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(this.OnSettingsChanged);
            this["MinCommand"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(this.OnSettingsChanged);
            this["VoltageForMinCommand"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(this.OnSettingsChanged);
            this["CommandStep"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(this.OnSettingsChanged);
            this["CommandValue"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(this.OnSettingsChanged);
			this["Waveform"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(this.OnSettingsChanged);
            this["Frequency"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(this.OnSettingsChanged);
            this["Amplitude"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(this.OnSettingsChanged);
            this["Status"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(this.OnSettingsChanged);

			// Runs while moduleEms is still null, so no hardware write happens. It fills the
			// ranges for the initial command name and records the min/max baselines used by the
			// range checks.
			ChangeAOSettings();			
		}

        #region SettingFunctionSelection

        /// <summary>
        /// CommandButton shows the manual command settings and FunctionGenerator shows the waveform
        /// settings. Any other value hides both groups (see UpdateInterface).
        /// </summary>
        [RaltaLia.Settings.Translation("RaltaLia.Instruments.LVAnalogOutput.Resources.Translation.Strings", FunctionSelectionOrder, "FunctionSelection", "Function", "")]
        [DefaultValue(RaltaLia.GarmeTec.PrivoTia.BraviBexAnalogOutput.FunctionType.CommandButton)]
        [System.ComponentModel.Localizable(true)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [TypeConverter(typeof(RaltaLia.Settings.EnumerationConverter))]
        public RaltaLia.GarmeTec.PrivoTia.BraviBexAnalogOutput.FunctionType Function
        {
            get { return this.function; }
            set { this.function = value; }
        }

        #endregion

		#region  SettingFunctionSettings

        /// <summary>
        /// Selects the quantity being commanded. A change resets the ranges through
        /// ChangeAOSettings and relabels them through UpdateCommandName. It is visible only in
        /// manual mode with an international unit system.
        /// </summary>
        [RaltaLia.Settings.Translation("RaltaLia.Instruments.LVAnalogOutput.Resources.Translation.Strings", FunctionSettingsOrder, "FunctionSettings", "CommandName", "")]
        [DefaultValue(RaltaLia.GarmeTec.PrivoTia.BraviBexAnalogOutput.CommandName.Voltage)]
        [System.ComponentModel.Localizable(true)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [TypeConverter(typeof(RaltaLia.Settings.EnumerationConverter))]
        public RaltaLia.GarmeTec.PrivoTia.BraviBexAnalogOutput.CommandName CommandName
        {
            get { return this.commandName; }
            set { this.commandName = value; }
        }

        /// <summary>
        /// Visible only in manual mode. WriteSetting has no case for it, so a change only refreshes
        /// the output value and the interface.
        /// </summary>
        [RaltaLia.Settings.Translation("RaltaLia.Instruments.LVAnalogOutput.Resources.Translation.Strings", FunctionSettingsOrder, "FunctionSettings", "ButtonType", "")]
        [DefaultValue(RaltaLia.GarmeTec.PrivoTia.BraviBexAnalogOutput.ButtonType.CommandKey)]
        [System.ComponentModel.Localizable(true)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [TypeConverter(typeof(RaltaLia.Settings.EnumerationConverter))]
        public RaltaLia.GarmeTec.PrivoTia.BraviBexAnalogOutput.ButtonType ButtonType
        {
            get { return this.buttonType; }
            set { this.buttonType = value; }
        }

        /// <summary>
        /// Imperial counterpart of CommandName, using the same translation key. UpdateInterface
        /// shows exactly one of the two, and OnSettingsChanged keeps them equal by numeric enum
        /// value.
        /// </summary>
        [RaltaLia.Settings.Translation("RaltaLia.Instruments.LVAnalogOutput.Resources.Translation.Strings", FunctionSettingsOrder, "FunctionSettings", "CommandName", "")]
        [DefaultValue(RaltaLia.GarmeTec.PrivoTia.BraviBexAnalogOutput.CommandNameImp.Voltage)]
        [System.ComponentModel.Localizable(true)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [TypeConverter(typeof(RaltaLia.Settings.EnumerationConverter))]
        public RaltaLia.GarmeTec.PrivoTia.BraviBexAnalogOutput.CommandNameImp CommandNameImp
        {
            get { return this.commandNameImp; }
            set { this.commandNameImp = value; }
        }

        /// <summary>
        /// The ±10000 range in the attribute is only the initial one. ChangeAOSettings and
        /// UnitsChanged move Bottom and Up for each quantity, for example to ±80000 for Speed.
        /// </summary>
        [RaltaLia.Settings.Translation("RaltaLia.Instruments.LVAnalogOutput.Resources.Translation.Strings", FunctionSettingsOrder, "FunctionSettings", "MaxCommand", "")]
        [DefaultValue(10.0f)]
        [System.ComponentModel.Localizable(true)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [TypeConverter(typeof(RaltaLia.Settings.FloatTypeConverter))]
        [RaltaLia.Settings.Step(1.0f, 0.1f)]
        [RaltaLia.Settings.Validation(typeof(float), -10000.0f, 10000.0f, "0.0", false)]
        public float MaxCommand
        {
            get { return this.maxCommand; }
            set { this.maxCommand = value; }
        }

        /// <summary>
        /// Output voltage when the command equals MaxCommand. It is limited to ±10, and
        /// OnSettingsChanged rejects values below the last accepted VoltageForMinCommand.
        /// </summary>
        [RaltaLia.Settings.Translation("RaltaLia.Instruments.LVAnalogOutput.Resources.Translation.Strings", FunctionSettingsOrder, "FunctionSettings", "VoltageForMaxCommand", "")]
        [DefaultValue(10.0f)]
        [System.ComponentModel.Localizable(true)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [TypeConverter(typeof(RaltaLia.Settings.FloatTypeConverter))]
        [RaltaLia.Settings.Step(0.1f, 0.01f)]
        [RaltaLia.Settings.Validation(typeof(float), -10.0f, 10.0f, "0.00", false)]
        public float VoltageForMaxCommand
        {
            get { return this.voltageForMaxCommand; }
            set { this.voltageForMaxCommand = value; }
        }

        /// <summary>
        /// Lower command bound. OnSettingsChanged accepts it only while it stays strictly below the
        /// last accepted MaxCommand, and then makes it the lower bound of CommandValue.
        /// </summary>
        [RaltaLia.Settings.Translation("RaltaLia.Instruments.LVAnalogOutput.Resources.Translation.Strings", FunctionSettingsOrder, "FunctionSettings", "MinCommand", "")]
        [DefaultValue(-10.0f)]
        [System.ComponentModel.Localizable(true)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [TypeConverter(typeof(RaltaLia.Settings.FloatTypeConverter))]
        [RaltaLia.Settings.Step(1.0f, 0.1f)]
        [RaltaLia.Settings.Validation(typeof(float), -10000.0f, 10000.0f, "0.0", false)]
        public float MinCommand
        {
            get { return this.minCommand; }
            set { this.minCommand = value; }
        }

        /// <summary>
        /// Output voltage when the command equals MinCommand. OnSettingsChanged rejects values
        /// above the last accepted VoltageForMaxCommand.
        /// </summary>
        [RaltaLia.Settings.Translation("RaltaLia.Instruments.LVAnalogOutput.Resources.Translation.Strings", FunctionSettingsOrder, "FunctionSettings", "VoltageForMinCommand", "")]
        [DefaultValue(-10.0f)]
        [System.ComponentModel.Localizable(true)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [TypeConverter(typeof(RaltaLia.Settings.FloatTypeConverter))]
        [RaltaLia.Settings.Step(0.1f, 0.01f)]
        [RaltaLia.Settings.Validation(typeof(float), -10.0f, 10.0f, "0.00", false)]
        public float VoltageForMinCommand
        {
            get { return this.voltageForMinCommand; }
            set { this.voltageForMinCommand = value; }
        }

        /// <summary>
        /// Step for the command in its own units. It has a lower bound of 0.01 and is scaled
        /// together with the ranges when units change.
        /// </summary>
        [RaltaLia.Settings.Translation("RaltaLia.Instruments.LVAnalogOutput.Resources.Translation.Strings", FunctionSettingsOrder, "FunctionSettings", "CommandStep", "")]
        [DefaultValue(0.01f)]
        [System.ComponentModel.Localizable(true)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [TypeConverter(typeof(RaltaLia.Settings.FloatTypeConverter))]
        [RaltaLia.Settings.Step(0.1f, 0.01f)]
        [RaltaLia.Settings.Validation(typeof(float), 0.01f, 10000.0f, "0.00", false)]
        public float CommandStep
        {
            get { return this.commandStep; }
            set { this.commandStep = value; }
        }

        /// <summary>
        /// Value that UpdateAOValue scales and sends. Its bounds follow MinCommand and MaxCommand,
        /// and UpdateResolution sets its step sizes and display format.
        /// </summary>
        [RaltaLia.Settings.Translation("RaltaLia.Instruments.LVAnalogOutput.Resources.Translation.Strings", FunctionSettingsOrder, "FunctionSettings", "CommandValue", "")]
        [DefaultValue(0.0f)]
        [System.ComponentModel.Localizable(true)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [TypeConverter(typeof(RaltaLia.Settings.FloatTypeConverter))]
        [RaltaLia.Settings.Step(0.1f, 0.01f)]
        [RaltaLia.Settings.Validation(typeof(float), -10.0f, 10.0f, "0.00", false)]
        public float CommandValue
        {
            get { return this.commandValue; }
            set { this.commandValue = value; }
        }

        /// <summary>
        /// Function-generator waveform. It is visible only when Function is FunctionGenerator and
        /// is sent to the controller by WriteSetting.
        /// </summary>
        [RaltaLia.Settings.Translation("RaltaLia.Instruments.LVAnalogOutput.Resources.Translation.Strings", FunctionSettingsOrder, "FunctionSettings", "Waveform", "")]
        [DefaultValue(RaltaLia.GarmeTec.PrivoTia.BraviBexAnalogOutput.Waveform.Sinusoidal)]
        [System.ComponentModel.Localizable(true)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [TypeConverter(typeof(RaltaLia.Settings.EnumerationConverter))]
        public RaltaLia.GarmeTec.PrivoTia.BraviBexAnalogOutput.Waveform Waveform
        {
            get { return this.waveform; }
            set { this.waveform = value; }
        }

        /// <summary>
        /// Generator frequency, limited to 0..100 and shown without decimals. GetOpcData reports it
        /// with the unit Hz and its Bottom/Up as the limits.
        /// </summary>
        [RaltaLia.Settings.Translation("RaltaLia.Instruments.LVAnalogOutput.Resources.Translation.Strings", FunctionSettingsOrder, "FunctionSettings", "Frequency", "")]
        [DefaultValue(30.0f)]
        [System.ComponentModel.Localizable(true)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [TypeConverter(typeof(RaltaLia.Settings.FloatTypeConverter))]
        [RaltaLia.Settings.Step(10.0f, 1.0f)]
        [RaltaLia.Settings.Validation(typeof(float), 0.0f, 100.0f, "0", false)]
        public float Frequency
        {
            get { return this.frequency; }
            set { this.frequency = value; }
        }

        /// <summary>
        /// Generator amplitude, limited to 0..10. GetOpcData reports it with the unit V.
        /// </summary>
        [RaltaLia.Settings.Translation("RaltaLia.Instruments.LVAnalogOutput.Resources.Translation.Strings", FunctionSettingsOrder, "FunctionSettings", "Amplitude", "")]
        [DefaultValue(5.0f)]
        [RaltaLia.Settings.Validation(typeof(float), 0.0f, 10.0f, "0.0", false)]
        [System.ComponentModel.Localizable(true)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [TypeConverter(typeof(RaltaLia.Settings.FloatTypeConverter))]
        [RaltaLia.Settings.Step(1.0f, 0.1f) ]
        public float Amplitude
        {
            get { return this.amplitude; }
            set { this.amplitude = value; }
        }

        /// <summary>
        /// Start/stop state of the generator. GetOpcData maps it to a boolean that is true only for
        /// Started.
        /// </summary>
        [RaltaLia.Settings.Translation("RaltaLia.Instruments.LVAnalogOutput.Resources.Translation.Strings", FunctionSettingsOrder, "FunctionSettings", "Status", "")]
        [DefaultValue(RaltaLia.Settings.StartStopStatus.Stopped)]
        [System.ComponentModel.Localizable(true)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [TypeConverter(typeof(RaltaLia.Settings.EnumerationConverter))]
        public RaltaLia.Settings.StartStopStatus Status
        {
            get { return this.status; }
            set { this.status = value; }
        }

		
		
		#endregion

		/// <summary>
		/// Fills the passed object in place and returns the same instance. Command limits come from
		/// MinCommand/MaxCommand values, while Frequency and Amplitude limits come from their
		/// Bottom/Up bounds.
		/// </summary>
		public DataInstAnalogOutput GetOpcData(DataInstAnalogOutput data )
		{
			LVAnalogOutput.GetApp(analogOutputIndex);

			// Index 0 is AO1; every other index becomes AO2.
			data.IndexAO = analogOutputIndex==0 ? AoIndex.AO1 : AoIndex.AO2 ;
			data.Command.Min = Convert.ToDouble(this["MinCommand"].Value);
			data.Command.Max = Convert.ToDouble(this["MaxCommand"].Value);
			// The unit is the text between the first '(' and the first ')' of the MaxCommand
			// label. For example, a label "Max command (r/min)" yields "r/min". UpdateCommandName
			// puts such a suffix on the label for every command name; a label with no parentheses
			// would make Substring throw.
			string s =this["MaxCommand"].DisplayName ;
			int first = s.IndexOf('(') + 1;
			int last  =  s.IndexOf(')');
			data.Command.Units = s.Substring(first, last-first);
			data.Command.Value = Convert.ToDouble(this["CommandValue"].Value);

			data.Frequency.Min = Convert.ToDouble(this["Frequency"].Bottom);
			data.Frequency.Max = Convert.ToDouble(this["Frequency"].Up);
			data.Frequency.Units = "Hz";
			data.Frequency.Value = Convert.ToDouble(this["Frequency"].Value);

			data.Amplitude.Min = Convert.ToDouble(this["Amplitude"].Bottom);
			data.Amplitude.Max = Convert.ToDouble(this["Amplitude"].Up);
			data.Amplitude.Units = "V";
			data.Amplitude.Value = Convert.ToDouble(this["Amplitude"].Value);

			// True only when Status is Started; Stopped and any other value give false.
			data.Started.Value = ((StartStopStatus)this["Status"].Value) == StartStopStatus.Started;


			return data;
		}
        

        #region Public Methods

        /// <summary>
        /// Only Function, Waveform, Frequency, Amplitude and Status are sent to the controller, and
        /// each send is skipped while it is null. Any other name matches no case.
        /// </summary>
        public override void WriteSetting(string name)
        {
            switch (name)
            {
                case "Function":
					if(moduleEms != null)
						moduleEms.SetAnalogOutputFunction(moduleForm.AnalogOutputIndex, (RaltaLia.GarmeTec.PrivoTia.BraviBexAnalogOutput.FunctionType)this["Function"].Value);

                    break;                  
                case "Waveform":
					if(moduleEms != null)
						moduleEms.SetAnalogOutputWaveform(moduleForm.AnalogOutputIndex, (RaltaLia.GarmeTec.PrivoTia.BraviBexAnalogOutput.Waveform)this["Waveform"].Value);
                    break;
                case "Frequency":
					if(moduleEms != null)
						moduleEms.SetAnalogOuputFrequency(moduleForm.AnalogOutputIndex, (float)this["Frequency"].Value);
                    break;
                case "Amplitude":
					if(moduleEms != null)
						moduleEms.SetAnalogOuputAmplitude(moduleForm.AnalogOutputIndex, (float)this["Amplitude"].Value);
                    break;
                case "Status":
					if(moduleEms != null)
						moduleEms.SetAnalogOutputStartStop(moduleForm.AnalogOutputIndex, (StartStopStatus)this["Status"].Value);
                    break;
            }

			// Runs for every name, including names without a case. This is how edits to the
			// command value, range or calibration voltages reach the output.
			UpdateAOValue();
        }

        /// <summary>
        /// Replays the settings to the controller in a fixed order. ButtonType matches no case in
        /// WriteSetting, so that call only recomputes the output value.
        /// </summary>
        public override void WriteAllSettings()
        {
            WriteSetting("Function");
            WriteSetting("ButtonType");
            WriteSetting("Waveform");
            WriteSetting("Frequency");
            WriteSetting("Amplitude");
            WriteSetting("Status");
        }

        #region Frequency
        /// <summary>
        /// Network value kept for callers; nothing in this class reads it.
        /// </summary>
        public BraviBexGlobal.ACNetwork GetACNetwork()
        {
            return acNetwork;
        }

        public void SetACNetwork(BraviBexGlobal.ACNetwork networkFreq)
        {
            acNetwork = networkFreq;
        }
        #endregion

		/// <summary>
		/// Switches the unit system. Torque and wind-speed ranges are rescaled only when crossing
		/// between the international group and the imperial group. The unit is stored in every
		/// case, and labels and the output are refreshed.
		/// </summary>
		public void UnitsChanged(BraviBexGlobal.UnitsEnum units)
		{
			// True when one side is International or InternationalUS and the other is ImperialUS
			// or ImperialUK, in either direction. A move within a group, such as ImperialUS to
			// ImperialUK, skips rescaling.
			if (   (unitType == BraviBexGlobal.UnitsEnum.International && units == BraviBexGlobal.UnitsEnum.ImperialUS)
				|| (unitType == BraviBexGlobal.UnitsEnum.International && units == BraviBexGlobal.UnitsEnum.ImperialUK)
				|| (unitType == BraviBexGlobal.UnitsEnum.InternationalUS && units == BraviBexGlobal.UnitsEnum.ImperialUS)
				|| (unitType == BraviBexGlobal.UnitsEnum.InternationalUS && units == BraviBexGlobal.UnitsEnum.ImperialUK)
				|| (units == BraviBexGlobal.UnitsEnum.International && unitType == BraviBexGlobal.UnitsEnum.ImperialUS)
				|| (units == BraviBexGlobal.UnitsEnum.International && unitType == BraviBexGlobal.UnitsEnum.ImperialUK)
				|| (units == BraviBexGlobal.UnitsEnum.InternationalUS && unitType == BraviBexGlobal.UnitsEnum.ImperialUS)
				|| (units == BraviBexGlobal.UnitsEnum.InternationalUS && unitType == BraviBexGlobal.UnitsEnum.ImperialUK) )
			{
				//Change Units
                float commandConversionRatio;
                // The command is read before the ranges move: a range that shrinks first would
                // clamp it to the old maximum.
                float commandValue = (float)this["CommandValue"].Value;
                // Only Torque and WindSpeed are rescaled. Every other command name keeps its
                // numbers unchanged across unit systems.
                switch( (BraviBexAnalogOutput.CommandName)this["CommandName"].Value )
                {
                    case BraviBexAnalogOutput.CommandName.Torque:
				        if (units == BraviBexGlobal.UnitsEnum.ImperialUK || units == BraviBexGlobal.UnitsEnum.ImperialUS)
				        {
				            // The factor depends on the target units. The two factors are
				            // reciprocal (8.850744 × 0.112984852 ≈ 1), so a round trip returns a
				            // maximum of 3 to 3 via about 26.55.
				            commandConversionRatio = 8.850744f;
				        }
				        else
				        {
                            commandConversionRatio = 0.112984852f;
				        }

				        // Bounds are scaled before the value in each pair, so the new value falls
				        // inside the already moved range. Command, step and both range ends all
				        // use the same factor.
				        this["MaxCommand"].Bottom =		((float)this["MaxCommand"].Bottom)*commandConversionRatio;
				        this["MaxCommand"].Up =			((float)this["MaxCommand"].Up)*commandConversionRatio;
				        this["MaxCommand"].Value =		((float)this["MaxCommand"].Value)*commandConversionRatio;
				        this["MinCommand"].Bottom =		((float)this["MinCommand"].Bottom)*commandConversionRatio;
				        this["MinCommand"].Up =			((float)this["MinCommand"].Up)*commandConversionRatio;
				        this["MinCommand"].Value =		((float)this["MinCommand"].Value)*commandConversionRatio;
                        this["CommandStep"].Value = ((float)this["CommandStep"].Value) * commandConversionRatio;
                        this["CommandValue"].Value = commandValue * commandConversionRatio;                        
                        break;

                    case BraviBexAnalogOutput.CommandName.WindSpeed:
                        float windSpeedConversionRatio;
                        if (units == BraviBexGlobal.UnitsEnum.ImperialUK || units == BraviBexGlobal.UnitsEnum.ImperialUS)
                        {
                            // Reciprocal pair as for torque: 2.2356 × 0.4473072 ≈ 1. A maximum of
                            // 12 becomes 26.8272 and converts back to 12.
                            windSpeedConversionRatio = 2.2356f;
                        }
                        else
                        {
                            windSpeedConversionRatio = 0.4473072f;
                        }

                        this["MaxCommand"].Bottom = ((float)this["MaxCommand"].Bottom) * windSpeedConversionRatio;
                        this["MaxCommand"].Up = ((float)this["MaxCommand"].Up) * windSpeedConversionRatio;
                        this["MaxCommand"].Value = ((float)this["MaxCommand"].Value) * windSpeedConversionRatio;
                        this["MinCommand"].Bottom = ((float)this["MinCommand"].Bottom) * windSpeedConversionRatio;
                        this["MinCommand"].Up = ((float)this["MinCommand"].Up) * windSpeedConversionRatio;
                        this["MinCommand"].Value = ((float)this["MinCommand"].Value) * windSpeedConversionRatio;
                        this["CommandStep"].Value = ((float)this["CommandStep"].Value) * windSpeedConversionRatio;
                        this["CommandValue"].Value = commandValue * windSpeedConversionRatio;
                        break;
                }
			}
			// Stored only after rescaling, because UpdateInterface, UpdateCommandName and
			// UpdateAOValue choose labels and factors from the new unit system.
			unitType = units;
			UpdateInterface();
            UpdateCommandName();
			UpdateAOValue();
		}

		

		/// <summary>
		/// Supplies the controller. Until this runs, UpdateAOValue returns early and WriteSetting
		/// makes no controller calls.
		/// </summary>
		public void SetModule9063Index(int index, IEmsDaiController controller)
		{
			module9063Index = index;
			moduleEms = controller;
			// The form wrote its settings when it loaded, before it had a controller: the module
			// gets them now.
			WriteAllSettings();
		}

		/// <summary>
		/// Sets the labels of the range, step and command value for the current command name. Each
		/// label for MaxCommand, MinCommand and CommandStep ends in a parenthesised unit, which
		/// GetOpcData extracts.
		/// </summary>
		public void UpdateCommandName()
		{
            switch ((BraviBexAnalogOutput.CommandName)this["CommandName"].Value)
            {
                case BraviBexAnalogOutput.CommandName.Voltage:
                    {
                        this["MaxCommand"].SetDisplayName(Instruments.LVAnalogOutput.Resources.Translation.Strings.MaxCommand + " (V)");
                        this["MinCommand"].SetDisplayName(Instruments.LVAnalogOutput.Resources.Translation.Strings.MinCommand + " (V)");
                        this["CommandStep"].SetDisplayName(Instruments.LVAnalogOutput.Resources.Translation.Strings.CommandStep + " (V)");
                        this["CommandValue"].SetDisplayName(RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings.AOCmdNameVoltage);
                        break;
                    }
                case BraviBexAnalogOutput.CommandName.Current:
                    {
                        this["MaxCommand"].SetDisplayName(Instruments.LVAnalogOutput.Resources.Translation.Strings.MaxCommand + " (A)");
                        this["MinCommand"].SetDisplayName(Instruments.LVAnalogOutput.Resources.Translation.Strings.MinCommand + " (A)");
                        this["CommandStep"].SetDisplayName(Instruments.LVAnalogOutput.Resources.Translation.Strings.CommandStep + " (A)");
                        this["CommandValue"].SetDisplayName(RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings.AOCmdNameCurrent);
                        break;
                    }
                case BraviBexAnalogOutput.CommandName.Speed:
                    {
                        this["MaxCommand"].SetDisplayName(Instruments.LVAnalogOutput.Resources.Translation.Strings.MaxCommand + " (r/min)");
                        this["MinCommand"].SetDisplayName(Instruments.LVAnalogOutput.Resources.Translation.Strings.MinCommand + " (r/min)");
                        this["CommandStep"].SetDisplayName(Instruments.LVAnalogOutput.Resources.Translation.Strings.CommandStep + " (r/min)");
                        this["CommandValue"].SetDisplayName(RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings.AOCmdNameSpeed);
                        break;
                    }
                case BraviBexAnalogOutput.CommandName.Torque:
                    {
                        // Torque and WindSpeed are the only cases whose labels depend on the unit
                        // system, matching the two quantities that UnitsChanged rescales.
                        if (unitType == BraviBexGlobal.UnitsEnum.International || unitType == BraviBexGlobal.UnitsEnum.InternationalUS)
                        {
                            this["MaxCommand"].SetDisplayName(Instruments.LVAnalogOutput.Resources.Translation.Strings.MaxCommand + " (N·m)");
                            this["MinCommand"].SetDisplayName(Instruments.LVAnalogOutput.Resources.Translation.Strings.MinCommand + " (N·m)");
                            this["CommandStep"].SetDisplayName(Instruments.LVAnalogOutput.Resources.Translation.Strings.CommandStep + " (N·m)");
                            this["CommandValue"].SetDisplayName(RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings.AOCmdNameTorque);
                        }
                        else
                        {
                            // The imperial torque unit comes from the resource string rather than
                            // a literal, but it is still wrapped in parentheses for GetOpcData.
                            this["MaxCommand"].SetDisplayName(Instruments.LVAnalogOutput.Resources.Translation.Strings.MaxCommand + " (" + Instruments.LVAnalogOutput.Resources.Translation.Strings.UnitTorqueImp + ")");
                            this["MinCommand"].SetDisplayName(Instruments.LVAnalogOutput.Resources.Translation.Strings.MinCommand + " (" + Instruments.LVAnalogOutput.Resources.Translation.Strings.UnitTorqueImp + ")");
                            this["CommandStep"].SetDisplayName(Instruments.LVAnalogOutput.Resources.Translation.Strings.CommandStep + " (" + Instruments.LVAnalogOutput.Resources.Translation.Strings.UnitTorqueImp + ")");
                            this["CommandValue"].SetDisplayName(RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings.AOCmdNameTorqueImp);
                        }
                        break;
                    }
                case BraviBexAnalogOutput.CommandName.Frequency:
                    {
                        this["MaxCommand"].SetDisplayName(Instruments.LVAnalogOutput.Resources.Translation.Strings.MaxCommand + " (Hz)");
                        this["MinCommand"].SetDisplayName(Instruments.LVAnalogOutput.Resources.Translation.Strings.MinCommand + " (Hz)");
                        this["CommandStep"].SetDisplayName(Instruments.LVAnalogOutput.Resources.Translation.Strings.CommandStep + " (Hz)");
                        this["CommandValue"].SetDisplayName(RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings.AOCmdNameFrequency);
                        break;
                    }
                case BraviBexAnalogOutput.CommandName.Ratio:
                    {
                        this["MaxCommand"].SetDisplayName(Instruments.LVAnalogOutput.Resources.Translation.Strings.MaxCommand + " (%)");
                        this["MinCommand"].SetDisplayName(Instruments.LVAnalogOutput.Resources.Translation.Strings.MinCommand + " (%)");
                        this["CommandStep"].SetDisplayName(Instruments.LVAnalogOutput.Resources.Translation.Strings.CommandStep + " (%)");
                        this["CommandValue"].SetDisplayName(RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings.AOCmdNameRatio);
                        break;
                    }
                case BraviBexAnalogOutput.CommandName.Angle:
                    {
                        this["MaxCommand"].SetDisplayName(Instruments.LVAnalogOutput.Resources.Translation.Strings.MaxCommand + " (°)");
                        this["MinCommand"].SetDisplayName(Instruments.LVAnalogOutput.Resources.Translation.Strings.MinCommand + " (°)");
                        this["CommandStep"].SetDisplayName(Instruments.LVAnalogOutput.Resources.Translation.Strings.CommandStep + " (°)");
                        this["CommandValue"].SetDisplayName(RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings.AOCmdNameAngle);
                        break;
                    }
                case BraviBexAnalogOutput.CommandName.WindSpeed:
                    {
                        if (unitType == BraviBexGlobal.UnitsEnum.International || unitType == BraviBexGlobal.UnitsEnum.InternationalUS)
                        {
                            this["MaxCommand"].SetDisplayName(Instruments.LVAnalogOutput.Resources.Translation.Strings.MaxCommand + " (m/s)");
                            this["MinCommand"].SetDisplayName(Instruments.LVAnalogOutput.Resources.Translation.Strings.MinCommand + " (m/s)");
                            this["CommandStep"].SetDisplayName(Instruments.LVAnalogOutput.Resources.Translation.Strings.CommandStep + " (m/s)");
                            this["CommandValue"].SetDisplayName(RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings.AOCmdNameWindSpeed);
                        }
                        else
                        {
                            this["MaxCommand"].SetDisplayName(Instruments.LVAnalogOutput.Resources.Translation.Strings.MaxCommand + " (mph)");
                            this["MinCommand"].SetDisplayName(Instruments.LVAnalogOutput.Resources.Translation.Strings.MinCommand + " (mph)");
                            this["CommandStep"].SetDisplayName(Instruments.LVAnalogOutput.Resources.Translation.Strings.CommandStep + " (mph)");
                            this["CommandValue"].SetDisplayName(RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings.AOCmdNameWindSpeedImp);
                        }
                        break;
                    }
            }
		}

		/// <summary>
		/// Unit system last passed to UnitsChanged, or International if it was never called.
		/// </summary>
		public RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.UnitsEnum Units
		{
			get {return unitType;}
		}
        #endregion

        #region Protected Methods

        /// <summary>
        /// Handles every subscribed setting change. The value is first written out, then dependent
        /// settings are adjusted, and some adjustments restore a rejected value and show a message.
        /// </summary>
        protected void OnSettingsChanged(object sender, RaltaLia.Settings.SettingEventArgs args)
		{
			// Writes the change to the controller and recomputes the output before any adjustment
			// below.
			WriteSetting(args.Setting.PropertyName);
			switch (args.Setting.PropertyName)
			{
				case "Function":
					UpdateInterface();
					UpdateCommandName();
					break;
				case "ButtonType":
					UpdateInterface();
					UpdateCommandName();
					break;
				case "CommandName":
					UpdateCommandName();
					// CommandName and CommandNameImp are matched by their numeric enum values. The
					// inequality test assigns the other setting only when they differ, so once
					// both agree neither is reassigned.
					if (((BraviBexAnalogOutput.CommandNameImp)this["CommandNameImp"].Value) != ((BraviBexAnalogOutput.CommandNameImp)this["CommandName"].Value))
					{
						this["CommandNameImp"].Value = (BraviBexAnalogOutput.CommandNameImp)this["CommandName"].Value;
					}
					// Loads the defaults for the new quantity, then clamps the current command
					// into the new range. For example, a command of 50 becomes 10 after switching
					// to Voltage, where the maximum is 10.
					ChangeAOSettings();
					if ((float)this["CommandValue"].Value > (float)this["MaxCommand"].Value)
					{
						this["CommandValue"].Value = (float)this["MaxCommand"].Value;
					}
					else if ((float)this["CommandValue"].Value < (float)this["MinCommand"].Value)
					{
						this["CommandValue"].Value = (float)this["MinCommand"].Value;
					}
					UpdateResolution();
					break;
                // Mirror of the CommandName case for the imperial selector. It relabels and copies
                // the value back by numeric enum value, but does not reset ranges itself.
                case "CommandNameImp":
                    UpdateCommandName();
                    if (((BraviBexAnalogOutput.CommandName)this["CommandName"].Value) != ((BraviBexAnalogOutput.CommandName)this["CommandNameImp"].Value))
                    {
                        this["CommandName"].Value = (BraviBexAnalogOutput.CommandName)this["CommandNameImp"].Value;
                    }
                    break;
				// The new maximum must exceed the last accepted minimum. With a minimum of -10,
				// entering -12 is rejected, the previous maximum is restored, and a message is
				// shown.
				case "MaxCommand":
					//to avoid a probleme in the calcul bisenessMaximum<minimum
					if((float)this["MaxCommand"].Value > oldMinAOValue)
					{
						if ((float)this["CommandValue"].Value > (float)this["MaxCommand"].Value)
						{
							this["CommandValue"].Value = (float)this["MaxCommand"].Value;
						}
						// The command value's upper bound follows the accepted maximum, after the
						// value has been clamped to it.
						this["CommandValue"].Up = this["MaxCommand"].Value;
						oldMaxAOValue = (float)this["MaxCommand"].Value;
					}
					else
					{
						this["MaxCommand"].Value = oldMaxAOValue;
						System.Windows.Forms.MessageBox.Show(Instruments.LVAnalogOutput.Resources.Translation.Strings.MsgMaxValue);
					}
					UpdateResolution();
					break;
				// Symmetric to MaxCommand: the new minimum must be strictly below the last
				// accepted maximum, or the previous minimum is restored.
				case "MinCommand":
					//to avoid a probleme in the calcul bisenessMinimum>maximum
					if((float)this["MinCommand"].Value < oldMaxAOValue)
					{
						if ((float)this["CommandValue"].Value < (float)this["MinCommand"].Value)
						{
							this["CommandValue"].Value = (float)this["MinCommand"].Value;
						}
						this["CommandValue"].Bottom = this["MinCommand"].Value;
						oldMinAOValue = (float)this["MinCommand"].Value;
					}
					else
					{
						this["MinCommand"].Value = oldMinAOValue;
						System.Windows.Forms.MessageBox.Show(Instruments.LVAnalogOutput.Resources.Translation.Strings.MsgMinValue);
					}
					UpdateResolution();
					break;
                // The comparison is not strict, so equal voltages for both ends are accepted. Only
                // a maximum voltage below the last accepted minimum voltage is rejected.
                case "VoltageForMaxCommand":
					if((float)this["VoltageForMaxCommand"].Value >= oldMinAOOutput)
					{
						oldMaxAOOutput = (float)this["VoltageForMaxCommand"].Value;
					}
					else
					{
						this["VoltageForMaxCommand"].Value = oldMaxAOOutput;
						System.Windows.Forms.MessageBox.Show(Instruments.LVAnalogOutput.Resources.Translation.Strings.MsgMaxValue);
					}
					UpdateResolution();
					break;
                // Accepts a minimum voltage equal to the maximum voltage and rejects only one
                // above it.
                case "VoltageForMinCommand":
					if((float)this["VoltageForMinCommand"].Value <= oldMaxAOOutput)
					{
						oldMinAOOutput = (float)this["VoltageForMinCommand"].Value;
					}
					else
					{
						this["VoltageForMinCommand"].Value = oldMinAOOutput;
						System.Windows.Forms.MessageBox.Show(Instruments.LVAnalogOutput.Resources.Translation.Strings.MsgMinValue);
					}
					UpdateResolution();
					break;
			}
		}

		/// <summary>
		/// Shows one group of settings per function. The manual group is shown for CommandButton
		/// and the generator group for FunctionGenerator. The unit system decides whether
		/// CommandName or CommandNameImp is shown.
		/// </summary>
		private void UpdateInterface()
		{
			bool isManual = (this.function == BraviBexAnalogOutput.FunctionType.CommandButton);
			bool isSimple = (this.function == BraviBexAnalogOutput.FunctionType.FunctionGenerator);
			bool isInternational = (unitType == BraviBexGlobal.UnitsEnum.International || unitType == BraviBexGlobal.UnitsEnum.InternationalUS);

			this["ButtonType"].Visible = isManual;
			this["CommandName"].Visible = isManual && isInternational;
			this["CommandNameImp"].Visible = isManual && !isInternational;

			this["MaxCommand"].Visible = isManual;
			this["VoltageForMaxCommand"].Visible = isManual;
			this["MinCommand"].Visible = isManual;
			this["VoltageForMinCommand"].Visible = isManual;
			this["CommandStep"].Visible = isManual;
			this["CommandValue"].Visible = isManual;

            this["Waveform"].Visible = isSimple;
			this["Frequency"].Visible = isSimple;
            this["Amplitude"].Visible = isSimple;
			this["Status"].Visible = isSimple;
		}

		/// <summary>
		/// Resets the calibration voltages and loads the range, default value and step for the
		/// current command name. It finishes by recording the new bounds as baselines for the
		/// checks in OnSettingsChanged.
		/// </summary>
		private void ChangeAOSettings()
		{
            // Reset first, so a case that needs other voltages (WindSpeed) can override them
            // afterwards.
            this["VoltageForMaxCommand"].Value = 10.0f; //Default
            this["VoltageForMinCommand"].Value = -10.0f; //Default

            switch (this.commandName)
            {
                case BraviBexAnalogOutput.CommandName.Voltage:
					{
						this["MaxCommand"].Bottom = -10000.0f;
						this["MaxCommand"].Up = 10000.0f;
						this["MaxCommand"].Value = 10.0f;
						this["MinCommand"].Bottom = -10000.0f;
						this["MinCommand"].Up = 10000.0f;
						this["MinCommand"].Value = -10.0f;
						// Only the Voltage case sets the step's bounds; the other cases set just
						// its value.
						this["CommandStep"].Bottom = 0.01f;
						this["CommandStep"].Up = 10000.0f;
						this["CommandStep"].Value = 0.1f;
						break;
					}
                case BraviBexAnalogOutput.CommandName.Current:
					{
						this["MaxCommand"].Bottom = -10000.0f;
						this["MaxCommand"].Up = 10000.0f;
						this["MaxCommand"].Value = 4.0f;
						this["MinCommand"].Bottom = -10000.0f;
						this["MinCommand"].Up = 10000.0f;
						this["MinCommand"].Value = -4.0f;
						this["CommandStep"].Value = 0.1f;
						break;
					}
                case BraviBexAnalogOutput.CommandName.Speed:
					{
						this["MaxCommand"].Bottom = -80000.0f;
						this["MaxCommand"].Up = 80000.0f;
						this["MaxCommand"].Value = 2500.0f;
						this["MinCommand"].Bottom = -80000.0f;
						this["MinCommand"].Up = 80000.0f;
						this["MinCommand"].Value = -2500.0f;
						this["CommandStep"].Value = 0.3f;
						break;
					}
                case BraviBexAnalogOutput.CommandName.Torque:
					{
						//Default Values
						float commandConversionRatio = 1.0f;

                        // Torque defaults are defined for the international system and multiplied
                        // by the imperial factor when the current units are imperial. A maximum of
                        // 3 thus becomes about 26.55.
                        if (unitType == BraviBexGlobal.UnitsEnum.ImperialUK || unitType == BraviBexGlobal.UnitsEnum.ImperialUS)
						{
                            commandConversionRatio = 8.850744f;
						}
						
						this["MaxCommand"].Bottom = -10000.0f * commandConversionRatio;
						this["MaxCommand"].Up = 10000.0f * commandConversionRatio;
						this["MaxCommand"].Value = 3.0f * commandConversionRatio;
						this["MinCommand"].Bottom = -10000.0f * commandConversionRatio;
						this["MinCommand"].Up = 10000.0f * commandConversionRatio;
						this["MinCommand"].Value = -3.0f * commandConversionRatio;
						this["CommandStep"].Value = 0.3f * commandConversionRatio;
						break;
					}
                case BraviBexAnalogOutput.CommandName.Frequency:
					{
						this["MaxCommand"].Bottom = 0.0f;
						this["MaxCommand"].Up = 80000.0f;
						this["MaxCommand"].Value = 127.0f;
						this["MinCommand"].Bottom = 0.0f;
						this["MinCommand"].Up = 80000.0f;
						this["MinCommand"].Value = 0.0f;
						this["CommandStep"].Value = 0.3f;
						break;
					}
                case BraviBexAnalogOutput.CommandName.Ratio:
					{
						this["MaxCommand"].Bottom = -10000.0f;
						this["MaxCommand"].Up = 10000.0f;
						this["MaxCommand"].Value = 100.0f;
						this["MinCommand"].Bottom = -10000.0f;
						this["MinCommand"].Up = 10000.0f;
						this["MinCommand"].Value = 0.0f;
						this["CommandStep"].Value = 1.0f;
						break;
					}
                case BraviBexAnalogOutput.CommandName.Angle:
					{
						this["MaxCommand"].Bottom = -10000.0f;
						this["MaxCommand"].Up = 10000.0f;
						this["MaxCommand"].Value = 179.3f;
						this["MinCommand"].Bottom = -10000.0f;
						this["MinCommand"].Up = 10000.0f;
						this["MinCommand"].Value = 0.0f;
						this["CommandStep"].Value = 0.3f;
						break;
					}
                case BraviBexAnalogOutput.CommandName.WindSpeed:
					{
						//Default Values
						float commandConversionRatio = 1.0f;

                        if (unitType == BraviBexGlobal.UnitsEnum.ImperialUK || unitType == BraviBexGlobal.UnitsEnum.ImperialUS)
						{
                            commandConversionRatio = 2.2356f;
						}
                        // Overrides the -10 reset above, so wind speed maps 0..12 onto 0..10 by
                        // default.
                        this["VoltageForMinCommand"].Value = 0.0f;
						this["MaxCommand"].Bottom = 0.0f * commandConversionRatio;
						this["MaxCommand"].Up = 30.0f * commandConversionRatio;
						this["MaxCommand"].Value = 12.0f * commandConversionRatio;
						this["MinCommand"].Bottom =0.0f * commandConversionRatio;
						this["MinCommand"].Up =30.0f * commandConversionRatio;
						this["MinCommand"].Value = 0.0f * commandConversionRatio;
						this["CommandStep"].Value = 0.1f * commandConversionRatio;
						break;
					}
            }

			// Must follow the switch so the range checks compare against the defaults just loaded,
			// not against the previous quantity's bounds.
			oldMaxAOValue = (float)this["MaxCommand"].Value;
			oldMinAOValue = (float)this["MinCommand"].Value;
		}

		/// <summary>
		/// Picks the step size and decimals for the command value from how much command one counter
		/// step is worth. The full ±10 span is taken as 4096 steps and scaled by the share of it
		/// covered by the calibration voltages.
		/// </summary>
		private void UpdateResolution()
		{
            float VoltageForMinCommand = (float)this["VoltageForMinCommand"].Value;
            // Calibrated voltage span as a share of the full 20 span. For -10..10 it is 1; for
            // 0..10 it is 0.5, which makes each command step twice as large.
            float outputConversionRatio = ((float)this["VoltageForMaxCommand"].Value - VoltageForMinCommand) / 20f;

			float commandMaximum = (float)this["MaxCommand"].Value;
			float commandMinimum = (float)this["MinCommand"].Value;

			// Voltage defaults give 20/4096 ≈ 0.00488, log10 ≈ -2.31, rounded to -2, so steps are
			// 0.01/0.1 with format "0.00". Current ±4 gives about -2.71, rounded to -3, so 0.001.
			// Speed ±2500 gives about 0.09, rounded to 0, so whole numbers.
			int resolution = (int)Math.Round(Math.Log10((commandMaximum - commandMinimum)/((4096f)*outputConversionRatio)));
			if ( resolution <= -3)
			{
				this["CommandValue"].FineStep = 0.001f;
				this["CommandValue"].CoarseStep = 0.01f;
				this["CommandValue"].Format = "0.000";
			}
			else if ( resolution <= -2)
			{
				this["CommandValue"].FineStep = 0.01f;
				this["CommandValue"].CoarseStep = 0.1f;
				this["CommandValue"].Format = "0.00";
			}
			else if ( resolution <= -1)
			{
				this["CommandValue"].FineStep = 0.1f;
				this["CommandValue"].CoarseStep = 1.0f;
				this["CommandValue"].Format = "0.0";
			}
			else
			{
				this["CommandValue"].FineStep = 1.0f;
				this["CommandValue"].CoarseStep = 1.0f;
				this["CommandValue"].Format = "0";
			}
		}

		/// <summary>
		/// Maps the command value linearly onto the calibrated voltages, then maps that voltage,
		/// over the ±10 span, onto the controller's counter range and sends it. It returns early
		/// while no app is found for the channel or while the controller is null.
		/// </summary>
		private void UpdateAOValue()
		{
			if(LVAnalogOutput.GetApp(analogOutputIndex) == null)
				return;


			float minValue = (float)this["MinCommand"].Value;
			float maxValue = (float)this["MaxCommand"].Value;
            float minCalibratedOutput = (float)this["VoltageForMinCommand"].Value;
            float maxCalibratedOutput = (float)this["VoltageForMaxCommand"].Value;
			float currentValue = (float)this["CommandValue"].Value;

            if (moduleEms == null)
                return;

			// With command range -10..10, voltages -10..10 and a command of 2.5, this gives 2.5.
			// With range 0..12, voltages 0..10 and a command of 6, it gives 5.
			float converted = ((currentValue - minValue ) /(maxValue-minValue) ) * (maxCalibratedOutput - minCalibratedOutput) + minCalibratedOutput;

			int minCounter = moduleEms.GetOutputAOMin(analogOutputIndex);
			int maxCounter = moduleEms.GetOutputAOMax(analogOutputIndex);

			// -10 maps to the minimum counter and +10 to the maximum. For counters 0 and 4095, a
			// voltage of 2.5 gives 0.625 × 4095 = 2559.375, which the int cast truncates to 2559.
			moduleEms.SetAnalogOutputValue(analogOutputIndex, (int)(((converted - (-10.0f)) / 20.0f) * (maxCounter-minCounter) + minCounter));

            if ((BraviBexAnalogOutput.CommandName)this["CommandName"].Value == BraviBexAnalogOutput.CommandName.WindSpeed)
		    {

                float commandConversionRatio;
                // Dividing by the imperial factor undoes the one ChangeAOSettings and UnitsChanged
                // applied. A maximum of 26.8272 in imperial units is sent as 12, while
                // international units send the maximum unchanged.
                if (unitType == BraviBexGlobal.UnitsEnum.ImperialUK || unitType == BraviBexGlobal.UnitsEnum.ImperialUS)
                {
                    commandConversionRatio = 2.2356f;

                }
                else
                {
                    commandConversionRatio = 1.0f;
                }

                moduleEms.SetAnalogOutputWindSpeedValue(analogOutputIndex, maxValue / commandConversionRatio);

		    }
		}

		#endregion
	}
}
