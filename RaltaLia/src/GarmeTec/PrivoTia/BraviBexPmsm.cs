/*
 * Collects default settings and option enums for the permanent-magnet machine functions. Constants
 * give the starting drive, ramp, turbine, loop-gain and switch-state values, and nested enums list
 * the choices the enum-typed defaults draw from. Several defaults come with _2KW or _VC variants,
 * and nothing in this class picks among them. One default refers to an enum in BraviBex8960, so
 * this class compiles only while that member exists.
 */
using RaltaLia.Settings;

namespace RaltaLia.GarmeTec.PrivoTia
{
    internal class BraviBexPmsm
    {
        //Default values for local variables
        public const FunctionType DEFAULT_FUNCTION_TYPE = FunctionType.ThreePhase;
        public const ControlModeEnum DEFAULT_CONTROL_MODE = ControlModeEnum.SixSteps120;

        public const int DEFAULT_SW_FREQUENCY = 20000;
        public const int DEFAULT_VF_SW_FREQUENCY = 20000;
        /// <summary>
        /// Fwd123 is member 2 of PhaseSequenceEnum, not 0. A PhaseSequenceEnum field left unset
        /// therefore holds Forward rather than this default, so assign the constant explicitly.
        /// </summary>
        public const PhaseSequenceEnum DEFAULT_PHASE_SEQUENCE = PhaseSequenceEnum.Fwd123;
        public const int DEFAULT_DUTY_CYCLE = 0;

        public const FrequencyControlEnum DEFAULT_FREQUENCY_CONTROL = FrequencyControlEnum.Knob;
        public const float DEFAULT_FREQUENCY = 300;
        /// <summary>
        /// Each _2KW constant pairs with a base value: frequency 300 vs 200, knee frequency 300 vs
        /// 150, speed command 1000 vs 2400, and Iq 3 vs 10. The knee voltage and boost voltage have
        /// no _2KW variant.
        /// </summary>
        public const float DEFAULT_FREQUENCY_2KW = 200;
        public const float DEFAULT_KNEE_VOLTAGE = 53;
        public const float DEFAULT_KNEE_FREQUENCY = 300;
        public const float DEFAULT_KNEE_FREQUENCY_2KW = 150;
        public const float DEFAULT_BOOST_VOLTAGE = 6.5f;
        public const float DEFAULT_ACC_RAMP = 0;
        public const float DEFAULT_DEC_RAMP = 0;

        public const StartStopStatus DEFAULT_START_STOP = StartStopStatus.Stopped;
        /// <summary>
        /// Here MPPTrackerEnum is Off = 0 and On = 1, so this default stores 1. BraviBexHomeEnergy
        /// has a separate enum of the same name in which MPPTOn is 3.
        /// </summary>
        public const MPPTrackerEnum DEFAULT_MPP_TRACKER = MPPTrackerEnum.On;
        public const float DEFAULT_TIP_SPEED = 8;
        public const float DEFAULT_TURBINE_DIAMETER = 1.15f;
        public const float DEFAULT_TOTAL_GEAR_RATIO = 12;

        public const CommandInputEnum DEFAULT_COMMAND_INPUT = CommandInputEnum.Knob;
        public const int DEFAULT_SPEED_COMMAND = 1000;
        public const int DEFAULT_SPEED_COMMAND_2KW = 2400;
        public const float DEFAULT_SPEED_KP = 25;
        /// <summary>
        /// Each _VC constant is an alternative to the base constant next to it, and the values
        /// differ widely, for example flux Kp 0.1 vs 2.5 and speed Ki 2 vs 10. Taking one set's Kp
        /// with the other set's Ki gives a pair that neither set contains.
        /// </summary>
        public const float DEFAULT_SPEED_KP_VC = 20;
        public const float DEFAULT_SPEED_KI = 2;
        public const float DEFAULT_SPEED_KI_VC = 10;
        public const float DEFAULT_ID = 0;
        public const float DEFAULT_IQ = 3;
        public const float DEFAULT_IQ_VC = 3.1f;
        public const float DEFAULT_IQ_2KW = 10;
        public const float DEFAULT_FLUX_KP = 0.1f;
        public const float DEFAULT_FLUX_KP_VC = 2.5f;
        public const float DEFAULT_FLUX_KI = 0.05f;
        public const float DEFAULT_FLUX_KI_VC = 0.5f;
        public const float DEFAULT_TORQUE_KP = 0.2f;
        public const float DEFAULT_TORQUE_KP_VC = 2.5f;
        public const float DEFAULT_TORQUE_KI = 0.05f;
        public const float DEFAULT_TORQUE_KI_VC = 0.5f;

        /// <summary>
        /// All six switch defaults are QState.Off, which is member 0 and the same as
        /// default(QState).
        /// </summary>
        public const QState DEFAULT_Q1 = QState.Off;
        public const QState DEFAULT_Q2 = QState.Off;
        public const QState DEFAULT_Q3 = QState.Off;
        public const QState DEFAULT_Q4 = QState.Off;
        public const QState DEFAULT_Q5 = QState.Off;
        public const QState DEFAULT_Q6 = QState.Off;
        public const float DEFAULT_DC_BUS_VOLTAGE = 180;

        /// <summary>
        /// This default uses the HydraulicTurbineType enum from BraviBex8960.
        /// </summary>
        public const BraviBex8960.HydraulicTurbineType DEFAULT_HT_TYPE = BraviBex8960.HydraulicTurbineType.Typical;
        public const float DEFAULT_HT_VANE_SPEED_MAX = 100;
        public const float DEFAULT_HT_INERTIA = 0.2f;

        //Data structure
        public enum FunctionType
        {
            /// <summary>
            /// Members are numbered 0 to 6. ThreePhase, BrushlessDCMotor and PmsmController each
            /// have a 2kW member exactly 4 higher, for example ThreePhase (0) and ThreePhase2kW
            /// (4). PmsgController (3) has no 2kW member.
            /// </summary>
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "TypePMSMThreePhase")]
            ThreePhase,
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "TypePMSMBrushlessDCMotor")]
            BrushlessDCMotor,
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "TypePMSMController")]
            PmsmController,
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "TypePMSGController")]
            PmsgController,
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "TypePMSMThreePhase2kW")]
            ThreePhase2kW,
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "TypePMSMBrushlessDCMotor2kW")]
            BrushlessDCMotor2kW,
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "TypePMSMController2kW")]
            PmsmController2kW
        };

        public enum ControlModeEnum
        {
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "PMSMControlModeSixSteps120")]
            SixSteps120,
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "PMSMControlModeSixStepsPwm")]
            SixStepsPwm,
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "PMSMControlVfRatio")]
            ConstantVfRatio,
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "PMSMControlModeFOC")]
            VectorControl,
        };

        /// <summary>
        /// There are seven members, numbered 0 to 6: the pairs Forward/Reverse, Fwd123/Rev132 and
        /// Fwduvw/Revuwv, each numbered separately, plus FwdRev. Two members whose names read as
        /// the same direction still compare unequal.
        /// </summary>
        public enum PhaseSequenceEnum
        {
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "PMSMPhaseSequenceForward")]
            Forward,
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "PMSMPhaseSequenceReverse")]
            Reverse,
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "Fwd")]
            Fwd123,
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "Rev")]
            Rev132,
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "Fwduvw")]
            Fwduvw,
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "Revuwv")]
            Revuwv,
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "PMSMPhaseSequenceFwdRev")]
            FwdRev,
        };

        public enum FrequencyControlEnum
        {
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "FrequencyControlKnob")]
            Knob,
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "FrequencyControlAI1")]
            AI1
        }

        public enum MPPTrackerEnum
        {
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "MPPTOff")]
            Off,
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "MPPTOn")]
            On
        };

        /// <summary>
        /// Knob = 0, AI4 = 1 and AI4Full = 2. Despite the shared name, this enum is unrelated to
        /// BraviBexHvdc.CommandInputEnum, which skips 1.
        /// </summary>
        public enum CommandInputEnum
        {
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "CommandInputKnob")]
            Knob,
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "CommandInputAI4")]
            AI4,
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "CommandInputAI4Full")]
            AI4Full
        };

        /// <summary>
        /// Members run from Off = 0 to SixSteps = 5. SixStep120 at 4 pushes SixSteps one place past
        /// its number in BraviBexHomeEnergy.QState.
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
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "QStateSixStep120")]
            SixStep120,
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "QStateSixSteps")]
            SixSteps
        };

        /// <summary>
        /// The values 5 and 20 are independent literals, and nothing here derives either one from
        /// the enums or defaults.
        /// </summary>
        public const int NB_PMSM_DATA = 5;
        public const int NB_PMSM_DATA_BYTES = 20;

    }
}
