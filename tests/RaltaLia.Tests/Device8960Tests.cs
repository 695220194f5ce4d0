/*
 * Runs the 8960 dynamometer on the simulated controller, first in a speed mode and then in a
 * torque mode, and reads each result from the first Transfer8960Event after Refresh8960. It also
 * checks that LV8960EntryPoint.InitDevice(0) gives OutOfBounds when no module is plugged, and
 * UnavailablePackage when a plugged 8960 has no package behind it.
 */
using LV8960;
using RaltaLia.BraviBexDaiComm;
using RaltaLia.GarmeTec.Acq;
using RaltaLia.GarmeTec.PrivoTia;
using Xunit;

namespace RaltaLia.Tests
{
	public class Device8960Tests
	{
		[Fact]
		public void DynamometerReportsTheSpeedAndTheTorqueItWasSetTo()
		{
			BraviBexDaiController controller = DeviceTests.Simulated();
			controller.StartThread8960();
			controller.Set8960LoadSwitch(true);
			controller.Set8960LoadType((int)BraviBex8960.LoadType.Speed4Quad);
			controller.Set8960SpSpeed4Quad(1200);
			controller.Set8960OpStatus((int)BraviBex8960.Power.Start);
			// The handler is subscribed before Refresh8960 is called, so the array Wait returns is
			// the reply to that refresh.
			float[] data = DeviceTests.Wait(handler =>
			{
				controller.Transfer8960Event += new BraviBexGlobal.Transfer8960Handler(handler);
				controller.Refresh8960();
			});
			// The same load, now in its torque mode at 1.2 N·m.
			controller.Set8960LoadType((int)BraviBex8960.LoadType.Torque2Quad);
			controller.Set8960TqTorque2Quad(1.2f);
			controller.Set8960OpStatus((int)BraviBex8960.Power.Start);
			float[] torque = DeviceTests.Wait(handler =>
			{
				controller.Transfer8960Event += new BraviBexGlobal.Transfer8960Handler(handler);
				controller.Refresh8960();
			});
			controller.Disconnect();

			// Speed comes from index 1 of the speed-mode array and torque from index 2 of the
			// torque-mode array; torque is compared to three decimals because 1.2f is not exact.
			Assert.Equal(1200f, data[1]);
			Assert.Equal(1.2f, torque[2], 3);
		}

		[Fact]
		public void EntryPointFindsNoModuleWithoutADevice()
		{
			Assert.Equal(LV8960EntryPoint.ErrorCode.OutOfBounds, new LV8960EntryPoint().InitDevice(0));
		}

		[Fact]
		public void EntryPointRefusesAModuleWithoutTheSdkKey()
		{
			AcqWrapped.Module module = new AcqWrapped.Module { Type = (int)BraviBexGlobal.Module.Module8960, SerialNumber = "8960001" };
			// Plugged is a shared static list; the finally takes the module out even when the
			// assertion fails, so it does not linger for later tests.
			lock (AcqWrapped.Plugged)
				AcqWrapped.Plugged.Add(module);
			try
			{
				Assert.Equal(LV8960EntryPoint.ErrorCode.UnavailablePackage, new LV8960EntryPoint().InitDevice(0));
			}
			finally
			{
				lock (AcqWrapped.Plugged)
					AcqWrapped.Plugged.Remove(module);
			}
		}
	}
}
