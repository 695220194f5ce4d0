/*
 * Defines default synchronizing thresholds and times, the relay-output choices and the acquisition
 * counts for the synchroscope functions.
 */
using RaltaLia.Settings;

namespace RaltaLia.GarmeTec.PrivoTia
{
    internal class BraviBexSynchroscope
    {
        //Default values for local variables
        public const float DEFAULT_NOMINAL_VOLTAGE = 208;
        /// <summary>
        /// The live-bus default of 90 and the dead-bus default of 10 below are independent
        /// constants, and nothing here keeps one above the other.
        /// </summary>
        public const float DEFAULT_LIVE_BUS_VOLTAGE_THRESHOLD = 90;
        public const float DEFAULT_VOLTAGE_DIFFERENCE = 5;
        public const float DEFAULT_FREQUENCY_DIFFERENCE = 0.2f;
        public const float DEFAULT_PHASE_DIFFERENCE = 20;
        public const float DEFAULT_CB_OPERATE_TIME = 0.05f;
        /// <summary>
        /// Automatic is member 0 of RelayOutputEnum, so it also equals default(RelayOutputEnum).
        /// </summary>
        public const RelayOutputEnum DEFAULT_RELAY_OUTPUT = RelayOutputEnum.Automatic;
        public const float DEFAULT_DEAD_BUS_VOLTAGE_THRESHOLD = 10;
        public const float DEFAULT_DEAD_TIME = 1;

        public enum FunctionType
        {
            /// <summary>
            /// The explicit values 0x1D (29), 0x2E (46) and 0x2F (47) leave gaps. These members
            /// therefore do not convert to 0, 1 and 2, and default(FunctionType) matches none of
            /// them.
            /// </summary>
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "TypeSynchroscope")]
            Synchroscope = 0x1D,
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "TypeSynchroscopeWithSCR")]
            SynchroCheckRelay = 0x2E,
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "TypeSynchroscopeWithSCRandPM")]
            PowerMeasurement = 0x2F
        };

        public enum RelayOutputEnum
        {
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "RelayOutputAutomatic")]
            Automatic,
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "RelayOutputHigh")]
            High,
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "RelayOutputLow")]
            Low
        };

        //Acquisition
        public const int NB_SYNCHROSCOPE_DATA = 11;
        public const int NB_SYNCHROSCOPE_DATA_BYTES = 20;

    }
}
