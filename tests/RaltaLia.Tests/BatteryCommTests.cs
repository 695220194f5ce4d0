/*
 * Runs BatteryComm against a BatteryModuleService on a free local port, reached through the host
 * name BatteryComm resolves. The tests check that cell values, configuration and settings are read
 * back and that the state sent lands in the module. Each test gets its own module, which is
 * disposed afterwards.
 */
using System;
using System.Net.Http;
using System.Threading;
using BatteryModule;
using RaltaLia.GarmeTec.PrivoTia;
using Xunit;

namespace RaltaLia.Tests
{
    public class BatteryCommTests : IDisposable
    {
        /// <summary>
        /// The last argument gives the two ICs that ReadsCellValues expects NbIcs to report.
        /// </summary>
        private readonly BatteryModuleService module = new BatteryModuleService(BatteryModuleService.FreePort(), 0u, 0u, 2);
        private readonly BatteryComm comm = new BatteryComm();

        public BatteryCommTests()
        {
            // BatteryComm finds the module by name; the host table maps it to the stand-in.
            string address = BatteryComm.GetBaseAddressIP();
            Assert.False(address == "", "liionbattery.local must map to 127.0.0.1 in /etc/hosts (.ci/run adds it)");
            comm.MasterModuleBatteryClient = new HttpClient { BaseAddress = new Uri("http://" + address + ":" + module.Port) };
        }

        public void Dispose()
        {
            module.Dispose();
        }

        [Fact]
        public void ReadsCellValues()
        {
            // 41000 comes back as the string 4.1000, and 312500 as 31.25.
            module.CellVoltages[1][12] = 41000;
            module.CellTemperatures[0][3] = 312500;
            comm.ReadBatteryValues();
            Assert.True(SpinWait.SpinUntil(() => comm.DataReady, 5000));
            Assert.Equal(2, comm.NbIcs);
            Assert.Equal(4.1f.ToString("0.0000"), comm.VoltValue[1][12]);
            Assert.Equal(31.25f, comm.Temperature);
            // The expected total is 25 cells at 3.6 V plus the one cell set to 4.1 V.
            Assert.Equal((25 * 3.6f + 4.1f), comm.Voltage, 3);
        }

        [Fact]
        public void ReadsConfig()
        {
            module.SerialNumber = "2000345";
            comm.ReadConfigWait();
            // The serial number comes back with a B in front.
            Assert.Equal("B2000345", comm.SerialNumber);
            Assert.Equal("1.0.0", comm.SoftVersion);
        }

        [Fact]
        public void ReadsSettings()
        {
            module.CutOffCellVoltage = 2.75m;
            module.BatteryType = (int)BatteryParameters.BatteryType.S1P;
            var ready = new ManualResetEventSlim();
            comm.SettingsReadyEvent += (sender, e) => ready.Set();
            comm.ReadSettings();
            Assert.True(ready.Wait(5000));
            Assert.Equal(2.75f, comm.CutOffVoltage);
            // The test does not set this value; it comes from the module.
            Assert.Equal(3.65f, comm.CellVoltage);
            Assert.Equal((int)BatteryParameters.BatteryType.S1P, comm.BatteryType);
        }

        [Fact]
        public void SentStateIsHeldByTheModule()
        {
            comm.TempLimitCharge = 45;
            comm.TempLimitDischarge = 55;
            comm.SetCellControl(4, BraviBexBatteryModule.CellControlEnum.Discharge);
            comm.SendState();
            // SendState returns before the module holds the values, so the test waits on one of
            // them before checking the rest.
            Assert.True(SpinWait.SpinUntil(() => module.FaultTempThresholdDischarge == 55, 5000));
            Assert.Equal(45m, module.FaultTempThresholdCharge);
            // Discharge is held as 2 for cell 4, while cell 3, which was not set, stays at 0.
            Assert.Equal(2u, module.CellBalanceState[4]);
            Assert.Equal(0u, module.CellBalanceState[3]);
        }
    }
}
