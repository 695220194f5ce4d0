/*
 * Groups battery-module enums with a parameter record. The enums cover battery type, fault flag,
 * state-machine state and per-cell balance mode; the record holds IC blocks for up to three ICs
 * and summary readings such as charge, health, voltages and current.
 */
using System;
using System.Collections.Generic;

namespace RaltaLia.GarmeTec.PrivoTia
{
    public class BatteryParameters
    {
        public enum BatteryType
        {
            S3P,
            S1P,
            Unknown
        };

        /// <summary>
        /// Positions 1 to 4 are the fault numbers BatteryComm.ConvertData maps to Overheat,
        /// Overcurrent, Overvoltage and Discharged.
        /// </summary>
        public enum FaultFlag
        {
            NoFault,
            Overtemperature,
            Overcurrent,
            Overvoltage,
            Undervoltage,
            ReversePolarity,
            NoIsoSPI
        };

        /// <summary>
        /// The implicit numbering, Begin 0 through Calibration 9, is what ConvertData compares
        /// stateMachineState against.
        /// </summary>
        public enum State
        {
            Begin,
            Precharge,
            Fault,
            Standby,
            Discharge,
            Charge,
            Balance,
            Unbalance,
            Charged,
            Calibration
        };

        /// <summary>
        /// Explicit values 0 to 2, so casting to a number always gives these codes.
        /// </summary>
        public enum BalanceState
        {
            Auto = 0,
            Off = 1,
            Discharge = 2
        };


        public IC ICs { get; set; }
        public IC ICs2 { get; set; }
        public IC ICs3 { get; set; }
        public int NumberOfICs { get; set; }
        public State StateMachineState { get; set; }
        public FaultFlag Fault { get; set; }
        public double StateOfCharge { get; set; }
        public double StateOfHealth { get; set; }
        public long LastTimeStamp { get; set; }
        public DateTime LastShutdownTime { get; set; }
        public double LastCurrentMeasured { get; set; }
        /// <summary>
        /// Public fields rather than properties, created empty so callers can add to them at once.
        /// </summary>
        public List<double> BatteriesTemps = new List<double>();
        public List<double> CellVoltages = new List<double>();
        public double InputVoltage { get; set; }
        public double BatteryVoltage { get; set; }
        public double BatteryCurrent { get; set; }

    }
}
