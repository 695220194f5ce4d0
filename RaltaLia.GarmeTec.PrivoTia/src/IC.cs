/*
 * Defines two data holders. StatusRegister has four 16-bit readings and a set of boolean flags. IC
 * has per-cell arrays of 18 entries plus a battery type and charge and discharge temperature
 * thresholds. BatteryComm fills an IC's first 13 balance states and the thresholds, then
 * serializes it to JSON.
 */
using System;


namespace RaltaLia.GarmeTec.PrivoTia
{
    public class StatusRegister
    {
        public UInt16 SumOfCells;
        public UInt16 VD;
        public UInt16 VA;
        public UInt16 TempIC;
        public bool[] Flags; // 0 ==> Flag 1, etc
        public bool MuxFail;
        public bool ThermalShutdown;

        public StatusRegister()
        {
            Flags = new bool[36]; // coming from (CellUV, CellOV).

        }
    }

    public class IC
    {
        public uint[] CellVoltages { get; }
        public uint[] CellTemperatures { get; }
        public uint[] CellBalancing { get; }
        public uint[] CellBalanceState { get; set; }

        public byte BatteryType { get; set; }

        public double faultTempThresholdCharge { get; set; }
        public double faultTempThresholdDischarge { get; set; }

        public IC()
        {
            // The getter-only arrays keep their reference for the object's life, but their
            // contents can still be written.
            CellVoltages = new uint[18];
            CellTemperatures = new uint[18];
            CellBalancing = new uint[18];
            CellBalanceState = new uint[18];
        }
    }
}
