/*
 * Shows the diagram and controls for one analog output in a panel docked at the bottom, and keeps
 * two knobs, a vertical slider and a start/stop toggle in step with the settings held by the
 * module form. User input flows from the control handlers into setting values. The SettingsChanged
 * events subscribed in OnLoad come back through OnSettingsChanged, which refreshes the controls
 * with no-event setters so a change does not bounce back into the settings. The Function setting
 * decides which controls are visible: CommandButton drives CommandValue through the first knob or
 * the slider (the slider counts tenths of a unit), while FunctionGenerator drives Frequency and
 * Amplitude and shows the start/stop toggle. UpdateDiagram loads an SVG image into the embedded
 * browser, and OnWebBrowserDocumentCompleted translates its texts once loading finishes.
 */
using RaltaLia;
using RaltaLia.Acq;
using RaltaLia.Instruments.LVAnalogOutput.Resources.Translation;
using RaltaLia.Localization;
using RaltaLia.GarmeTec.PrivoTia;
using RaltaLia.GarmeTec.SVG;
using RaltaLia.Settings;
using RaltaLia.Windows.Forms;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace RaltaLia.Instruments.LVAnalogOutput
{
	/// <summary>
	/// A dockable content window that also acts as a translatable container, so the language system
	/// can call OnTranslate on it and resolve resources through GetRessMgr.
	/// </summary>
	public class LVAnalogOutputGraphicPanel : DockContent, ITranslatableContainer
	{
		private LVLanguagePropertyProvider languageProvider;
		private LVKnobBtn firstKnobButton;
		private LVGroupBox firstKnobGrpBox;
		private LVGroupBox secondKnobGrpBox;
		private LVKnobBtn secondKnobButton;
		private Panel panelDiagram;
		private Label labelTitle;
		private IContainer components;
		private Label labelSmallTitle;
		private Label labelSchematic;
		private LVLabel labelStartStop;
		private LVGroupBox slideGroupBox;
		private LVLabel labelMin;
		private LVLabel labelMax;
		private TrackBar trackBar;
		private LVAnalogOutputModuleForm moduleForm;
		private RaltaLia.GarmeTec.SVG.SVGWebBrowser webBrowser;
		private LVCheckBox buttonStartStop;
		/// <summary>
		/// Holds the enum's default value until UnitsChanged is called. Any value other than
		/// International or InternationalUS selects the imperial ("Imp") label keys.
		/// </summary>
		private RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.UnitsEnum unitType;
		/// <summary>
		/// Together with imageH this gives the diagram's aspect ratio (2162 / 1200 ≈ 1.80), which
		/// ValidateImagePosition uses to decide which dimension limits the image.
		/// </summary>
		private double imageW = 2162;
		private double imageH = 1200;
		/// <summary>
		/// Passed to LVAnalogOutput.GetApp to find the owning application instance. UpdateDiagram
		/// reads its settings that way rather than through moduleForm.
		/// </summary>
		private int analogOutputIndex;

		/// <summary>
		/// moduleForm is assigned before InitializeComponent because the handlers wired there read
		/// its settings. The language provider is registered under this panel as key. The index is
		/// stored last, but nothing reads it until Load or later events.
		/// </summary>
		public LVAnalogOutputGraphicPanel(LVAnalogOutputModuleForm form, int index)
		{
			this.moduleForm = form;
			this.InitializeComponent();
			LVLanguage.LanguagePropertyProviderHashtable.Add(this, this.languageProvider);
			this.analogOutputIndex = index;
		}

		public ResourceManager GetRessMgr()
		{
			return LVLanguage.GetTranslateResManager(Assembly.GetExecutingAssembly());
		}

		public LVGroupBox FirstKnobGrpBox
		{
			get
			{
				return this.firstKnobGrpBox;
			}
		}

		public LVGroupBox SecondKnobGrpBox
		{
			get
			{
				return this.secondKnobGrpBox;
			}
		}

		public LVGroupBox SlideGroupBox
		{
			get
			{
				return this.slideGroupBox;
			}
		}

		public LVKnobBtn FirstKnobButton
		{
			get
			{
				return this.firstKnobButton;
			}
		}

		public LVKnobBtn SecondKnobButton
		{
			get
			{
				return this.secondKnobButton;
			}
		}

		public TrackBar Slider
		{
			get
			{
				return this.trackBar;
			}
		}

		/// <summary>
		/// Detaches the ValueChanged handler while the value is set, so a programmatic update is
		/// not converted back into a CommandValue write. newValue must lie within the TrackBar's
		/// Minimum..Maximum, which WinForms enforces.
		/// </summary>
		public void SetSliderNoEvent(int newValue)
		{
			this.trackBar.ValueChanged -= new EventHandler(this.OnSliderValueChanged);
			this.trackBar.Value = newValue;
			this.trackBar.ValueChanged += new EventHandler(this.OnSliderValueChanged);
		}

		/// <summary>
		/// Maps the slider position linearly onto MinCommand..MaxCommand. For example, with
		/// MinCommand -10, MaxCommand 10 and a slider range of -100..100 at position 50: sliderStep
		/// is 200, rangeStep is 20, so CommandValue = -10 + 150 × 20 / 200 = 5. The settings must
		/// hold boxed floats for the unboxing casts to succeed.
		/// </summary>
		private void OnSliderValueChanged(object sender, EventArgs e)
		{
			float rangeStep;
			float sliderStep = (float)(this.trackBar.Maximum - this.trackBar.Minimum);
			rangeStep = (float)(Single)this.moduleForm.SettingsAnalogOutput["MaxCommand"].Value - (float)(Single)this.moduleForm.SettingsAnalogOutput["MinCommand"].Value;
			this.moduleForm.SettingsAnalogOutput["CommandValue"].Value = (float)(Single)this.moduleForm.SettingsAnalogOutput["MinCommand"].Value + (float)((float)(this.trackBar.Value - this.trackBar.Minimum) * (float)rangeStep / (float)sliderStep);
		}

		public CheckBox ButtonStartStop
		{
			get
			{
				return this.buttonStartStop;
			}
		}

		public LVLabel LabelStartStop
		{
			get
			{
				return this.labelStartStop;
			}
		}

		/// <summary>
		/// Reloads the diagram so that the SVG texts are translated again when the document
		/// completes. The slide group box title here comes from the CommandName value's ToString,
		/// whereas UpdateSlider sets it from a localized resource key.
		/// </summary>
		public override void OnTranslate(object paramSender, EventArgs paramEvent)
		{
			base.OnTranslate(paramSender, paramEvent);
			Type localizeType = typeof(Strings);

			this.UpdateDiagram();
			LVThreadSafe.SetPropertyFromResKey(this.labelStartStop, localizeType, "StartStop", "Text", null);

			this.slideGroupBox.Text = this.moduleForm.SettingsAnalogOutput["CommandName"].Value.ToString();
		}

		/// <summary>
		/// Stops any navigation still in progress before a new document is loaded, so an earlier
		/// load cannot finish afterwards. The document and title follow Function, and Waveform as
		/// well in generator mode. A Function or Waveform value outside these cases leaves the
		/// previous document and title in place.
		/// </summary>
		public void UpdateDiagram()
		{
			if (this.webBrowser.ReadyState != WebBrowserReadyState.Uninitialized &&
			this.webBrowser.ReadyState != WebBrowserReadyState.Complete)
			{
				this.webBrowser.Stop();
			}
			LVAnalogOutputModuleForm mainForm;
			mainForm = (LVAnalogOutputModuleForm)LVAnalogOutput.GetApp(this.analogOutputIndex).MainForm;
			LVAnalogOutputSettings settings = mainForm.SettingsAnalogOutput;
			LVThreadSafe.SetProperty(this.labelSchematic, "Text", "");
			Type localizeType = typeof(Strings);
			switch ((BraviBexAnalogOutput.FunctionType)settings["Function"].Value)
			{
				case BraviBexAnalogOutput.FunctionType.CommandButton:
					this.webBrowser.SetDocument(Images.Command_Button);
					LVThreadSafe.SetPropertyFromResKey(this.labelTitle, localizeType, "TitleCommandButton", "Text");
					LVThreadSafe.SetProperty(this.labelSmallTitle, "Text", "");
					break;
				case BraviBexAnalogOutput.FunctionType.FunctionGenerator:
					switch ((BraviBexAnalogOutput.Waveform)settings["Waveform"].Value)
					{
						case BraviBexAnalogOutput.Waveform.Sinusoidal:
							this.webBrowser.SetDocument(Images.WaveForm_Sine);
							break;
						case BraviBexAnalogOutput.Waveform.Square:
							this.webBrowser.SetDocument(Images.WaveForm_Square);
							break;
						case BraviBexAnalogOutput.Waveform.Triangle:
							this.webBrowser.SetDocument(Images.WaveForm_Triangle);
							break;
						case BraviBexAnalogOutput.Waveform.Sawtooth:
							this.webBrowser.SetDocument(Images.WaveForm_SawTooth);
							break;
					}
					LVThreadSafe.SetPropertyFromResKey(this.labelTitle, localizeType, "TitleFunctionGenerator", "Text");
					LVThreadSafe.SetProperty(this.labelSmallTitle, "Text", "");
					break;
			}


		}

		/// <summary>
		/// Does nothing here; acquisition data is ignored unless a derived class overrides this
		/// method.
		/// </summary>
		public virtual void UpdateData(LVAcqData inputData)
		{
		}

		/// <summary>
		/// Sizes and positions the browser inside margins of 12 left, 28 right, 33 top and 63
		/// bottom. tooBig is true when the available area is proportionally wider than the image.
		/// If the image is smaller than the area in the limiting dimension, the browser fills the
		/// area. Otherwise the offsets are clamped so no gap opens at either edge. For example,
		/// with Width 604 and w2 800, the left limit is 604 - 28 - 800 = -224, so l = -300 becomes
		/// -224 and l = 20 becomes 12.
		/// </summary>
		private void ValidateImagePosition(int l, int t, int w2, int h2)
		{
			bool tooBig = ((double)this.Width - 40) / (this.Height - 96) > this.imageW / this.imageH;
			if ((tooBig && h2 < this.Height - 96) || (!tooBig && w2 < this.Width - 40))
			{
				this.webBrowser.Height = this.Height - 96;
				this.webBrowser.Top = 33;
				this.webBrowser.Width = this.Width - 40;
				this.webBrowser.Left = 12;
				return;
			}

			this.webBrowser.Height = h2;
			if (t > 33)
			{
				this.webBrowser.Top = 33;
			}
			else if (t < this.Height - 63 - h2)
			{
				this.webBrowser.Top = this.Height - 63 - h2;
			}
			else
			{
				this.webBrowser.Top = t;
			}

			this.webBrowser.Width = w2;
			if (l > 12)
			{
				this.webBrowser.Left = 12;
			}
			else if (l < this.Width - 28 - w2)
			{
				this.webBrowser.Left = this.Width - 28 - w2;
			}
			else
			{
				this.webBrowser.Left = l;
			}
		}

		/// <summary>
		/// Only the knob and slider titles depend on the unit system, so the diagram and the status
		/// button are not refreshed here.
		/// </summary>
		public void UnitsChanged(BraviBexGlobal.UnitsEnum units)
		{
			this.unitType = units;
			this.UpdateFirstKnob();
			this.UpdateSecondKnob();
			this.UpdateSlider();
		}

		/// <summary>
		/// Subscribes to twelve settings, all routed to OnSettingsChanged. The slider group is
		/// moved onto the first knob's position. The two share that space, and ButtonType decides
		/// which one UpdateFirstKnob and UpdateSlider show. labelMin and labelMax show the raw
		/// command limits, while the slider itself works in tenths of those limits.
		/// </summary>
		private void OnLoad(object sender, EventArgs e)
		{
			this.moduleForm.SettingsAnalogOutput["Function"].SettingsChanged += new SettingsHandler(this.OnSettingsChanged);
			this.moduleForm.SettingsAnalogOutput["ButtonType"].SettingsChanged += new SettingsHandler(this.OnSettingsChanged);
			this.moduleForm.SettingsAnalogOutput["CommandName"].SettingsChanged += new SettingsHandler(this.OnSettingsChanged);
			this.moduleForm.SettingsAnalogOutput["CommandNameImp"].SettingsChanged += new SettingsHandler(this.OnSettingsChanged);
			this.moduleForm.SettingsAnalogOutput["MaxCommand"].SettingsChanged += new SettingsHandler(this.OnSettingsChanged);
			this.moduleForm.SettingsAnalogOutput["MinCommand"].SettingsChanged += new SettingsHandler(this.OnSettingsChanged);
			this.moduleForm.SettingsAnalogOutput["CommandValue"].SettingsChanged += new SettingsHandler(this.OnSettingsChanged);
			this.moduleForm.SettingsAnalogOutput["CommandStep"].SettingsChanged += new SettingsHandler(this.OnSettingsChanged);
			this.moduleForm.SettingsAnalogOutput["Frequency"].SettingsChanged += new SettingsHandler(this.OnSettingsChanged);
			this.moduleForm.SettingsAnalogOutput["Amplitude"].SettingsChanged += new SettingsHandler(this.OnSettingsChanged);
			this.moduleForm.SettingsAnalogOutput["Waveform"].SettingsChanged += new SettingsHandler(this.OnSettingsChanged);
			this.moduleForm.SettingsAnalogOutput["Status"].SettingsChanged += new SettingsHandler(this.OnSettingsChanged);


			this.slideGroupBox.Left = this.firstKnobGrpBox.Left;
			this.slideGroupBox.Top = this.firstKnobGrpBox.Top;

			moduleForm.SettingsAnalogOutput.UpdateCommandName();
			this.slideGroupBox.Text = this.moduleForm.SettingsAnalogOutput["CommandValue"].DisplayName;
			this.labelMax.Text = this.moduleForm.SettingsAnalogOutput["MaxCommand"].Value.ToString();
			this.labelMin.Text = this.moduleForm.SettingsAnalogOutput["MinCommand"].Value.ToString();

			// Keeps the diagram from taking mouse or keyboard input.
			this.webBrowser.Enabled = false;

			this.UpdateDiagram();
		}

		/// <summary>
		/// Any Function other than CommandButton sends the knob to Frequency. The resulting
		/// SettingsChanged event comes back with no-event setters, so the knob is not fed its own
		/// value again.
		/// </summary>
		private void OnFirstKnobButtonMovement(KnobButtonEventArgs e)
		{
			if ((BraviBexAnalogOutput.FunctionType)this.moduleForm.SettingsAnalogOutput["Function"].Value == BraviBexAnalogOutput.FunctionType.CommandButton)
			{
				this.moduleForm.SettingsAnalogOutput["CommandValue"].Value = (float)this.firstKnobButton.Value;
			}
			else
			{
				this.moduleForm.SettingsAnalogOutput["Frequency"].Value = (float)this.firstKnobButton.Value;
			}
		}

		/// <summary>
		/// In CommandButton mode the second knob is hidden, so its movements are ignored there.
		/// </summary>
		private void OnSecondKnobButtonMovement(KnobButtonEventArgs e)
		{
			if ((BraviBexAnalogOutput.FunctionType)this.moduleForm.SettingsAnalogOutput["Function"].Value != BraviBexAnalogOutput.FunctionType.CommandButton)
			{
				this.moduleForm.SettingsAnalogOutput["Amplitude"].Value = (float)this.secondKnobButton.Value;
			}
		}

		/// <summary>
		/// Toggles Status between Started and Stopped. Any state other than Started counts as
		/// stopped. The button's Checked state is then synced from Status in OnSettingsChanged.
		/// </summary>
		private void OnButtonStartStop(object sender, EventArgs e)
		{
			if ((StartStopStatus)this.moduleForm.SettingsAnalogOutput["Status"].Value != StartStopStatus.Started)
			{
				this.moduleForm.SettingsAnalogOutput["Status"].Value = StartStopStatus.Started;
			}
			else
			{
				this.moduleForm.SettingsAnalogOutput["Status"].Value = StartStopStatus.Stopped;
			}
		}

		/// <summary>
		/// Each setting refreshes only the controls that depend on it. Frequency and Amplitude are
		/// mirrored only in generator mode, and CommandValue only in command mode, so a knob is not
		/// overwritten while it serves the other function.
		/// </summary>
		private void OnSettingsChanged(object obj, SettingEventArgs args)
		{
			switch (args.Setting.Name)
			{
				case "Function":
					this.UpdateDiagram();
					this.UpdateFirstKnob();
					this.UpdateSecondKnob();
					this.UpdateSlider();
					this.UpdateStatusButton();
					break;
				case "ButtonType":
					this.UpdateFirstKnob();
					this.UpdateSlider();
					break;
				case "CommandName":
					this.UpdateFirstKnob();
					this.UpdateSlider();
					break;
				case "MaxCommand":
					this.labelMax.Text = this.moduleForm.SettingsAnalogOutput["MaxCommand"].Value.ToString();
					this.UpdateFirstKnob();
					this.UpdateSlider();
					break;
				case "MinCommand":
					this.labelMin.Text = this.moduleForm.SettingsAnalogOutput["MinCommand"].Value.ToString();
					this.UpdateFirstKnob();
					this.UpdateSlider();
					break;
				case "CommandValue":
					if ((BraviBexAnalogOutput.FunctionType)this.moduleForm.SettingsAnalogOutput["Function"].Value == BraviBexAnalogOutput.FunctionType.CommandButton)
					{
						this.firstKnobButton.SetValueNoEvent((float)this.moduleForm.SettingsAnalogOutput["CommandValue"].Value);
						// Converts to slider tenths with truncation toward zero; for example, 2.35
						// becomes 23.
						this.SetSliderNoEvent((int)((float)this.moduleForm.SettingsAnalogOutput["CommandValue"].Value * 10));
					}
					break;
				case "CommandStep":
					this.UpdateFirstKnob();
					break;
				case "Frequency":
					if ((BraviBexAnalogOutput.FunctionType)this.moduleForm.SettingsAnalogOutput["Function"].Value == BraviBexAnalogOutput.FunctionType.FunctionGenerator)
					{
						this.firstKnobButton.SetValueNoEvent((float)this.moduleForm.SettingsAnalogOutput["Frequency"].Value);
					}
					break;
				case "Amplitude":
					if ((BraviBexAnalogOutput.FunctionType)this.moduleForm.SettingsAnalogOutput["Function"].Value == BraviBexAnalogOutput.FunctionType.FunctionGenerator)
					{
						this.secondKnobButton.SetValueNoEvent((float)this.moduleForm.SettingsAnalogOutput["Amplitude"].Value);
					}
					break;
				case "Waveform":
					this.UpdateDiagram();
					break;
				case "Status":
					// Keeps the toggle's checked look in line with Status, including when Status
					// is changed from elsewhere.
					this.buttonStartStop.Checked = (StartStopStatus)this.moduleForm.SettingsAnalogOutput["Status"].Value == StartStopStatus.Started;
					break;
				case "CommandNameImp":
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Runs after each SetDocument finishes loading. It prepares the SVG and then replaces its
		/// texts for the current language and the network returned by GetACNetwork.
		/// </summary>
		private void OnWebBrowserDocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
		{
			SvgTranslate.PrepareVisioSVG(this.webBrowser);
			SvgTranslate.Translate(this.webBrowser, LVLanguage.GetLanguage(), this.moduleForm.SettingsAnalogOutput.GetACNetwork());
		}

		/// <summary>
		/// Starts every call hidden with a 0..100 range, so a Function value other than the two
		/// handled cases leaves the knob hidden with those defaults. In command mode, the range,
		/// step and value come from the command settings, and the title comes from the shared
		/// PrivoTia resources. The knob is shown only when ButtonType is CommandKey. In generator
		/// mode, the knob covers Frequency's Bottom..Up range with a step of 1, uses this
		/// assembly's resources and is always shown.
		/// </summary>
		private void UpdateFirstKnob()
		{
			this.firstKnobGrpBox.Hide();
			this.firstKnobButton.MinValue = 0;
			this.firstKnobButton.MinText = "0";
			this.firstKnobButton.MaxValue = 100;
			this.firstKnobButton.MaxText = "100";
			Type localizeType;

			switch ((BraviBexAnalogOutput.FunctionType)this.moduleForm.SettingsAnalogOutput["Function"].Value)
			{
				case BraviBexAnalogOutput.FunctionType.CommandButton:
					{
						localizeType = typeof(RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings);
						this.firstKnobButton.MinValue = (float)this.moduleForm.SettingsAnalogOutput["MinCommand"].Value;
						this.firstKnobButton.MinText = this.moduleForm.SettingsAnalogOutput["MinCommand"].Value.ToString();
						this.firstKnobButton.MaxValue = (float)this.moduleForm.SettingsAnalogOutput["MaxCommand"].Value;
						this.firstKnobButton.MaxText = this.moduleForm.SettingsAnalogOutput["MaxCommand"].Value.ToString();
						this.firstKnobButton.FineStep = (float)this.moduleForm.SettingsAnalogOutput["CommandStep"].Value;
						this.firstKnobButton.SetValueNoEvent((float)this.moduleForm.SettingsAnalogOutput["CommandValue"].Value);

						switch ((BraviBexAnalogOutput.CommandName)moduleForm.SettingsAnalogOutput["CommandName"].Value)
						{
							case BraviBexAnalogOutput.CommandName.Voltage:
								LVThreadSafe.SetPropertyFromResKey(this.firstKnobGrpBox, localizeType, "AOCmdNameVoltage", "Text");
								break;
							case BraviBexAnalogOutput.CommandName.Current:
								LVThreadSafe.SetPropertyFromResKey(this.firstKnobGrpBox, localizeType, "AOCmdNameCurrent", "Text");
								break;
							case BraviBexAnalogOutput.CommandName.Speed:
								LVThreadSafe.SetPropertyFromResKey(this.firstKnobGrpBox, localizeType, "AOCmdNameSpeed", "Text");
								break;
							case BraviBexAnalogOutput.CommandName.Torque:
								// Torque and WindSpeed have separate imperial titles. Every unit
								// system other than the two international ones uses the "Imp" key.
								if (this.unitType == BraviBexGlobal.UnitsEnum.International || this.unitType == BraviBexGlobal.UnitsEnum.InternationalUS)
								{
									LVThreadSafe.SetPropertyFromResKey(this.firstKnobGrpBox, localizeType, "AOCmdNameTorque", "Text");
								}
								else
								{
									LVThreadSafe.SetPropertyFromResKey(this.firstKnobGrpBox, localizeType, "AOCmdNameTorqueImp", "Text");
								}
								break;
							case BraviBexAnalogOutput.CommandName.Frequency:
								LVThreadSafe.SetPropertyFromResKey(this.firstKnobGrpBox, localizeType, "AOCmdNameFrequency", "Text");
								break;
							case BraviBexAnalogOutput.CommandName.Ratio:
								LVThreadSafe.SetPropertyFromResKey(this.firstKnobGrpBox, localizeType, "AOCmdNameRatio", "Text");
								break;
							case BraviBexAnalogOutput.CommandName.Angle:
								LVThreadSafe.SetPropertyFromResKey(this.firstKnobGrpBox, localizeType, "AOCmdNameAngle", "Text");
								break;
							case BraviBexAnalogOutput.CommandName.WindSpeed:
								if (this.unitType == BraviBexGlobal.UnitsEnum.International || this.unitType == BraviBexGlobal.UnitsEnum.InternationalUS)
								{
									LVThreadSafe.SetPropertyFromResKey(this.firstKnobGrpBox, localizeType, "AOCmdNameWindSpeed", "Text");
								}
								else
								{
									LVThreadSafe.SetPropertyFromResKey(this.firstKnobGrpBox, localizeType, "AOCmdNameWindSpeedImp", "Text");
								}
								break;
						}

						if ((BraviBexAnalogOutput.ButtonType)this.moduleForm.SettingsAnalogOutput["ButtonType"].Value == BraviBexAnalogOutput.ButtonType.CommandKey)
						{
							this.firstKnobGrpBox.Show();
						}

						break;
					}
				case BraviBexAnalogOutput.FunctionType.FunctionGenerator:
					{
						localizeType = typeof(Strings);
						this.firstKnobButton.MinValue = (float)this.moduleForm.SettingsAnalogOutput["Frequency"].Bottom;
						this.firstKnobButton.MinText = this.moduleForm.SettingsAnalogOutput["Frequency"].Bottom.ToString();
						this.firstKnobButton.MaxValue = (float)this.moduleForm.SettingsAnalogOutput["Frequency"].Up;
						this.firstKnobButton.MaxText = this.moduleForm.SettingsAnalogOutput["Frequency"].Up.ToString();
						this.firstKnobButton.FineStep = 1;
						this.firstKnobButton.SetValueNoEvent((float)this.moduleForm.SettingsAnalogOutput["Frequency"].Value);
						LVThreadSafe.SetPropertyFromResKey(this.firstKnobGrpBox, localizeType, "Frequency", "Text");
						this.firstKnobGrpBox.Show();
						break;
					}
				default:
					return;

			}

		}

		/// <summary>
		/// The second knob is used only by the function generator, where it spans Amplitude's
		/// Bottom..Up range in steps of 0.1. In every other mode it stays hidden with the 0..100
		/// defaults set at the top.
		/// </summary>
		private void UpdateSecondKnob()
		{
			this.secondKnobGrpBox.Hide();
			this.secondKnobButton.MinValue = 0;
			this.secondKnobButton.MinText = "0";
			this.secondKnobButton.MaxValue = 100;
			this.secondKnobButton.MaxText = "100";
			Type localizeType;
			switch ((BraviBexAnalogOutput.FunctionType)this.moduleForm.SettingsAnalogOutput["Function"].Value)
			{
				case BraviBexAnalogOutput.FunctionType.CommandButton:
					break;
				case BraviBexAnalogOutput.FunctionType.FunctionGenerator:
					{
						localizeType = typeof(Strings);
						this.secondKnobButton.MinValue = (float)this.moduleForm.SettingsAnalogOutput["Amplitude"].Bottom;
						this.secondKnobButton.MinText = this.moduleForm.SettingsAnalogOutput["Amplitude"].Bottom.ToString();
						this.secondKnobButton.MaxValue = (float)this.moduleForm.SettingsAnalogOutput["Amplitude"].Up;
						this.secondKnobButton.MaxText = this.moduleForm.SettingsAnalogOutput["Amplitude"].Up.ToString();
						this.secondKnobButton.FineStep = 0.1f;
						this.secondKnobButton.SetValueNoEvent((float)this.moduleForm.SettingsAnalogOutput["Amplitude"].Value);
						LVThreadSafe.SetPropertyFromResKey(this.secondKnobGrpBox, localizeType, "Amplitude", "Text");
						this.secondKnobGrpBox.Show();
						break;
					}
			}

		}

		/// <summary>
		/// Returns without changes while GetApp finds no instance for this index. Otherwise the
		/// slider is hidden and then shown again only in command mode with ButtonType Dual. Its
		/// range is the command limits times ten; for example, MinCommand 0 and MaxCommand 10 give
		/// 0..100, and CommandValue 4.5 gives position 45.
		/// </summary>
		private void UpdateSlider()
		{
			if(LVAnalogOutput.GetApp(analogOutputIndex) == null)
			{
				return;
			}
			this.slideGroupBox.Hide();

			if ((BraviBexAnalogOutput.FunctionType)this.moduleForm.SettingsAnalogOutput["Function"].Value == BraviBexAnalogOutput.FunctionType.CommandButton)
			{
				Type localizeType = typeof(RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings);
				this.trackBar.Maximum = (int)((float)this.moduleForm.SettingsAnalogOutput["MaxCommand"].Value * 10);
				this.trackBar.Minimum = (int)((float)this.moduleForm.SettingsAnalogOutput["MinCommand"].Value * 10);
				this.SetSliderNoEvent((int)((float)this.moduleForm.SettingsAnalogOutput["CommandValue"].Value * 10));

				switch ((BraviBexAnalogOutput.CommandName)moduleForm.SettingsAnalogOutput["CommandName"].Value)
				{
					case BraviBexAnalogOutput.CommandName.Voltage:
						LVThreadSafe.SetPropertyFromResKey(this.slideGroupBox, localizeType, "AOCmdNameVoltage", "Text");
						break;
					case BraviBexAnalogOutput.CommandName.Current:
						LVThreadSafe.SetPropertyFromResKey(this.slideGroupBox, localizeType, "AOCmdNameCurrent", "Text");
						break;
					case BraviBexAnalogOutput.CommandName.Speed:
						LVThreadSafe.SetPropertyFromResKey(this.slideGroupBox, localizeType, "AOCmdNameSpeed", "Text");
						break;
					case BraviBexAnalogOutput.CommandName.Torque:
						if (this.unitType == BraviBexGlobal.UnitsEnum.International || this.unitType == BraviBexGlobal.UnitsEnum.InternationalUS)
						{
							LVThreadSafe.SetPropertyFromResKey(this.slideGroupBox, localizeType, "AOCmdNameTorque", "Text");
						}
						else
						{
							LVThreadSafe.SetPropertyFromResKey(this.slideGroupBox, localizeType, "AOCmdNameTorqueImp", "Text");
						}
						break;
					case BraviBexAnalogOutput.CommandName.Frequency:
						LVThreadSafe.SetPropertyFromResKey(this.slideGroupBox, localizeType, "AOCmdNameFrequency", "Text");
						break;
					case BraviBexAnalogOutput.CommandName.Ratio:
						LVThreadSafe.SetPropertyFromResKey(this.slideGroupBox, localizeType, "AOCmdNameRatio", "Text");
						break;
					case BraviBexAnalogOutput.CommandName.Angle:
						LVThreadSafe.SetPropertyFromResKey(this.slideGroupBox, localizeType, "AOCmdNameAngle", "Text");
						break;
					case BraviBexAnalogOutput.CommandName.WindSpeed:
						if (this.unitType == BraviBexGlobal.UnitsEnum.International || this.unitType == BraviBexGlobal.UnitsEnum.InternationalUS)
						{
							LVThreadSafe.SetPropertyFromResKey(this.slideGroupBox, localizeType, "AOCmdNameWindSpeed", "Text");
						}
						else
						{
							LVThreadSafe.SetPropertyFromResKey(this.slideGroupBox, localizeType, "AOCmdNameWindSpeedImp", "Text");
						}
						break;
				}
				if ((BraviBexAnalogOutput.ButtonType)this.moduleForm.SettingsAnalogOutput["ButtonType"].Value == BraviBexAnalogOutput.ButtonType.Dual)
				{
					this.slideGroupBox.Show();
				}
			}
		}

		/// <summary>
		/// The start/stop toggle and its label are visible only in generator mode. Like
		/// UpdateSlider, it leaves the controls untouched while GetApp finds no instance for this
		/// index.
		/// </summary>
		private void UpdateStatusButton()
		{
			if (LVAnalogOutput.GetApp(analogOutputIndex) == null)
			{
				return;
			}
			this.buttonStartStop.Hide();
			this.labelStartStop.Hide();
			switch ((BraviBexAnalogOutput.FunctionType)this.moduleForm.SettingsAnalogOutput["Function"].Value)
			{
				case BraviBexAnalogOutput.FunctionType.CommandButton:
					break;
				case BraviBexAnalogOutput.FunctionType.FunctionGenerator:
					this.buttonStartStop.Show();
					this.labelStartStop.Show();
					break;
			}
		}

		/// <summary>
		/// Builds the layout and wires the knob, slider, browser, toggle and Load handlers. The
		/// texts and ranges set here are replaced at run time by the Update methods and
		/// OnTranslate.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			languageProvider = new RaltaLia.Windows.Forms.LVLanguagePropertyProvider(components);
			this.labelStartStop = new LVLabel();
			this.firstKnobButton = new LVKnobBtn();
			this.firstKnobGrpBox = new LVGroupBox();
			this.secondKnobGrpBox = new LVGroupBox();
			this.secondKnobButton = new LVKnobBtn();
			this.panelDiagram = new Panel();
			this.webBrowser = new SVGWebBrowser();
			this.labelSchematic = new Label();
			this.labelSmallTitle = new Label();
			this.labelTitle = new Label();
			this.slideGroupBox = new LVGroupBox();
			this.labelMin = new LVLabel();
			this.labelMax = new LVLabel();
			this.trackBar = new TrackBar();
			this.buttonStartStop = new LVCheckBox();
			this.firstKnobGrpBox.SuspendLayout();
			this.secondKnobGrpBox.SuspendLayout();
			this.panelDiagram.SuspendLayout();
			this.slideGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.trackBar)).BeginInit();
			this.SuspendLayout();
			// 
			// labelStartStop
			// 
			this.labelStartStop.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
			this.labelStartStop.Location = new Point(232, 356);
			this.labelStartStop.Name = "labelStartStop";
			this.labelStartStop.Size = new Size(84, 13);
			this.labelStartStop.TabIndex = 12;
			this.labelStartStop.Text = "Start/Stop";
			this.labelStartStop.TextAlign = ContentAlignment.TopCenter;
			this.languageProvider.SetTranslationID(labelStartStop, "StartStop");
			// 
			// firstKnobButton
			// 
			this.firstKnobButton.DragType = DragType.Normal;
			this.firstKnobButton.FineStep = 1;
			this.firstKnobButton.Invert = false;
			this.firstKnobButton.Location = new Point(6, 28);
			this.firstKnobButton.MaxAngle = 330;
			this.firstKnobButton.MaxText = "100";
			this.firstKnobButton.MaxValue = 100;
			this.firstKnobButton.MinAngle = 30;
			this.firstKnobButton.MinText = "0";
			this.firstKnobButton.MinValue = 0;
			this.firstKnobButton.Name = "firstKnobButton";
			this.firstKnobButton.Radius = 50;
			this.firstKnobButton.ShowArrows = true;
			this.firstKnobButton.Size = new Size(95, 136);
			this.firstKnobButton.TabIndex = 3;
			this.firstKnobButton.TextFont = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
			this.firstKnobButton.ThickMarkDegre = 30;
			this.firstKnobButton.ThickMarkVisible = true;
			this.firstKnobButton.Value = 50;
			this.firstKnobButton.ValueChanged += new KnobButtonChanged(this.OnFirstKnobButtonMovement);
			// 
			// firstKnobGrpBox
			// 
			this.firstKnobGrpBox.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
			this.firstKnobGrpBox.Controls.Add(this.firstKnobButton);
			this.firstKnobGrpBox.ForeColor = SystemColors.ControlText;
			this.firstKnobGrpBox.Location = new Point(12, 303);
			this.firstKnobGrpBox.Name = "firstKnobGrpBox";
			this.firstKnobGrpBox.Size = new Size(105, 170);
			this.firstKnobGrpBox.TabIndex = 5;
			this.firstKnobGrpBox.TabStop = false;
			this.firstKnobGrpBox.Text = "Duty Cycle";
			// 
			// secondKnobGrpBox
			// 
			this.secondKnobGrpBox.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
			this.secondKnobGrpBox.Controls.Add(this.secondKnobButton);
			this.secondKnobGrpBox.ForeColor = SystemColors.ControlText;
			this.secondKnobGrpBox.Location = new Point(123, 303);
			this.secondKnobGrpBox.Name = "secondKnobGrpBox";
			this.secondKnobGrpBox.Size = new Size(105, 170);
			this.secondKnobGrpBox.TabIndex = 6;
			this.secondKnobGrpBox.TabStop = false;
			this.secondKnobGrpBox.Text = "Switching Frequency";
			// 
			// secondKnobButton
			// 
			this.secondKnobButton.DragType = DragType.Normal;
			this.secondKnobButton.FineStep = 100;
			this.secondKnobButton.ForeColor = Color.White;
			this.secondKnobButton.Invert = false;
			this.secondKnobButton.Location = new Point(6, 28);
			this.secondKnobButton.MaxAngle = 330;
			this.secondKnobButton.MaxText = "20000";
			this.secondKnobButton.MaxValue = 20000;
			this.secondKnobButton.MinAngle = 30;
			this.secondKnobButton.MinText = "100";
			this.secondKnobButton.MinValue = 100;
			this.secondKnobButton.Name = "secondKnobButton";
			this.secondKnobButton.Radius = 50;
			this.secondKnobButton.ShowArrows = true;
			this.mHelpProvider.SetShowHelp(this.secondKnobButton, false);
			this.secondKnobButton.Size = new Size(95, 136);
			this.secondKnobButton.TabIndex = 3;
			this.secondKnobButton.TextFont = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
			this.secondKnobButton.ThickMarkDegre = 30;
			this.secondKnobButton.ThickMarkVisible = true;
			this.secondKnobButton.Value = 10000;
			this.secondKnobButton.ValueChanged += new KnobButtonChanged(this.OnSecondKnobButtonMovement);
			// 
			// panelDiagram
			// 
			this.panelDiagram.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
			| AnchorStyles.Left)
			| AnchorStyles.Right)));
			this.panelDiagram.BackColor = Color.White;
			this.panelDiagram.BorderStyle = BorderStyle.Fixed3D;
			this.panelDiagram.Controls.Add(this.webBrowser);
			this.panelDiagram.Controls.Add(this.labelSchematic);
			this.panelDiagram.Controls.Add(this.labelSmallTitle);
			this.panelDiagram.Controls.Add(this.labelTitle);
			this.panelDiagram.Location = new Point(0, 0);
			this.panelDiagram.Name = "panelDiagram";
			this.panelDiagram.Size = new Size(604, 297);
			this.panelDiagram.TabIndex = 9;
			// 
			// webBrowser
			// 
			this.webBrowser.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
			| AnchorStyles.Left)
			| AnchorStyles.Right)));
			this.webBrowser.Location = new Point(3, 79);
			this.webBrowser.MinimumSize = new Size(20, 20);
			this.webBrowser.Name = "webBrowser";
			this.webBrowser.ScrollBarsEnabled = false;
			this.webBrowser.Size = new Size(594, 178);
			this.webBrowser.TabIndex = 5;
			this.webBrowser.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(this.OnWebBrowserDocumentCompleted);
			// 
			// labelSchematic
			// 
			this.labelSchematic.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
			| AnchorStyles.Right)));
			this.labelSchematic.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
			this.labelSchematic.Location = new Point(12, 57);
			this.labelSchematic.Name = "labelSchematic";
			this.labelSchematic.Size = new Size(576, 18);
			this.labelSchematic.TabIndex = 4;
			this.labelSchematic.Text = "Schematic diagram";
			this.labelSchematic.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// labelSmallTitle
			// 
			this.labelSmallTitle.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
			| AnchorStyles.Right)));
			this.labelSmallTitle.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
			this.labelSmallTitle.Location = new Point(3, 35);
			this.labelSmallTitle.Name = "labelSmallTitle";
			this.labelSmallTitle.Size = new Size(594, 20);
			this.labelSmallTitle.TabIndex = 3;
			this.labelSmallTitle.Text = "SMALL TITLE";
			this.labelSmallTitle.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// labelTitle
			// 
			this.labelTitle.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
			| AnchorStyles.Right)));
			this.labelTitle.Font = new Font("Arial", 18F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
			this.labelTitle.Location = new Point(3, 9);
			this.labelTitle.Name = "labelTitle";
			this.labelTitle.Size = new Size(594, 26);
			this.labelTitle.TabIndex = 0;
			this.labelTitle.Text = "TITLE";
			this.labelTitle.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// slideGroupBox
			// 
			this.slideGroupBox.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
			this.slideGroupBox.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.slideGroupBox.Controls.Add(this.labelMin);
			this.slideGroupBox.Controls.Add(this.labelMax);
			this.slideGroupBox.Controls.Add(this.trackBar);
			this.slideGroupBox.Location = new Point(334, 303);
			this.slideGroupBox.Margin = new Padding(0);
			this.slideGroupBox.Name = "slideGroupBox";
			this.slideGroupBox.Padding = new Padding(0);
			this.slideGroupBox.Size = new Size(120, 173);
			this.slideGroupBox.TabIndex = 13;
			this.slideGroupBox.TabStop = false;
			this.slideGroupBox.Text = "Title tres long qui depasse les limites";
			// 
			// labelMin
			// 
			this.labelMin.Location = new Point(3, 131);
			this.labelMin.Name = "labelMin";
			this.labelMin.Size = new Size(47, 13);
			this.labelMin.TabIndex = 2;
			this.labelMin.Text = "lvLabel1";
			this.labelMin.TextAlign = ContentAlignment.TopRight;
			// 
			// labelMax
			// 
			this.labelMax.Location = new Point(3, 34);
			this.labelMax.Name = "labelMax";
			this.labelMax.Size = new Size(47, 13);
			this.labelMax.TabIndex = 1;
			this.labelMax.Text = "lvLabel1";
			this.labelMax.TextAlign = ContentAlignment.TopRight;
			// 
			// trackBar
			// 
			this.trackBar.Location = new Point(46, 30);
			this.trackBar.Maximum = 1000;
			this.trackBar.Name = "trackBar";
			this.trackBar.Orientation = System.Windows.Forms.Orientation.Vertical;
			this.trackBar.Size = new Size(45, 124);
			this.trackBar.TabIndex = 0;
			this.trackBar.TickFrequency = 10;
			this.trackBar.TickStyle = TickStyle.Both;
			this.trackBar.ValueChanged += new EventHandler(this.OnSliderValueChanged);
			// 
			// buttonStartStop
			// 
			this.buttonStartStop.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
			this.buttonStartStop.Appearance = Appearance.Button;
			this.buttonStartStop.Location = new Point(253, 372);
			this.buttonStartStop.Name = "buttonStartStop";
			this.buttonStartStop.Size = new Size(41, 41);
			this.buttonStartStop.TabIndex = 14;
			this.buttonStartStop.UseVisualStyleBackColor = true;
			this.buttonStartStop.Click += new EventHandler(this.OnButtonStartStop);
			// 
			// LVAnalogOutputGraphicPanel
			// 
			this.AllowEndUserDocking = false;
			this.BackColor = SystemColors.Control;
			this.ClientSize = new Size(604, 485);
			this.CloseButton = false;
			this.ControlBox = false;
			this.Controls.Add(this.buttonStartStop);
			this.Controls.Add(this.slideGroupBox);
			this.Controls.Add(this.labelStartStop);
			this.Controls.Add(this.panelDiagram);
			this.Controls.Add(this.secondKnobGrpBox);
			this.Controls.Add(this.firstKnobGrpBox);
			this.DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom;
			this.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
			this.FormBorderStyle = FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LVAnalogOutputGraphicPanel";
			mHelpProvider.SetShowHelp(this, true); this.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.DockBottom;
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = SizeGripStyle.Hide;
			this.Load += new EventHandler(this.OnLoad);
			this.firstKnobGrpBox.ResumeLayout(false);
			this.secondKnobGrpBox.ResumeLayout(false);
			this.panelDiagram.ResumeLayout(false);
			this.slideGroupBox.ResumeLayout(false);
			this.slideGroupBox.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.trackBar)).EndInit();
			this.ResumeLayout(false);

		}
	}
}
