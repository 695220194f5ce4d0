/*
 * Groups the option enums for the thyristor-bridge and HVDC functions together with two count
 * constants; it holds no defaults, fields or methods. Each member's Translation attribute names a
 * resource and a key for its text. Most enums number their members implicitly from 0, while
 * CommandInputEnum sets its numbers explicitly.
 */
using RaltaLia.Settings;

namespace RaltaLia.GarmeTec.PrivoTia
{
    internal class BraviBexHvdc
    {
        public enum FunctionType
        {
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "TypeDualThyristorBridge")]
            DualThyristorBridge,
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "TypeOnePoleHVDC")]
            OnePoleHVDC,
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "TypeTwelvePulseConverter")]
            TwelvePulseConverter
        };

        public enum ArcCosineState
        {
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "ArcCosineOff")]
            Off,
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "ArcCosineOn")]
            On
        };

        /// <summary>
        /// The numbers are explicit and skip 1: Knob = 0, AI1 = 2, CompAI1 = 3, whereas
        /// ControlInputEnum below numbers its same-named members 0, 1, 2. Casting AI1 (2) from this
        /// enum to ControlInputEnum gives CompAI1, and casting ControlInputEnum.AI1 (1) here gives
        /// an unnamed value, so convert by name.
        /// </summary>
        public enum CommandInputEnum
        {
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "ThyCommandInputKnob")]
            Knob = 0,
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "ThyCommandInputAI1")]
            AI1 = 2,
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "ThyCommandInputCompAI1")]
            CompAI1 = 3
        };

        public enum ControlInputEnum
        {
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "ControlInputKnob")]
            Knob,
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "ControlInputAI1")]
            AI1,
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "ControlInputCompAI1")]
            CompAI1
        };

        public enum ControlTypeEnum
        {
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "CtrlTypeIndependant")]
            Independant,
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "CtrlTypeCommonAlphaAlpha")]
            CommonAlphaAlpha,
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "CtrlTypeCommonAlphaBeta")]
            CommonAlphaBeta,
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "CtrlTypeRectifierBridge1")]
            RectifierBridge1,
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "CtrlTypeRectifierBridge2")]
            RectifierBridge2
        };

        /// <summary>
        /// E3I4 is a member of its own with the value 4, not a combination of E3 (0) and I4 (1).
        /// The enum has no Flags attribute, so its values are plain positions.
        /// </summary>
        public enum FeedbackEnum
        {
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "ThyFeedbackE3")]
            E3,
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "ThyFeedbackI4")]
            I4,
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "ThyFeedbackSpeed")]
            Speed,
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "ThyFeedbackAI2")]
            AI2,
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "ThyFeedbackE3I4")]
            E3I4
        };

        /// <summary>
        /// This enum shares the QStateOff and QStateOn keys with the other QState enums. Its
        /// PhaseControl = 2 and RelayControl = 3, however, differ from what 2 and 3 mean in
        /// BraviBexHomeEnergy.QState.
        /// </summary>
        public enum QState
        {
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "QStateOff")]
            Off,
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "QStateOn")]
            On,
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "QStatePhaseControl")]
            PhaseControl,
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "QStateRelayControl")]
            RelayControl
        };

        public const int NB_HVDC_DATA = 7;
        /// <summary>
        /// The same literal 32770 also appears as NB_STATCOM_SCADA_DATA and NB_SVC_SCADA_DATA. Each
        /// is its own constant, so changing this one leaves the others as they are.
        /// </summary>
        public const int NB_HVDC_SCADA_DATA = 32770;

    } // End of internal class BraviBexHvdc
} // End of namespace RaltaLia
