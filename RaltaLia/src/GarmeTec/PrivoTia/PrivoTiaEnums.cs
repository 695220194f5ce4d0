/*
 * Groups fixed settings for several instrument functions: nested enums and default constants for a
 * PWM rectifier and for a thyristor function, a serializable record of harmonic-analyzer view
 * settings, and a meter function and meter type pair. Most enum members carry a Translation
 * attribute that pairs one shared resource set with a per-member key. The DEFAULT_ constants give
 * starting values typed as float, int or one of the nested enums. LVMeterEmsType keeps its
 * functions in the inherited Functions property and casts that value back to LVMeterEmsFunction
 * whenever it calculates, clones or removes functions, so that value must be an
 * LVMeterEmsFunction.
 */
namespace RaltaLia.GarmeTec.PrivoTia;

#region PWM Rectifier

/// <summary>
/// Holds no instance state; it only groups enums and constants, which callers reach through the
/// class name, such as BraviBexPwmRectifier.DEFAULT_KP_ACTIVE.
/// </summary>
internal class BraviBexPwmRectifier
{
    /// <summary>
    /// Has a single member, Panel8806 with value 0, which is also default(ArrayConfigurationEnum)
    /// and the value of DEFAULT_ARRAY_CONFIGURATION below.
    /// </summary>
    public enum ArrayConfigurationEnum
    {
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "ArrayPanel8806")]
        Panel8806 = 0
    }

    /// <summary>
    /// Feeding is 0, so an unset field of this type and DEFAULT_CONTROL_TYPE agree; the ID and IQ
    /// proportional gains further down come in _FORMING and _FEEDING pairs that match these two
    /// members.
    /// </summary>
    public enum ControlTypeEnum
    {
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "GridFeeding")]
        Feeding = 0,
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "GridForming")]
        Forming = 1
    }

    /// <summary>
    /// Values are explicit and not contiguous (23, 24, 25, 42, 44), so casting an int names a
    /// member only for those five numbers; 0, the default of the type, names none, and a new member
    /// without an explicit value would take the previous value plus one, e.g. 26 if placed after
    /// 25.
    /// </summary>
    public enum FunctionType
    {
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "TypeThreePhasePWMRectifier")]
        ThreePhasePWMRectifier = 23,
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "TypePWMWithBuckBoost")]
        PWMWithBuckBoost = 24,
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "TypePWMWithVoltageCtrl")]
        PWMWithVoltageCtrl = 25,
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "TypeThreePhaseGridTiedSolarInverter")]
        TypeThreePhaseGridTiedSolarInverter = 42,        
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "TypeThreePhaseBatteryEnergyStorageSystem")]
        TypeThreePhaseBatteryEnergyStorageSystem = 44
    }

    public const float DEFAULT_REACTIVE_POWER_COMMAND = 0.0f;         // Reactive power command
    public const float DEFAULT_KP_ACTIVE = 0.3f;                      // Kp(AC) for Active power control
    /// <summary>
    /// The integer literal 4 converts implicitly to 4.0f, so this constant behaves like the float
    /// literals around it.
    /// </summary>
    public const float DEFAULT_KI_ACTIVE = 4;                         // Ki(AC) for active power control
    public const float DEFAULT_KP_REACTIVE = 0.3f;                    // Kp(AC) for Reactive control
    public const float DEFAULT_KI_REACTIVE = 4;                       // Ki(AC) for reactive control
    public const float DEFAULT_IDKP = 1.0f;                           // IdKp for AC parameter
    public const float DEFAULT_IDKI = 15.0f;                          // IdKi for AC parameter
    public const float DEFAULT_IQKP = 1.0f;                           // IqKp for AC parameter
    public const float DEFAULT_IQKI = 15.0f;                          // IqKi for AC parameter
    public const float DEFAULT_DC_BUS_VOLTAGE = 180.0f;               // DC bus voltage for parameter
    public const float DEFAULT_KP_CONTROLLER = 3.0f;                  // Kp(DC)(PMDC-PWM Main)
    public const float DEFAULT_KI_CONTROLLER = 4.0f;                  // Ki(DC)(PMDC-PWM Main)
    public const float DEFAULT_DCBUS_KP = 5.0f;                       // Kp(DC) for DC bus parameter
    public const float DEFAULT_DCBUS_KI = 15.0f;                      // Ki(DC) for DC bus parameter   
    public const float DEFAULT_POWER_LIMIT = 225f;                    // active power limit
    public const float DEFAULT_POWER_INT_GAIN = 25f;                  // power integration gain instead of KI
    public const ArrayConfigurationEnum DEFAULT_ARRAY_CONFIGURATION = ArrayConfigurationEnum.Panel8806;  // Default Array configuration
    public const float DEFAULT_DUTY_CYCLE = 25f;                      //  PWM DC link parameter
    public const float DEFAULT_REF_FREQUENCY = 60f;                   //  Reference frequency to work
    /// <summary>
    /// Feeding, so the _FEEDING proportional gains below are the ones that pair with the starting
    /// control type.
    /// </summary>
    public const ControlTypeEnum DEFAULT_CONTROL_TYPE = ControlTypeEnum.Feeding;
    // Index Grid Tied Solar Inverter
    public const float DEFAULT_ID_PROP_GAIN_FORMING = 1f;
    public const float DEFAULT_ID_PROP_GAIN_FEEDING = 4f;
    public const float DEFAULT_ID_INT_GAIN = 1f;
    public const float DEFAULT_IQ_PROP_GAIN_FORMING = 1f;
    public const float DEFAULT_IQ_PROP_GAIN_FEEDING = 4f;
    public const float DEFAULT_IQ_INT_GAIN = 1f;
    public const float DEFAULT_ED_PROP_GAIN = 5f;
    public const float DEFAULT_ED_INT_GAIN = 3f;
    public const float DEFAULT_EQ_PROP_GAIN = 5f;
    public const float DEFAULT_EQ_INT_GAIN = 3f;
    /// <summary>
    /// The reference voltage and its ramp value are separate constants that happen to share 83;
    /// changing one leaves the other as it is.
    /// </summary>
    public const float DEFAULT_REF_VOLTAGE = 83f;
    public const float DEFAULT_REF_VOLTAGE_RAMP = 83f;
    public const float DEFAULT_REF_ACTIVE_POWER = 0f;
    public const float DEFAULT_REF_REACTIVE_POWER = 0f;
    // Index Battery Energy Storage
    public const float DEFAULT_VOLTAGE_REFERENCE = 180f;
    public const float DEFAULT_ACTIVE_CURRENT_COMMAND = 0f;
    public const float DEFAULT_REACTIVE_CURRENT_COMMAND = 0f;

    /// <summary>
    /// The start/stop default is Stopped, taken from the shared settings enum rather than a local
    /// one.
    /// </summary>
    public const global::RaltaLia.Settings.StartStopStatus DEFAULT_STARTSTOP = global::RaltaLia.Settings.StartStopStatus.Stopped;

    /// <summary>
    /// Both counts are plain literals and neither is computed from the other, so editing one does
    /// not adjust the other.
    /// </summary>
    public const int NB_PWM_RECTIFIER_DATA = 8;
    public const int NB_PWM_RECTIFIER_DATA_BYTES = 20;
}

#endregion

#region Thyristor

/// <summary>
/// Like the rectifier class, only a container of nested enums and two constants, with no instance
/// members.
/// </summary>
internal class BraviBexThyristor
{
    /// <summary>
    /// The only enum in this class whose members carry no Translation attribute.
    /// </summary>
    public enum ApplicationType
    {
        Thyristor = 0,
        HVDC = 1
    }

    /// <summary>
    /// Same Off = 0, On = 1 layout as OverloadState and ZeroCrossingState, so
    /// default(ArcCosineState) is Off.
    /// </summary>
    public enum ArcCosineState
    {
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "ArcCosineOff")]
        Off = 0,
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "ArcCosineOn")]
        On = 1
    }

    /// <summary>
    /// Values run from 1 to 8, so default(ClassEnum), which is 0, is not a named member.
    /// </summary>
    public enum ClassEnum
    {
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "ThyClasse5")]
        Class5 = 1,
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "ThyClasse10")]
        Class10 = 2,
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "ThyClasse15")]
        Class15 = 3,
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "ThyClasse20")]
        Class20 = 4,
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "ThyClasse25")]
        Class25 = 5,
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "ThyClasse30")]
        Class30 = 6,
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "ThyClasse35")]
        Class35 = 7,
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "ThyClasse40")]
        Class40 = 8
    }

    /// <summary>
    /// Shares member names with ControlInputEnum but not their values: AI1 is 2 here and 1 there,
    /// so casting CommandInputEnum.AI1 through its integer to ControlInputEnum yields CompAI1;
    /// convert between the two by name, not by value.
    /// </summary>
    public enum CommandInputEnum
    {
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "ThyCommandInputKnob")]
        Knob = 0,
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "ThyCommandInputDeltaI")]
        DeltaI = 1,
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "ThyCommandInputAI1")]
        AI1 = 2,
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "ThyCommandInputCompAI1")]
        CompAI1 = 3
    }

    public enum ControlInputEnum
    {
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "ControlInputKnob")]
        Knob = 0,
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "ControlInputAI1")]
        AI1 = 1,
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "ControlInputCompAI1")]
        CompAI1 = 2
    }

    public enum CtrlModeSinglePhase
    {
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "CtrlTypePhase")]
        PhaseControl = 0,
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "CtrlTypeBurstFireSync")]
        BurstFireSync = 1,
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "CtrlTypeBurstFireAsync")]
        BurstFireAsync = 2
    }

    /// <summary>
    /// PhaseControl is 0 in both control-mode enums and BurstFire matches BurstFireSync at 1;
    /// BurstFire also reuses the CtrlTypeBurstFireSync key, so both members look up the same
    /// resource entry.
    /// </summary>
    public enum CtrlModeThreePhase
    {
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "CtrlTypePhase")]
        PhaseControl = 0,
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "CtrlTypeBurstFireSync")]
        BurstFire = 1
    }

    /// <summary>
    /// Values are positions 0 to 7, one per member; the trailing comma after Limit450 is allowed by
    /// C# and adds nothing.
    /// </summary>
    public enum CurrentLimitEnum
    {
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "ThyCurrentLimit100")]
        Limit100 = 0,
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "ThyCurrentLimit150")]
        Limit150 = 1,
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "ThyCurrentLimit200")]
        Limit200 = 2,
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "ThyCurrentLimit250")]
        Limit250 = 3,
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "ThyCurrentLimit300")]
        Limit300 = 4,
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "ThyCurrentLimit350")]
        Limit350 = 5,
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "ThyCurrentLimit400")]
        Limit400 = 6,
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "ThyCurrentLimit450")]
        Limit450 = 7,
    }

    /// <summary>
    /// Values 0 to 4 are consecutive, then E3RMS jumps to 7, so 5 and 6 name no member when cast
    /// from an int.
    /// </summary>
    public enum FeedbackEnum
    {
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "ThyFeedbackE3")]
        E3 = 0,
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "ThyFeedbackI4")]
        I4 = 1,
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "ThyFeedbackSpeed")]
        Speed = 2,
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "ThyFeedbackAI2")]
        AI2 = 3,
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "ThyFeedbackE3I4")]
        E3I4 = 4,
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "ThyFeedbackE3RMS")]
        E3RMS = 7
    }

    /// <summary>
    /// Separate from the rectifier's FunctionType: these values run 0 to 8 while the rectifier's
    /// start at 23, so the two ranges do not overlap, but the types must be qualified by their
    /// outer class when both are in use.
    /// </summary>
    public enum FunctionType
    {
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "Type1PhaseRectifier")]
        SinglePhaseRectifier = 0,
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "Type1PhaseBridge")]
        SinglePhaseBridge = 1,
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "Type3PhaseBridge")]		
        ThreePhaseBridge = 2,
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "Type3PhaseBridgeFeedback")]
        ThreePhaseBridgeFeedback = 3,
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "Type1PhaseSolidStateRelay")]
        SinglePhaseSolidStateRelay = 4,
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "Type1PhaseACPower")]
        SinglePhaseACPower = 5,
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "Type3PhaseACPower")]
        ThreePhaseACPower = 6,
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "TypeDirectOnLineStarter")]
        DirectOnLineStarter = 7,
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "TypeSoftStarter")]		
        SoftStarter = 8,
    }

    /// <summary>
    /// The stored value is the member's position (IT15 is 0, IT65 is 3), not the number in its name
    /// or resource key.
    /// </summary>
    public enum InitialTorqueEnum
    {
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "ThyInitialTorque15")]
        IT15 = 0,
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "ThyInitialTorque25")]
        IT25 = 1,
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "ThyInitialTorque35")]
        IT35 = 2,
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "ThyInitialTorque65")]
        IT65 = 3
    }

    /// <summary>
    /// Same scheme as InitialTorqueEnum: ST00 to ST15 hold positions 0 to 3.
    /// </summary>
    public enum KickStartTimeEnum
    {
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "ThyKickStartTime00")]
        ST00 = 0,
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "ThyKickStartTime05")]
        ST05 = 1,
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "ThyKickStartTime10")]
        ST10 = 2,
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "ThyKickStartTime15")]
        ST15 = 3
    }

    public enum LoadConfiguration
    {
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "LoadConfiguration3S")]
        Star3Wires = 0,
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "LoadConfiguration3D")]
        Delta3Wires = 1,
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "LoadConfiguration4S")]
        Star4Wires = 2,
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "LoadConfiguration6D")]
        Delta6Wires = 3
    }

    /// <summary>
    /// Reuses the ControlInputKnob and ControlInputAI1 keys and the same values, 0 and 1, as the
    /// first two members of ControlInputEnum.
    /// </summary>
    public enum OnTimeControlEnum
    {
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "ControlInputKnob")]
        Knob = 0,
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "ControlInputAI1")]
        AI1 = 1
    }

    public enum OverloadState
    {
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "OverloadOff")]
        Off = 0,
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "OverloadOn")]
        On = 1
    }

    /// <summary>
    /// Unlike the other Off/On enums this one adds two more states, PhaseControl at 2 and
    /// RelayControl at 3.
    /// </summary>
    public enum QState
    {
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "QStateOff")]
        Off = 0,
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "QStateOn")]
        On = 1,
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "QStatePhaseControl")]
        PhaseControl = 2,
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "QStateRelayControl")]
        RelayControl = 3
    }

    public enum RelayControlState
    {
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "RelayControlOpen")]
        Open = 0,
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "RelayControlClose")]
        Close = 1
    }

    public enum SoftStopEnum
    {
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "ThySoftStop0")]
        SoftStop0 = 0,
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "ThySoftStop1")]
        SoftStop1 = 1,
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "ThySoftStop2")]
        SoftStop2 = 2,
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "ThySoftStop3")]
        SoftStop3 = 3
    }

    public enum StarterModeEnum
    {
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "ThyStarterModeSoftStart")]
        SoftStart = 0,
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "ThyStarterModeCurrentLimit")]
        CurrentLimit = 1,
    }

    public enum ZeroCrossingState
    {
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "ZeroCrossingOff")]
        Off = 0,
        [global::RaltaLia.Settings.Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "ZeroCrossingOn")]
        On = 1
    }

    /// <summary>
    /// The thyristor byte count is 20, as for the PWM rectifier, but each is its own literal.
    /// </summary>
    public const int NB_THYRISTOR_DATA = 7;
    public const int NB_THYRISTOR_DATA_BYTES = 20;
}

#endregion

#region Harmonic Analyzer

/// <summary>
/// Serializers that honour SerializableAttribute record the private fields below by name, so
/// renaming or retyping a field changes what such stored data maps to.
/// </summary>
[global::System.Serializable]
internal class LVHarmonicEmsSerializable : global::RaltaLia.Instruments.IEmsSerializable
{
    /// <summary>
    /// An explicit public parameterless constructor that does nothing; a new instance keeps the
    /// field initialisers and the type defaults.
    /// </summary>
    public LVHarmonicEmsSerializable()
    {
    }

    /// <summary>
    /// Each private field is exposed by a property further down that reads or writes it with no
    /// checks, so any value, including negative ones, is accepted.
    /// </summary>
    private int input;
    private int scaleType;
    private int scaleSetting;
    private int fundFreqType;
    private float fundFreqValue;
    private int harmonics;
    private int cursors;

    private global::System.Drawing.Point windowLocation;
    /// <summary>
    /// A new instance starts at 957 by 555 while windowLocation starts at (0, 0), windowState at
    /// FormWindowState.Normal (value 0) and dockRightPortion at 0.
    /// </summary>
    private global::System.Drawing.Size windowSize = new(957, 555);
    private global::System.Windows.Forms.FormWindowState windowState;
    private double dockRightPortion;
    private int splitter;

    /// <summary>
    /// Compares the settings of two records property by property and reports true only when every
    /// property listed matches.
    /// </summary>
    public override bool Equals(object compare)
    {
        // A direct cast, so the argument must be an LVHarmonicEmsSerializable or a subclass of it
        // for the comparison to run.
        LVHarmonicEmsSerializable convert = (LVHarmonicEmsSerializable)compare;
        // The || chain stops at the first property that differs; float and double values compare
        // exactly, so FundFreqValue 60f against 59.99f already returns false, while Point and Size
        // compare both coordinates or both dimensions.
        if (Input != convert.Input ||
            ScaleType != convert.ScaleType ||
            ScaleSetting != convert.ScaleSetting ||
            FundFreqType != convert.FundFreqType ||
            FundFreqValue != convert.FundFreqValue ||
            Harmonics != convert.Harmonics ||
            Cursors != convert.Cursors ||
            WindowLocation != convert.WindowLocation ||
            WindowSize != convert.WindowSize ||
            DockRightPortion != convert.DockRightPortion ||
            Splitter != convert.Splitter)
        {
            return false;
        }
        return true;
    }

    public int Input
    {
        get => input;
        set => input = value;
    }

    public int ScaleType
    {
        get => scaleType;
        set => scaleType = value;
    }

    public int ScaleSetting
    {
        get => scaleSetting;
        set => scaleSetting = value;
    }

    public int FundFreqType
    {
        get => fundFreqType;
        set => fundFreqType = value;
    }

    public float FundFreqValue
    {
        get => fundFreqValue;
        set => fundFreqValue = value;
    }

    public int Harmonics
    {
        get => harmonics;
        set => harmonics = value;
    }

    public int Cursors
    {
        get => cursors;
        set => cursors = value;
    }

    public global::System.Drawing.Point WindowLocation
    {
        get => windowLocation;
        set => windowLocation = value;
    }

    public global::System.Drawing.Size WindowSize
    {
        get => windowSize;
        set => windowSize = value;
    }

    public global::System.Windows.Forms.FormWindowState WindowState
    {
        get => windowState;
        set => windowState = value;
    }

    /// <summary>
    /// A double with no range check in its setter.
    /// </summary>
    public double DockRightPortion
    {
        get => dockRightPortion;
        set => dockRightPortion = value;
    }

    public int Splitter
    {
        get => splitter;
        set => splitter = value;
    }
}

#endregion

#region Meter

/// <summary>
/// Extends the shared meter function with a phase setting, a sampling window and a meter type, plus
/// three virtual hooks whose versions here change nothing.
/// </summary>
internal class LVMeterEmsFunction : global::RaltaLia.Windows.Forms.LVMeterFunction
{
    /// <summary>
    /// Starts at Full, while samplingWindow and functionsType start at their enum value 0.
    /// </summary>
    private BraviBexGlobal.NbPhaseEnum nbPhase = BraviBexGlobal.NbPhaseEnum.Full;
    private BraviBexGlobal.SamplingWindow samplingWindow;
    private BraviBexGlobal.MeterType functionsType;

    public BraviBexGlobal.SamplingWindow SamplingWindow
    {
        get => samplingWindow;
        set => samplingWindow = value;
    }

    public BraviBexGlobal.MeterType FunctionsType
    {
        get => functionsType;
        set => functionsType = value;
    }

    /// <summary>
    /// Empty here; LVMeterEmsType.RemoveAIFunctions forwards to this method, so any effect comes
    /// only from an override.
    /// </summary>
    public virtual void RemoveAIFunctions()
    {

    }

    /// <summary>
    /// Returns index as given, so 3 comes back as 3 whatever phase value is passed; the nbPhase
    /// parameter is distinct from the field of the same name.
    /// </summary>
    public virtual int ConvertIndexFromFullPhase(int index, BraviBexGlobal.NbPhaseEnum nbPhase)
    {
        return index;
    }

    /// <summary>
    /// Also returns index as given, so in this class converting to and from full phase are exact
    /// inverses.
    /// </summary>
    public virtual int ConvertIndexToFullPhase(int index, BraviBexGlobal.NbPhaseEnum nbPhase)
    {
        return index;
    }

    public BraviBexGlobal.NbPhaseEnum NbPhase
    {
        get => nbPhase;
        set => nbPhase = value;
    }
}

/// <summary>
/// Meter type whose functions object is used as an LVMeterEmsFunction through casts of the
/// inherited Functions property.
/// </summary>
internal class LVMeterEmsType : global::RaltaLia.Windows.Forms.LVMeterType
{
    /// <summary>
    /// Passes name, ID and functions straight to the base constructor.
    /// </summary>
    public LVMeterEmsType(string n, int i, LVMeterEmsFunction f)
        : base(n, i, f)
    {
    }

    /// <summary>
    /// Casts Functions to LVMeterEmsFunction and returns that object's result for meterIndex and
    /// inputData.
    /// </summary>
    public double CalculateCurrentFunction(int meterIndex, global::RaltaLia.Acq.LVAcqData inputData)
    {
        return ((LVMeterEmsFunction)Functions).CalculateCurrentFunction(meterIndex, inputData);
    }

    /// <summary>
    /// Clones Functions through the base Clone, casts the copy back to LVMeterEmsFunction and
    /// builds a new type with the same Name and MeterTypeID; the cast requires the clone to be an
    /// LVMeterEmsFunction.
    /// </summary>
    public LVMeterEmsType Clone()
    {
        global::RaltaLia.Windows.Forms.LVMeterFunction functions = Functions.Clone();
        return new LVMeterEmsType(Name, MeterTypeID, (LVMeterEmsFunction)functions);
    }

    /// <summary>
    /// Same as Clone() except that units is passed on to Functions.Clone(units).
    /// </summary>
    public LVMeterEmsType Clone(int units)
    {
        global::RaltaLia.Windows.Forms.LVMeterFunction functions = Functions.Clone(units);
        return new LVMeterEmsType(Name, MeterTypeID, (LVMeterEmsFunction)functions);
    }

    /// <summary>
    /// Forwards to the function object's RemoveAIFunctions, which is empty unless an override
    /// supplies it.
    /// </summary>
    public void RemoveAIFunctions()
    {
        ((LVMeterEmsFunction)Functions).RemoveAIFunctions();
    }
}

#endregion
