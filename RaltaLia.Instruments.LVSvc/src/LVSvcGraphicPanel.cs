/*
 * Builds a bottom-docked panel that shows and edits the state of a service module form. The panel
 * holds a knob, a start/stop toggle, two TSC LED pairs with optional toggle buttons, and a
 * firing-angle meter, and it keeps them in step with the form's SettingsSvc collection. OnLoad
 * subscribes OnSettingsChanged to seven settings; a change either mirrors a value into a control
 * or reruns UpdateKnobSetting, UpdateButtonSetting and UpdateMeters, then
 * UpdateKnobsAndMetersPosition, which lays out whatever those left visible. User actions write
 * settings values rather than controls, so the controls change only through that handler.
 * SetMeterData takes status arrays, stops the module on a nonzero fault code and lights the LEDs,
 * and GetOpcData reads the cached values back out.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Timers;

using WeifenLuo.WinFormsUI.Docking;
using RaltaLia;
using RaltaLia.Localization;
using RaltaLia.Windows.Forms;
using RaltaLia.Windows.GuiComponents;
using RaltaLia.Settings;
using RaltaLia.Acq;
using RaltaLia.GarmeTec.PrivoTia;

using LVSvcResources = RaltaLia.Instruments.LVSvc.Resources.Translation.Strings;

namespace RaltaLia.Instruments.LVSvc
{
	public class LVSvcGraphicPanel : DockContent, ITranslatableContainer
	{
		private RaltaLia.Windows.Forms.LVLanguagePropertyProvider languageProvider;
		private RaltaLia.Windows.Forms.LVGroupBox firstKnobGrpBox;
		private RaltaLia.Windows.Forms.LVKnobBtn firstKnobButton;
		private RaltaLia.Windows.Forms.LVCheckBox buttonStartStop;
		private System.ComponentModel.IContainer components;
		//-------------
		// Members
		//-------------
		RaltaLia.Windows.Forms.LVLabel labelStartStop;
		RaltaLia.Windows.Forms.LVGroupBox metersGroupBox;
		public RaltaLia.Windows.Forms.Meter meter1;
		RaltaLia.Windows.Forms.LVCheckBox contRefreshButton;
		RaltaLia.Windows.Forms.LVCheckBox refreshButton;
		/// <summary>
		/// Owning form; every settings read and write in this panel goes through its SettingsSvc,
		/// so it must be set before OnLoad or any update method runs.
		/// </summary>
		LVSvcModuleForm moduleForm = null;
		RaltaLia.Windows.Forms.LVGroupBox tscGrpBox;
		RaltaLia.Windows.Forms.LVLabel labelTsc2;
		System.Windows.Forms.Button buttonTsc2;
		RaltaLia.Windows.Forms.LVLabel labelTsc1;
		System.Windows.Forms.Button buttonTsc1;
		/// <summary>
		/// Last value pushed to meter1 by DisplayMeter1, kept so GetOpcData and a meter settings
		/// change can reuse it.
		/// </summary>
		float meter1Data;
		System.Windows.Forms.PictureBox pictureBoxTsc2On;
		System.Windows.Forms.PictureBox pictureBoxTsc2Off;
		System.Windows.Forms.PictureBox pictureBoxTsc1On;
		System.Windows.Forms.PictureBox pictureBoxTsc1Off;
		float meter2Data;
		/// <summary>
		/// Cached LED states behind Tsc1 and Tsc2. SetMeterData and the property setters both
		/// update the field and the matching On/Off picture boxes together, so the field always
		/// matches the LED shown.
		/// </summary>
		bool tsc1 = false;
		bool tsc2 = false;
		/// <summary>
		/// True while a fault popup is open; SetMeterData ignores every status array until
		/// OnMessagePopButtonClick clears it.
		/// </summary>
		bool msgOpened = false;

		public LVSvcGraphicPanel(LVSvcModuleForm form)
		{
			moduleForm = form;
			// languageProvider is created inside InitializeComponent, so registering it any
			// earlier would store null for this panel.
			InitializeComponent();
			LVLanguage.LanguagePropertyProviderHashtable.Add(this, languageProvider);
		}

		public ResourceManager GetRessMgr()
		{
			// Uses the assembly running this code, which is this module's assembly, not the
			// caller's.
			return LVLanguage.GetTranslateResManager(System.Reflection.Assembly.GetExecutingAssembly());
		}

		/// <summary>
		/// Get or set the status for TSC 1 LEDs.
		/// </summary>
		public bool Tsc1
		{
			get
			{
				return tsc1;
			}
			set
			{
				// The field and both picture boxes change together; exactly one of the On/Off
				// images is visible at a time.
				tsc1 = value;
				pictureBoxTsc1Off.Visible = !value;
				pictureBoxTsc1On.Visible = value;
			}
		}

		/// <summary>
		/// Get or set the status for TSC 2 LEDs.
		/// </summary>
		public bool Tsc2
		{
			get
			{
				return tsc2;
			}
			set
			{
				// Same pairing as Tsc1: the Off image is shown when value is false and the On
				// image when it is true.
				tsc2 = value;
				pictureBoxTsc2Off.Visible = !value;
				pictureBoxTsc2On.Visible = value;
			}
		}

		/// <summary>
		/// Get the firstKnobGrpBox
		/// </summary>
		public LVGroupBox FirstKnobGrpBox
		{
			get
			{
				return firstKnobGrpBox;
			}
		}

		public string FirstKnobGrpBoxText
		{
			// Setter-only property that OnTranslate and UpdateKnobSetting reach by the string name
			// "FirstKnobGrpBoxText", so renaming it breaks those calls without a compile error.
			set
			{
				LVThreadSafe.SetText(firstKnobGrpBox, value);
			}
		}

		/// <summary>
		///  Get the firstKnobButton
		/// </summary>
		public LVKnobBtn FirstKnobButton
		{
			get
			{
				return firstKnobButton;
			}
		}

		/// <summary>
		///  Get the buttonStartStop
		/// </summary>
		public LVCheckBox ButtonStartStop
		{
			get
			{
				return buttonStartStop;
			}
		}

		public string StartStopLabelText
		{
			set
			{
				LVThreadSafe.SetText(labelStartStop, value);
			}
		}

		/// <summary>
		/// Get the TscGrpBox
		/// </summary>
		public RaltaLia.Windows.Forms.LVGroupBox TscGrpBox
		{
			get
			{
				return tscGrpBox;
			}
		}

		/// <summary>
		/// Get the ButtonTsc1
		/// </summary>
		public Button ButtonTsc1
		{
			get
			{
				return buttonTsc1;
			}
		}

		/// <summary>
		/// Get the LabelTsc1
		/// </summary>
		public Label LabelTsc1
		{
			get
			{
				return labelTsc1;
			}
		}

		/// <summary>
		/// Get the ButtonTsc2
		/// </summary>
		public Button ButtonTsc2
		{
			get
			{
				return buttonTsc2;
			}
		}

		/// <summary>
		/// Get the LabelTsc2
		/// </summary>
		public Label LabelTsc2
		{
			get
			{
				return labelTsc2;
			}
		}

		/// <summary>
		/// Get the MetersGroupBox.
		/// </summary>
		public LVGroupBox MetersGroupBox
		{
			get
			{
				return metersGroupBox;
			}
		}

		/// <summary>
		/// The meter 1.
		/// </summary>
		/// <value> The meter. </value>
		public RaltaLia.Windows.Forms.Meter Meter
		{
			get
			{
				return meter1;
			}
		}

		/// <summary>
		/// Get the refresh button 
		/// </summary>
		public CheckBox RefreshButton
		{
			get
			{
				return refreshButton;
			}
		}

		/// <summary>
		/// Get the continuous refresh button
		/// </summary>
		public CheckBox ContRefreshButton
		{
			get
			{
				return contRefreshButton;
			}
		}

		public virtual void UpdateData(LVAcqData inputData)
		{
		}

		/// <summary>
		/// Expects at least four elements. data[0] is the fault code, data[1] and data[2] are the
		/// TSC1 and TSC2 states and data[3] is the module index; the status carries no firing angle.
		/// </summary>
		public void SetMeterData(float[] data)
		{
			if (!msgOpened)
			{
				BraviBexSvc.FunctionType svcType = (BraviBexSvc.FunctionType)moduleForm.SettingsSvc["SvcType"].Value;
				string message = GetMessage(data[0]);
				// The module is stopped and the popup shown only on the first faulty array while
				// not already Stopped. Later arrays with the same code find StartStop == Stopped
				// and skip this block, so the message is not repeated.
				if (data[0] != 0 && (StartStopStatus)moduleForm.SettingsSvc["StartStop"].Value != StartStopStatus.Stopped)
				{
					// Writing StartStop raises OnSettingsChanged, which unchecks buttonStartStop.
					moduleForm.SettingsSvc["StartStop"].Value = StartStopStatus.Stopped;
					if (moduleForm.Enabled)
					{
						// Removing the handler before adding it keeps exactly one subscription,
						// however many faults have popped a message.
						LVMessagePopperEx.ButtonClick -= new LVMessagePopperEx.LVMessagePopperExEvent(OnMessagePopButtonClick);
						LVMessagePopperEx.ButtonClick += new LVMessagePopperEx.LVMessagePopperExEvent(OnMessagePopButtonClick);
						msgOpened = true;
						// GetMessage maps only code 55 to a resource text; any other nonzero code
						// still stops the module but shows an empty message.
						LVMessagePopperEx.Show(message, LVSvcResources.OK);
					}
				}

				// The meter is always driven to 0 here regardless of the array contents.
				meter1Data = 0;
				DisplayMeter1();

				
				// Tsc 1
				tsc1 = (data[1] != 0);
				pictureBoxTsc1Off.Visible = !tsc1;
				pictureBoxTsc1On.Visible = tsc1;

				// Tsc 2
				tsc2 = (((int)data[2] & 0x0002) != 0);
				pictureBoxTsc2Off.Visible = !tsc2;
				pictureBoxTsc2On.Visible = tsc2;
			}
		}

		/// <summary>
		/// Get last values from the different controls
		/// </summary>
		public OpcUtil.LVDacEms.DataInstSvc GetOpcData(OpcUtil.LVDacEms.DataInstSvc data)
		{
			// Returns the same object it was given after overwriting its fields from the cached
			// values, not from the controls.
			data.FiringAngleMeter.Value = meter1Data;
			if (meter1.Modes != null)
			{
				// Units are filled only once meter1 has modes, which UpdateMeters assigns by
				// setting MeterType; before that the units keep whatever data held.
				data.FiringAngleMeter.Units = meter1.Modes.CurrentUnits.CurrentSingleUnit;
			}
			data.Tsc1Led.Value = tsc1;
			data.Tsc2Led.Value = tsc2;
			return data;
		}

		/// <summary>
		/// Update the knob controls according to the settings values
		/// </summary>
		private void UpdateKnobSetting()
		{
			BraviBexSvc.FunctionType svcType = (BraviBexSvc.FunctionType)moduleForm.SettingsSvc["SvcType"].Value;
			BraviBexSvc.CtrlModeSVC ctrlModeSvc = (BraviBexSvc.CtrlModeSVC)moduleForm.SettingsSvc["CtrlModeSVC"].Value;
			BraviBexSvc.FiringAngleControlEnum fac = (BraviBexSvc.FiringAngleControlEnum)moduleForm.SettingsSvc["FiringAngleControl"].Value;

			Type type = typeof(LVSvcResources);

			// Starts from defaults (FiringAngle bottom 0, knob range 0 to 100, group hidden) so
			// that modes that show no knob leave nothing from an earlier mode behind.
			moduleForm.SettingsSvc["FiringAngle"].Bottom = 0.0f;
			firstKnobButton.MinValue = 0.0f;
			firstKnobButton.MinText = "0";
			firstKnobButton.MaxValue = 100.0f;
			firstKnobButton.MaxText = "100";

			firstKnobGrpBox.Hide();
			firstKnobGrpBox.Enabled = true;
			// The knob is shown in only two cases: StaticVarCompensator in Manual mode with knob
			// firing-angle control (range 0 to the FiringAngle upper limit), or
			// StaticVarCompensator in AutomaticVoltage mode (range SVCReference Bottom to Up).
			if (svcType == BraviBexSvc.FunctionType.StaticVarCompensator)
			{
				if (ctrlModeSvc == BraviBexSvc.CtrlModeSVC.Manual) 
				{
					if (fac == BraviBexSvc.FiringAngleControlEnum.Knob)
					{
						firstKnobButton.MaxValue = (float)moduleForm.SettingsSvc["FiringAngle"].Up;
						firstKnobButton.MaxText = ((float)moduleForm.SettingsSvc["FiringAngle"].Up).ToString();
						LVThreadSafe.SetPropertyFromResKey(this, type, "TCRFiringAngle", "FirstKnobGrpBoxText", null);
						// FineStep is converted with en-US rules so a '.' decimal separator parses
						// the same under any UI culture.
						firstKnobButton.FineStep = Convert.ToSingle(moduleForm.SettingsSvc["FiringAngle"].FineStep, new CultureInfo("en-US"));
						// The knob is moved with SetValueNoEvent instead of Value, so syncing it
						// from settings does not go through the ValueChanged handler.
						firstKnobButton.SetValueNoEvent((float)moduleForm.SettingsSvc["FiringAngle"].Value);
						firstKnobGrpBox.Visible = true;
					}
				}
				else if (ctrlModeSvc == BraviBexSvc.CtrlModeSVC.AutomaticVoltage) 
				{
					firstKnobButton.MinValue = (float)moduleForm.SettingsSvc["SVCReference"].Bottom;
					firstKnobButton.MinText = ((float)moduleForm.SettingsSvc["SVCReference"].Bottom).ToString();
					firstKnobButton.MaxValue = (float)moduleForm.SettingsSvc["SVCReference"].Up;
					firstKnobButton.MaxText = ((float)moduleForm.SettingsSvc["SVCReference"].Up).ToString();
					LVThreadSafe.SetPropertyFromResKey(this, type, "SVCVoltageCommand", "FirstKnobGrpBoxText", null);
					firstKnobButton.FineStep = Convert.ToSingle(moduleForm.SettingsSvc["SVCReference"].FineStep, new CultureInfo("en-US"));
					firstKnobButton.SetValueNoEvent((float)moduleForm.SettingsSvc["SVCReference"].Value);
					firstKnobGrpBox.Visible = true;
				}
			}
			this.Refresh();
		}

		/// <summary>
		/// Update the button controls according to the settings values
		/// </summary>
		private void UpdateButtonSetting()
		{
			BraviBexSvc.FunctionType svcType = (BraviBexSvc.FunctionType)moduleForm.SettingsSvc["SvcType"].Value;
			BraviBexSvc.CtrlModeSVC ctrlModeSvc = (BraviBexSvc.CtrlModeSVC)moduleForm.SettingsSvc["CtrlModeSVC"].Value;
			BraviBexSvc.TscControlEnum tscControl = (BraviBexSvc.TscControlEnum)moduleForm.SettingsSvc["TscControl"].Value;

			// Everything is hidden first and then only what the current settings allow is shown
			// again.
			tscGrpBox.Hide();
			buttonTsc1.Hide();
			buttonTsc2.Hide();
			buttonStartStop.Hide();
			if (svcType == BraviBexSvc.FunctionType.StaticVarCompensator)
			{
				// TSC toggle buttons appear only in Manual mode with button TSC control; in other
				// StaticVarCompensator modes the group shows LEDs only.
				if (ctrlModeSvc == BraviBexSvc.CtrlModeSVC.Manual && tscControl == BraviBexSvc.TscControlEnum.Button)
				{
					buttonTsc1.Show();
					buttonTsc2.Show();
				}
				tscGrpBox.Show();
				// buttonStartStop is shown in both branches, so it is visible after every call.
				buttonStartStop.Show();
			}
			else
			{
				buttonStartStop.Show();
			}
			this.Refresh();
		}


		/// <summary>
		/// Update position of knobs and meters controls according to visibility
		/// This is done to put the space between them neil to zero
		/// </summary>
		public void UpdateKnobsAndMetersPosition()
		{
			BraviBexSvc.FunctionType svcType = (BraviBexSvc.FunctionType)moduleForm.SettingsSvc["SvcType"].Value;
			// Lays controls out left to right from x=12. With the knob and TSC group visible:
			// tscGrpBox at 123, label at 277, start/stop at 299, meters at 353. With neither
			// visible: label 6, button 28, meters 82. It reads Visible, so UpdateKnobSetting and
			// UpdateButtonSetting must run first.
			int left = 12;
			if (firstKnobGrpBox.Visible)
			{
				left += 111;
			}

			if (tscGrpBox.Visible) 
			{
				// Both branches use the same Left values; only Top differs. The LEDs sit at 123
				// below the buttons, or move up to 75 into the space the hidden buttons leave.
				if (buttonTsc1.Visible) 
				{
					// Two buttons
					pictureBoxTsc1Off.Left = 40;
					pictureBoxTsc1On.Left = 40;
					pictureBoxTsc2Off.Left = 102;
					pictureBoxTsc2On.Left = 102;
					pictureBoxTsc1Off.Top = 123;
					pictureBoxTsc1On.Top = 123;
					pictureBoxTsc2Off.Top = 123;
					pictureBoxTsc2On.Top = 123;
				}
				else 
				{
					// No button
					pictureBoxTsc1Off.Left = 40;
					pictureBoxTsc1On.Left = 40;
					pictureBoxTsc2Off.Left = 102;
					pictureBoxTsc2On.Left = 102;
					pictureBoxTsc1Off.Top = 75;
					pictureBoxTsc1On.Top = 75;
					pictureBoxTsc2Off.Top = 75;
					pictureBoxTsc2On.Top = 75;
				}
				tscGrpBox.Left = left;
				left += 160;
			}
			labelStartStop.Left = left - 6;
			buttonStartStop.Left = left + 16;
			left += 70;

			// Meter group box
			metersGroupBox.Left = left;
		}

		/// <summary>
		/// Update some elements of the graph when the language is changed
		/// </summary>
		/// <param name="paramSender"></param>
		/// <param name="paramEvent"></param>
		public override void OnTranslate(object paramSender, EventArgs paramEvent)
		{
			Type type = typeof(LVSvcResources);
			// Base translation runs first; the explicit keys below then overwrite texts set by the
			// designer IDs, e.g. labelTsc1 gets "TSC1" instead of "OpenClose".
			base.OnTranslate(paramSender, paramEvent);

			LVThreadSafe.SetPropertyFromResKey(metersGroupBox, type, "Meter", "Text", null);
			LVThreadSafe.SetPropertyFromResKey(labelStartStop, type, "StartStop", "Text", null);

			// The knob title follows the control mode; any other mode leaves the current title
			// unchanged.
			switch ((BraviBexSvc.CtrlModeSVC)moduleForm.SettingsSvc["CtrlModeSVC"].Value)
			{
				case BraviBexSvc.CtrlModeSVC.Manual :
					LVThreadSafe.SetPropertyFromResKey(moduleForm.SvcGraphicPanel, type, "TCRFiringAngle", "FirstKnobGrpBoxText", null);
					break;
				case BraviBexSvc.CtrlModeSVC.AutomaticVoltage :
					LVThreadSafe.SetPropertyFromResKey(moduleForm.SvcGraphicPanel, type, "SVCVoltageCommand", "FirstKnobGrpBoxText", null);
					break;
			}
			
			LVThreadSafe.SetPropertyFromResKey(tscGrpBox, type, "TSC", "Text", null);
			LVThreadSafe.SetPropertyFromResKey(labelTsc1, type, "TSC1", "Text", null);
			LVThreadSafe.SetPropertyFromResKey(labelTsc2, type, "TSC2", "Text", null);

			// Rebuilds the meter so its description is read again from the resources in the new
			// language.
			UpdateMeters();
		}

		// ------------------------
		// Events handlers
		// ------------------------	
		/// <summary>
		/// On load event
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnLoad(object sender, System.EventArgs e)
		{
			// Syncs the knob to FiringAngle before subscribing, so the first setting change finds
			// the knob already matching.
			moduleForm.SvcGraphicPanel.FirstKnobButton.SetValueNoEvent((float)moduleForm.SettingsSvc["FiringAngle"].Value);
			moduleForm.SettingsSvc["SVCReference"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
			moduleForm.SettingsSvc["FiringAngle"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
			moduleForm.SettingsSvc["FiringAngleControl"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
			moduleForm.SettingsSvc["TscControl"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
			moduleForm.SettingsSvc["CtrlModeSVC"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
			moduleForm.SettingsSvc["SvcType"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
			moduleForm.SettingsSvc["StartStop"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
			// Uses the settings as they stand at load; knob and button layout are updated only
			// when one of the subscribed settings changes.
			UpdateMeters();
		}

		/// <summary>
		/// On knowbutton movement event
		/// </summary>
		/// <param name="e"></param>
		private void OnFirstKnobButtonMovement(KnobButtonEventArgs e)
		{
			// FiringAngle takes priority; if both settings are visible, only FiringAngle receives
			// the knob value.
			if (moduleForm.SettingsSvc["FiringAngle"].Visible)
			{
				moduleForm.SettingsSvc["FiringAngle"].Value = (float)firstKnobButton.Value;
			}
			else if (moduleForm.SettingsSvc["SVCReference"].Visible)
			{
				moduleForm.SettingsSvc["SVCReference"].Value = (float)firstKnobButton.Value;
			}
		}

		/// <summary>
		/// On start/stop button event
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnButtonStartStop(object sender, EventArgs e)
		{
			// Toggle: any state other than Started becomes Started, and Started becomes Stopped.
			// The button's checked state is then set by OnSettingsChanged.
			if ((StartStopStatus)moduleForm.SettingsSvc["StartStop"].Value != StartStopStatus.Started)
			{
				moduleForm.SettingsSvc["StartStop"].Value = StartStopStatus.Started;
			}
			else
			{
				moduleForm.SettingsSvc["StartStop"].Value = StartStopStatus.Stopped;
			}
		}

		/// <summary>
		/// On button TSC1 event
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnButtonTSC1(object sender, EventArgs e)
		{
			// Toggle: any state other than SwitchedOut becomes SwitchedOut, and SwitchedOut
			// becomes SwitchedIn; the LEDs change only when the next status array arrives.
			if ((BraviBexSvc.TscState)moduleForm.SettingsSvc["Tsc1"].Value != BraviBexSvc.TscState.SwitchedOut)
			{
				moduleForm.SettingsSvc["Tsc1"].Value = BraviBexSvc.TscState.SwitchedOut;
			}
			else
			{
				moduleForm.SettingsSvc["Tsc1"].Value = BraviBexSvc.TscState.SwitchedIn;
			}
		}

		/// <summary>
		/// On button TSC2 event
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnButtonTSC2(object sender, EventArgs e)
		{
			if ((BraviBexSvc.TscState)moduleForm.SettingsSvc["Tsc2"].Value != BraviBexSvc.TscState.SwitchedOut)
			{
				moduleForm.SettingsSvc["Tsc2"].Value = BraviBexSvc.TscState.SwitchedOut;
			}
			else
			{
				moduleForm.SettingsSvc["Tsc2"].Value = BraviBexSvc.TscState.SwitchedIn;
			}
		}

		/// <summary>
		/// On button show connections event.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnButtonShowConnections(object sender, EventArgs e)
		{
			moduleForm.ConnectionsForm.Show();
		}

		private void OnSettingsChanged(object obj, SettingEventArgs args)
		{
			LVSvc svc = (LVSvc)LVApp.GetApp(typeof(LVSvc));
			BraviBexSvc.CtrlModeSVC ctrlModeSvc = (BraviBexSvc.CtrlModeSVC)moduleForm.SettingsSvc["CtrlModeSVC"].Value;
			// The case labels are the seven setting names OnLoad subscribes to.
			switch (args.Setting.Name)
			{
				case "SVCReference":
					// Value changes are mirrored into the knob only when the knob currently shows
					// that setting, e.g. an SVCReference change in Manual mode is ignored.
					if (ctrlModeSvc == BraviBexSvc.CtrlModeSVC.AutomaticVoltage)
					{
						firstKnobButton.SetValueNoEvent((float)moduleForm.SettingsSvc["SVCReference"].Value);
					}
					break;

				case "FiringAngle":
					if (ctrlModeSvc == BraviBexSvc.CtrlModeSVC.Manual)
					{
						firstKnobButton.SetValueNoEvent((float)moduleForm.SettingsSvc["FiringAngle"].Value);
					}
					break;
				
				case "FiringAngleControl":
					// Order matters: knob and button visibility are set before
					// UpdateKnobsAndMetersPosition reads them.
					UpdateKnobSetting();
		            UpdateButtonSetting();
		            UpdateKnobsAndMetersPosition();
					break;

				case "TscControl":
					UpdateKnobSetting();
					UpdateButtonSetting();
					UpdateKnobsAndMetersPosition();
					break;

				case "SvcType":
					// Type and control-mode changes also rebuild the meter and notify the
					// application service through SendSettingsForDataTableChanged.
					UpdateKnobSetting();
		            UpdateButtonSetting();
					UpdateMeters();
		            UpdateKnobsAndMetersPosition();
		            svc.SendSettingsForDataTableChanged();
					break;

				case "CtrlModeSVC":
					UpdateKnobSetting();
		            UpdateButtonSetting();
		            UpdateMeters();
		            UpdateKnobsAndMetersPosition();
		            svc.SendSettingsForDataTableChanged();
					break;

				case "StartStop":
					// Keeps the toggle's checked state tied to the setting, whether the change
					// came from the button, from SetMeterData or from elsewhere.
					buttonStartStop.Checked = ((StartStopStatus)moduleForm.SettingsSvc["StartStop"].Value == StartStopStatus.Started);
					break;

			}
		}
		
		/// <summary>
		/// Refresh event
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnRefreshClick(Object sender, EventArgs e)
		{
			// The button's Tag ("View.Refresh" or "View.ContinuousRefresh") names the toolbar
			// action forwarded to the form.
			moduleForm.OnMeterToolbarButton((string)((ButtonBase)sender).Tag);
			// Unchecked right away, so the one-shot refresh acts as a push button, while the
			// continuous one keeps its toggled state.
			refreshButton.Checked = false;
		}

		/// <summary>
		/// Continue refresh event
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnContRefreshClick(Object sender, EventArgs e)
		{
			moduleForm.OnMeterToolbarButton((string)((ButtonBase)sender).Tag);
		}

		/// <summary>
		/// On meter settings changed event.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnMeterSettingsChanged(object sender, MeterEventArgs e)
		{
			// Pushes the cached value again after the user changes meter settings.
			DisplayMeter1();
		}

		private void OnMessagePopButtonClick()
		{
			msgOpened = false;
		}
		// ------------------------
		// End of Events handlers
		// ------------------------

		/// <summary>
		/// Display the meter
		/// </summary>
		private void DisplayMeter1()
		{
			meter1.Value = meter1Data;
		}

		/// <summary>
		/// Update the meter according to the settings values
		/// </summary>
		private void UpdateMeters()
		{
			Type type = typeof(LVSvcResources);
			// Hidden before the null check, so a panel without a form keeps the meter hidden.
			metersGroupBox.Visible = false;
			meter1.Visible = false;

			if (moduleForm == null) return;

			// The meter is shown only for StaticVarCompensator in a mode other than Manual.
			if ((BraviBexSvc.FunctionType)moduleForm.SettingsSvc["SvcType"].Value == BraviBexSvc.FunctionType.StaticVarCompensator
				&& (BraviBexSvc.CtrlModeSVC)moduleForm.SettingsSvc["CtrlModeSVC"].Value != BraviBexSvc.CtrlModeSVC.Manual)
			{
				// Narrower than the designer's 147-pixel width.
				metersGroupBox.Size = new Size(130, 170);
				metersGroupBox.Visible = true;

				// Assigning a MeterType gives meter1 its modes; mode 0 is selected and applied
				// with UpdateMode before the meter is shown.
				meter1.MeterType = new LVMeterType("FiringAngle", 0, new LVSvcAngleFunction());
				meter1.Precision = "#0.0";
				LVThreadSafe.SetPropertyFromResKey(meter1, type, "MeterFiringAngleDesc", "Description", null);
				meter1.Modes.CurrentModeIndex = 0;
				meter1.UpdateMode();
				meter1.Visible = true;
			}
		}

		private void UpdateScadaButton()
		{
			
		}
		
		private string GetMessage(float no)
		{
			string message = ""; 
			// Exact float comparison: the fault code arrives as a float, so only a value of
			// exactly 55 selects this text.
			if (no == 55)
			{
				message = LVSvcResources.MsgFaultACLow;
			}
			return message;
		}

		// ------------------------
		// Designer Code
		// ------------------------
		// No modification should be performed by the hand
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RaltaLia.Instruments.LVSvc.LVSvcGraphicPanel));
			this.languageProvider = new RaltaLia.Windows.Forms.LVLanguagePropertyProvider(this.components);
			this.labelStartStop = new RaltaLia.Windows.Forms.LVLabel();
			this.metersGroupBox = new RaltaLia.Windows.Forms.LVGroupBox();
			this.meter1 = new RaltaLia.Windows.Forms.Meter();
			this.contRefreshButton = new RaltaLia.Windows.Forms.LVCheckBox();
			this.refreshButton = new RaltaLia.Windows.Forms.LVCheckBox();
			this.tscGrpBox = new RaltaLia.Windows.Forms.LVGroupBox();
			this.pictureBoxTsc2On = new System.Windows.Forms.PictureBox();
			this.pictureBoxTsc2Off = new System.Windows.Forms.PictureBox();
			this.pictureBoxTsc1On = new System.Windows.Forms.PictureBox();
			this.pictureBoxTsc1Off = new System.Windows.Forms.PictureBox();
			this.labelTsc2 = new RaltaLia.Windows.Forms.LVLabel();
			this.buttonTsc2 = new System.Windows.Forms.Button();
			this.labelTsc1 = new RaltaLia.Windows.Forms.LVLabel();
			this.buttonTsc1 = new System.Windows.Forms.Button();
			this.firstKnobGrpBox = new RaltaLia.Windows.Forms.LVGroupBox();
			this.firstKnobButton = new RaltaLia.Windows.Forms.LVKnobBtn();
			this.buttonStartStop = new RaltaLia.Windows.Forms.LVCheckBox();
			this.metersGroupBox.SuspendLayout();
			this.tscGrpBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxTsc2On)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxTsc2Off)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxTsc1On)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxTsc1Off)).BeginInit();
			this.firstKnobGrpBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// languageProvider
			// 
			this.languageProvider.SetTranslationID(this.labelStartStop, "StartStop");
			this.languageProvider.SetTranslationID(this.metersGroupBox, "Meter");
			this.languageProvider.SetTranslationID(this.tscGrpBox, "TSC");
			this.languageProvider.SetTranslationID(this.labelTsc2, "OpenClose");
			this.languageProvider.SetTranslationID(this.labelTsc1, "OpenClose");
			// 
			// labelStartStop
			// 
			this.labelStartStop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.labelStartStop.Location = new System.Drawing.Point(135, 33);
			this.labelStartStop.Name = "labelStartStop";
			this.labelStartStop.Size = new System.Drawing.Size(84, 34);
			this.labelStartStop.TabIndex = 10;
			this.labelStartStop.Text = "Start/Stop";
			this.labelStartStop.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			// 
			// metersGroupBox
			// 
			this.metersGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.metersGroupBox.Controls.Add(this.meter1);
			this.metersGroupBox.Controls.Add(this.contRefreshButton);
			this.metersGroupBox.Controls.Add(this.refreshButton);
			this.metersGroupBox.Location = new System.Drawing.Point(701, 7);
			this.metersGroupBox.Name = "metersGroupBox";
			this.metersGroupBox.Size = new System.Drawing.Size(147, 170);
			this.metersGroupBox.TabIndex = 12;
			this.metersGroupBox.TabStop = false;
			// 
			// meter1
			// 
			this.meter1.Active = true;
			this.meter1.AllowDrop = true;
			this.meter1.AnalogRange = RaltaLia.Windows.Forms.Meter.Range.Zero_100;
			this.meter1.AnalogValue = 0;
			this.meter1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.meter1.Clipping = false;
			this.meter1.Description = "PQS1";
			this.meter1.DigitalValMax = 9999;
			this.meter1.DigitalValMin = -9999;
			this.meter1.DisplayState = RaltaLia.Windows.Forms.DisplayState.Normal;
			this.meter1.DisplayType = RaltaLia.Windows.Forms.DeviceType.Analog;
			this.meter1.IsEditable = true;
			this.meter1.IsMeteringEms = false;
			this.meter1.Kilo = false;
			this.meter1.Location = new System.Drawing.Point(6, 51);
			this.meter1.MeterFunction = "lvButton1";
			this.meter1.MeterName = "S1";
			this.meter1.MeterType = null;
			this.meter1.Name = "meter1";
			this.meter1.Precision = "#0.0";
			this.meter1.Size = new System.Drawing.Size(117, 109);
			this.meter1.TabIndex = 2;
			this.meter1.Value = 0;
			this.meter1.MeterSettingChanged += new RaltaLia.Windows.Forms.Meter.MeterSettingChangedHandler(this.OnMeterSettingsChanged);
			// 
			// contRefreshButton
			// 
			this.contRefreshButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.contRefreshButton.Appearance = System.Windows.Forms.Appearance.Button;
			this.contRefreshButton.Image = ((System.Drawing.Image)(resources.GetObject("contRefreshButton.Image")));
			this.contRefreshButton.Location = new System.Drawing.Point(30, 22);
			this.contRefreshButton.Margin = new System.Windows.Forms.Padding(0);
			this.contRefreshButton.Name = "contRefreshButton";
			this.contRefreshButton.Size = new System.Drawing.Size(24, 23);
			this.contRefreshButton.TabIndex = 1;
			this.contRefreshButton.Tag = "View.ContinuousRefresh";
			this.contRefreshButton.UseVisualStyleBackColor = true;
			this.contRefreshButton.Click += new System.EventHandler(this.OnContRefreshClick);
			// 
			// refreshButton
			// 
			this.refreshButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.refreshButton.Appearance = System.Windows.Forms.Appearance.Button;
			this.refreshButton.Image = ((System.Drawing.Image)(resources.GetObject("refreshButton.Image")));
			this.refreshButton.Location = new System.Drawing.Point(6, 22);
			this.refreshButton.Margin = new System.Windows.Forms.Padding(0);
			this.refreshButton.Name = "refreshButton";
			this.refreshButton.Size = new System.Drawing.Size(24, 23);
			this.refreshButton.TabIndex = 0;
			this.refreshButton.Tag = "View.Refresh";
			this.refreshButton.UseVisualStyleBackColor = true;
			this.refreshButton.Click += new System.EventHandler(this.OnRefreshClick);
			// 
			// tscGrpBox
			// 
			this.tscGrpBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.tscGrpBox.Controls.Add(this.pictureBoxTsc2On);
			this.tscGrpBox.Controls.Add(this.pictureBoxTsc2Off);
			this.tscGrpBox.Controls.Add(this.pictureBoxTsc1On);
			this.tscGrpBox.Controls.Add(this.pictureBoxTsc1Off);
			this.tscGrpBox.Controls.Add(this.labelTsc2);
			this.tscGrpBox.Controls.Add(this.buttonTsc2);
			this.tscGrpBox.Controls.Add(this.labelTsc1);
			this.tscGrpBox.Controls.Add(this.buttonTsc1);
			this.tscGrpBox.Location = new System.Drawing.Point(535, 7);
			this.tscGrpBox.Name = "tscGrpBox";
			this.tscGrpBox.Size = new System.Drawing.Size(160, 170);
			this.tscGrpBox.TabIndex = 14;
			this.tscGrpBox.TabStop = false;
			this.tscGrpBox.Text = "TSC";
			// 
			// pictureBoxTsc2On
			// 
			this.pictureBoxTsc2On.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.pictureBoxTsc2On.BackColor = System.Drawing.Color.Transparent;
			this.pictureBoxTsc2On.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxTsc2On.Image")));
			this.pictureBoxTsc2On.Location = new System.Drawing.Point(121, 123);
			this.pictureBoxTsc2On.Name = "pictureBoxTsc2On";
			this.pictureBoxTsc2On.Size = new System.Drawing.Size(20, 20);
			this.pictureBoxTsc2On.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBoxTsc2On.TabIndex = 18;
			this.pictureBoxTsc2On.TabStop = false;
			// 
			// pictureBoxTsc2Off
			// 
			this.pictureBoxTsc2Off.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.pictureBoxTsc2Off.BackColor = System.Drawing.Color.Transparent;
			this.pictureBoxTsc2Off.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxTsc2Off.Image")));
			this.pictureBoxTsc2Off.Location = new System.Drawing.Point(92, 123);
			this.pictureBoxTsc2Off.Name = "pictureBoxTsc2Off";
			this.pictureBoxTsc2Off.Size = new System.Drawing.Size(20, 20);
			this.pictureBoxTsc2Off.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBoxTsc2Off.TabIndex = 17;
			this.pictureBoxTsc2Off.TabStop = false;
			// 
			// pictureBoxTsc1On
			// 
			this.pictureBoxTsc1On.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.pictureBoxTsc1On.BackColor = System.Drawing.Color.Transparent;
			this.pictureBoxTsc1On.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxTsc1On.Image")));
			this.pictureBoxTsc1On.Location = new System.Drawing.Point(59, 123);
			this.pictureBoxTsc1On.Name = "pictureBoxTsc1On";
			this.pictureBoxTsc1On.Size = new System.Drawing.Size(20, 20);
			this.pictureBoxTsc1On.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBoxTsc1On.TabIndex = 16;
			this.pictureBoxTsc1On.TabStop = false;
			// 
			// pictureBoxTsc1Off
			// 
			this.pictureBoxTsc1Off.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.pictureBoxTsc1Off.BackColor = System.Drawing.Color.Transparent;
			this.pictureBoxTsc1Off.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxTsc1Off.Image")));
			this.pictureBoxTsc1Off.Location = new System.Drawing.Point(30, 123);
			this.pictureBoxTsc1Off.Name = "pictureBoxTsc1Off";
			this.pictureBoxTsc1Off.Size = new System.Drawing.Size(20, 20);
			this.pictureBoxTsc1Off.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBoxTsc1Off.TabIndex = 15;
			this.pictureBoxTsc1Off.TabStop = false;
			// 
			// labelTsc2
			// 
			this.labelTsc2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.labelTsc2.Location = new System.Drawing.Point(87, 48);
			this.labelTsc2.Name = "labelTsc2";
			this.labelTsc2.Size = new System.Drawing.Size(50, 14);
			this.labelTsc2.TabIndex = 13;
			this.labelTsc2.Text = "TSC #2";
			this.labelTsc2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// buttonTsc2
			// 
			this.buttonTsc2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonTsc2.BackColor = System.Drawing.SystemColors.Control;
			this.buttonTsc2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this.buttonTsc2.Location = new System.Drawing.Point(92, 64);
			this.buttonTsc2.Name = "buttonTsc2";
			this.buttonTsc2.Size = new System.Drawing.Size(41, 41);
			this.buttonTsc2.TabIndex = 12;
			this.buttonTsc2.UseVisualStyleBackColor = true;
			this.buttonTsc2.Click += new System.EventHandler(this.OnButtonTSC2);
			// 
			// labelTsc1
			// 
			this.labelTsc1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.labelTsc1.Location = new System.Drawing.Point(25, 48);
			this.labelTsc1.Name = "labelTsc1";
			this.labelTsc1.Size = new System.Drawing.Size(50, 14);
			this.labelTsc1.TabIndex = 11;
			this.labelTsc1.Text = "TSC #1";
			this.labelTsc1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// buttonTsc1
			// 
			this.buttonTsc1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonTsc1.BackColor = System.Drawing.SystemColors.Control;
			this.buttonTsc1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this.buttonTsc1.Location = new System.Drawing.Point(30, 64);
			this.buttonTsc1.Name = "buttonTsc1";
			this.buttonTsc1.Size = new System.Drawing.Size(41, 41);
			this.buttonTsc1.TabIndex = 9;
			this.buttonTsc1.UseVisualStyleBackColor = true;
			this.buttonTsc1.Click += new System.EventHandler(this.OnButtonTSC1);
			// 
			// firstKnobGrpBox
			// 
			this.firstKnobGrpBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.firstKnobGrpBox.Controls.Add(this.firstKnobButton);
			this.firstKnobGrpBox.ForeColor = System.Drawing.SystemColors.ControlText;
			this.firstKnobGrpBox.Location = new System.Drawing.Point(10, 7);
			this.firstKnobGrpBox.Name = "firstKnobGrpBox";
			this.firstKnobGrpBox.Size = new System.Drawing.Size(105, 170);
			this.firstKnobGrpBox.TabIndex = 6;
			this.firstKnobGrpBox.TabStop = false;
			this.firstKnobGrpBox.Text = "Switching Frequency";
			// 
			// firstKnobButton
			// 
			this.firstKnobButton.DragType = RaltaLia.Windows.Forms.DragType.Normal;
			this.firstKnobButton.FineStep = 10F;
			this.firstKnobButton.ForeColor = System.Drawing.Color.White;
			this.firstKnobButton.Invert = false;
			this.firstKnobButton.Location = new System.Drawing.Point(6, 28);
			this.firstKnobButton.MaxAngle = 330;
			this.firstKnobButton.MaxText = "20000";
			this.firstKnobButton.MaxValue = 20000;
			this.firstKnobButton.MinAngle = 30;
			this.firstKnobButton.MinText = "100";
			this.firstKnobButton.MinValue = 100;
			this.firstKnobButton.Name = "firstKnobButton";
			this.firstKnobButton.Radius = 50;
			this.firstKnobButton.ShowArrows = true;
			mHelpProvider.SetShowHelp(this.firstKnobButton, false);
			this.firstKnobButton.Size = new System.Drawing.Size(95, 136);
			this.firstKnobButton.TabIndex = 3;
			this.firstKnobButton.TextFont = new System.Drawing.Font("Arial", 9.75F);
			this.firstKnobButton.ThickMarkDegre = 30F;
			this.firstKnobButton.ThickMarkVisible = true;
			this.firstKnobButton.Value = 10000;
			this.firstKnobButton.ValueChanged += new RaltaLia.Windows.Forms.KnobButtonChanged(this.OnFirstKnobButtonMovement);
			// 
			// buttonStartStop
			// 
			this.buttonStartStop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonStartStop.Appearance = System.Windows.Forms.Appearance.Button;
			this.buttonStartStop.Location = new System.Drawing.Point(149, 71);
			this.buttonStartStop.Name = "buttonStartStop";
			this.buttonStartStop.Size = new System.Drawing.Size(41, 41);
			this.buttonStartStop.TabIndex = 8;
			this.buttonStartStop.UseVisualStyleBackColor = true;
			this.buttonStartStop.Click += new System.EventHandler(this.OnButtonStartStop);
			// 
			// LVSvcGraphicPanel
			// 
			this.AllowEndUserDocking = false;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.AutoSize = true;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(1024, 189);
			this.CloseButton = false;
			this.ControlBox = false;
			this.Controls.Add(this.tscGrpBox);
			this.Controls.Add(this.metersGroupBox);
			this.Controls.Add(this.labelStartStop);
			this.Controls.Add(this.buttonStartStop);
			this.Controls.Add(this.firstKnobGrpBox);
			this.DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom;
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LVSvcGraphicPanel";
			mHelpProvider.SetShowHelp(this, true);
			this.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.DockBottom;
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Load += new System.EventHandler(this.OnLoad);
			this.metersGroupBox.ResumeLayout(false);
			this.tscGrpBox.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxTsc2On)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxTsc2Off)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxTsc1On)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxTsc1Off)).EndInit();
			this.firstKnobGrpBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		// ------------------------
		// End of Designer Code
		// ------------------------	
	}
}
