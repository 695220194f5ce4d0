/*
 * Edits one meter of a VelleNoGraphicPanel in a modal dialog. SetMeter records the meter's
 * function, mode and unit indexes and fills the function list. Each list's SelectedIndexChanged
 * handler writes its choice straight into the meter and refills the list below it, so a function
 * choice rebuilds the modes and a mode choice rebuilds the units. OK copies only the description
 * into the meter. On close, any result other than OK puts the three recorded indexes back, and in
 * every case the panel is asked to redraw the meter.
 */
using System;
using System.Windows.Forms;
using RaltaLia.Instruments.VelleNo.Resources.Translation;
using RaltaLia.Windows.Forms;

namespace RaltaLia.Instruments.VelleNo
{
	/// <summary>
	/// Settings of one meter: its function, mode, unit and description. The choices apply to the
	/// meter as they are made, so that each list follows the one above it; Cancel gives the meter
	/// back the function, mode and unit it had.
	/// </summary>
	public class VelleNoMeterSettingsForm : LVForm
	{
		/// <summary>
		/// The meter being edited; the handlers change its function, mode and unit objects
		/// directly, not copies.
		/// </summary>
		private Meter meter;
		private VelleNoGraphicPanel panel;
		/// <summary>
		/// Indexes taken when SetMeter runs; OnClosed writes them back unless the dialog ended with
		/// OK.
		/// </summary>
		private int savedFunction;
		private int savedMode;
		private int savedUnit;

		public VelleNoMeterSettingsForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The meter the dialog sets, and the panel that shows it.
		/// </summary>
		public void SetMeter(Meter meter, VelleNoGraphicPanel panel)
		{
			this.meter = meter;
			this.panel = panel;
			// Read before any list is filled, so they hold the meter's state before the handlers
			// below can run.
			this.savedFunction = meter.MeterType.Functions.CurrentFunctionIndex;
			this.savedMode = meter.Modes.CurrentModeIndex;
			this.savedUnit = meter.Modes.CurrentUnits.CurrentUnitIndex;
			this.Text = Strings.MeterSettings + " - " + meter.MeterName;
			this.functionComboBox.Items.Clear();
			this.functionComboBox.Items.AddRange(meter.MeterType.Functions.Functions);
			// The list was just cleared, so this selection changes the index and raises
			// OnFunctionChanged, which fills the mode list and, through OnModeChanged, the unit
			// list.
			this.functionComboBox.SelectedIndex = this.savedFunction;
			this.descriptionTextBox.Text = meter.Description;
		}

		public override void OnTranslate(object sender, EventArgs e)
		{
			base.OnTranslate(sender, e);
			Type stringType = typeof(Strings);
			// The resource keys differ from the control names: the mode label uses PrintMode and
			// the units label uses PrintScale.
			LVThreadSafe.SetPropertyFromResKey(this.modeLabel, stringType, "PrintMode", "Text");
			LVThreadSafe.SetPropertyFromResKey(this.unitsLabel, stringType, "PrintScale", "Text");
			LVThreadSafe.SetPropertyFromResKey(this.descriptionLabel, stringType, "PrintDescription", "Text");
			LVThreadSafe.SetPropertyFromResKey(this.okButton, stringType, "Ok", "Text");
			LVThreadSafe.SetPropertyFromResKey(this.cancelButton, stringType, "Cancel", "Text");
		}

		private void OnFunctionChanged(object sender, EventArgs e)
		{
			LVMeterFunction functions = this.meter.MeterType.Functions;
			// True only when the user picks another function, not when SetMeter reselects the
			// current one, so a custom description survives opening the dialog.
			bool changed = functions.CurrentFunctionIndex != this.functionComboBox.SelectedIndex;
			functions.CurrentFunctionIndex = this.functionComboBox.SelectedIndex;
			MeterMode modes = functions.GetCurrentFunction().Modes;
			// The display type is set on the function's modes before their list is read and
			// offered.
			modes.CurrentType = this.meter.DisplayType;
			if (changed)
				this.descriptionTextBox.Text = functions.GetCurrentFunction().Label;
			this.modeComboBox.Items.Clear();
			this.modeComboBox.Items.AddRange(modes.Modes);
			this.modeComboBox.SelectedIndex = modes.CurrentModeIndex;
		}

		private void OnModeChanged(object sender, EventArgs e)
		{
			MeterMode modes = this.meter.MeterType.GetCurrentFunction().Modes;
			// Writes the mode into the current function's mode set, then offers that mode's
			// DeviceUnits and selects the unit it already holds.
			modes.CurrentModeIndex = this.modeComboBox.SelectedIndex;
			this.unitsComboBox.Items.Clear();
			this.unitsComboBox.Items.AddRange(modes.DeviceUnits);
			this.unitsComboBox.SelectedIndex = modes.CurrentUnits.CurrentUnitIndex;
		}

		private void OnUnitsChanged(object sender, EventArgs e)
		{
			// The meter is not redrawn here; that happens once, when the dialog closes.
			this.meter.MeterType.GetCurrentFunction().Modes.CurrentUnits.CurrentUnitIndex = this.unitsComboBox.SelectedIndex;
		}

		private void OnOK(object sender, EventArgs e)
		{
			// Function, mode and unit are already in the meter; the description is the one value
			// applied only on OK.
			this.meter.Description = this.descriptionTextBox.Text;
			this.DialogResult = DialogResult.OK;
		}

		private void OnClosed(object sender, FormClosedEventArgs e)
		{
			// Runs on every close, whether by Cancel, Escape through CancelButton, or the title
			// bar; only an OK result keeps the new indexes.
			if (this.DialogResult != DialogResult.OK)
			{
				this.meter.MeterType.Functions.CurrentFunctionIndex = this.savedFunction;
				this.meter.Modes.CurrentModeIndex = this.savedMode;
				this.meter.Modes.CurrentUnits.CurrentUnitIndex = this.savedUnit;
			}
			// Redraws the meter with whatever indexes it now holds, and recomputes its value from
			// the panel's last acquisition.
			this.panel.OnMeterSettingChanged(this.meter, new MeterEventArgs());
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// The three lists are DropDownList, so only listed items can be chosen. Their
		/// SelectedIndexChanged events drive the chain above. The Cancel button's DialogResult
		/// closes the dialog with Cancel.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.languageProvider = new RaltaLia.Windows.Forms.LVLanguagePropertyProvider(this.components);
			this.functionLabel = new RaltaLia.Windows.Forms.LVLabel();
			this.functionComboBox = new System.Windows.Forms.ComboBox();
			this.modeLabel = new RaltaLia.Windows.Forms.LVLabel();
			this.modeComboBox = new System.Windows.Forms.ComboBox();
			this.unitsLabel = new RaltaLia.Windows.Forms.LVLabel();
			this.unitsComboBox = new System.Windows.Forms.ComboBox();
			this.descriptionLabel = new RaltaLia.Windows.Forms.LVLabel();
			this.descriptionTextBox = new RaltaLia.Windows.Forms.LVTextBox();
			this.okButton = new RaltaLia.Windows.Forms.LVButton();
			this.cancelButton = new RaltaLia.Windows.Forms.LVButton();
			this.SuspendLayout();
			// 
			// functionLabel
			// 
			this.functionLabel.Location = new System.Drawing.Point(12, 15);
			this.functionLabel.Size = new System.Drawing.Size(90, 13);
			this.functionLabel.Text = "Function";
			// 
			// functionComboBox
			// 
			this.functionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.functionComboBox.Location = new System.Drawing.Point(108, 12);
			this.functionComboBox.Size = new System.Drawing.Size(121, 21);
			this.functionComboBox.TabIndex = 0;
			this.functionComboBox.SelectedIndexChanged += new System.EventHandler(this.OnFunctionChanged);
			// 
			// modeLabel
			// 
			this.modeLabel.Location = new System.Drawing.Point(12, 42);
			this.modeLabel.Size = new System.Drawing.Size(90, 13);
			this.modeLabel.Text = "Mode";
			this.languageProvider.SetTranslationID(this.modeLabel, "PrintMode");
			// 
			// modeComboBox
			// 
			this.modeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.modeComboBox.Location = new System.Drawing.Point(108, 39);
			this.modeComboBox.Size = new System.Drawing.Size(121, 21);
			this.modeComboBox.TabIndex = 1;
			this.modeComboBox.SelectedIndexChanged += new System.EventHandler(this.OnModeChanged);
			// 
			// unitsLabel
			// 
			this.unitsLabel.Location = new System.Drawing.Point(12, 69);
			this.unitsLabel.Size = new System.Drawing.Size(90, 13);
			this.unitsLabel.Text = "Scale";
			this.languageProvider.SetTranslationID(this.unitsLabel, "PrintScale");
			// 
			// unitsComboBox
			// 
			this.unitsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.unitsComboBox.Location = new System.Drawing.Point(108, 66);
			this.unitsComboBox.Size = new System.Drawing.Size(121, 21);
			this.unitsComboBox.TabIndex = 2;
			this.unitsComboBox.SelectedIndexChanged += new System.EventHandler(this.OnUnitsChanged);
			// 
			// descriptionLabel
			// 
			this.descriptionLabel.Location = new System.Drawing.Point(12, 96);
			this.descriptionLabel.Size = new System.Drawing.Size(90, 13);
			this.descriptionLabel.Text = "Description";
			this.languageProvider.SetTranslationID(this.descriptionLabel, "PrintDescription");
			// 
			// descriptionTextBox
			// 
			this.descriptionTextBox.Location = new System.Drawing.Point(108, 93);
			this.descriptionTextBox.Size = new System.Drawing.Size(121, 20);
			this.descriptionTextBox.TabIndex = 3;
			// 
			// okButton
			// 
			this.okButton.Location = new System.Drawing.Point(73, 125);
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 4;
			this.okButton.Text = "OK";
			this.languageProvider.SetTranslationID(this.okButton, "Ok");
			this.okButton.Click += new System.EventHandler(this.OnOK);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(154, 125);
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 5;
			this.cancelButton.Text = "Cancel";
			this.languageProvider.SetTranslationID(this.cancelButton, "Cancel");
			// 
			// VelleNoMeterSettingsForm
			// 
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(241, 160);
			this.Controls.Add(this.functionLabel);
			this.Controls.Add(this.functionComboBox);
			this.Controls.Add(this.modeLabel);
			this.Controls.Add(this.modeComboBox);
			this.Controls.Add(this.unitsLabel);
			this.Controls.Add(this.unitsComboBox);
			this.Controls.Add(this.descriptionLabel);
			this.Controls.Add(this.descriptionTextBox);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "VelleNoMeterSettingsForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "Meter Settings";
			this.languageProvider.SetTranslationID(this, "MeterSettings");
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.OnClosed);
			this.ResumeLayout(false);
		}

		#endregion

		private System.ComponentModel.IContainer components;
		private RaltaLia.Windows.Forms.LVLanguagePropertyProvider languageProvider;
		private RaltaLia.Windows.Forms.LVLabel functionLabel;
		private System.Windows.Forms.ComboBox functionComboBox;
		private RaltaLia.Windows.Forms.LVLabel modeLabel;
		private System.Windows.Forms.ComboBox modeComboBox;
		private RaltaLia.Windows.Forms.LVLabel unitsLabel;
		private System.Windows.Forms.ComboBox unitsComboBox;
		private RaltaLia.Windows.Forms.LVLabel descriptionLabel;
		private RaltaLia.Windows.Forms.LVTextBox descriptionTextBox;
		private RaltaLia.Windows.Forms.LVButton okButton;
		private RaltaLia.Windows.Forms.LVButton cancelButton;
	}
}
