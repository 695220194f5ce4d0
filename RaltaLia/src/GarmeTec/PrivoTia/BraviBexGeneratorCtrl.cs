namespace RaltaLia.GarmeTec.PrivoTia
{
    /// <summary>
    /// Generator controller functions. FunctionType plus 0x1E is the control type sent to the
    /// firmware (Microgrid has its own code).
    /// </summary>
    internal class BraviBexGeneratorCtrl
    {
        public enum FunctionType { Normal, AVRSync, Generator, ThreePhaseSyncMachine, InfiniteBus, InfiniteBusBal, GenParalleling, Microgrid }

        public enum RelayOutputEnum { Low, High }

        public enum ControlModeEnum { Manual, Automatic }

        public enum GovControlModeEnum { Manual, Engine }
    }
}
