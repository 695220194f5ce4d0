using System;
using System.Windows.Forms;
using RaltaLia.Acq;
using RaltaLia.GarmeTec.PrivoTia;
using RaltaLia.Instruments.VelleNo.Resources.Translation;
using RaltaLia.Windows.Forms;

namespace RaltaLia.Instruments.VelleNo
{
	/// <summary>
	/// The meters of the 9063: each meter holds a VelleNoEmsFunction, reads it from every
	/// acquisition, and shows only when it sits in the visible rows and columns of the layout.
	/// </summary>
	public class VelleNoEmsGraphicPanel : VelleNoGraphicPanel
	{
		/// <summary>
		/// Function and mode of each meter tag at the start: the AC of E1-E4 and I1-I4, P and Q of
		/// the four pairs, S and PF of the first. They read 8 inputs, as many as one acquisition
		/// holds.
		/// </summary>
		private static readonly int[,] defaults =
		{
			{ 0, 0 }, { 1, 0 }, { 2, 0 }, { 3, 0 }, { 4, 0 }, { 5, 0 }, { 6, 0 }, { 7, 0 },
			{ 16, 0 }, { 17, 0 }, { 18, 0 }, { 19, 0 }, { 16, 1 }, { 17, 1 }, { 18, 1 }, { 19, 1 },
			{ 16, 2 }, { 16, 3 }
		};

		/// <summary>
		/// Gives the meters that have none their function set, then places them by the layout.
		/// </summary>
		public override void InitializeMeters()
		{
			foreach (Meter meter in this.TableLayout.Controls)
			{
				if (meter.MeterType != null)
					continue;
				int tag = (int)meter.Tag;
				meter.IsMeteringEms = true;
				meter.MeterType = new LVMeterEmsType(Strings.Metering, tag, new VelleNoEmsFunction(defaults[tag, 0], defaults[tag, 1]));
				meter.Description = meter.MeterType.GetCurrentFunction().Label;
				this.UpdateMeter(meter);
			}
			this.ReorganizeMeters();
		}

		public override void UpdateData(LVAcqData inputData)
		{
			this.lastAcquisition = inputData;
			foreach (Meter meter in this.TableLayout.Controls)
				meter.Value = ((LVMeterEmsType)meter.MeterType).CalculateCurrentFunction((int)meter.Tag, inputData);
		}

		/// <summary>
		/// The function button steps to the next function, whose label becomes the description;
		/// every change shows the last reading again in the meter's new function, mode and unit.
		/// </summary>
		public override void OnMeterSettingChanged(object sender, MeterEventArgs e)
		{
			Meter meter = (Meter)sender;
			if (e.ButtonType == ButtonTypeEnum.Function)
			{
				LVMeterFunction functions = meter.MeterType.Functions;
				functions.CurrentFunctionIndex = (functions.CurrentFunctionIndex + 1) % functions.Functions.Length;
				meter.Description = functions.GetCurrentFunction().Label;
			}
			this.UpdateMeter(meter);
		}

		/// <summary>
		/// Swaps the meters of the two cells.
		/// </summary>
		public override void ModifyMeterPosition(int c1, int r1, int c2, int r2)
		{
			Control meter1 = this.TableLayout.GetControlFromPosition(c1, r1);
			Control meter2 = this.TableLayout.GetControlFromPosition(c2, r2);
			this.TableLayout.SetCellPosition(meter1, new TableLayoutPanelCellPosition(c2, r2));
			this.TableLayout.SetCellPosition(meter2, new TableLayoutPanelCellPosition(c1, r1));
		}

		/// <summary>
		/// Shows the meters of the first NbVisibleRow rows and NbVisibleColumn columns.
		/// </summary>
		protected override void SyncSettingsWithLayout(int[][] meterPositions)
		{
			VelleNoSettings settings = (VelleNoSettings)VelleNo.GetApp().Module.Settings;
			int rows = (int)settings[VelleNoSettings.Setting.NbVisibleRow].Value;
			int columns = (int)settings[VelleNoSettings.Setting.NbVisibleColumn].Value;
			foreach (Meter meter in this.TableLayout.Controls)
			{
				TableLayoutPanelCellPosition position = this.TableLayout.GetPositionFromControl(meter);
				meter.Visible = position.Row < rows && position.Column < columns;
			}
		}

		private void UpdateMeter(Meter meter)
		{
			// Setting the type again shows the buttons of its current function.
			meter.MeterType = meter.MeterType;
			meter.MeterFunction = meter.MeterType.Functions.CurrentFunction;
			if (this.lastAcquisition != null)
				meter.Value = ((LVMeterEmsType)meter.MeterType).CalculateCurrentFunction((int)meter.Tag, this.lastAcquisition);
		}
	}
}
