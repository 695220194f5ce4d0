/*
 * Runs the LV8540 wrapper against a Drive created with the same number it initialises on. It
 * checks that speed and torque set-points read back, that a negative torque command returns, and
 * that the wrapper still works after Close and a second Initialize. Each test uses its own number
 * (85, 86 or 87) and closes the drive in a finally.
 */
using System.Threading.Tasks;
using Drive8540;
using Xunit;

namespace RaltaLia.Tests
{
	public class LV8540Tests
	{
		[Fact]
		public void DriveTurnsAtTheSpeedAndHoldsTheTorqueItWasSet()
		{
			using (new Drive(85))
			{
				LV8540.LV8540 drive = new LV8540.LV8540();
				Assert.True(drive.Initialize(85));
				try
				{
					// Every command is expected to return 0.
					Assert.Equal(0, drive.Set_SpeedMode());
					Assert.Equal(0, drive.Set_Speed(1800));
					Assert.Equal(0, drive.Start_Speed_Forward());
					Assert.Equal(1800, drive.Get_Speed());
					// Then in torque mode at 3.5 N·m, which the torque monitor gives back.
					Assert.Equal(0, drive.Set_TorqueMode());
					Assert.Equal(0, drive.Set_TorqueMetric(3.5));
					Assert.Equal(0, drive.Start_Torque());
					// The actual torque is compared to one decimal place, so 3.46 passes against
					// 3.5 but 3.44 does not.
					Assert.Equal(3.5, drive.Get_TorqueMetricActual(), 1);
				}
				finally
				{
					drive.Close();
				}
			}
		}

		[Fact]
		public void NegativeTorqueIsSentWithoutHanging()
		{
			using (new Drive(86))
			{
				LV8540.LV8540 drive = new LV8540.LV8540();
				Assert.True(drive.Initialize(86));
				try
				{
					Assert.Equal(0, drive.Set_TorqueMode());
					// The call runs on a Task so that one which never returns fails the test after
					// 5 s instead of blocking it.
					Task<int> set = Task.Run(() => drive.Set_TorqueMetric(-1));
					Assert.True(set.Wait(5000), "Set_TorqueMetric(-1) did not return");
					Assert.Equal(0, set.Result);
				}
				finally
				{
					drive.Close();
				}
			}
		}

		[Fact]
		public void CommandsWorkAfterCloseAndInitializeAgain()
		{
			using (new Drive(87))
			{
				LV8540.LV8540 drive = new LV8540.LV8540();
				Assert.True(drive.Initialize(87));
				drive.Close();
				Assert.True(drive.Initialize(87));
				try
				{
					Assert.Equal(0, drive.Set_SpeedMode());
				}
				finally
				{
					drive.Close();
				}
			}
		}
	}
}
