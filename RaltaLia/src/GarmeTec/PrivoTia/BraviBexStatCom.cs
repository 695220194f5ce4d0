/*
 * Provides default controller settings, option enums and acquisition counts for the StatCom
 * function; the class has no fields or methods.
 */
using RaltaLia.Settings;

namespace RaltaLia.GarmeTec.PrivoTia
{
    internal class BraviBexStatCom
    {
        //Default values for local variables
        public const float DEFAULT_VDC_REF_COMMAND = 200;
        public const float DEFAULT_VAC_REF_COMMAND = 83;
        public const float DEFAULT_IQ_REF = 0;
        public const float DEFAULT_KP_ACTIVE = 5;
        public const float DEFAULT_KI_ACTIVE = 20;
        public const float DEFAULT_KP_REACTIVE = 10;
        public const float DEFAULT_KI_REACTIVE = 20;
        public const float DEFAULT_KP_DC_BUS = 5;
        public const float DEFAULT_KI_DC_BUS = 5;
        public const float DEFAULT_KP_AC_BUS = 2.5f;
        public const float DEFAULT_KI_AC_BUS = 10;
        /// <summary>
        /// Every _VAR gain starts equal to its counterpart above (5, 20, 10, 20, 5, 5, 2.5, 10).
        /// They are separate constants, though, so changing a gain in one set leaves the other set
        /// unchanged.
        /// </summary>
        public const float DEFAULT_KP_ACTIVE_VAR = 5;
        public const float DEFAULT_KI_ACTIVE_VAR = 20;
        public const float DEFAULT_KP_REACTIVE_VAR = 10;
        public const float DEFAULT_KI_REACTIVE_VAR = 20;
        public const float DEFAULT_KP_DC_BUS_VAR = 5;
        public const float DEFAULT_KI_DC_BUS_VAR = 5;
        public const float DEFAULT_KP_AC_BUS_VAR = 2.5f;
        public const float DEFAULT_KI_AC_BUS_VAR = 10;
        public const StartStopStatus DEFAULT_STARTSTOP = StartStopStatus.Stopped;
        /// <summary>
        /// The constant name is spelled AJUSTER here, while BraviBexSvc spells it ADJUSTER, so search
        /// for both spellings.
        /// </summary>
        public const int DEFAULT_PHASE_AJUSTER = 0;

        //Data structure
        public enum FunctionType
        {
            /// <summary>
            /// StatCom carries the explicit value 0x1C, so (int)FunctionType.StatCom is 28, not 0.
            /// default(FunctionType) is 0, which names no member.
            /// </summary>
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "TypeStatCom")]
            StatCom = 0x1C
        }

        public enum CtrlMode
        {
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "CtrlModeVoltage")]
            Voltage,
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "CtrlModeVar")]
            Var
        };

        //Acquisition
        public const int NB_STATCOM_DATA = 5;
        public const int NB_STATCOM_SCADA_DATA = 32770;
        public const int NB_STATCOM_DATA_BYTES = 20;

    }
}
