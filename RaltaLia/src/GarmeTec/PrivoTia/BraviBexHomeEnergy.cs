/*
 * Holds constants and nested enums only, with no fields, methods or state. Numeric and enum-typed
 * defaults come first, then the enums those defaults pick from, then two count constants. Every
 * enum member has a Translation attribute that pairs one string-resource name with a key for that
 * member. The shown text can therefore change without touching the member, while an int cast sees
 * only the member's position or explicit number.
 */
using RaltaLia.Settings;
using System.Windows.Forms;

namespace RaltaLia.GarmeTec.PrivoTia
{
    internal class BraviBexHomeEnergy
    {
        //Default values for local variables
        public const float DEFAULT_DC_BUS_VOLTAGE_CMD_120 = 200;
        /// <summary>
        /// The three bus-voltage defaults are each about 1.67 times the number in their suffix:
        /// 200/120 ≈ 1.67, 366/220 ≈ 1.66 and 400/240 ≈ 1.67.
        /// </summary>
        public const float DEFAULT_DC_BUS_VOLTAGE_CMD_220 = 366;
        public const float DEFAULT_DC_BUS_VOLTAGE_CMD_240 = 400;
        public const float DEFAULT_DC_VOLTAGE_KP = 2;
        public const float DEFAULT_DC_VOLTAGE_KI = 20;
        /// <summary>
        /// An enum-typed const is compiled in as its underlying number, here Knob = 0. That is also
        /// default(ActiveCurrentControlEnum), so an unset field already equals this default.
        /// </summary>
        public const ActiveCurrentControlEnum DEFAULT_ACTIVE_CURRENT_CONTROL = BraviBexHomeEnergy.ActiveCurrentControlEnum.Knob;
        public const float DEFAULT_ACTIVE_CURRENT_COMMAND = 0;
        public const ReactiveCurrentControlEnum DEFAULT_REACTIVE_CURRENT_CONTROL = BraviBexHomeEnergy.ReactiveCurrentControlEnum.Knob;
        public const float DEFAULT_REACTIVE_CURRENT_COMMAND = 0;
        public const float DEFAULT_KP = 6;
        public const float DEFAULT_KI = 250;
        public const float DEFAULT_GT_KP = 2;
        public const float DEFAULT_GT_KI = 20;
        public const float DEFAULT_KP_MPPT_OFF = 15;
        public const float DEFAULT_KI_MPPT_OFF = 500;
        public const float DEFAULT_FF_COS = 0;
        public const float DEFAULT_FF_SIN = 0;
        public const int DEFAULT_PEAK_OUTPUT_VOLTAGE = 85;
        /// <summary>
        /// Freq50 and Freq60 carry the explicit values 50 and 60, so
        /// (int)DEFAULT_OUTPUT_FREQUENCY_60 is 60, a number you can use directly rather than a list
        /// position.
        /// </summary>
        public const OutputFrequencyEnum DEFAULT_OUTPUT_FREQUENCY_50 = OutputFrequencyEnum.Freq50;
        public const OutputFrequencyEnum DEFAULT_OUTPUT_FREQUENCY_60 = OutputFrequencyEnum.Freq60;
        /// <summary>
        /// This MPPTrackerEnum numbers MPPTSolarPanel = 0, MPPTWindTurbine = 1, MPPTOff = 2 and
        /// MPPTOn = 3. The LF default therefore stores 3 and the HF default stores 0, and
        /// default(MPPTrackerEnum) is MPPTSolarPanel, not MPPTOff.
        /// </summary>
        public const MPPTrackerEnum DEFAULT_MPPTRACKER_LF = MPPTrackerEnum.MPPTOn;
        public const MPPTrackerEnum DEFAULT_MPPTRACKER_HF = MPPTrackerEnum.MPPTSolarPanel;
        public const QState DEFAULT_QSTATE = QState.Off;
        public const StartStopStatus DEFAULT_STARTSTOP = StartStopStatus.Stopped;
        public const float DEFAULT_OUTPUT_POWER_LIMIT = 250;
        public const float DEFAULT_BATTERY_MIN_VOLTAGE = 44;

        //Data structure
        public enum FunctionType
        {
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "TypeStandAloneInverter")]
            StandAloneInverter,
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "TypeGridTiedInverter")]
            GridTiedInverter,
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "TypeSolarPowerInverterLF")]
            SolarPowerInverterLF,
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "TypeSolarWindPowerInverterHF")]
            SolarWindPowerInverterHF
        };

        /// <summary>
        /// Off comes third here, unlike BraviBexPmsm.MPPTrackerEnum, where Off = 0 and On = 1. The
        /// two enums share the MPPTOff and MPPTOn keys but not their numbers, so don't cast one to
        /// the other.
        /// </summary>
        public enum MPPTrackerEnum
        {
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "MPPTSolarPanel")]
            MPPTSolarPanel, 
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "MPPTWindTurbine")]
            MPPTWindTurbine,
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "MPPTOff")]
            MPPTOff,
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "MPPTOn")]
            MPPTOn
        };

        public enum ModulationTypeEnum
        {
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "ModulationTypeSinusoidal")]
            Sinusoidal,
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "ModulationTypeSpaceVector")]
            SpaceVector
        }

        public enum OutputFrequencyEnum
        {
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "Freq50")]
            Freq50 = 50,
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "Freq60")]
            Freq60 = 60
        }

        /// <summary>
        /// Members run from Off = 0 to SixSteps = 4. BraviBexPmsm.QState inserts SixStep120 before
        /// SixSteps, which makes SixSteps 5 there, and BraviBexHvdc.QState uses 2 and 3 for other
        /// states, so a QState number only makes sense with its own class.
        /// </summary>
        public enum QState
        {
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "QStateOff")]
            Off,
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "QStateOn")]
            On,
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "QStatePWM")]
            PWM,
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "QState180")]
            Modulation180,
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "QStateSixSteps")]
            SixSteps
        };

        public enum ActiveCurrentControlEnum
        {
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "ActiveCurrentControlKnob")]
            Knob,
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "ActiveCurrentControlAI1")]
            AI1
        }

        public enum ReactiveCurrentControlEnum
        {
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "ReactiveCurrentControlKnob")]
            Knob,
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "ReactiveCurrentControlAI2")]
            AI2
        }

        /// <summary>
        /// These are two separate literals, 7 and 20; neither is computed from the other or from
        /// the enums above. The 20 also appears as the _DATA_BYTES constant in the Pmsm, StatCom,
        /// Svc and Synchroscope classes.
        /// </summary>
        public const int NB_HOME_ENERGY_DATA = 7;
        public const int NB_HOME_ENERGY_DATA_BYTES = 20;
    }
}
