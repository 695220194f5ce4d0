/*
 * Supplies default gains, reference values, firing angle and switch state for the static VAR
 * compensator function, along with its option enums and acquisition counts.
 */
using RaltaLia.Settings;

namespace RaltaLia.GarmeTec.PrivoTia
{
    /// <summary>
    /// Unlike the neighbouring classes, this one is public. Its const values are copied into any
    /// assembly compiled against it, so a changed default reaches that assembly only after it is
    /// rebuilt.
    /// </summary>
    public class BraviBexSvc
    {
        //Default values for local variables
        public const StartStopStatus DEFAULT_STARTSTOP = StartStopStatus.Stopped;
        public const float DEFAULT_KP_VOLTAGE = 1;
        public const float DEFAULT_KI_VOLTAGE = 4;
        public const float DEFAULT_KP_VAR = 0.5f;
        public const float DEFAULT_KI_VAR = 6;
        public const float DEFAULT_REFERENCE_120 = 120;
        public const float DEFAULT_REFERENCE_220 = 220;
        public const float DEFAULT_REFERENCE_240 = 240;
        public const float DEFAULT_PHASE_ADJUSTER = 0;
        /// <summary>
        /// SwitchedOut is member 1 of TscState, so an unset TscState field holds SwitchedIn (0)
        /// rather than this default.
        /// </summary>
        public const TscState DEFAULT_TSC = TscState.SwitchedOut;
        public const float DEFAULT_FIRE_ANGLE = 180;

        //Data structure
        public enum FunctionType
        {
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "TypeStaticVarCompensator")]
            StaticVarCompensator = 0
        }

        /// <summary>
        /// The explicit 0, 1 and 2 keep each member's int value fixed even if the declarations are
        /// reordered.
        /// </summary>
        public enum CtrlModeSVC
        {
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "CtrlModeSVCManual")]
            Manual = 0,
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "CtrlModeSVCAutomaticReactivePower")]
            AutomaticReactivePower = 1,
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "CtrlModeSVCAutomaticVoltage")]
            AutomaticVoltage = 2
        };

        public enum TscState
        {
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "TscStateSwitchedIn")]
            SwitchedIn,
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "TscStateSwitchedOut")]
            SwitchedOut
        }

        public enum TscControlEnum
        {
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "TscControlButton")]
            Button,
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "TscControlDI")]
            DI
        }

        /// <summary>
        /// This enum reuses the ControlInputKnob and ControlInputAI1 keys of
        /// BraviBexHvdc.ControlInputEnum, so editing those resource entries changes the text shown
        /// for both enums.
        /// </summary>
        public enum FiringAngleControlEnum
        {
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "ControlInputKnob")]
            Knob,
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "ControlInputAI1")]
            AI1
        }

        public const int NB_SVC_DATA = 4;
        public const int NB_SVC_SCADA_DATA = 32770;
        public const int NB_SVC_DATA_BYTES = 20;

    }
}
