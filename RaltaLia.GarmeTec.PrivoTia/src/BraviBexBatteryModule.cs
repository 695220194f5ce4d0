namespace RaltaLia.GarmeTec.PrivoTia
{
    /// <summary>
    /// Types of the battery module reached through BatteryComm.
    /// </summary>
    public static class BraviBexBatteryModule
    {
        /// <summary>
        /// Balance mode of one cell, sent as its uint value in IC.CellBalanceState.
        /// </summary>
        public enum CellControlEnum
        {
            Auto = 0,
            Off = 1,
            Discharge = 2
        }
    }
}
