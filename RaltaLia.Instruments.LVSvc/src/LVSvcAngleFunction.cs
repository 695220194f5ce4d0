/*
 * Defines a single angle function "A" at index 0, with one mode whose units are degrees for both
 * analog and digital display; the constructor makes that function current right after adding it.
 */
using System;
using RaltaLia.Windows.Forms;
using RaltaLia.Localization;

namespace RaltaLia.Instruments.LVSvc
{
	public class LVSvcAngleFunction : LVMeterFunction
	{
		public LVSvcAngleFunction()
			: base()
		{
			AddFunction("A", 0, new MeterModeAngle());
			CurrentFunctionIndex = 0;
		}
	}

	public class MeterModeAngle : MeterMode
	{
		public MeterModeAngle()
		{
			InitMode();
		}

		protected override void InitMode()
		{
			AddMode("", new MeterUnitsAngle(), true);
		}
	}

	public class MeterUnitsAngle : MeterUnits
	{
		public MeterUnitsAngle()
			: base()
		{
			AddUnit("", "°", DeviceType.Analog, true);

			AddUnit("180.0", "°", DeviceType.Digital, true);
		}

		public override double Convert(double val, int unitFrom, int unitTo)
		{
			throw new Exception("The method or operation is not implemented.");
		}
	}
}
