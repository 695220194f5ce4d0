using System;
using System.Collections;
using RaltaLia.GarmeTec.PrivoTia;
using RaltaLia.Windows.Forms;

namespace RaltaLia.Instruments.VelleNo
{
	/// <summary>
	/// The metering module of the 9063: its form reads the meters' inputs through the
	/// IEmsDaiController that the host joins to it.
	/// </summary>
	public class VelleNoEmsModule : VelleNoModule
	{
		public VelleNoEmsModule(IntPtr hParent)
			: base(hParent, new VelleNoSettings())
		{
		}

		/// <summary>
		/// The modular start (LVModularApp) creates the module it is given by its type alone.
		/// </summary>
		public VelleNoEmsModule() : this(IntPtr.Zero)
		{
		}

		/// <summary>
		/// Starts one acquisition of the meters' inputs (the form's refresh).
		/// </summary>
		public override void StartInstrument(Type instrument)
		{
			this.InitializeAcq();
		}

		/// <summary>
		/// Hands the 9063 the inputs of each active meter and the sampling window, and starts the
		/// acquisition; the form shows why the 9063 refuses it.
		/// </summary>
		protected override void InitializeAcq()
		{
			VelleNoModuleForm form = (VelleNoModuleForm)this.ModuleForm;
			IEmsDaiController controller = form.Controller;
			if (controller == null)
				return;
			VelleNoSettings settings = (VelleNoSettings)this.Settings;
			foreach (Meter meter in form.MeteringGraphicPanel.TableLayout.Controls)
				controller.SetMeteringInputs((int)meter.Tag, meter.Active ? meter.MeterType.GetRequiredInputs() : new ArrayList());
			controller.SetNbSamplePerInput(VelleNoSettings.NbSamplePerInput);
			controller.SetNbCycles(settings.NbCycles);
			controller.SetBaseFrequency((int)BraviBexGlobal.InstrumentEnum.METER_ID, (float)settings[VelleNoSettings.Setting.FundamentalFrequency].Value);
			form.ShowError(controller.SetStartMeteringAcq(true));
		}

		public override void GetSettings(ref VelleNoEmsSerializable meteringSerialize)
		{
			VelleNoSettings settings = (VelleNoSettings)this.Settings;
			meteringSerialize.SamplingWindow = (int)(BraviBexGlobal.SamplingWindow)settings[VelleNoSettings.Setting.SamplingWindow].Value;
			meteringSerialize.FundamentalFrequency = (float)settings[VelleNoSettings.Setting.FundamentalFrequency].Value;
			meteringSerialize.MeteringLayout = (int[][])settings[VelleNoSettings.Setting.MeteringLayout].Value;
			meteringSerialize.NbVisibleRow = (int)settings[VelleNoSettings.Setting.NbVisibleRow].Value;
			meteringSerialize.NbVisibleColumn = (int)settings[VelleNoSettings.Setting.NbVisibleColumn].Value;
			VelleNoLayoutForm layoutForm = ((VelleNoModuleForm)this.ModuleForm).MeteringLayoutForm;
			meteringSerialize.MeterPositionLayout = layoutForm.MeterPositionLayout;
			meteringSerialize.NbRowsLayout = layoutForm.NbRowsLayout;
			meteringSerialize.NbColsLayout = layoutForm.NbColsLayout;
			meteringSerialize.LastLayoutOK = layoutForm.LastLayoutOK;
			foreach (Meter meter in ((VelleNoModuleForm)this.ModuleForm).MeteringGraphicPanel.TableLayout.Controls)
			{
				int tag = (int)meter.Tag;
				meteringSerialize.Functions[tag] = meter.MeterType.Functions.CurrentFunctionIndex;
				meteringSerialize.Modes[tag] = meter.Modes.CurrentModeIndex;
				meteringSerialize.Units[tag] = meter.Modes.CurrentUnits.CurrentUnitIndex;
				meteringSerialize.DisplayTypes[tag] = (int)meter.DisplayType;
				meteringSerialize.Descriptions[tag] = meter.Description;
				meteringSerialize.Actives[tag] = meter.Active;
			}
		}

		/// <summary>
		/// The meters take their saved function, display, mode, unit and description, the layout
		/// dialog its four layouts; the layout setting comes last, since its change places the
		/// meters.
		/// </summary>
		public override void SetSettings(VelleNoEmsSerializable meteringDeserialize, String daiVersion)
		{
			VelleNoSettings settings = (VelleNoSettings)this.Settings;
			VelleNoGraphicPanel panel = ((VelleNoModuleForm)this.ModuleForm).MeteringGraphicPanel;
			panel.InitializeMeters();
			foreach (Meter meter in panel.TableLayout.Controls)
			{
				int tag = (int)meter.Tag;
				meter.MeterType.Functions.CurrentFunctionIndex = meteringDeserialize.Functions[tag];
				meter.DisplayType = (DeviceType)meteringDeserialize.DisplayTypes[tag];
				meter.Modes.CurrentType = meter.DisplayType;
				meter.Modes.CurrentModeIndex = meteringDeserialize.Modes[tag];
				meter.Modes.CurrentUnits.CurrentUnitIndex = meteringDeserialize.Units[tag];
				meter.Description = meteringDeserialize.Descriptions[tag];
				meter.Active = meteringDeserialize.Actives[tag];
				panel.OnMeterSettingChanged(meter, new MeterEventArgs());
			}
			VelleNoLayoutForm layoutForm = ((VelleNoModuleForm)this.ModuleForm).MeteringLayoutForm;
			for (int i = 0; i < meteringDeserialize.MeterPositionLayout.Length; i++)
			{
				layoutForm.SetMeterPositionLayout(i, meteringDeserialize.MeterPositionLayout[i]);
				layoutForm.SetNbRowsLayoutLayout(i, meteringDeserialize.NbRowsLayout[i]);
				layoutForm.SetNbColsLayoutLayout(i, meteringDeserialize.NbColsLayout[i]);
			}
			layoutForm.LastLayoutOK = meteringDeserialize.LastLayoutOK;
			settings[VelleNoSettings.Setting.SamplingWindow].Value = (BraviBexGlobal.SamplingWindow)meteringDeserialize.SamplingWindow;
			settings[VelleNoSettings.Setting.FundamentalFrequency].Value = meteringDeserialize.FundamentalFrequency;
			settings[VelleNoSettings.Setting.NbVisibleRow].Value = meteringDeserialize.NbVisibleRow;
			settings[VelleNoSettings.Setting.NbVisibleColumn].Value = meteringDeserialize.NbVisibleColumn;
			settings[VelleNoSettings.Setting.MeteringLayout].Value = meteringDeserialize.MeteringLayout;
			((VelleNoModuleForm)this.ModuleForm).UpdateStatusBar();
		}
	}
}
