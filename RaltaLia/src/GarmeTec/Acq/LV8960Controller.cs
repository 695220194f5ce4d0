/*
 * Holds the setpoints and live readings of a 8960 module and turns them into command frames that
 * it queues on an LV8960Receiver. loadSwitch selects the side: when false, CalculSourceParameter
 * picks a fixed voltage, current or AC setpoint, steps a battery charger or discharger state
 * machine, or selects solar panel mode; when true, CalculLoadParameter picks speed or torque
 * setpoints, sweeps and emulator inertias. For hydraulic turbine and bicycle loads, a feedback
 * loop integrates a speed from modelled torque. Refresh8960 computes the parameters and then
 * queues a data request built by Build8960Cmd, and ConvertData decodes each reply into live values
 * and running means that the state machines read on the next refresh. Build8960Cmd clears the
 * start/stop command after writing it, and three System.Timers timers drive irradiance requests,
 * the feedback loop and the restore of the reconnected flag.
 */
using System;
using System.IO;

using RaltaLia.Settings;
using RaltaLia.GarmeTec.PrivoTia;
using RaltaLia.Instruments;
using System.Timers;

namespace RaltaLia.GarmeTec.Acq
{
    /// <summary>
    /// Class that sends the commands of the 8960. 
    /// It's in this class that the algorithms for each load and power supply are(complets,covers,or so on)
    /// It also stocks the value of parameters of the 8960.
    /// </summary>
    class LV8960Controller : BraviBexInstrumentController
    {
        # region Boundaries
        /// <summary>
        /// Clamps every voltage setter to ±150. In current-source modes it is also sent as the
        /// voltage limit, so a current setpoint always travels with 150 as its compliance voltage.
        /// </summary>
        private const float VOLTAGE_LIMIT   		= 150;
        /// <summary>
        /// Used only as the frequency value of the 60 Hz AC source in CalculSourceParameter; its
        /// value is 60.
        /// </summary>
        private const float VOLTAGE_LIMIT_LOW       = 60;
        /// <summary>
        /// Clamps every current setter to ±5. In voltage-source modes it is sent as the current
        /// limit that goes with the voltage setpoint.
        /// </summary>
        private const float CURRENT_LIMIT   		= 5;
        /// <summary>
        /// Bound for Set8960ACSourceOffset: an input of 1500 is stored as 1000 and -1500 as -1000.
        /// </summary>
        private const int OFFSET_LIMIT      		= 1000;
        /// <summary>
        /// Lower and upper bounds for Set8960ACSourceFrequency: 5 becomes 10 and 120 becomes 100.
        /// </summary>
        private const int FREQUENCY_LIMIT_MIN       = 10;
        private const int FREQUENCY_LIMIT_MAX       = 100;
        /// <summary>
        /// Speed bound before pulley scaling. The speed setters multiply it by |pulleyRatio|, so a
        /// 2:1 ratio allows ±5000 and a 3:4 ratio allows ±1875.
        /// </summary>
        private const int SPEED_LIMIT       		= 2500;
        /// <summary>
        /// Torque bound before pulley scaling. The torque setters divide it by |pulleyRatio|, so a
        /// 2:1 ratio allows 1.5 and a 3:4 ratio allows 4.
        /// </summary>
        private const int TORQUE_LIMIT      		= 3;
        /// <summary>
        /// The NiMH charger methods report THERMISTOR_NOT_CONNECTED on every call while
        /// liveTemperature is at or below this value. Several of them also cut off once the charge
        /// has run for more than 120 s.
        /// </summary>
        private const float TEMP_MIN                 = 19.13f;
        /// <summary>
        /// Length of the vpv/ipv curve tables. SetLookupSolarPanel packs every entry into 2 bytes,
        /// filling exactly the first and second halves of its 2048-byte buffer.
        /// </summary>
        private const int NB_SOLAR_PANEL_POINTS     = 512;
        /// <summary>
        /// Constants of the per-cell diode equation used by the solar table builders. The cell
        /// voltage V is swept from 0 to SP_ECC1. The cell current is SP_ISC -
        /// SP_I0*(exp(V/SP_VT)-1) - V/SP_RP, and the table voltage is 18*(V - SP_RS*current).
        /// </summary>
        private const float SP_ECC1                 = 0.539f;
        private const float SP_ISC                  = 0.106f;
        private const float SP_VT                   = 0.0257f;
        private const float SP_I0                   = 8.29500E-11f;
        private const float SP_RP                   = 100f;
        private const float SP_RS                   = 0.35f;
        private const int LOOKUP_8960_SIZE			= 512;
        /// <summary>
        /// Entry count of a friction table. Each entry is packed into 2 bytes, so the friction
        /// buffers and the solar panel lookup buffer are 2048 bytes long.
        /// </summary>
        private const int LOOKUP_FRICTION_8960_SIZE	= 1024;
        /// <summary>
        /// Size of one averaging window, counted in weighted samples. ConvertData closes a window
        /// once iterationForMean reaches this value and then refreshes meanVoltage, meanCurrent and
        /// meanTemperature.
        /// </summary>
        private const int NB_ITERATION_FOR_MEAN		= 180;
        private const float WT_RAY                  = 0.6f;
        private const float WT_RAY_PASSIVE          = 0.36f;
        # endregion

        #region Types

        /// <summary>
        /// Setpoint kind. In source mode, Build8960Cmd writes it as a byte into buf[12] for power
        /// supply types that have no frequency or lithium fields, so Voltage is sent as 0 and
        /// SolarPanel as 5.
        /// </summary>
        public enum ParameterType
        {
            Voltage = 0,
            Current,
            ACVoltage,
            Speed,
            Torque,
            SolarPanel			// only for irradiance values
        }
        /// <summary>
        /// Steps of the speed sweep in CalculLoadParameter. Init waits for a started state, Process
        /// walks the speed steps, and Stop keeps sending a stop command.
        /// </summary>
        public enum SpeedSweep
        {
            Init = 0,
            Process,
            Stop
        }
        /// <summary>
        /// Same three-step cycle for the torque sweep. StartInFirmware resets it to Init whenever a
        /// TorqueSweep load is started or stopped.
        /// </summary>
        public enum TorqueSweep
        {
            Init = 0,
            Process,
            Stop
        }

        #endregion

        # region Attributes
 
        /// <summary>
        /// Optional recorder. The sweeps call RecordData once per step; when it is null, sweeps run
        /// without recording.
        /// </summary>
        private IDataTableProxy iDataTableProxy;

        /// <summary>
        /// Sent unchanged in buf[2]. When it equals AutoBoundless, ConvertData takes irradiance,
        /// wind speed, vane speed and fuel rack position from the device instead of from the
        /// setters, and UpdateTimerIrradiance starts the solar panel timer.
        /// </summary>
        private int _8960ControlMode;
        /// <summary>
        /// Holds a PowerSupplyType as an int. Build8960Cmd compares it against the raw values 8, 9,
        /// 10 and 20 to choose the layout of bytes 12 to 20.
        /// </summary>
        private int _8960PowerSupplyType;
        /// <summary>
        /// Holds a LoadType as an int. It chooses the setpoint branch in CalculLoadParameter, the
        /// feedback model, and the speed and inertia fields in Build8960Cmd.
        /// </summary>
        private int _8960LoadType;
        private BraviBex8960.DirectionType _8960DirectionType;
        private BraviBex8960.EmulatorType _8960EmulatorType;
        private BraviBex8960.PolarityEnum _8960Polarity;
        /// <summary>
        /// Selects which thermistor table, lutT1 or lutT2, ConvertData uses to turn the raw reading
        /// into liveTemperature.
        /// </summary>
        private BraviBex8960.ThermistorType _8960ThermistorType = BraviBex8960.ThermistorType.T1;
        private BraviBex8960.BatteryTypeEnum _8960BatteryType;
        private float _8960OverHeat = 200;
        private BraviBex8960.EmulatorTypePSEnum _8960EmulatorTypePS;
        private BraviBex8960.ChargerTypeLeadAcidEnum _8960ChargerTypeLeadAcid;
        private BraviBex8960.ChargerTypeNiMHEnum _8960ChargerTypeNiMH;
        private BraviBex8960.ChargerTypeLithiumIonEnum _8960ChargerTypeLithiumIon;
        private BraviBex8960.DischargerTypeEnum _8960DischargerType;
        /// <summary>
        /// Only the speed sweep checks this flag before recording a step; the torque sweep records
        /// whenever a proxy is set.
        /// </summary>
        private YesNo _8960RecordData;

        /// <summary>
        /// One-shot start/stop command written to buf[3]. Build8960Cmd sets it back to NoChange
        /// right after writing it, so a Start or Stop goes out in a single frame unless something
        /// sets it again.
        /// </summary>
        private BraviBex8960.Power _8960Power;
        /// <summary>
        /// Persistent operator state (Start or Stop). Unlike _8960Power it is not cleared by
        /// Build8960Cmd, which is why the charger and sweep logic tests this field.
        /// </summary>
        private BraviBex8960.Power powerBtnState;
        /// <summary>
        /// Raw pulley selector (0 to 3), sent as buf[12] in load mode. It is also compared with
        /// PulleyRatio._1_1 to flip brake torque on A4 hardware.
        /// </summary>
        private int pRatioIndex;
        /// <summary>
        /// Multiplier between motor-side and load-side values. Speeds are multiplied by it and
        /// torques divided by it, and -1 reverses direction, for example when decoding replies and
        /// building frames.
        /// </summary>
        private float pulleyRatio = 1f;
        /// <summary>
        /// Clamped source setpoints. CalculSourceParameter copies the one that matches the selected
        /// type and polarity into voltage or current.
        /// </summary>
        private float voltageValue;
        private float voltagePlusValue;
        private float voltageNegValue;
        private float currentValue;
        private float currentPlusValue;
        private float currentNegValue;
        private float acSourceVoltageValue;
        private int acSourceOffsetValue;
        private int acSourceFrequencyValue;

        private float ac50VoltageValue;
        private float ac60VoltageValue;

        /// <summary>
        /// Float lead-acid charge settings. The charger holds floFloatVoltage with the current
        /// limit at CURRENT_LIMIT, so floMaxChargeCurrent is stored here but does not reach the
        /// frame.
        /// </summary>
        private float floFloatVoltage = 13.8f;
        private float floMaxChargeCurrent = 0.23f;

        /// <summary>
        /// Fast lead-acid settings: the charge current, the gassing voltage at which the charger
        /// switches to constant voltage, the current that ends that phase, and the final float
        /// voltage.
        /// </summary>
        private float flaMaxCurrent = 0.69f;
        private float flaGassingVoltage = 14.4f;
        private float flaCCurrent = 0.23f;
        private float flaFloatVoltage = 13.8f;
        
        /// <summary>
        /// Voltage cut-off NiMH charger: constant current cvCurrent until the mean voltage exceeds
        /// cvVoltageCutoff or the mean temperature exceeds tco.
        /// </summary>
        private float cvCurrent = 0.1f;
        private float cvVoltageCutoff = 14.5f;

        /// <summary>
        /// Temperature cut-off shared by every NiMH charger method. It is compared with
        /// meanTemperature, never with the live reading.
        /// </summary>
        private float tco = 50;
        /// <summary>
        /// Timed charge current and time limit. The limit is in hours, because it is multiplied by
        /// 60*60 before it is compared with elapsed seconds: 15 means 54000 s.
        /// </summary>
        private float tcCurrent = 0.2f;
        private float tcTimeLimit = 15;

        /// <summary>
        /// -dV/dt charger current and the allowed voltage drop below the tracked peak mean voltage
        /// before the charge ends.
        /// </summary>
        private float dVCurrent = 1;
        private float dVdV = 0.05f;

        /// <summary>
        /// -dT/dt charger current and the temperature-rise threshold per minute, computed from two
        /// consecutive window means.
        /// </summary>
        private float dTCurrent = 1;
        private float dTdT = 0.85f;

        /// <summary>
        /// Three-step charge: tscCurrent1 until the temperature rise per minute exceeds tscdT1,
        /// tscCurrent2 for tscDuration2 minutes, then tscCurrent3.
        /// </summary>
        private float tscCurrent1 = 1;
        private float tscdT1 = 0.85f;
        private float tscCurrent2 = 0.2f;
        private float tscDuration2 = 30;
        private float tscCurrent3 = 0.06f;

        private BraviBex8960.LiTypeEnum liType = BraviBex8960.LiTypeEnum._13S1P;
        private BraviBex8960.LiCellTypeEnum liCellType;
        private string liCC = "-";
        private string liCV = "-";
        private string liCutOffCurrent = "-";
        private string liCutOffVoltage = "-";
        private string liRatedCapacity = "-";

        /// <summary>
        /// Discharger: the current is sent negated, disDuration is in minutes (60 means 3600 s),
        /// and a window mean voltage below disVoltageCutoff also ends the discharge.
        /// </summary>
        private float disCurrent = 1;
        private float disDuration = 60;
        private float disVoltageCutoff = 9.8f;

        /// <summary>
        /// Irradiance as a fraction: Set8960SpeIrradiance stores its input divided by 1000, so 800
        /// becomes 0.8. The solar table builders multiply panel current by it.
        /// </summary>
        private float speIrradiance = 1000f;
        private BraviBex8960.SpeShadingEnum speShading = BraviBex8960.SpeShadingEnum.No;
        /// <summary>
        /// Panel size. vpv scales with the number of panels in series and ipv with the number in
        /// parallel.
        /// </summary>
        private float speNbrInSeries = 6f;
        private float speNbrInParallel = 30f;
        private BraviBex8960.PanelCtrlEnum spePanelCtrl = BraviBex8960.PanelCtrlEnum.Automatic;
        /// <summary>
        /// Cosine factor applied to irradiance when panel control is Automatic. It is 0 until set,
        /// in which case CreateSolarPanelTables falls back to an irradiance of 0.001.
        /// </summary>
        private double speCosTeta;

        private float mlInertia = 0.01f;

        /// <summary>
        /// Clamped load-side setpoints. CalculLoadParameter copies the one that matches
        /// _8960LoadType into torque or speed.
        /// </summary>
        private float tqTorque2Quad;
        private float spPrimeMover;
        private BraviBex8960.SpeedDroopType speedDroop;
        private float droop;
        private float nominalTorque;
        private float spPrimeMoverCW;
        private float spPrimeMoverCCW;
        private float spCSPrimeMoverCW;
        private float spCSPrimeMoverCCW;
        private float spSpeed4Quad;
        private float tqPrimeMover;
        private float tqCTPrimeMoverCW;
        private float tqCTPrimeMoverCCW;
        /// <summary>
        /// Speed/torque points of a mechanical load, one row per point. Column 0 is speed and
        /// column 1 is torque, converted by SetLookupMechanicalLoad.
        /// </summary>
        private float[,] mlTNCurve;
        /// <summary>
        /// Speed sweep: start and finish speed, number of steps, seconds per step, and a settling
        /// time before the first step is recorded.
        /// </summary>
        private float ssStartSpeed;
        private float ssFinishSpeed = 1000;
        private float ssStepNumber = 25;
        private float ssStepTime = 5;
        private float ssInitTime = 15;
        /// <summary>
        /// Torque sweep: start and finish torque, number of steps and seconds per step. There is no
        /// settling time.
        /// </summary>
        private float tsStartTorque;
        private float tsFinishTorque = 3;
        private float tsStepNumber = 25;
        private float tsStepTime = 5;
        /// <summary>
        /// Wind turbine settings packed into bytes 13 to 20 of the load frame. With auto pitch On,
        /// wtPowerLimit is sent instead of wtPitch.
        /// </summary>
        private BraviBex8960.WindTurbineAutoPitchEnum wtAutoPitch;
        private float wtWindSpeed = 5;
        private float wtAirDensity = 1.225f;
        private BraviBex8960.WindTurbineType wtType;
        private float wtPowerLimit = 300;
        private float wtPitch;
        private float wtInertia = 0.02831f;
        private float wtGearRatio = 1f;
        /// <summary>
        /// Hydraulic turbine settings. htVaneSpeed integrates into instantVanePosition, and
        /// htVaneSpeedMax sets the range when vane speed comes from the device.
        /// </summary>
        private BraviBex8960.HydraulicTurbineType htType;
        private float htVaneSpeedMax = 10f;
        private float htVaneSpeed;
        private float htInertia = 0.3f;
        /// <summary>
        /// Engine settings. The fuel rack position is sent in the speed field and enInertia in the
        /// inertia field of the load frame.
        /// </summary>
        private BraviBex8960.EngineType enType;
        private float enFuelRackPosition = 100f;
        private float enInertia = 0.063f;
        /// <summary>
        /// Bicycle model inputs. The wheel diameter is divided by 1000 before use and the road
        /// grade by 100, and the rider power is turned into torque at the current speed.
        /// </summary>
        private float biMass = 90f;
        private float biWheelDiam = 700f;
        private float biCoeffRoll = 0.01f;
        private float biGearRatio = 18f;
        private float biArea = 0.5f;
        private float biDrag = 0.88f;
        private float biAirDensity = 1.225f;
        private float biWindSpeed;
        private float biRoadGrade;
        private float biPowerRider = 150;
        /// <summary>
        /// PID gains. Kp and Ki are truncated to 16-bit integers in bytes 21 to 28; the Kd values
        /// are stored but not placed in the frame.
        /// </summary>
        private float speedKp = 512;
        private float speedKi = 64;
        private float speedKd;
        private float torqueKp = 32;
        private float torqueKi = 192;
        private float torqueKd;

        /// <summary>
        /// Current step of each state machine. StartInFirmware sets the active one to Init, and the
        /// CalculParam methods advance it on each refresh.
        /// </summary>
        private BraviBex8960.LithiumIonStep lithiumIonStep;
        private BraviBex8960.FastLeadAcidState flaStep = BraviBex8960.FastLeadAcidState.MaxCurrent;
        private BraviBex8960.FloatLeadAcidState floatStep;
        private BraviBex8960.TimedCharge timedChargeStep;
        private BraviBex8960.WithdVdt dVdtStep;
        private BraviBex8960.WithdTdt dTdtStep;
        private BraviBex8960.WithVoltageCutoff cutOffStep = BraviBex8960.WithVoltageCutoff.Current;
        private BraviBex8960.ThreeStepCharge threeStepChargeStep;
        private BraviBex8960.ChargeStep chargeStep;
        private BraviBex8960.DischargeStep dischargeStep;
        private SpeedSweep speedSweepStep;
        private TorqueSweep torqueSweepStep;

        /// <summary>
        /// Solar panel I-V curve: panel current and voltage for 512 points, rebuilt by
        /// CreateSolarPanelTables and packed by SetLookupSolarPanel.
        /// </summary>
        private float[] ipv = new float[NB_SOLAR_PANEL_POINTS];
        private float[] vpv = new float[NB_SOLAR_PANEL_POINTS];
        private float[] arrayLiveVoltage = new float[NB_ITERATION_FOR_MEAN + 1];
        private float[] arrayLiveCurrent = new float[NB_ITERATION_FOR_MEAN + 1];
        /// <summary>
        /// Auto-calibration results. They are set to -1 when a request is queued and filled by
        /// ConvertValuesForInertia or ConvertValuesForkVrmp when the reply is decoded.
        /// </summary>
        private int speedForAutoCalib = -1;
        private int timeForAutoCalib = -1;
        private int currentForAutoCalib = -1;
        private float kVrpmForAutoCalib = -1;
        /// <summary>
        /// File that the -dV/dt charger creates and appends to only when modeLVDAC is
        /// QCModeDbgFile.
        /// </summary>
        private string path = @"N:\DevUser\MyTest.txt";
        private LVApp.ExecutingMode modeLVDAC;

        /// <summary>
        /// Latest decoded readings. ConvertData fills speed and torque in load mode, voltage and
        /// current in source mode, and temperature in both.
        /// </summary>
        private float liveVoltage;
        private float liveCurrent;
        private float liveTemperature;
        private float liveTorque;
        private float liveSpeed;
        /// <summary>
        /// Generator torque from the reply, in thousandths (500 becomes 0.5). CalculNewSpeed
        /// subtracts it from the modelled torque.
        /// </summary>
        private float tGen;
        private float instantSpeed;
        private float instantTorque;
        /// <summary>
        /// Integrated emulated speed for hydraulic turbine and bicycle loads. CalculNewSpeed clamps
        /// it, Set8960OpStatus zeroes it, and Build8960Cmd sends it rounded in the speed field.
        /// </summary>
        private float sum;
        private ParameterType parameterType = ParameterType.Current;
        private Timer timerFirmwareLoop;
        /// <summary>
        /// Ticks (100 ns units) since the previous feedback iteration: 50 ms is 500000 ticks. It is
        /// 0 on the first iteration after initTimeFB is cleared.
        /// </summary>
        private long deltaT;
        private Timer timerSolarPanel;
        private float[] lookup = new float[LOOKUP_8960_SIZE];
        private float lastTemperature;
        private float meanTemperature;
        private float sumTemperature;
        private float lastMeanTemperature;
        /// <summary>
        /// Highest window mean seen by the A4 -dV/dt path. It starts at 0, so the first comparison
        /// cannot show a drop.
        /// </summary>
        private float lastmeanVoltageFordVdtNimhCharger;
        private int cntLiveVoltage = 0;
        /// <summary>
        /// Grows by 15 per -dV/dt comparison and appears only as the first column of the debug
        /// file.
        /// </summary>
        private int valIntervalTemps = 0;
        private float meanVoltage;
        private float sumVoltage;
        /// <summary>
        /// Set when a mean window closes and cleared after the A4 -dV/dt path has compared it, so
        /// each window is compared once.
        /// </summary>
        private bool readyToCheckNimhChargerdV;
        private float meanCurrent;
        private float sumCurrent;
        /// <summary>
        /// true selects load mode and false selects source mode. The default is load mode.
        /// </summary>
        private bool loadSwitch = true;
        private int positiveTorque;
        private int negativeTorque;
        /// <summary>
        /// Weighted sample count of the open window. Heavier weights close the window in fewer
        /// replies.
        /// </summary>
        private int iterationForMean;
        private BraviBex8960.StopParameter stopParameter = BraviBex8960.StopParameter.Tco;
        /// <summary>
        /// meanDelay is the time between the last two closed windows, in seconds, and is the
        /// divisor of the temperature-rise rate in the dT/dt and three-step chargers.
        /// </summary>
        private long meanInitTime;
        private long meanNewTime;
        private double meanDelay;
        private float voltage;
        private float current;
        private float frequency;
        private int offset;
        private float torque;
        private float speed;
        private float inertia;
        /// <summary>
        /// Divisor in CalculNewSpeed. CalculInertia overwrites it from inertia before each use.
        /// </summary>
        private float instantInertia = 1f;
        private long initTime;
        private long newTime;
        private long initTimeFB;
        private long newTimeFB;
        private float maxVoltage;
        /// <summary>
        /// Window countdown for the Init states. StartInFirmware sets it to 3 (or 1 for fast
        /// lead-acid), and ConvertData decrements it each time a window closes.
        /// </summary>
        private int nbIteration;
        /// <summary>
        /// Unlike nbIteration, this is decremented on every ConvertData call, so the discharger
        /// leaves Init after three replies.
        /// </summary>
        private int nbIterationForDischarger;
        /// <summary>
        /// Threshold transitions in the chargers and the discharger require this flag.
        /// SetReconnectedState(false) clears it at once, and it returns 20 s after
        /// SetReconnectedState(true).
        /// </summary>
        private bool reconnected = true;
        /// <summary>
        /// Seconds shown to callers. Init resets it, and an end condition pins it to the configured
        /// limit.
        /// </summary>
        private double timeElapsed;
        /// <summary>
        /// One-shot 20 s timer that restores reconnected. Its handler stops it again.
        /// </summary>
        private Timer timerDeconnection;
        private float sLimit;
        private float m;
        private float b;
        private double A0 = 6.78617252 * Math.Pow(10, -13);
        private double A1 = 3.37466353 * Math.Pow(10, -10);
        private double A2 = 6.231902399 * Math.Pow(10, -8);
        private double A3 = 5.094927083 * Math.Pow(10, -6);
        private double A4 = 1.497639313 * Math.Pow(10, -4);
        private double A5 = 4.904742461 * Math.Pow(10, -4);
        private double A6 = 3.53303356 * Math.Pow(10, -2);
        private double C1 = 0.5176;
        private double C2 = 116;
        private double C3 = 0.4;
        private double C4 = 5;
        private double C5 = 21;
        private double C6 = 0.0068;
        /// <summary>
        /// Values sent by Set8960LanguageAndUnits in bytes 1 to 4 after opcode 0x01.
        /// </summary>
        private byte language8960;
        private byte units8960;
        private byte analogOutputN8960;
        private byte control8960;
        /// <summary>
        /// Packed friction tables, 2 bytes per entry. They are kept so SendFrictionTable and
        /// SendFrictionTableCCW can resend them without new input.
        /// </summary>
        private byte[] lookupFriction = new byte[2 * LOOKUP_FRICTION_8960_SIZE];
        private byte[] lookupFrictionCCW = new byte[2 * LOOKUP_FRICTION_8960_SIZE];
        /// <summary>
        /// Index of the next sweep step, starting at 1. The speed sweep derives its speed from it,
        /// and both sweeps use it to decide when to record.
        /// </summary>
        private int dataTableStep;
        private LV8960Receiver data8960Receiver;

        // Wind turbine
        private float instantVanePosition;
        private double turbineP;

        /// <summary>
        /// Guards the discharger voltage cut-off so that it waits for a window that closed after
        /// Init.
        /// </summary>
        private bool dischargerMeanReady;

        private float[,] Cq = new float[,] { { 0f, 0.006f },
                                             { 0.2f, 0.006f },
                                             { 0.4f, 0.006f },
                                             { 0.6f, 0.006f },
                                             { 0.8f, 0.006f },
                                             { 1f, 0.006f },
                                             { 1.2f, 0.006f },
                                             { 1.4f, 0.006f },
                                             { 1.6f, 0.006f },
                                             { 1.8f, 0.0062f },
                                             { 2f, 0.0064f },
                                             { 2.2f, 0.0068f },
                                             { 2.4f, 0.008f },
                                             { 2.6f, 0.0095f },
                                             { 2.8f, 0.0114f },
                                             { 3f, 0.0137f },
                                             { 3.2f, 0.0166f },
                                             { 3.4f, 0.0197f },
                                             { 3.6f, 0.0228f },
                                             { 3.8f, 0.0268f },
                                             { 4f, 0.0313f },
                                             { 4.2f, 0.0371f },
                                             { 4.4f, 0.045f },
                                             { 4.6f, 0.0543f },
                                             { 4.8f, 0.0625f },
                                             { 5f, 0.0674f },
                                             { 5.2f, 0.0708f },
                                             { 5.4f, 0.0716f },
                                             { 5.6f, 0.0723f },
                                             { 5.8f, 0.0721f },
                                             { 6f, 0.0715f },
                                             { 6.2f, 0.071f },
                                             { 6.4f, 0.07f },
                                             { 6.6f, 0.0689f },
                                             { 6.8f, 0.0678f },
                                             { 7f, 0.0666f },
                                             { 7.2f, 0.0653f },
                                             { 7.4f, 0.0638f },
                                             { 7.6f, 0.0622f },
                                             { 7.8f, 0.0608f },
                                             { 8f, 0.0594f },
                                             { 8.2f, 0.0577f },
                                             { 8.4f, 0.0562f },
                                             { 8.6f, 0.0547f },
                                             { 8.8f, 0.0531f },
                                             { 9f, 0.0514f },
                                             { 9.2f, 0.0499f },
                                             { 9.4f, 0.0482f },
                                             { 9.6f, 0.0466f },
                                             { 9.8f, 0.045f },
                                             { 10f, 0.0434f },
                                             { 10.2f, 0.0418f },
                                             { 10.4f, 0.0403f },
                                             { 10.6f, 0.0387f },
                                             { 10.8f, 0.0372f },
                                             { 11f, 0.0355f },
                                             { 11.2f, 0.0341f },
                                             { 11.4f, 0.0327f },
                                             { 11.6f, 0.0311f },
                                             { 11.8f, 0.0297f },
                                             { 12f, 0.0283f },
                                             { 12.2f, 0.0269f },
                                             { 12.4f, 0.0254f },
                                             { 12.6f, 0.024f },
                                             { 12.8f, 0.0224f },
                                             { 13f, 0.0214f },
                                             { 13.2f, 0.0198f },
                                             { 13.4f, 0.0184f },
                                             { 13.6f, 0.0172f },
                                             { 13.8f, 0.0158f },
                                             { 14f, 0.0143f },
                                             { 14.2f, 0.013f },
                                             { 14.4f, 0.0117f },
                                             { 14.6f, 0.0105f },
                                             { 14.8f, 0.0093f },
                                             { 15f, 0.0081f },
                                             { 15.2f, 0.0069f },
                                             { 15.4f, 0.0057f },
                                             { 15.6f, 0.0044f },
                                             { 15.8f, 0.0031f },
                                             { 16f, 0.0018f },
                                             { 16.2f, 0f } };

        #endregion

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public LV8960Controller(LVAcqEmsDaiDataReceiver dr, LV8960Receiver dr2) 
		{
			// Wires both receivers. The timers are created but not started, and since
			// System.Timers.Timer raises Elapsed on thread-pool threads, the handlers can run
			// alongside calls from other threads.
			instrument = BraviBexGlobal.Instrument._8960Ctrl;
			dataReceiver = dr;
			data8960Receiver = dr2;

			// Create necessary objects
			CreateSolarPanelTables();

			// Solar panel timer at 1 s, firmware feedback timer at 50 ms, and reconnection timer
			// at 20 s. UpdateTimerIrradiance, StartInFirmware and SetReconnectedState start them.
			timerSolarPanel = new Timer();
			timerSolarPanel.Interval = 1000;
			timerSolarPanel.Elapsed += new ElapsedEventHandler(OnSolarPanelLoopTick);
			timerFirmwareLoop = new Timer();
			timerFirmwareLoop.Interval = 50;
			timerFirmwareLoop.Elapsed += new ElapsedEventHandler(OnFirmwareLoopTick);
            timerDeconnection = new Timer();
            timerDeconnection.Interval = 20000;
            timerDeconnection.Elapsed += new ElapsedEventHandler(OnDeconnexionTick);
        }

		#endregion

		#region Public Methods

        #region Setters
        public void SetIDataTableProxy(IDataTableProxy i)
        {
            iDataTableProxy = i;
        }
        /// <summary>
        /// The irradiance timer runs only in AutoBoundless mode, so a control mode change
        /// re-evaluates it.
        /// </summary>
        public void Set8960ControlMode(int controlMode)
		{
			_8960ControlMode = controlMode;
			UpdateTimerIrradiance();
		}

		/// <summary>
		/// Only indexes 0 to 3 change pulleyRatio; another value updates pRatioIndex but keeps the
		/// old ratio. Stored setpoints are not re-clamped, so set the ratio before the speed and
		/// torque setters.
		/// </summary>
		public void Set8960PulleyRatio(int pRatioMode)
		{
			pRatioIndex = pRatioMode;
			switch (pRatioMode)
			{
				case 0:     //-1:1
					pulleyRatio = -1f;
					break;
				case 1:     //2:1
					pulleyRatio = 2f;
					break;
				case 2:     //1:1
					pulleyRatio = 1f;
					break;
				case 3:     //3:4
					pulleyRatio = 0.75f;
					break;
			}
		}
	
		/// <summary>
		/// Besides re-evaluating the irradiance timer, any solar variant resends vpv/ipv as they
		/// stand. Those tables are rebuilt only by CreateSolarPanelTables, which the spe setters
		/// and the constructor call.
		/// </summary>
		public int PowerSupplyType
		{
			get { return _8960PowerSupplyType; }
			set
			{
				_8960PowerSupplyType = value;
				UpdateTimerIrradiance();
                if (_8960PowerSupplyType == (int)BraviBex8960.PowerSupplyType.SolarPanel
                    || _8960PowerSupplyType == (int)BraviBex8960.PowerSupplyType.SolarPanelWithShading
                    || (_8960PowerSupplyType == (int)BraviBex8960.PowerSupplyType.Emulators && _8960EmulatorTypePS == BraviBex8960.EmulatorTypePSEnum.SolarPanel)
                    || (_8960PowerSupplyType == (int)BraviBex8960.PowerSupplyType.Emulators && _8960EmulatorTypePS == BraviBex8960.EmulatorTypePSEnum.SolarPanelWithShading))
				{
					SetLookupSolarPanel();
				}
			}
		}

		/// <summary>
		/// Clearing initTimeFB makes the next feedback iteration start with deltaT 0, so the time
		/// spent under the previous load type is not integrated.
		/// </summary>
		public int LoadType
		{
			get { return _8960LoadType; }
			set
			{
				_8960LoadType = value;
				initTimeFB = 0;
				UpdateTimerIrradiance();
			}
		}

		public BraviBex8960.DirectionType DirectionType
		{
			get { return _8960DirectionType; }
			set { _8960DirectionType = value; }
		}

        public BraviBex8960.EmulatorType EmulatorType
        {
            get { return _8960EmulatorType; }
            set { _8960EmulatorType = value; }
        }

        public BraviBex8960.PolarityEnum Polarity
        {
            get { return _8960Polarity; }
            set { _8960Polarity = value; }
        }

        public BraviBex8960.BatteryTypeEnum BatteryType
        {
            get { return _8960BatteryType; }
            set { _8960BatteryType = value; }
        }

        public BraviBex8960.EmulatorTypePSEnum EmulatorTypePS
        {
            get { return _8960EmulatorTypePS; }
            set { _8960EmulatorTypePS = value; }
        }

        public BraviBex8960.ChargerTypeLeadAcidEnum ChargerTypeLeadAcid
        {
            get { return _8960ChargerTypeLeadAcid; }
            set { _8960ChargerTypeLeadAcid = value; }
        }

        public BraviBex8960.ChargerTypeNiMHEnum ChargerTypeNiMH
        {
            get { return _8960ChargerTypeNiMH; }
            set { _8960ChargerTypeNiMH = value; }
        }

        public BraviBex8960.ChargerTypeLithiumIonEnum ChargerTypeLithiumIon
        {
            get { return _8960ChargerTypeLithiumIon; }
            set { _8960ChargerTypeLithiumIon = value; }
        }

        public BraviBex8960.DischargerTypeEnum DischargerType
        {
            get { return _8960DischargerType; }
            set { _8960DischargerType = value; }
        }

        public void Set8960RecordData(YesNo recordData)
        {
            _8960RecordData = recordData;
        }

        public BraviBex8960.ThermistorType ThermistorType
        {
            get { return _8960ThermistorType; }
            set { _8960ThermistorType = value; }
        }
        public float OverHeat
        {
            get { return _8960OverHeat; }
            set { _8960OverHeat = value; }
        }

        /// <summary>
        /// Any value other than Stop becomes Start. Because the result is always Stop or Start, the
        /// reset below runs on every call and zeroes the emulated speed and torque state.
        /// </summary>
        public void Set8960OpStatus(int operationStatus)
        {
            _8960Power = (operationStatus == (int)BraviBex8960.Power.Stop) ? BraviBex8960.Power.Stop : BraviBex8960.Power.Start;

            powerBtnState = _8960Power;
            if (powerBtnState == BraviBex8960.Power.Stop || powerBtnState == BraviBex8960.Power.Start)
            {
                sum = 0;
                instantSpeed = 0;
                instantTorque = 0;
                tGen = 0;

                // In load mode, clearing initTimeFB restarts the feedback timing for hydraulic
                // turbine and bicycle loads. In source mode, the solar lookup is resent instead.
                if (loadSwitch)
                {
                    switch (_8960LoadType)
                    {
                        case (int)BraviBex8960.LoadType.HydraulicTurbine:
                        case (int)BraviBex8960.LoadType.Bicycle:
                            initTimeFB = 0;
                            break;
                        case (int)BraviBex8960.LoadType.Emulator:
                            if (_8960EmulatorType == BraviBex8960.EmulatorType.HydraulicTurbine || _8960EmulatorType == BraviBex8960.EmulatorType.Bicycle)
                            {
                                initTimeFB = 0;
                            }
                            break;
                    }
                }
                else
                {
				    if (_8960PowerSupplyType == (int)BraviBex8960.PowerSupplyType.SolarPanel
                        || _8960PowerSupplyType == (int)BraviBex8960.PowerSupplyType.SolarPanelWithShading
                        || (_8960PowerSupplyType == (int)BraviBex8960.PowerSupplyType.Emulators && _8960EmulatorTypePS == BraviBex8960.EmulatorTypePSEnum.SolarPanel)
                        || (_8960PowerSupplyType == (int)BraviBex8960.PowerSupplyType.Emulators && _8960EmulatorTypePS == BraviBex8960.EmulatorTypePSEnum.SolarPanelWithShading))
				    {
					    SetLookupSolarPanel();
				    }
                } 
            }
        }
        public BraviBex8960.Power Get8960OpStatus()
        {
            return powerBtnState;
        }
        /// <summary>
        /// Re-arms the one-shot command from the operator state, so the next frame repeats the
        /// current Start or Stop.
        /// </summary>
        public void Update8960OpStatus()
        {
            _8960Power = powerBtnState;
        }

        /// <summary>
        /// Bipolar clamp: 200 is stored as 150, -200 as -150, and 12.5 as given.
        /// </summary>
        public void Set8960Voltage(float value)
		{
			if (value > VOLTAGE_LIMIT)
			{
				voltageValue = VOLTAGE_LIMIT;
			}
			else if (value < -VOLTAGE_LIMIT)
			{
				voltageValue = -VOLTAGE_LIMIT;
			}
			else
			{
				voltageValue = value;
			}
		}

		/// <summary>
		/// Positive-only clamp: -5 is stored as 0 and 180 as 150. The negative variant below
		/// mirrors it, so 5 becomes 0.
		/// </summary>
		public void Set8960VoltagePlus(float value)
		{
			if (value > VOLTAGE_LIMIT)
			{
				voltagePlusValue = VOLTAGE_LIMIT;
			}
			else if (value < 0)
			{
				voltagePlusValue = 0;
			}
			else
			{
				voltagePlusValue = value;
			}
		}

		public void Set8960VoltageNeg(float value)
		{
			if (value < -VOLTAGE_LIMIT)
			{
				voltageNegValue = -VOLTAGE_LIMIT;
			}
			else if (value > 0)
			{
				voltageNegValue = 0;
			}
			else
			{
				voltageNegValue = value;
			}
		}
	
		/// <summary>
		/// Bipolar current clamp: 6 is stored as 5 and -7 as -5. The Plus and Neg variants below
		/// also clamp the wrong sign to 0.
		/// </summary>
		public void Set8960Current(float value)
		{
			if (value > CURRENT_LIMIT)
			{
				currentValue = CURRENT_LIMIT;
			}
			else if (value < -CURRENT_LIMIT)
			{
				currentValue = -CURRENT_LIMIT;
			}
			else
			{
				currentValue = value;
			}
		}

		public void Set8960CurrentPlus(float value)
		{
			if (value > CURRENT_LIMIT)
			{
				currentPlusValue = CURRENT_LIMIT;
			}
			else if (value < 0)
			{
				currentPlusValue = 0;
			}
			else
			{
				currentPlusValue = value;
			}
		}

		public void Set8960CurrentNeg(float value)
		{
			if (value < -CURRENT_LIMIT)
			{
				currentNegValue = -CURRENT_LIMIT;
			}
			else if (value > 0)
			{
				currentNegValue = 0;
			}
			else
			{
				currentNegValue = value;
			}
		}
       
		public void Set8960ACSourceVoltage(float value)
		{
			if (value > VOLTAGE_LIMIT)
			{
				acSourceVoltageValue = VOLTAGE_LIMIT;
			}
			else if (value < -VOLTAGE_LIMIT)
			{
				acSourceVoltageValue = -VOLTAGE_LIMIT;
			}
			else
			{
				acSourceVoltageValue = value;
			}
		}

		public void Set8960ACSourceOffset(int value)
		{
			if (value > OFFSET_LIMIT)
			{
				acSourceOffsetValue = OFFSET_LIMIT;
			}
			else if (value < -OFFSET_LIMIT)
			{
				acSourceOffsetValue = -OFFSET_LIMIT;
			}
			else
			{
				acSourceOffsetValue = value;
			}
		}

		public void Set8960ACSourceFrequency(int value)
		{
			if (value > FREQUENCY_LIMIT_MAX)
			{
				acSourceFrequencyValue = FREQUENCY_LIMIT_MAX;
			}
			else if (value < FREQUENCY_LIMIT_MIN)
			{
				acSourceFrequencyValue = FREQUENCY_LIMIT_MIN;
			}
			else
			{
				acSourceFrequencyValue = value;
			}
		}

		/// <summary>
		/// The fixed-frequency AC voltages are stored without range checks, unlike
		/// Set8960ACSourceVoltage.
		/// </summary>
		public void Set8960AC50Voltage(float value)
		{
			ac50VoltageValue = value;
		}

		public void Set8960AC60Voltage(float value)
		{
			ac60VoltageValue = value;
		}
		/// <summary>
		/// The charger settings from here on are stored without range checks and take effect the
		/// next time the matching CalculParam method runs.
		/// </summary>
		public void Set8960FloFloatVoltage(float value)
		{
			floFloatVoltage = value;
		}

		public void Set8960FloMaxChargeCurrent(float value)
		{
			floMaxChargeCurrent = value;
		}

		public void Set8960FlaMaxCurrent(float value)
		{
			flaMaxCurrent = value;
		}

		public void Set8960FlaGassingVoltage(float value)
		{
			flaGassingVoltage = value;
		}

		public void Set8960FlaCCurrent(float value)
		{
			flaCCurrent = value;
		}

		public void Set8960FlaFloatVoltage(float value)
		{
			flaFloatVoltage = value;
		}

		public void Set8960CvCurrent(float value)
		{
			cvCurrent = value;
		}

		public void Set8960CvCutoffVoltage(float value)
		{
			cvVoltageCutoff = value;
		}

        public void Set8960TCO(float value)
        {
            tco = value;
        }

		public void Set8960TcCurrent(float value)
		{
			tcCurrent = value;
		}

		public void Set8960TcTimeLimit(float value)
		{
			tcTimeLimit = value;
		}
 
		public void Set8960DVCurrent(float value)
		{
			dVCurrent = value;
		}

		public void Set8960DVdV(float value)
		{
			dVdV = value;
		}

		public void Set8960DTCurrent(float value)
		{
			dTCurrent = value;
		}

		public void Set8960DTdT(float value)
		{
			dTdT = value;
		}

		public void Set8960TscCurrent1(float value)
		{
			tscCurrent1 = value;
		}

		public void Set8960TscdT1(float value)
		{
			tscdT1 = value;
		}

		public void Set8960TscCurrent2(float value)
		{
			tscCurrent2 = value;
		}

		public void Set8960TscDuration2(float value)
		{
			tscDuration2 = value;
		}

		public void Set8960TscCurrent3(float value)
		{
			tscCurrent3 = value;
		}

		public void Set8960LiType(BraviBex8960.LiTypeEnum value)
		{
			liType = value;
		}

		public void Set8960LiCellType(BraviBex8960.LiCellTypeEnum value)
		{
			liCellType = value;
		}

		public void Set8960LiCC(string value)
		{
			liCC = value;
		}

		public void Set8960LiCV(string value)
		{
			liCV = value;
		}

		public void Set8960LiCutOffCurrent(string value)
		{
			liCutOffCurrent = value;
		}

		public void Set8960LiCutOffVoltage(string value)
		{
			liCutOffVoltage = value;
		}

		public void Set8960LiRatedCapacity(string value)
		{
			liRatedCapacity = value;
		}
        public void SetLVDACMode(LVApp.ExecutingMode mode)
        {
            modeLVDAC = mode;
        }

		public void Set8960DisCurrent(float value)
		{
			disCurrent = value;
		}

		public void Set8960DisDuration(float value)
		{
			disDuration = value;
		}

		public void Set8960DisCutoffVoltage(float value)
		{
			disVoltageCutoff = value;
		}

		/// <summary>
		/// Clamps to 0 to 3/|pulleyRatio|. With a 2:1 ratio, 2.0 is stored as 1.5, and a negative
		/// input becomes 0.
		/// </summary>
		public void Set8960TqTorque2Quad(float value)
		{
			if (value < 0)
			{
				tqTorque2Quad = 0;
			}
			else if (value > (TORQUE_LIMIT / Math.Abs(pulleyRatio)))
			{
				tqTorque2Quad = (TORQUE_LIMIT / Math.Abs(pulleyRatio));
			}
			else
			{
				tqTorque2Quad = value;
			}
		}

		/// <summary>
		/// Clamps to ±2500*|pulleyRatio|. With a 3:4 ratio, 2000 is stored as 1875 and -3000 as
		/// -1875.
		/// </summary>
		public void Set8960SpPrimeMover(float value)
		{
			if (value < -(SPEED_LIMIT * Math.Abs(pulleyRatio)))
			{
				spPrimeMover = -(SPEED_LIMIT * Math.Abs(pulleyRatio));
			}
			else if (value > SPEED_LIMIT * Math.Abs(pulleyRatio))
			{
				spPrimeMover = SPEED_LIMIT * Math.Abs(pulleyRatio);
			}
			else
			{
				spPrimeMover = value;
			}
		}

		public void Set8960SpeedDroop(BraviBex8960.SpeedDroopType value)
		{
			speedDroop = value;
		}

		public void Set8960Droop(float value)
		{
			droop = value;
		}

		public void Set8960NominalTorque(float value)
		{
			nominalTorque = value;
		}

		/// <summary>
		/// Clockwise speeds are forced non-negative and counter-clockwise ones non-positive, with
		/// the same pulley-scaled magnitude bound.
		/// </summary>
		public void Set8960SpPrimeMoverCW(float value)
		{
			if (value < 0)
			{
				spPrimeMoverCW = 0;
			}
			else if (value > SPEED_LIMIT * Math.Abs(pulleyRatio))
			{
				spPrimeMoverCW = SPEED_LIMIT * Math.Abs(pulleyRatio);
			}
			else
			{
				spPrimeMoverCW = value;
			}
		}

		public void Set8960SpPrimeMoverCCW(float value)
		{
			if (value > 0)
			{
				spPrimeMoverCCW = 0;
			}
			else if (value < -SPEED_LIMIT * Math.Abs(pulleyRatio))
			{
				spPrimeMoverCCW = -SPEED_LIMIT * Math.Abs(pulleyRatio);
			}
			else
			{
				spPrimeMoverCCW = value;
			}
		}

		public void Set8960SpCSPrimeMoverCW(float value)
		{
			if (value < 0)
			{
				spCSPrimeMoverCW = 0;
			}
			else if (value > SPEED_LIMIT * Math.Abs(pulleyRatio))
			{
				spCSPrimeMoverCW = SPEED_LIMIT * Math.Abs(pulleyRatio);
			}
			else
			{
				spCSPrimeMoverCW = value;
			}
		}

		public void Set8960SpCSPrimeMoverCCW(float value)
		{
			if (value > 0)
			{
				spCSPrimeMoverCCW = 0;
			}
			else if (value < -SPEED_LIMIT * Math.Abs(pulleyRatio))
			{
				spCSPrimeMoverCCW = -SPEED_LIMIT * Math.Abs(pulleyRatio);
			}
			else
			{
				spCSPrimeMoverCCW = value;
			}
		}

		public void Set8960SpSpeed4Quad(float value)
		{
			if (value > SPEED_LIMIT * Math.Abs(pulleyRatio))
			{
				spSpeed4Quad = SPEED_LIMIT * Math.Abs(pulleyRatio);
			}
			else if (value < -SPEED_LIMIT * Math.Abs(pulleyRatio))
			{
				spSpeed4Quad = -SPEED_LIMIT * Math.Abs(pulleyRatio);
			}
			else
			{
				spSpeed4Quad = value;
			}
		}

		/// <summary>
		/// Bipolar torque clamp, ±3/|pulleyRatio|. The CT variants below clamp one sign to 0 in the
		/// same way as the speed setters.
		/// </summary>
		public void Set8960TqPrimeMover(float value)
		{
			if (value < (-TORQUE_LIMIT / Math.Abs(pulleyRatio)))
			{
				tqPrimeMover = (-TORQUE_LIMIT / Math.Abs(pulleyRatio));
			}
			else if (value > (TORQUE_LIMIT / Math.Abs(pulleyRatio)))
			{
				tqPrimeMover = (TORQUE_LIMIT / Math.Abs(pulleyRatio));
			}
			else
			{
				tqPrimeMover = value;
			}
		}

		public void Set8960TqCTPrimeMoverCW(float value)
		{
			if (value < 0)
			{
				tqCTPrimeMoverCW = 0;
			}
			else if (value > (TORQUE_LIMIT / Math.Abs(pulleyRatio)))
			{
				tqCTPrimeMoverCW = (TORQUE_LIMIT / Math.Abs(pulleyRatio));
			}
			else
			{
				tqCTPrimeMoverCW = value;
			}
		}

		public void Set8960TqCTPrimeMoverCCW(float value)
		{
			if (value > 0)
			{
				tqCTPrimeMoverCCW = 0;
			}
			else if (value < -TORQUE_LIMIT / Math.Abs(pulleyRatio))
			{
				tqCTPrimeMoverCCW = -TORQUE_LIMIT / Math.Abs(pulleyRatio);
			}
			else
			{
				tqCTPrimeMoverCCW = value;
			}
		}

		public void Set8960MlInertia(float value)
		{
			mlInertia = value;
		}

		/// <summary>
		/// In load mode the speed and torque tables are sent at once. In source mode the curve is
		/// only stored, and nothing here sends it later.
		/// </summary>
		public void Set8960MlTNCurve(float[,] value)
		{
			mlTNCurve = value;

			if (loadSwitch)
			{
				SetLookupMechanicalLoad();
			}
		}

		/// <summary>
		/// The sweep settings are read on every Process step, so a change during a sweep alters the
		/// remaining steps.
		/// </summary>
		public void Set8960SsStartSpeed(float value)
		{
			ssStartSpeed = value;
		}

		public void Set8960SsFinishSpeed(float value)
		{
			ssFinishSpeed = value;
		}

		public void Set8960SsStepNumber(float value)
		{
			ssStepNumber = value;
		}

		public void Set8960SsStepTime(float value)
		{
			ssStepTime = value;
		}

		public void Set8960TsStartTorque(float value)
		{
			tsStartTorque = value;
		}

		public void Set8960TsFinishTorque(float value)
		{
			tsFinishTorque = value;
		}

		public void Set8960TsStepNumber(float value)
		{
			tsStepNumber = value;
		}

		public void Set8960TsStepTime(float value)
		{
			tsStepTime = value;
		}

		/// <summary>
		/// The wind turbine fields are read by Build8960Cmd each time a frame is built. In
		/// AutoBoundless mode ConvertData overwrites wtWindSpeed from the device.
		/// </summary>
		public void Set8960WtWindSpeed(float value)
		{
			wtWindSpeed = value;
		}

		public void Set8960WtAirDensity(float value)
		{
			wtAirDensity = value;
		}

		public void Set8960WtType(BraviBex8960.WindTurbineType value)
		{
			wtType = value;
		}

        public void Set8960WtAutoPitch(BraviBex8960.WindTurbineAutoPitchEnum value)
        {
            wtAutoPitch = value;
        }

		public void Set8960WtPowerLimit(float value)
		{
			wtPowerLimit = value;
		}

        public void Set8960WtPitch(float value)
        {
            wtPitch = value;
        }

        /// <summary>
        /// With auto pitch On and turbine type Typical4, ConvertData overwrites wtPitch from the
        /// reply, so this getter returns the device value.
        /// </summary>
        public float Get8960WtPitch()
        {
            return wtPitch;
        }

		public void Set8960WtInertia(float value)
		{
			wtInertia = value;
		}

		public void Set8960WtGearRatio(float value)
		{
			wtGearRatio = value;
		}

		/// <summary>
		/// Each solar panel setter rebuilds vpv/ipv for the current power supply type and, in
		/// source mode, queues the new tables at once.
		/// </summary>
		public void Set8960SpeShading(BraviBex8960.SpeShadingEnum value)
		{
			speShading = value;
			CreateSolarPanelTables();

			if (!loadSwitch)
			{
				SetLookupSolarPanel();
			}
		}

		public void Set8960SpeNbrInSeries(int value)
		{
            speNbrInSeries = value;
            CreateSolarPanelTables();

			if (!loadSwitch)
			{
				SetLookupSolarPanel();
			}
		}

		public void Set8960SpeNbrInParallel(int value)
		{
			speNbrInParallel = value;
			CreateSolarPanelTables();

			if (!loadSwitch)
			{
				SetLookupSolarPanel();
			}
		}

		public void Set8960SpePanelCtrl(BraviBex8960.PanelCtrlEnum value)
		{
			spePanelCtrl = value;
			CreateSolarPanelTables();

			if (!loadSwitch)
			{
				SetLookupSolarPanel();
			}
		}

		public void Set8960SpeCosTeta(double value)
		{
			speCosTeta = value;
			CreateSolarPanelTables();

			if (!loadSwitch)
			{
				SetLookupSolarPanel();
			}
		}

		/// <summary>
		/// Divides by 1000: 800 is stored as 0.8, and 0 as 0, which CreateSolarPanelTables replaces
		/// with 0.001.
		/// </summary>
		public void Set8960SpeIrradiance(int value)
		{
			speIrradiance = value / 1000f;
			CreateSolarPanelTables();

			if (!loadSwitch)
			{
				SetLookupSolarPanel();
			}
		}

		public void Set8960HtType(BraviBex8960.HydraulicTurbineType value)
		{
			htType = value;
		}

		public void Set8960HtVaneSpeedMax(float value)
		{
			htVaneSpeedMax = value;
		}

		public void Set8960HtVaneSpeed(float value)
		{
			htVaneSpeed = value;
		}

		public void Set8960HtInertia(float value)
		{
			htInertia = value;
		}

		public void Set8960EnType(BraviBex8960.EngineType value)
		{
			enType = value;
		}

		public void Set8960EnFuelRackPosition(float value)
		{
			enFuelRackPosition = value;
		}

		public void Set8960EnInertia(float value)
		{
			enInertia = value;
		}

		/// <summary>
		/// The bicycle values are read on every feedback iteration, so changes apply within one 50
		/// ms tick.
		/// </summary>
		public void Set8960BiMass(float value)
		{
			biMass = value;
		}

		public void Set8960BiWheelDiam(float value)
		{
			biWheelDiam = value;
		}

		public void Set8960BiCoeffRoll(float value)
		{
			biCoeffRoll = value;
		}

		public void Set8960BiGearRatio(float value)
		{
			biGearRatio = value;
		}

		public void Set8960BiArea(float value)
		{
			biArea = value;
		}

		public void Set8960BiDrag(float value)
		{
			biDrag = value;
		}

		public void Set8960BiAirDensity(float value)
		{
			biAirDensity = value;
		}

		public void Set8960BiWindSpeed(float value)
		{
			biWindSpeed = value;
		}

		public void Set8960BiRoadGrade(float value)
		{
			biRoadGrade = value;
		}

		public void Set8960BiPowerRider(float value)
		{
			biPowerRider = value;
		}

		/// <summary>
		/// Only Kp and Ki reach the frame, truncated to int: 512.9 is sent as 512.
		/// </summary>
		public void Set8960SpeedKp(float value)
		{
			speedKp = value;
		}

		public void Set8960SpeedKi(float value)
		{
			speedKi = value;
		}

		public void Set8960SpeedKd(float value)
		{
			speedKd = value;
		}

		public void Set8960TorqueKp(float value)
		{
			torqueKp = value;
		}

		public void Set8960TorqueKi(float value)
		{
			torqueKi = value;
		}

		public void Set8960TorqueKd(float value)
		{
			torqueKd = value;
		}
		public void Set8960PositiveTorqueCalib(int value)
		{
			positiveTorque = value;
		}

		public void Set8960NegativeTorqueCalib(int value)
		{
			negativeTorque = value;
		}
		/// <summary>
		/// Stores the four bytes and queues them at once with PoolAdding.Always.
		/// </summary>
		public void Set8960LanguageAndUnits(byte language, byte units, byte analogOutputN, byte control)
		{
			language8960 = language;
			units8960 = units;
            analogOutputN8960 = analogOutputN;            
			control8960 = control;

			Set8960LanguageAndUnits();
		}

        /// <summary>
        /// Gets the language, fundamental units and control settings of the Controller.
        /// </summary>
        /// <param name="language">Language setting.</param>
        /// <param name="units">Fundamental units setting.</param>
        /// <param name="nScale">N-scale setting.</param>
        /// <param name="control">Control setting.</param>
        public void Get8960LangAndUnits(ref byte language, ref byte units, ref byte nScale, ref byte control)
        {
            // With no receiver the ref arguments are left as the caller passed them.
            data8960Receiver?.Get8960LangAndUnits(ref language, ref units, ref nScale, ref control);
        }

        /// <summary>
        /// Returns false without touching the ref arguments when no receiver is set.
        /// </summary>
        public bool Get8960CalibrationState(ref Boolean calibrated, ref Boolean compensated, ref Boolean speedCalibrated)
        {
            Boolean ret = false;

            if (data8960Receiver != null)
            {
                ret = data8960Receiver.Get8960CalibrationState(ref calibrated, ref compensated, ref speedCalibrated);
            }

            return ret;
        }

        /// <summary>
        /// Does nothing when no receiver is set.
        /// </summary>
        public void SendCustomCmd()
        {
            if (data8960Receiver != null)
                data8960Receiver.SendCustomCmd();
        }

		/// <summary>
		/// Resets only the -dV/dt step. In source mode it also resends the solar lookup for the
		/// four solar variants.
		/// </summary>
		public void ResetValues()
		{
			dVdtStep = BraviBex8960.WithdVdt.Init;

			if (!loadSwitch)
			{
				if (_8960PowerSupplyType == (int)BraviBex8960.PowerSupplyType.SolarPanel
                    || _8960PowerSupplyType == (int)BraviBex8960.PowerSupplyType.SolarPanelWithShading
                    || (_8960PowerSupplyType == (int)BraviBex8960.PowerSupplyType.Emulators && _8960EmulatorTypePS == BraviBex8960.EmulatorTypePSEnum.SolarPanel)
                    || (_8960PowerSupplyType == (int)BraviBex8960.PowerSupplyType.Emulators && _8960EmulatorTypePS == BraviBex8960.EmulatorTypePSEnum.SolarPanelWithShading))
				{
					SetLookupSolarPanel();
				}
			}
        }

		/// <summary>
		/// Stores the start/stop command for the next frame. Then, only on Start in source mode, it
		/// puts the selected charger in Init with its window countdown; in load mode it resets the
		/// sweeps and starts or stops the feedback loop. It ends with Refresh8960, so the command
		/// goes out in the frame queued there.
		/// </summary>
		public void StartInFirmware(BraviBex8960.Power started)
		{
			_8960Power = started;
			if (!loadSwitch)    //Autonomous load is not concerned
			{
				if (started == BraviBex8960.Power.Start)
				{
					switch (_8960PowerSupplyType)
					{
						case (int)BraviBex8960.PowerSupplyType.BatteryChargers:
							switch (_8960BatteryType)
							{
								case BraviBex8960.BatteryTypeEnum.LeadAcid:
									switch (_8960ChargerTypeLeadAcid)
									{
										case BraviBex8960.ChargerTypeLeadAcidEnum.FloatLeadAcid:
											// Float lead-acid stays in Init for three closed
											// windows before moving to its steady float step.
											nbIteration = 3;
											floatStep = BraviBex8960.FloatLeadAcidState.Init;
											break;
										case BraviBex8960.ChargerTypeLeadAcidEnum.FastLeadAcid:
											// Fast lead-acid needs only one closed window in Init
											// before CalculParamFastLeadAcid moves to MaxCurrent.
											nbIteration = 1;
											flaStep = BraviBex8960.FastLeadAcidState.Init;
											break;
									}
									break;
								case BraviBex8960.BatteryTypeEnum.NiMH:
									switch (_8960ChargerTypeNiMH)
									{
										case BraviBex8960.ChargerTypeNiMHEnum.VoltageCutOff:
											nbIteration = 3;
											// The NiMH chargers restart the averaging window here,
											// so the first mean they see contains only samples
											// taken after the start.
											ResetMeanCalcul();
											cutOffStep = BraviBex8960.WithVoltageCutoff.Init;
											break;
										case BraviBex8960.ChargerTypeNiMHEnum.TimedCharge:
											nbIteration = 3;
											ResetMeanCalcul();
											timedChargeStep = BraviBex8960.TimedCharge.Init;
											break;
										case BraviBex8960.ChargerTypeNiMHEnum.WithdVdt:
											nbIteration = 3;
											ResetMeanCalcul();
											dVdtStep = BraviBex8960.WithdVdt.Init;
											break;
										case BraviBex8960.ChargerTypeNiMHEnum.WithdTdt:
											nbIteration = 3;
											ResetMeanCalcul();
											dTdtStep = BraviBex8960.WithdTdt.Init;
											break;
										case BraviBex8960.ChargerTypeNiMHEnum.ThreeStepCharge:
											nbIteration = 3;
											ResetMeanCalcul();
											threeStepChargeStep = BraviBex8960.ThreeStepCharge.Init;
											break;
									}
									break;
							}
							break;
						case (int)BraviBex8960.PowerSupplyType.FloatLeadAcid:
							nbIteration = 3;
							floatStep = BraviBex8960.FloatLeadAcidState.Init;
							break;
						case (int)BraviBex8960.PowerSupplyType.FastLeadAcid:
							nbIteration = 1;
							flaStep = BraviBex8960.FastLeadAcidState.Init;
							break;
						case (int)BraviBex8960.PowerSupplyType.VoltageCutOff:
							nbIteration = 3;
							ResetMeanCalcul();
							cutOffStep = BraviBex8960.WithVoltageCutoff.Init;
							break;
						case (int)BraviBex8960.PowerSupplyType.TimedCharge:
							nbIteration = 3;
							ResetMeanCalcul();
							timedChargeStep = BraviBex8960.TimedCharge.Init;
							break;
						case (int)BraviBex8960.PowerSupplyType.WithdVdt:
							nbIteration = 3;
							ResetMeanCalcul();
							dVdtStep = BraviBex8960.WithdVdt.Init;
							break;
						case (int)BraviBex8960.PowerSupplyType.WithdTdt:
							nbIteration = 3;
							ResetMeanCalcul();
							dTdtStep = BraviBex8960.WithdTdt.Init;
							break;
						case (int)BraviBex8960.PowerSupplyType.ThreeStepCharge:
							nbIteration = 3;
							ResetMeanCalcul();
							threeStepChargeStep = BraviBex8960.ThreeStepCharge.Init;
							break;
	                    case (int)BraviBex8960.PowerSupplyType.BatteryDischarger:
							// The discharger counts replies, not windows, so three ConvertData
							// calls end its Init.
							nbIterationForDischarger = 3;
							dischargeStep = BraviBex8960.DischargeStep.Init;
							break;
	                    case (int)BraviBex8960.PowerSupplyType.Discharger:
							nbIterationForDischarger = 3;
							dischargeStep = BraviBex8960.DischargeStep.Init;
							break;
	                    case (int)BraviBex8960.PowerSupplyType.Emulators:
	                        BraviBex8960.EmulatorTypePSEnum type = _8960EmulatorTypePS;
	                        switch (type)
	                        {
	                            case BraviBex8960.EmulatorTypePSEnum.SolarPanel:
	                            case BraviBex8960.EmulatorTypePSEnum.SolarPanelWithShading:
	                                UpdateTimerIrradiance();
	                                break;
	                        }
	                        break;
						case (int)BraviBex8960.PowerSupplyType.SolarPanel:
						case (int)BraviBex8960.PowerSupplyType.SolarPanelWithShading:
							UpdateTimerIrradiance();
							break;
	                }
				}
			}
			else
			{
                // Only hydraulic turbine and bicycle loads, direct or emulated, use the 50 ms
                // loop. Any load type not listed stops the timer.
                bool feedbackLoop = false;
				switch (_8960LoadType)
				{
					case (int)BraviBex8960.LoadType.SpeedSweep:
						speedSweepStep = SpeedSweep.Init;
						break;
					case (int)BraviBex8960.LoadType.TorqueSweep:
						torqueSweepStep = TorqueSweep.Init;
						break;
                    case (int)BraviBex8960.LoadType.Emulator:
                        BraviBex8960.EmulatorType emulatorType = _8960EmulatorType;
                        switch (emulatorType)
                        {
                            case BraviBex8960.EmulatorType.HydraulicTurbine:
                            case BraviBex8960.EmulatorType.Bicycle:
                                feedbackLoop = true;
                                break;
                            default:
                                //Don't do anything
                                break;
                        }
                        break;
                    case (int)BraviBex8960.LoadType.HydraulicTurbine:
                    case (int)BraviBex8960.LoadType.Bicycle:
                        feedbackLoop = true;
                        break;
                    default:
                        timerFirmwareLoop.Stop();
                        break;
                }
                if (feedbackLoop)
                {
                    if (started == BraviBex8960.Power.Start)
                    {
                        timerFirmwareLoop.Interval = 50;
                        timerFirmwareLoop.Start();
                    }
                    else
                    {
                        timerFirmwareLoop.Stop();
                    }
                }
            }
            Refresh8960();
        }

		/// <summary>
		/// Registers this controller with the receiver on each call. It computes the setpoints and
		/// queues a data request with IfNotAdded. In load mode it also runs one feedback iteration,
		/// so deltaT covers the time since whichever caller ran last.
		/// </summary>
		public void Refresh8960()
		{
            data8960Receiver?.Set8960Controller(this);

            if (!loadSwitch)
			{
                CalculSourceParameter();
                Ask8960data();
			}
			else
			{
				CalculLoadParameter();
				CalculForFeedbackLoop();
                Ask8960data();
			}
		}

		/// <summary>
		/// Registers this controller with the receiver, then queues a full settings frame.
		/// </summary>
		public void Init8960()
		{
            data8960Receiver?.Set8960Controller(this);

            SetInit8960();
		}

		/// <summary>
		/// Registers this controller with the receiver, then queues the one-byte switch request.
		/// </summary>
		public void Poll8960()
		{
			data8960Receiver?.Set8960Controller(this);
            Ask8960Switch();
		}

		/// <summary>
		/// Only stores the flag. Timers and lookup tables are not re-evaluated until a setter or
		/// StartInFirmware runs.
		/// </summary>
		public void SetLoadSwitch(bool value)
		{
			loadSwitch = value;
		}

		public bool GetLoadSwitch()
		{
			return loadSwitch;
		}

		/// <summary>
		/// Decodes one reply. data needs at least 27 bytes and realData at least 9 entries, and all
		/// multi-byte fields are big-endian. 4-byte float fields are assembled into an int and
		/// reinterpreted as IEEE 754 bits, so bytes 41 20 00 00 give 10.0.
		/// </summary>
		public unsafe void ConvertData(byte[] data, float[] realData)
		{
			//Control mode
			realData[0] = data[0];

			int tmpValue;
			unsafe
			{
				if (loadSwitch)
				{
					// Load mode: bytes 3 and 4 hold a signed speed multiplied by pulleyRatio (0x00
					// 0x64 at 2:1 gives 200), and bytes 5 to 8 hold a float torque divided by it.
					realData[1] = ((short)(data[3] * 256 + data[4]) * pulleyRatio);

					tmpValue = data[5] * 16777216 + data[6] * 65536 + data[7] * 256 + data[8];
					realData[2] = (*(float*)&tmpValue / pulleyRatio);
				}
				else
				{
					tmpValue = data[1] * 16777216 + data[2] * 65536 + data[3] * 256 + data[4];
					realData[1] = (*(float*)&tmpValue);

					tmpValue = data[5] * 16777216 + data[6] * 65536 + data[7] * 256 + data[8];
					realData[2] = (*(float*)&tmpValue);
				}
			}
			
			
			// Bytes 9 and 10 are read as unsigned 16-bit. The same value, divided by 16, indexes
			// the thermistor table further down.
			realData[3] = data[9] * 256 + data[10];          //Frequency
			realData[4] = data[11];                          //Offset
			realData[5] = (data[12] * 256 + data[13]);       //Temperature
			// Any non-zero byte 14 reads as 1.
			realData[6] = data[14] == 0 ? 0f : 1f;       //Overheat

            // Irradiance
			if (loadSwitch)
			{
                // Speed-controlled loads send a signed 16-bit value in bytes 20 and 21; all other
                // cases send a float in bytes 18 to 21.
                switch (_8960LoadType)
				{
					case (int)BraviBex8960.LoadType.Speed:
					case (int)BraviBex8960.LoadType.PrimeMoverCW:
					case (int)BraviBex8960.LoadType.PrimeMoverCCW:
					case (int)BraviBex8960.LoadType.CSPrimeMoverCW:
					case (int)BraviBex8960.LoadType.CSPrimeMoverCCW:
					case (int)BraviBex8960.LoadType.Speed4Quad:
						realData[7] = (short)(data[20] * 256 + data[21]);
						break;
					default:
						tmpValue = data[18] * 16777216 + data[19] * 65536 + data[20] * 256 + data[21];
						realData[7] = *(float*)&tmpValue;
						break;
				}
			}
			else
			{
				tmpValue = data[18] * 16777216 + data[19] * 65536 + data[20] * 256 + data[21];
				realData[7] = *(float*)&tmpValue;
			}

			//Lithium-Ion Step
			realData[8] = data[26];
			// Byte 26 is kept both as a number in realData[8] and as the step returned by
			// Get8960LithiumIonStep.
			lithiumIonStep = (BraviBex8960.LithiumIonStep)(int)realData[8];

			//Wind Turbine
			if (loadSwitch)
			{
				bool isWindTurbine = false;
				bool isHydraulicTurbine = false;
				bool isEngine = false;
                bool isBicycle = false;
                switch (_8960LoadType)
				{
					case (int)BraviBex8960.LoadType.Emulator:
						switch (_8960EmulatorType)
						{
							case BraviBex8960.EmulatorType.WindTurbine:
								isWindTurbine = true;
								break;
							case BraviBex8960.EmulatorType.HydraulicTurbine:
								isHydraulicTurbine = true;
								break;
							case BraviBex8960.EmulatorType.Engine:
								isEngine = true;
								break;
							case BraviBex8960.EmulatorType.Bicycle:
								isBicycle = true;
								break;
						}
						break;
					case (int)BraviBex8960.LoadType.WindTurbine:
						isWindTurbine = true;
						break;
					case (int)BraviBex8960.LoadType.HydraulicTurbine:
						isHydraulicTurbine = true;
						break;
					case (int)BraviBex8960.LoadType.Engine:
						isEngine = true;
						break;
					case (int)BraviBex8960.LoadType.Bicycle:
						isBicycle = true;
						break;
				}

				if (isHydraulicTurbine || isBicycle)
				{
					// Signed speed and generator torque in thousandths: 0x01 0xF4 gives tGen 0.5.
					// These feed CalculTorqueFromSpeed and CalculNewSpeed.
					instantSpeed = (short)(data[22] * 256 + data[23]);
					tGen = (short)(data[24] * 256 + data[25]) / 1000f;
				}

				if (isWindTurbine && wtType == BraviBex8960.WindTurbineType.Typical4 && wtAutoPitch == BraviBex8960.WindTurbineAutoPitchEnum.On)
				{
					// Pitch in tenths: 0x00 0x2D gives 4.5.
					wtPitch = ((short)(data[22] * 256 + data[23]) / 10f);
				}

				// In AutoBoundless mode, the device value in bytes 20 and 21 (or 18 to 21 for the
				// engine) replaces the stored setting and realData[7].
				if (_8960ControlMode == (int)BraviBex8960.ControlMode.AutoBoundless)
				{
					if (isWindTurbine)
					{
						wtWindSpeed = (short)(data[20] * 256 + data[21]) / 10f;
						realData[7] = wtWindSpeed;

					}

					if (isHydraulicTurbine)
					{
						// Maps a raw 0 to 4095 onto ±htVaneSpeedMax. With a maximum of 10, raw 0
						// gives -10, raw 4095 gives 10, and raw 2047.5 would give 0.
						htVaneSpeed = (short)(data[20] * 256 + data[21]) / 4095f * (2 * htVaneSpeedMax) - htVaneSpeedMax;
						realData[7] = htVaneSpeed;
					}

					if (isEngine)
					{
						// The fuel rack position arrives in tenths: 1000 gives 100.
						enFuelRackPosition = (long)(data[18] * 16777216 + data[19] * 65536 + data[20] * 256 + data[21]) / 10f;
						realData[7] = enFuelRackPosition;
					}
				}
			}
			else if (_8960ControlMode == (int)BraviBex8960.ControlMode.AutoBoundless)
			{
				// The raw value is divided by 2047 and multiplied by 1000, so 2047 gives 1000 and
				// 1023 gives about 499.8. The stored setting is refreshed only when it differs by
				// more than 1, which avoids rebuilding the tables on every reply.
				switch (_8960PowerSupplyType)
				{
					case (int)BraviBex8960.PowerSupplyType.SolarPanel:
					case (int)BraviBex8960.PowerSupplyType.SolarPanelWithShading:
					case (int)BraviBex8960.PowerSupplyType.Emulators:
						//Convert value
						float vSpeIrradiance = (((short)(data[20] * 256 + data[21]) / 2047f) * 1000) + 0;

						//Update our value
						realData[7] = vSpeIrradiance;

						//If there is no connection between our value and device value, update it
						if ((vSpeIrradiance > speIrradiance * 1000 + 1) || (vSpeIrradiance < speIrradiance * 1000 - 1))
						{
							// This rebuilds vpv/ipv and, since this branch runs only in source
							// mode, also queues the new lookup.
							Set8960SpeIrradiance((int)vSpeIrradiance);
						}
						break;
					default:
						//Don't do anything
						break;
				}
			}

			lastTemperature = liveTemperature;

			if (loadSwitch)
			{
				liveSpeed = realData[1];
				liveTorque = realData[2];
			}
			else
			{
				liveVoltage = realData[1];
				liveCurrent = realData[2];
			}
			// 16 raw counts per table row, capped at row 255: 4095 gives row 255 and 4096 gives
			// 256, which is capped to 255.
			int indice = (int)(realData[3] / 16);
            if (indice > 255)
            {
                indice = 255;
            }

            if (_8960ThermistorType == BraviBex8960.ThermistorType.T1)
            {
                // The table entries are in sixteenths of a degree, hence the division by 16.
                liveTemperature = BraviBex8960.lutT1[indice] / 16f;
            }
            else
            {
                liveTemperature = BraviBex8960.lutT2[indice] / 16f;
            }

			// Closes a window. The means divide by the weighted count, nbIteration counts down,
			// and both the A4 -dV/dt check and the discharger cut-off are armed. The reply that
			// finds the count at 180 or more is not added to either window.
			if (iterationForMean >= NB_ITERATION_FOR_MEAN)
			{
				lastMeanTemperature = meanTemperature;
                readyToCheckNimhChargerdV = true;
                meanVoltage = sumVoltage / iterationForMean;
                meanCurrent = sumCurrent / iterationForMean;
				meanTemperature = sumTemperature / iterationForMean;
                ResetMeanCalcul();
				nbIteration--;
				dischargerMeanReady = true;

				meanInitTime = meanNewTime;
				meanNewTime = DateTime.Now.Ticks;
				// Tick difference divided by 10000 (integer division on long) gives milliseconds,
				// then by 1000 gives seconds: 305000000 ticks give 30.5.
				meanDelay = (meanNewTime - meanInitTime) / 10000;
				meanDelay /= 1000;
			}
			else
			{
                // Each sample gets a weight that sets how many replies fill a window: 10 gives 18
                // replies, 45 gives 4, 36 gives 5, 5 gives 36 and 1 gives 180. When every sample
                // in a window has the same weight, the mean is the plain mean. The A4 conditions
                // are tested before the other hardware cases.
                if (data8960Receiver != null && data8960Receiver.FormFactor == BraviBexGlobal.FormFactor.A4 && !loadSwitch && _8960PowerSupplyType == (int)BraviBex8960.PowerSupplyType.FastLeadAcid && (flaStep == BraviBex8960.FastLeadAcidState.Init || flaStep == BraviBex8960.FastLeadAcidState.MaxCurrent))
				{
					sumVoltage += liveVoltage * 10;
					sumCurrent += liveCurrent * 10;
					sumTemperature += liveTemperature * 10;
					iterationForMean += 10;
				}
                else if (data8960Receiver != null && data8960Receiver.FormFactor == BraviBexGlobal.FormFactor.A4 && !loadSwitch && _8960PowerSupplyType == (int)BraviBex8960.PowerSupplyType.FastLeadAcid)
				{
					sumVoltage += liveVoltage * 45;
					sumCurrent += liveCurrent * 45;
					sumTemperature += liveTemperature * 45;
					iterationForMean += 45;
				}
                else if (data8960Receiver != null && data8960Receiver.FormFactor == BraviBexGlobal.FormFactor.A4 && !loadSwitch && _8960PowerSupplyType == (int)BraviBex8960.PowerSupplyType.Discharger)
				{
					sumVoltage += liveVoltage * 36;
					sumCurrent += liveCurrent * 36;
					sumTemperature += liveTemperature * 36;
					iterationForMean += 36;
				}
                else if (data8960Receiver != null && data8960Receiver.FormFactor == BraviBexGlobal.FormFactor.A4 && !loadSwitch && _8960PowerSupplyType == (int)BraviBex8960.PowerSupplyType.WithdVdt)
				{
					sumVoltage += liveVoltage * 5;
					sumCurrent += liveCurrent * 5;
					sumTemperature += liveTemperature * 5;
					iterationForMean += 5;
				}
                else if (data8960Receiver != null && data8960Receiver.FormFactor == BraviBexGlobal.FormFactor.A4)
				{
					sumVoltage += liveVoltage;
                    // Both arrays hold 181 entries. At weight 1, no more than 180 samples are
                    // stored before ResetMeanCalcul sets cntLiveVoltage back to 0.
                    arrayLiveVoltage[cntLiveVoltage] = liveVoltage;
                    arrayLiveCurrent[cntLiveVoltage++] = liveCurrent;
					sumCurrent += liveCurrent;
					sumTemperature += liveTemperature;
					iterationForMean += 1;
				}
				else if (!loadSwitch && _8960PowerSupplyType == (int)BraviBex8960.PowerSupplyType.FastLeadAcid && flaStep == BraviBex8960.FastLeadAcidState.Init)
				{
					sumVoltage += liveVoltage * 5;
					sumCurrent += liveCurrent * 5;
					sumTemperature += liveTemperature * 5;
					iterationForMean += 5;
				}
				else if (!loadSwitch && _8960PowerSupplyType == (int)BraviBex8960.PowerSupplyType.Discharger)
				{
					sumVoltage += liveVoltage * 36;
					sumCurrent += liveCurrent * 36;
					sumTemperature += liveTemperature * 36;
					iterationForMean += 36;
				}
				else
				{
					sumVoltage += liveVoltage;
					sumCurrent += liveCurrent;
					sumTemperature += liveTemperature;
					iterationForMean += 1;
				}
			}
			// Counts every reply, unlike nbIteration, which only changes when a window closes.
			nbIterationForDischarger--;
		}

		/// <summary>
		/// Sets the three results to -1, so callers can tell when ConvertValuesForInertia has
		/// filled them. The length of 8 matches the eight reply bytes that method reads.
		/// </summary>
		public bool Ask8960SpeedsForInertia()
		{
			speedForAutoCalib = -1;
			timeForAutoCalib = -1;
			currentForAutoCalib = -1;
			
			BraviBexCommand cmd = new BraviBexCommand();
			cmd.name = BraviBexGlobal.Commands.Ask8960SpeedsForInertia;
			cmd.command = new byte[1];
			cmd.command[0] = 0x19;
			cmd.length = 8;
			cmd.module = BraviBexGlobal.Module.Module8960;
			return data8960Receiver.AddCommand8960(cmd, BraviBexGlobal.PoolAdding.IfNotAdded);
		}

		/// <summary>
		/// Sets the factor to -1 until ConvertValuesForkVrmp fills it from the 2-byte reply.
		/// </summary>
		public bool Ask8960kVrpm()
		{
			kVrpmForAutoCalib = -1;

			BraviBexCommand cmd = new BraviBexCommand();
			cmd.name = BraviBexGlobal.Commands.Ask8960kVrpm;
			cmd.command = new byte[1];
			cmd.command[0] = 0x21;
			cmd.length = 2;
			cmd.module = BraviBexGlobal.Module.Module8960;
			return data8960Receiver.AddCommand8960(cmd, BraviBexGlobal.PoolAdding.IfNotAdded);
		}

		public bool Write8960kVrpmInFlash()
		{
			BraviBexCommand cmd = new BraviBexCommand();
			cmd.name = BraviBexGlobal.Commands.Write8960kVrpm;
			cmd.command = new byte[1];
			cmd.command[0] = 0x1F;
			cmd.length = 0;
			cmd.module = BraviBexGlobal.Module.Module8960;
			return data8960Receiver.AddCommand8960(cmd, BraviBexGlobal.PoolAdding.IfNotAdded);
		}

		public float Get8960kVrpmFactor()
		{
			return kVrpmForAutoCalib;
		}

		/// <summary>
		/// Frame: opcode 0x0E, then the positive and negative calibration values as big-endian
		/// 16-bit. Only the low 16 bits are sent, so 300 becomes 0x01 0x2C.
		/// </summary>
		public bool FlashTorqueValues()
		{
			int val;
			byte[] tmpVect = new byte[5]; ;
			val = positiveTorque;
			tmpVect[1] = (byte)((val & 0xFF00) >> 8);
			tmpVect[2] = (byte)(val & 0xFF);

			val = negativeTorque;
			tmpVect[3] = (byte)((val & 0xFF00) >> 8);
			tmpVect[4] = (byte)(val & 0xFF);

			BraviBexCommand cmd = new BraviBexCommand();
			cmd.name = BraviBexGlobal.Commands.FlashTorqueValues;
			cmd.command = tmpVect;
			cmd.command[0] = 0x0E;
			cmd.length = 4;
			cmd.module = BraviBexGlobal.Module.Module8960;
			return data8960Receiver.AddCommand8960(cmd, BraviBexGlobal.PoolAdding.IfNotAdded);
		}

		/// <summary>
		/// Speed is unsigned 16-bit and time is 32-bit. The current bytes are swapped before
		/// BitConverter.ToInt16, so on a little-endian machine data[6] is the high byte of a signed
		/// value.
		/// </summary>
		public void ConvertValuesForInertia(byte[] data) 
		{
			speedForAutoCalib = (data[0] * 256 + data[1]);
			timeForAutoCalib = (data[2] * 16777216 + data[3] * 65536 + data[4] * 256 + data[5]);
			currentForAutoCalib = BitConverter.ToInt16(new byte[2] { data[7], data[6] }, 0);
		}

		/// <summary>
		/// Fixed-point with 4096 as one: raw 2048 gives 0.5.
		/// </summary>
		public void ConvertValuesForkVrmp(byte[] data)
		{
			float dataFloat = -1;
			dataFloat = (data[0] * 256 + data[1]);
			kVrpmForAutoCalib = dataFloat / 4096;
		}

		public float Get8960SpeedForAutoCalib()
		{
			return (speedForAutoCalib);
		}

		public float Get8960TimeForAutoCalib()
		{
			return (timeForAutoCalib);
		}

		public float Get8960CurrentForAutoCalib()
		{
			return (currentForAutoCalib);
		}

		public BraviBex8960.ChargeStep Get8960ChargerStep()
		{
			return (chargeStep);
		}

		public BraviBex8960.LithiumIonStep Get8960LithiumIonStep()
		{
			return (lithiumIonStep);
		}

		public double Get8960BatteryTimeElapsed()
		{
			return timeElapsed;
		}

		public BraviBex8960.StopParameter Get8960StopParameter()
		{
			return (stopParameter);
		}

		/// <summary>
		/// true does not set reconnected itself; it starts the 20 s timer that does. false clears
		/// the flag at once, which holds every threshold transition that requires it.
		/// </summary>
		public void SetReconnectedState(bool stateReconnected)
		{
			if (stateReconnected)
			{
				timerDeconnection.Start();
			}
			else
			{
				reconnected = false;
			}
		}

		/// <summary>
		/// Queues a full Build8960Cmd frame, which also sends and clears any pending start/stop
		/// command.
		/// </summary>
		public bool SetInit8960()
		{
			BraviBexCommand cmd = Get8960CmdInit();
			return data8960Receiver.AddCommand8960(cmd, BraviBexGlobal.PoolAdding.IfNotAdded);
		}

		public bool Set8960LanguageAndUnits()
		{
			BraviBexCommand cmd = new BraviBexCommand();
			cmd.name = BraviBexGlobal.Commands.Set8960LanguageAndUnits;
			cmd.command = new byte[5];
			cmd.command[0] = 0x01;

			cmd.command[1] = language8960;
			cmd.command[2] = units8960;
			cmd.command[3] = analogOutputN8960;
			cmd.command[4] = control8960;
			cmd.length = 0;
            cmd.module = BraviBexGlobal.Module.Module8960;
            return data8960Receiver.AddCommand8960(cmd, BraviBexGlobal.PoolAdding.Always);
		}

		/// <summary>
		/// Requires exactly 1024 entries, otherwise it throws. Each entry keeps only its low 16
		/// bits, packed big-endian, so 0x12345 becomes 0x23 0x45. The buffer is stored for later
		/// resends and queued at once.
		/// </summary>
		public bool Set8960FrictionLookup(int[] table, bool ccw)
		{
			if (table.Length != LOOKUP_FRICTION_8960_SIZE)
			{
				throw (new Exception("Friction table sizes differ!"));
			}

			int tmpInt;
			byte[] tmpArray = new byte[2 * LOOKUP_FRICTION_8960_SIZE];
			for (int i = 0; i < LOOKUP_FRICTION_8960_SIZE; i++)
			{
				tmpInt = table[i];

				tmpArray[i * 2] = (byte)((tmpInt & 0xFF00) >> 8);
				tmpArray[i * 2 + 1] = (byte)(tmpInt & 0xFF);
			}

			if(ccw)
			{
				lookupFrictionCCW = tmpArray;
				return SendFrictionTableCCW();
			}
			else
			{ 
				lookupFriction = tmpArray;
				return SendFrictionTable();
			}
		}

		/// <summary>
		/// Both directions use the SetFrictionLookup8960 command name. They differ only in the
		/// stored buffer that is sent.
		/// </summary>
		public bool SendFrictionTable()
		{
			BraviBexCommand cmd = new BraviBexCommand();
			cmd.name = BraviBexGlobal.Commands.SetFrictionLookup8960;
			cmd.command = lookupFriction;
			cmd.length = 0;
			cmd.module = BraviBexGlobal.Module.Module8960;
			return data8960Receiver.AddCommand8960(cmd, BraviBexGlobal.PoolAdding.Always);
		}

		public bool SendFrictionTableCCW()
		{
			BraviBexCommand cmd = new BraviBexCommand();
			cmd.name = BraviBexGlobal.Commands.SetFrictionLookup8960;
			cmd.command = lookupFrictionCCW;
			cmd.length = 0;
			cmd.module = BraviBexGlobal.Module.Module8960;
			return data8960Receiver.AddCommand8960(cmd, BraviBexGlobal.PoolAdding.Always);
		}

		/// <summary>
		/// These calibration and control requests are single-opcode frames queued with
		/// PoolAdding.Always, so repeated calls queue repeated commands.
		/// </summary>
		public bool Set8960FrictionCalibrationMode()
		{
			BraviBexCommand cmd = new BraviBexCommand();
			cmd.name = BraviBexGlobal.Commands.SetFrictionCompensationMode;
			cmd.command = new byte[1];
			cmd.command[0] = 0x04;
			cmd.length = 0;
			cmd.module = BraviBexGlobal.Module.Module8960;
			return data8960Receiver.AddCommand8960(cmd, BraviBexGlobal.PoolAdding.Always);
		}

		public bool Set8960CancelFrictionCalibrationMode()
		{
			BraviBexCommand cmd = new BraviBexCommand();
			cmd.name = BraviBexGlobal.Commands.SetCancelFrictionCompensationMode;
			cmd.command = new byte[1];
			cmd.command[0] = 0x0E;
			cmd.length = 0;
			cmd.module = BraviBexGlobal.Module.Module8960;
			return data8960Receiver.AddCommand8960(cmd, BraviBexGlobal.PoolAdding.Always);
		}

		public bool Set8960CopyDefaultFriction()
		{
			BraviBexCommand cmd = new BraviBexCommand();
			cmd.name = BraviBexGlobal.Commands.SetCopyDefaultFriction;
			cmd.command = new byte[1];
			cmd.command[0] = 0x05;
			cmd.length = 0;
			cmd.module = BraviBexGlobal.Module.Module8960;
			return data8960Receiver.AddCommand8960(cmd, BraviBexGlobal.PoolAdding.Always);
		}

		public bool Set8960StartCalibration()
		{
			BraviBexCommand cmd = new BraviBexCommand();
			cmd.name = BraviBexGlobal.Commands.SetInertiaCalibrationMode;
			cmd.command = new byte[1];
			cmd.command[0] = 0x0F;
			cmd.length = 0;
			cmd.module = BraviBexGlobal.Module.Module8960;
			return data8960Receiver.AddCommand8960(cmd, BraviBexGlobal.PoolAdding.Always);
		}

		public bool Set8960StartkVrpmCalibration()
		{
			BraviBexCommand cmd = new BraviBexCommand();
			cmd.name = BraviBexGlobal.Commands.SetkVrpmCalibrationMode;
			cmd.command = new byte[1];
			cmd.command[0] = 0x16;
			cmd.length = 0;
			cmd.module = BraviBexGlobal.Module.Module8960;
			return data8960Receiver.AddCommand8960(cmd, BraviBexGlobal.PoolAdding.Always);
		}

		public bool Set8960StopCalibration()
		{
			BraviBexCommand cmd = new BraviBexCommand();
			cmd.name = BraviBexGlobal.Commands.SetCancelInertiaCalibrationMode;
			cmd.command = new byte[1];
			cmd.command[0] = 0x10;
			cmd.length = 0;
			cmd.module = BraviBexGlobal.Module.Module8960;
			return data8960Receiver.AddCommand8960(cmd, BraviBexGlobal.PoolAdding.Always);
		}
		public bool Set8960StopSpeedCalibration()
		{
			BraviBexCommand cmd = new BraviBexCommand();
			cmd.name = BraviBexGlobal.Commands.SetCancelkVrpmCalibrationMode;
			cmd.command = new byte[1];
			cmd.command[0] = 0x17;
			cmd.length = 0;
			cmd.module = BraviBexGlobal.Module.Module8960;
			return data8960Receiver.AddCommand8960(cmd, BraviBexGlobal.PoolAdding.Always);
		}

		public bool Start8960()
		{
			BraviBexCommand cmd = new BraviBexCommand();
			cmd.name = BraviBexGlobal.Commands.Start8960;
			cmd.command = new byte[1];
			cmd.command[0] = 0x06;
			cmd.length = 0;
			cmd.module = BraviBexGlobal.Module.Module8960;
			return data8960Receiver.AddCommand8960(cmd, BraviBexGlobal.PoolAdding.Always);

		}

		public bool Close8960()
		{
			BraviBexCommand cmd = Get8960CmdClose();
			return data8960Receiver.AddCommand8960(cmd, BraviBexGlobal.PoolAdding.Always);
		}

		public bool Set8960OverwriteFrictionLUT()
		{
			BraviBexCommand cmd = new BraviBexCommand();
			cmd.name = BraviBexGlobal.Commands.OverwriteFrictionLUT;
			cmd.command = new byte[1];
			cmd.command[0] = 0x08;
			cmd.length = 0;
			cmd.module = BraviBexGlobal.Module.Module8960;
			return data8960Receiver.AddCommand8960(cmd, BraviBexGlobal.PoolAdding.Always);
		}
		public float VanePosition
		{
			get { return instantVanePosition; }
		}

        #endregion

        #region Command methods
        /// <summary>
        /// Building the frame also consumes the one-shot _8960Power, so a pending Start or Stop
        /// goes out in this command.
        /// </summary>
        public BraviBexCommand Get8960CmdInit()
		{
			BraviBexCommand cmd = new BraviBexCommand();
			byte[] command = Build8960Cmd();

			cmd.name = BraviBexGlobal.Commands.SetInit8960;
			cmd.command = command;
			cmd.length = 0;
			cmd.module = BraviBexGlobal.Module.Module8960;
			return cmd;

		}

		public BraviBexCommand Get8960CmdSwitch()
		{
			BraviBexCommand cmd = new BraviBexCommand();
			cmd.name = BraviBexGlobal.Commands.Ask8960Switch;
			cmd.command = new byte[1];
			cmd.command[0] = 0x0D;
			cmd.length = 28;
			cmd.module = BraviBexGlobal.Module.Module8960;
			return cmd;
		}

		public BraviBexCommand Get8960CmdClose()
		{
			BraviBexCommand cmd = new BraviBexCommand();
			cmd.name = BraviBexGlobal.Commands.Close8960;
			cmd.command = new byte[1];
			cmd.command[0] = 0x07;
			cmd.length = 0;
			cmd.module = BraviBexGlobal.Module.Module8960;
			return cmd;

		}

		/// <summary>
		/// Like Get8960CmdInit, this builds the full settings frame and therefore clears the
		/// pending start/stop command.
		/// </summary>
		public BraviBexCommand Get8960CmdAskData()
		{
			byte[] command = Build8960Cmd();

            BraviBexCommand cmd = new BraviBexCommand();
            cmd.name = BraviBexGlobal.Commands.Ask8960Data;
            cmd.command = command;
            cmd.length = 28;
            cmd.module = BraviBexGlobal.Module.Module8960;

			return cmd;
		}
		#endregion

		#region Parameter algorythm
		/// <summary>
		/// Fills voltage, current, frequency, offset and parameterType for Build8960Cmd. Voltage
		/// modes pair the setpoint with CURRENT_LIMIT, and current modes pair it with
		/// VOLTAGE_LIMIT. Chargers and dischargers run their state machines. Lithium-ion and solar
		/// modes set nothing beyond parameterType, because Build8960Cmd or the lookup tables carry
		/// their data.
		/// </summary>
		public void CalculSourceParameter()
		{
            int powerSupply = _8960PowerSupplyType;
            switch (powerSupply)
			{
                case (int)BraviBex8960.PowerSupplyType.DCVoltageSource:
					switch (_8960Polarity)
					{
						case BraviBex8960.PolarityEnum.Bipolar:
							parameterType = ParameterType.Voltage;
							voltage = voltageValue;
							current = CURRENT_LIMIT;
							frequency = 0;
							offset = 0;
							break;
						case BraviBex8960.PolarityEnum.Negative:
							parameterType = ParameterType.Voltage;
							voltage = voltageNegValue;
							current = CURRENT_LIMIT;
							frequency = 0;
							offset = 0;
							break;
						case BraviBex8960.PolarityEnum.Positive:
							parameterType = ParameterType.Voltage;
							voltage = voltagePlusValue;
							current = CURRENT_LIMIT;
							frequency = 0;
							offset = 0;
							break;
					}

					break;
				case (int)BraviBex8960.PowerSupplyType.Voltage:
					parameterType = ParameterType.Voltage;
					voltage = voltageValue;
					current = CURRENT_LIMIT;
					frequency = 0;
					offset = 0;
					break;
				case (int)BraviBex8960.PowerSupplyType.VoltagePlus:
					parameterType = ParameterType.Voltage;
					voltage = voltagePlusValue;
					current = CURRENT_LIMIT;
					frequency = 0;
					offset = 0;
					break;
				case (int)BraviBex8960.PowerSupplyType.VoltageNeg:
					parameterType = ParameterType.Voltage;
					voltage = voltageNegValue;
					current = CURRENT_LIMIT;
					frequency = 0;
					offset = 0;
					break;
                case (int)BraviBex8960.PowerSupplyType.ACPowerSource:
					parameterType = ParameterType.ACVoltage;
					voltage = acSourceVoltageValue;
					current = CURRENT_LIMIT;
					frequency = acSourceFrequencyValue;
					offset = acSourceOffsetValue;
					break;
                case (int)BraviBex8960.PowerSupplyType.ACPowerSource50Hz:
					parameterType = ParameterType.ACVoltage;
					voltage = ac50VoltageValue;
					current = CURRENT_LIMIT;
                    frequency = 50;
					offset = 0;
					break;
                case (int)BraviBex8960.PowerSupplyType.ACPowerSource60Hz:
					parameterType = ParameterType.ACVoltage;
					voltage = ac60VoltageValue;
					current = CURRENT_LIMIT;
					// The 60 Hz source gets its frequency from VOLTAGE_LIMIT_LOW, whose value is
					// 60.
					frequency = VOLTAGE_LIMIT_LOW;
					offset = 0;
					break;
                case (int)BraviBex8960.PowerSupplyType.DCFixed200V:
					parameterType = ParameterType.Voltage;
					// This fixed setpoint is assigned directly and bypasses the ±150 clamp of the
					// voltage setters.
					voltage = 200;
					current = CURRENT_LIMIT;
					frequency = 0;
					offset = 0;
					break;

				case (int)BraviBex8960.PowerSupplyType.DCCurrentSource:
					switch (_8960Polarity)
					{
						case BraviBex8960.PolarityEnum.Bipolar:
							parameterType = ParameterType.Current;
							voltage = VOLTAGE_LIMIT;
							current = currentValue;
							frequency = 0;
							offset = 0;
							break;
						case BraviBex8960.PolarityEnum.Negative:
							parameterType = ParameterType.Current;
							voltage = VOLTAGE_LIMIT;
							current = currentNegValue;
							frequency = 0;
							offset = 0;
							break;
						case BraviBex8960.PolarityEnum.Positive:
							parameterType = ParameterType.Current;
							voltage = VOLTAGE_LIMIT;
							current = currentPlusValue;
							frequency = 0;
							offset = 0;
							break;
					}
					break;
				case (int)BraviBex8960.PowerSupplyType.Current:
					parameterType = ParameterType.Current;
					voltage = VOLTAGE_LIMIT;
					current = currentValue;
					frequency = 0;
					offset = 0;
					break;
				case (int)BraviBex8960.PowerSupplyType.CurrentPlus:
					parameterType = ParameterType.Current;
					voltage = VOLTAGE_LIMIT;
					current = currentPlusValue;
					frequency = 0;
					offset = 0;
					break;
				case (int)BraviBex8960.PowerSupplyType.CurrentNeg:
					parameterType = ParameterType.Current;
					voltage = VOLTAGE_LIMIT;
					current = currentNegValue;
					frequency = 0;
					offset = 0;
					break;
                case (int)BraviBex8960.PowerSupplyType.BatteryChargers:
					switch (_8960BatteryType)
					{
						case BraviBex8960.BatteryTypeEnum.LeadAcid:
							switch (_8960ChargerTypeLeadAcid)
							{
								case BraviBex8960.ChargerTypeLeadAcidEnum.FloatLeadAcid:
									CalculParamFloatLeadAcid();
									break;
								case BraviBex8960.ChargerTypeLeadAcidEnum.FastLeadAcid:
									CalculParamFastLeadAcid();
									break;
							}
							break;
						case BraviBex8960.BatteryTypeEnum.NiMH:
							switch (_8960ChargerTypeNiMH)
							{
								case BraviBex8960.ChargerTypeNiMHEnum.VoltageCutOff:
									CalculParamVoltageCutoff();
									break;
								case BraviBex8960.ChargerTypeNiMHEnum.TimedCharge:
									CalculParamTimedCharge();
									break;
								case BraviBex8960.ChargerTypeNiMHEnum.WithdVdt:
									CalculParamWithdVdt();
									break;
								case BraviBex8960.ChargerTypeNiMHEnum.WithdTdt:
									CalculParamWithdTdt();
									break;
								case BraviBex8960.ChargerTypeNiMHEnum.ThreeStepCharge:
									CalculParamThreeStepCharge();
									break;
							}
							break;
						case BraviBex8960.BatteryTypeEnum.LithiumIon:
							break;
					}
					break;
                case (int)BraviBex8960.PowerSupplyType.FloatLeadAcid:
					CalculParamFloatLeadAcid();
					break;
                case (int)BraviBex8960.PowerSupplyType.FastLeadAcid:
					CalculParamFastLeadAcid();
					break;
                case (int)BraviBex8960.PowerSupplyType.VoltageCutOff:
					CalculParamVoltageCutoff();
					break;
                case (int)BraviBex8960.PowerSupplyType.TimedCharge:
					CalculParamTimedCharge();
					break;
                case (int)BraviBex8960.PowerSupplyType.WithdVdt:
					CalculParamWithdVdt();
					break;
                case (int)BraviBex8960.PowerSupplyType.WithdTdt:
					CalculParamWithdTdt();
					break;
                case (int)BraviBex8960.PowerSupplyType.ThreeStepCharge:
					CalculParamThreeStepCharge();
					break;
                case (int)BraviBex8960.PowerSupplyType.BatteryDischarger:
                    CalculParamDischarger();
					break;
                case (int)BraviBex8960.PowerSupplyType.Discharger:
                    CalculParamDischarger();
                    break;
                case (int)BraviBex8960.PowerSupplyType.Emulators:
                    BraviBex8960.EmulatorTypePSEnum type = _8960EmulatorTypePS;
                    switch (type)
                    {
                        case BraviBex8960.EmulatorTypePSEnum.SolarPanel:
                        case BraviBex8960.EmulatorTypePSEnum.SolarPanelWithShading:
                            parameterType = ParameterType.SolarPanel;
                            break;
                    }
                    break;
                case (int)BraviBex8960.PowerSupplyType.SolarPanel:
                case (int)BraviBex8960.PowerSupplyType.SolarPanelWithShading:
					parameterType = ParameterType.SolarPanel;
					break;
			}
		}

        /// <summary>
        /// Unlike the other charger methods, this does not check powerBtnState. It holds
        /// floFloatVoltage through Init and then stays in FloatVoltage.
        /// </summary>
        private void CalculParamFloatLeadAcid()
		{
			switch (floatStep)
			{
				case BraviBex8960.FloatLeadAcidState.Init:
					parameterType = ParameterType.Voltage;
					chargeStep = BraviBex8960.ChargeStep.Init;
					voltage = floFloatVoltage;
					current = CURRENT_LIMIT;
					if (nbIteration <= 0)
					{
						floatStep = BraviBex8960.FloatLeadAcidState.FloatVoltage;
					}
					break;
				case BraviBex8960.FloatLeadAcidState.FloatVoltage:
					parameterType = ParameterType.Voltage;
					chargeStep = BraviBex8960.ChargeStep.FloatVoltage;
					voltage = floFloatVoltage;
					current = CURRENT_LIMIT;
					break;
			}
			frequency = 0;
			offset = 0;
		}

        /// <summary>
        /// Fast lead-acid: constant current until the mean voltage reaches the gassing voltage,
        /// then constant voltage until the mean current falls to flaCCurrent, then float voltage.
        /// While stopped, it parks the setpoints without moving the step.
        /// </summary>
        private void CalculParamFastLeadAcid()
		{
			if (powerBtnState == BraviBex8960.Power.Start)
			{

				// A live current below -0.5 on any started call forces StopError before the switch
				// runs, so the error branch is handled in the same call.
				if (liveCurrent < -0.5f)
				{
					stopParameter = BraviBex8960.StopParameter.WrongBatterySetting;
					flaStep = BraviBex8960.FastLeadAcidState.StopError;
					chargeStep = BraviBex8960.ChargeStep.StopError;
				}
				switch (flaStep)
				{
					case BraviBex8960.FastLeadAcidState.Init:
						parameterType = ParameterType.Current;
						chargeStep = BraviBex8960.ChargeStep.Init;
						current = flaMaxCurrent;
						// The compliance voltage is 10% above the gassing voltage: 14.4 gives
						// 15.84. A live voltage above 14.4*1.03, about 14.83, at Init means the
						// battery is already full.
						voltage = flaGassingVoltage * 1.1f;
						if (liveVoltage > flaGassingVoltage * 1.03f)
						{
							stopParameter = BraviBex8960.StopParameter.BatteryAlreadyFull;
							flaStep = BraviBex8960.FastLeadAcidState.StopError;
						}
						if (nbIteration <= 0)
						{
							flaStep = BraviBex8960.FastLeadAcidState.MaxCurrent;
						}
						break;
					case BraviBex8960.FastLeadAcidState.MaxCurrent:
						parameterType = ParameterType.Current;
						chargeStep = BraviBex8960.ChargeStep.MaxCurrent;
						current = flaMaxCurrent;
						voltage = flaGassingVoltage * 1.1f;
						// Uses the window mean, so the switch happens only after a window closes
						// at or above the gassing voltage, and only while reconnected.
						if (meanVoltage >= flaGassingVoltage && reconnected)
						{
							flaStep = BraviBex8960.FastLeadAcidState.GassingVoltage;
						}
						break;
					case BraviBex8960.FastLeadAcidState.GassingVoltage:
						parameterType = ParameterType.Voltage;
						chargeStep = BraviBex8960.ChargeStep.GassingVoltage;
						voltage = flaGassingVoltage;
						// The current limit is 10% above the charge current: 0.69 gives 0.759.
						current = flaMaxCurrent * 1.1f;
						if (meanCurrent <= flaCCurrent && reconnected)
						{
							stopParameter = BraviBex8960.StopParameter.FlaCCurrent;
							flaStep = BraviBex8960.FastLeadAcidState.FloatVoltage;
						}
						break;
					case BraviBex8960.FastLeadAcidState.FloatVoltage:
						parameterType = ParameterType.Voltage;
						chargeStep = BraviBex8960.ChargeStep.FloatVoltage;
						voltage = flaFloatVoltage;
						current = flaMaxCurrent;
						break;
					// Reports the matching error on every refresh and holds 0 A until
					// StartInFirmware puts the charger back in Init.
					case BraviBex8960.FastLeadAcidState.StopError:
						if (stopParameter == BraviBex8960.StopParameter.BatteryAlreadyFull)
						{
							data8960Receiver?.SetErrorType8960(BraviBexGlobal.ErrorType.BATTERY_ALREADY_FULL);
						}
						else if (stopParameter == BraviBex8960.StopParameter.WrongBatterySetting)
						{
							data8960Receiver?.SetErrorType8960(BraviBexGlobal.ErrorType.WRONG_BATTERY_SETTINGS);
						}
						chargeStep = BraviBex8960.ChargeStep.StopError;
						current = 0;
						voltage = flaGassingVoltage;
						break;
				}
				frequency = 0;
				offset = 0;
				
			}
			else
			{
				parameterType = ParameterType.Current;
				current = flaMaxCurrent;
				voltage = flaGassingVoltage;
			}
		}

        /// <summary>
        /// Voltage cut-off: Init already tests the running partial mean once more than 10 weighted
        /// samples exist. For example, a sum of 160 over 11 samples gives 14.55, which is above
        /// 14.5 and ends the charge. The Current step then checks temperature before voltage.
        /// </summary>
        private void CalculParamVoltageCutoff()
		{
			if (powerBtnState == BraviBex8960.Power.Start)
			{
				switch (cutOffStep)
				{
					case BraviBex8960.WithVoltageCutoff.Init:
						parameterType = ParameterType.Current;
						chargeStep = BraviBex8960.ChargeStep.Init;
						current = cvCurrent;
						voltage = VOLTAGE_LIMIT;
						if (iterationForMean > 10 && (sumVoltage / iterationForMean) > cvVoltageCutoff)
						{
							stopParameter = BraviBex8960.StopParameter.CvVoltageCutoff;
							cutOffStep = BraviBex8960.WithVoltageCutoff.EndOfCharge;
						}
						if (nbIteration <= 0)
						{
							cutOffStep = BraviBex8960.WithVoltageCutoff.Current;
						}
						break;
					case BraviBex8960.WithVoltageCutoff.Current:
						parameterType = ParameterType.Current;
						chargeStep = BraviBex8960.ChargeStep.Current;
						current = cvCurrent;
						voltage = VOLTAGE_LIMIT;
						if (meanTemperature > tco && reconnected)
						{
							stopParameter = BraviBex8960.StopParameter.Tco;
							cutOffStep = BraviBex8960.WithVoltageCutoff.EndOfCharge;
						}
						else if (meanVoltage > cvVoltageCutoff && reconnected)
						{
							stopParameter = BraviBex8960.StopParameter.CvVoltageCutoff;
							cutOffStep = BraviBex8960.WithVoltageCutoff.EndOfCharge;
						}
						break;
					// Drives 0 A for one call, then moves to EndOfCharge.
					case BraviBex8960.WithVoltageCutoff.Cutoff:
						parameterType = ParameterType.Current;
						chargeStep = BraviBex8960.ChargeStep.Cutoff;
						cutOffStep = BraviBex8960.WithVoltageCutoff.EndOfCharge;
						current = 0;
						voltage = VOLTAGE_LIMIT;
						break;
					// Reports END_CHARGING on every refresh and leaves voltage and current as they
					// were last set.
					case BraviBex8960.WithVoltageCutoff.EndOfCharge:
						data8960Receiver?.SetErrorType8960(BraviBexGlobal.ErrorType.END_CHARGING);
						chargeStep = BraviBex8960.ChargeStep.Cutoff;
						break;
				}
				frequency = 0;
				offset = 0;

				// Runs on every started refresh, so a disconnected thermistor is reported
				// repeatedly while the condition lasts.
				if ((liveTemperature <= TEMP_MIN)
                    && reconnected
                    && powerBtnState == BraviBex8960.Power.Start)
				{
					data8960Receiver?.SetErrorType8960(BraviBexGlobal.ErrorType.THERMISTOR_NOT_CONNECTED);
				}
			}
		}

        /// <summary>
        /// Timed charge: Init sets initTime again on each call, so timing starts from the last Init
        /// call. Elapsed seconds are ticks divided by 10^7. The checks run in order: temperature,
        /// then time limit (hours×3600), then the thermistor after 120 s.
        /// </summary>
        private void CalculParamTimedCharge()
		{
			double time;
			if (powerBtnState == BraviBex8960.Power.Start)
			{
				switch (timedChargeStep)
				{
					case BraviBex8960.TimedCharge.Init:
						initTime = DateTime.Now.Ticks;
						timeElapsed = 0;
						parameterType = ParameterType.Current;
						chargeStep = BraviBex8960.ChargeStep.Init;
						current = tcCurrent;
						voltage = VOLTAGE_LIMIT;
						if (nbIteration <= 0)
						{
							timedChargeStep = BraviBex8960.TimedCharge.Current;
						}
						break;
					case BraviBex8960.TimedCharge.Current:
						newTime = DateTime.Now.Ticks;
						time = (double)newTime - initTime;
						time /= 10000000;
						timeElapsed = time;
						parameterType = ParameterType.Current;
						chargeStep = BraviBex8960.ChargeStep.Current;
						current = tcCurrent;
						voltage = VOLTAGE_LIMIT;
						if (meanTemperature > tco  && reconnected)
						{
							stopParameter = BraviBex8960.StopParameter.Tco;
							timedChargeStep = BraviBex8960.TimedCharge.EndOfCharge;
							timeElapsed = tcTimeLimit * 60 * 60;

						}
						else if (time > tcTimeLimit * 60 * 60 && reconnected)
						{
							stopParameter = BraviBex8960.StopParameter.TcTimeLimit;
							timedChargeStep = BraviBex8960.TimedCharge.EndOfCharge;
							timeElapsed = tcTimeLimit * 60 * 60;

						}
						else if (liveTemperature <= TEMP_MIN 
                            && time > 2 * 60 
                            && reconnected)
						{
							stopParameter = BraviBex8960.StopParameter.ThermistorDisconnected;
							timedChargeStep = BraviBex8960.TimedCharge.Cutoff;
							timeElapsed = tcTimeLimit * 60 * 60;

						}
						break;
					case BraviBex8960.TimedCharge.Cutoff:
						parameterType = ParameterType.Current;
						chargeStep = BraviBex8960.ChargeStep.Cutoff;
						timedChargeStep = BraviBex8960.TimedCharge.EndOfCharge;
						current = 0;
						voltage = VOLTAGE_LIMIT;
						break;
					case BraviBex8960.TimedCharge.EndOfCharge:
						data8960Receiver?.SetErrorType8960(BraviBexGlobal.ErrorType.END_CHARGING);
						chargeStep = BraviBex8960.ChargeStep.Cutoff;
						break;
				}
				frequency = 0;
				offset = 0;

				if ((liveTemperature <= TEMP_MIN)
                    && reconnected
                    && powerBtnState == BraviBex8960.Power.Start)
				{
					data8960Receiver?.SetErrorType8960(BraviBexGlobal.ErrorType.THERMISTOR_NOT_CONNECTED);
				}
			}
		}

        /// <summary>
        /// Calcul of the parameters for the power supply -dV/dt
        /// </summary>
        private void CalculParamWithdVdt()
		{
			// Unlike the other NiMH methods, this runs whether or not the charger is started. Init
			// also decrements nbIteration on each call, so it moves to Current by the fourth call
			// even if no window has closed.
			switch (dVdtStep)
			{
				case BraviBex8960.WithdVdt.Init:
					initTime = DateTime.Now.Ticks;
					maxVoltage = 0;
					parameterType = ParameterType.Current;
					chargeStep = BraviBex8960.ChargeStep.Init;
					current = dVCurrent;
					voltage = VOLTAGE_LIMIT;
					valIntervalTemps = 0;
                    lastmeanVoltageFordVdtNimhCharger = 0;
					if (nbIteration <= 0)
					{
						dVdtStep = BraviBex8960.WithdVdt.Current;
					}
                    nbIteration--;
					break;

				case BraviBex8960.WithdVdt.Current:
					newTime = DateTime.Now.Ticks;
					double time = (double)newTime - initTime;
					time /= 10000000;

                    // On A4 hardware, each closed window is compared once with the highest
                    // previous window mean. With dVdV 0.05, a peak of 14.20 followed by 14.14 is a
                    // drop of 0.06 and ends the charge straight away, without a Cutoff step.
                    if (data8960Receiver != null && data8960Receiver.FormFactor == BraviBexGlobal.FormFactor.A4)
                    {
                        parameterType = ParameterType.Current;
                        chargeStep = BraviBex8960.ChargeStep.Current;
                        current = dVCurrent;
                        voltage = VOLTAGE_LIMIT;
                        
                        if (powerBtnState == BraviBex8960.Power.Start && readyToCheckNimhChargerdV)
                        {
                            // In QC debug mode, the file gets a timestamp line when it does not
                            // exist yet. Each comparison then appends interval, millivolts, whole
                            // temperature and millivolt change, and a long beep marks the end of
                            // the charge.
                            if (modeLVDAC == LVApp.ExecutingMode.QCModeDbgFile && !File.Exists(path))
                            {
                                var createText = DateTime.Now.ToString() + Environment.NewLine;
                                File.WriteAllText(path, createText);
                            }
                            if ((meanVoltage - lastmeanVoltageFordVdtNimhCharger) < -dVdV
                                && reconnected)
                            {
                                stopParameter = BraviBex8960.StopParameter.DVdV;
                                dVdtStep = BraviBex8960.WithdVdt.EndOfCharge;
                                if (modeLVDAC == LVApp.ExecutingMode.QCModeDbgFile)
                                {
                                    int m_voltageIntConvertion = (int)(meanVoltage * 1000);
                                    int m_tempIntConvertion = (int)meanTemperature;
                                    int m_lastVoltageIntConvertion = (int)(lastmeanVoltageFordVdtNimhCharger * 1000);
                                    File.AppendAllText(path, valIntervalTemps.ToString() + "," + m_voltageIntConvertion.ToString() + "," + m_tempIntConvertion.ToString() + "," + (m_voltageIntConvertion - m_lastVoltageIntConvertion).ToString() + Environment.NewLine);
                                    System.Console.Beep(1500, 1000);
                                    var otherLine = valIntervalTemps.ToString() + "0,0,0,0," + Environment.NewLine;
                                    File.AppendAllText(path, otherLine);
                                }
                            }
                            else
                            {
                                if (modeLVDAC == LVApp.ExecutingMode.QCModeDbgFile)
                                {
                                    int m_voltageIntConvertion = (int)(meanVoltage * 1000);
                                    int m_tempIntConvertion = (int)meanTemperature;
                                    int m_lastVoltageIntConvertion = (int)(lastmeanVoltageFordVdtNimhCharger * 1000);
                                    File.AppendAllText(path, valIntervalTemps.ToString() + "," + m_voltageIntConvertion.ToString() + "," + m_tempIntConvertion.ToString() + "," + (m_voltageIntConvertion - m_lastVoltageIntConvertion).ToString() + Environment.NewLine);
                                    System.Console.Beep(2500, 100);
                                }
                            }
                            readyToCheckNimhChargerdV = false;
                            // Only rises update the reference, so a slow decline across several
                            // windows adds up against the peak.
                            if (meanVoltage > lastmeanVoltageFordVdtNimhCharger)
                            {
                                lastmeanVoltageFordVdtNimhCharger = meanVoltage;
                            }
                            valIntervalTemps += 15;
                        }

                        if (meanTemperature > tco && reconnected)
                        {
                            stopParameter = BraviBex8960.StopParameter.Tco;
                            dVdtStep = BraviBex8960.WithdVdt.EndOfCharge;
                        }
                        else if (liveTemperature <= TEMP_MIN
                            && time > 1 * 2 * 60
                            && reconnected)
                        {
                            stopParameter = BraviBex8960.StopParameter.ThermistorDisconnected;
                            dVdtStep = BraviBex8960.WithdVdt.Cutoff;
                        }
                    }
                    else
                    {

                        // On other hardware, maxVoltage tracks the peak mean and the check runs on
                        // every refresh. A drop below the peak by more than dVdV goes to Cutoff,
                        // which sends 0 A before EndOfCharge.
                        if (meanVoltage > maxVoltage)
				        {
					        maxVoltage = meanVoltage;
				        }
				        parameterType = ParameterType.Current;
				        chargeStep = BraviBex8960.ChargeStep.Current;
				        current = dVCurrent;
				        voltage = VOLTAGE_LIMIT;

				        if (meanTemperature > tco && reconnected)
				        {
					        stopParameter = BraviBex8960.StopParameter.Tco;
					        dVdtStep = BraviBex8960.WithdVdt.Cutoff;
				        }
				        else if ((meanVoltage - maxVoltage) < -dVdV
                                && reconnected)
				        {
					        stopParameter = BraviBex8960.StopParameter.DVdV;
					        dVdtStep = BraviBex8960.WithdVdt.Cutoff;
				        }
				        else if (liveTemperature <= TEMP_MIN 
                                && time > 2 * 60
                                && reconnected)
				        {
					        stopParameter = BraviBex8960.StopParameter.ThermistorDisconnected;
					        dVdtStep = BraviBex8960.WithdVdt.Cutoff;
				        }
                    }
					break;

				case BraviBex8960.WithdVdt.Cutoff:
					parameterType = ParameterType.Current;
					chargeStep = BraviBex8960.ChargeStep.Cutoff;
					dVdtStep = BraviBex8960.WithdVdt.EndOfCharge;
					current = 0;
					voltage = VOLTAGE_LIMIT;
					break;

				case BraviBex8960.WithdVdt.EndOfCharge:
					data8960Receiver?.SetErrorType8960(BraviBexGlobal.ErrorType.END_CHARGING);
					chargeStep = BraviBex8960.ChargeStep.Cutoff;
					break;
			}
			frequency = 0;
			offset = 0;

			// This check sits outside the step logic and repeats on every started refresh.
			if ((liveTemperature <= TEMP_MIN)
                && reconnected
                && powerBtnState == BraviBex8960.Power.Start)
			{
				data8960Receiver?.SetErrorType8960(BraviBexGlobal.ErrorType.THERMISTOR_NOT_CONNECTED);
			}
		}

        /// <summary>
        /// Calcul of the parameters for the power supply -dT/dt
        /// </summary>
        private void CalculParamWithdTdt()
		{
			// The rate is the change between the last two window means divided by meanDelay
			// seconds, times 60: a rise of 0.5 over 30 s gives 1.0 per minute, which passes the
			// default threshold of 0.85.
			if (powerBtnState == BraviBex8960.Power.Start)
			{
				switch(dTdtStep)
				{
					case BraviBex8960.WithdTdt.Init:
						initTime = DateTime.Now.Ticks;
						parameterType = ParameterType.Current;
						chargeStep = BraviBex8960.ChargeStep.Init;
						current = dTCurrent;
						voltage = VOLTAGE_LIMIT;
						if (nbIteration <= 0)
						{
							dTdtStep = BraviBex8960.WithdTdt.Current;
						}
						break;
					case BraviBex8960.WithdTdt.Current:
						newTime = DateTime.Now.Ticks;
						double time = (double)newTime - initTime;
						time /= 10000000;
						parameterType = ParameterType.Current;
						chargeStep = BraviBex8960.ChargeStep.Current;
						current = dTCurrent;
						voltage = VOLTAGE_LIMIT;
						if(meanTemperature > tco && reconnected)
						{
							stopParameter = BraviBex8960.StopParameter.Tco;
							dTdtStep = BraviBex8960.WithdTdt.EndOfCharge;
						}
						else if ((((meanTemperature - lastMeanTemperature) / meanDelay) * 60) > dTdT
                                && reconnected)
						{
							stopParameter = BraviBex8960.StopParameter.DTdT;
							dTdtStep = BraviBex8960.WithdTdt.EndOfCharge;
						}
						else if (liveTemperature <= TEMP_MIN 
                            && time > 2 * 60
                            && reconnected)
						{
							stopParameter = BraviBex8960.StopParameter.ThermistorDisconnected;
							dTdtStep = BraviBex8960.WithdTdt.Cutoff;
						}
						break;
					case BraviBex8960.WithdTdt.Cutoff:
						parameterType = ParameterType.Current;
						chargeStep = BraviBex8960.ChargeStep.Cutoff;
						dTdtStep = BraviBex8960.WithdTdt.EndOfCharge;
						current = 0;
						voltage = VOLTAGE_LIMIT;
						break;
					case BraviBex8960.WithdTdt.EndOfCharge:
                        data8960Receiver?.SetErrorType8960(BraviBexGlobal.ErrorType.END_CHARGING);
						chargeStep = BraviBex8960.ChargeStep.Cutoff;
						break;
				}
				frequency = 0;
				offset = 0;

				if ((liveTemperature <= TEMP_MIN)
                    && reconnected
                    && powerBtnState == BraviBex8960.Power.Start)
				{
                    data8960Receiver?.SetErrorType8960(BraviBexGlobal.ErrorType.THERMISTOR_NOT_CONNECTED);
				}
			}
		}

        /// <summary>
        /// Calcul of the parameters for the power supply -Three Step Charge
        /// </summary>
        private void CalculParamThreeStepCharge()
		{
			// Three-step charge: Current1 runs until the per-minute temperature rise exceeds
			// tscdT1, which restarts the timer for Current2. Current2 lasts tscDuration2 minutes
			// (30 gives 1800 s), and Current3 then runs until the temperature or thermistor checks
			// end it. Each step checks tco before anything else.
			if (powerBtnState == BraviBex8960.Power.Start)
			{
				double time;
				switch(threeStepChargeStep)
				{
					case BraviBex8960.ThreeStepCharge.Init:
						initTime = DateTime.Now.Ticks;
						timeElapsed = 0;
						parameterType = ParameterType.Current;
						chargeStep = BraviBex8960.ChargeStep.Init;
						current = tscCurrent1;
						voltage = VOLTAGE_LIMIT;
						if (nbIteration <= 0)
						{
							threeStepChargeStep = BraviBex8960.ThreeStepCharge.Current1;
						}
						break;
					case BraviBex8960.ThreeStepCharge.Current1:
						newTime = DateTime.Now.Ticks;
						time = (double)newTime - initTime;
						time /= 10000000;
						parameterType = ParameterType.Current;
						chargeStep = BraviBex8960.ChargeStep.Current1;
						current = tscCurrent1;
						voltage = VOLTAGE_LIMIT;
						if (meanTemperature > tco && reconnected)
						{
							stopParameter = BraviBex8960.StopParameter.Tco;
							threeStepChargeStep = BraviBex8960.ThreeStepCharge.EndOfCharge;
						}
						else if (liveTemperature <= TEMP_MIN && time > 120 && reconnected)
						{
							stopParameter = BraviBex8960.StopParameter.ThermistorDisconnected;
							threeStepChargeStep = BraviBex8960.ThreeStepCharge.Cutoff;
						}
						else if ((((meanTemperature - lastMeanTemperature) / meanDelay) * 60) > tscdT1
                                && reconnected)
						{
							initTime = DateTime.Now.Ticks;
							timeElapsed = 0;
							threeStepChargeStep = BraviBex8960.ThreeStepCharge.Current2;
						}
						break;

					case BraviBex8960.ThreeStepCharge.Current2:
						newTime = DateTime.Now.Ticks;
						time = (double)newTime - initTime;
						time /= 10000000;
						timeElapsed = time;
						parameterType = ParameterType.Current;
						chargeStep = BraviBex8960.ChargeStep.Current2;
						current = tscCurrent2;
						voltage = VOLTAGE_LIMIT;
						if (meanTemperature > tco && reconnected)
						{
							stopParameter = BraviBex8960.StopParameter.Tco;
							threeStepChargeStep = BraviBex8960.ThreeStepCharge.EndOfCharge;
							timeElapsed = tscDuration2 * 60;
						}
						else if (liveTemperature <= TEMP_MIN && time > 120 && reconnected)
						{
							stopParameter = BraviBex8960.StopParameter.ThermistorDisconnected;
							threeStepChargeStep = BraviBex8960.ThreeStepCharge.Cutoff;
							timeElapsed = tscDuration2 * 60;
						}
						else if (time > tscDuration2 * 60 && reconnected)
						{
							threeStepChargeStep = BraviBex8960.ThreeStepCharge.Current3;
							timeElapsed = tscDuration2 * 60;
						}
						break;
					// Time is still measured from the start of Current2, so the 120 s thermistor
					// condition is already met in this step.
					case BraviBex8960.ThreeStepCharge.Current3:
						newTime = DateTime.Now.Ticks;
						time = (double)newTime - initTime;
						time /= 10000000;
						parameterType = ParameterType.Current;
						chargeStep = BraviBex8960.ChargeStep.Current3;
						current = tscCurrent3;
						voltage = VOLTAGE_LIMIT;
						if (meanTemperature > tco && reconnected)
						{
							stopParameter = BraviBex8960.StopParameter.Tco;
							threeStepChargeStep = BraviBex8960.ThreeStepCharge.EndOfCharge;
						}
						else if (liveTemperature <= TEMP_MIN && time > 120 && reconnected)
						{
							stopParameter = BraviBex8960.StopParameter.ThermistorDisconnected;
							threeStepChargeStep = BraviBex8960.ThreeStepCharge.Cutoff;
						}
						break;
					case BraviBex8960.ThreeStepCharge.Cutoff:
						parameterType = ParameterType.Current;
						chargeStep = BraviBex8960.ChargeStep.Cutoff;
						threeStepChargeStep = BraviBex8960.ThreeStepCharge.EndOfCharge;
						current = 0;
						voltage = VOLTAGE_LIMIT;
						break;
					case BraviBex8960.ThreeStepCharge.EndOfCharge:
						data8960Receiver?.SetErrorType8960(BraviBexGlobal.ErrorType.END_CHARGING);
						chargeStep = BraviBex8960.ChargeStep.Cutoff;
						break;
				}
				frequency = 0;
				offset = 0;

				if ((liveTemperature <= TEMP_MIN)
                    && reconnected
                    && powerBtnState == BraviBex8960.Power.Start)
				{
					data8960Receiver?.SetErrorType8960(BraviBexGlobal.ErrorType.THERMISTOR_NOT_CONNECTED);
				}
			}
		}

        /// <summary>
        /// Calcul of the parameters for the power supply -Discharger
        /// </summary>
        private void CalculParamDischarger()
		{
			// Discharger: the negated current flows until a window mean falls below
			// disVoltageCutoff or disDuration minutes pass. Cutoff then holds 0 A on every
			// refresh, because there is no EndOfCharge step.
			if(powerBtnState == BraviBex8960.Power.Start)
			{
				switch (dischargeStep)
				{
					case BraviBex8960.DischargeStep.Init:
						initTime = DateTime.Now.Ticks;
						timeElapsed = 0;
						parameterType = ParameterType.Current;
						chargeStep = BraviBex8960.ChargeStep.Init;
						current = -disCurrent;
						voltage = VOLTAGE_LIMIT;
						// Clearing the flag here means the voltage cut-off waits for a window that
						// closes after Init.
						dischargerMeanReady = false;
						if (nbIterationForDischarger <= 0)
						{
							dischargeStep = BraviBex8960.DischargeStep.Current;
						}
						break;

					case BraviBex8960.DischargeStep.Current:
						newTime = DateTime.Now.Ticks;
						double time = (double)newTime - initTime;
						time /= 10000000;
						timeElapsed = time;
						parameterType = ParameterType.Current;
						chargeStep = BraviBex8960.ChargeStep.Current;
						current = -disCurrent;
						voltage = VOLTAGE_LIMIT;
						if (meanVoltage < disVoltageCutoff
                            && dischargerMeanReady
                            && reconnected)
						{
							stopParameter = BraviBex8960.StopParameter.DisVoltageCutoff;
							dischargeStep = BraviBex8960.DischargeStep.Cutoff;
							timeElapsed = disDuration * 60;
						}
						else if (time > disDuration * 60 && reconnected)
						{
							stopParameter = BraviBex8960.StopParameter.DisDuration;
							dischargeStep = BraviBex8960.DischargeStep.Cutoff;
							timeElapsed = disDuration * 60;
						}
						break;

					case BraviBex8960.DischargeStep.Cutoff:
						parameterType = ParameterType.Current;
						chargeStep = BraviBex8960.ChargeStep.Cutoff;
						current = 0;
						voltage = VOLTAGE_LIMIT;
						break;
				}
				frequency = 0;
				offset = 0;
			}
		}

		/// <summary>
		/// Picks the setpoint kind and the speed or torque for direct load types, runs the sweeps,
		/// and sets inertia for modelled loads. The modelled loads always end with
		/// ParameterType.Speed and leave speed and torque unchanged.
		/// </summary>
		public void CalculLoadParameter()
		{
			double time;
			bool loadMechanic = false;
			bool loadWindTurb = false;
			bool loadHydrTurb = false;
			bool loadEngine = false;
			bool loadBicycle = false;

			switch (_8960LoadType)
			{
				case (int)BraviBex8960.LoadType.Brake:
				case (int)BraviBex8960.LoadType.Torque2Quad:
					parameterType = ParameterType.Torque;
					torque = tqTorque2Quad;
					speed = 0;
					break;
				case (int)BraviBex8960.LoadType.Speed:
					parameterType = ParameterType.Speed;
					speed = spPrimeMover;
					torque = 0;
					break;
				case (int)BraviBex8960.LoadType.PrimeMoverCW:
					parameterType = ParameterType.Voltage;
					speed = spPrimeMoverCW;
					torque = 0;
					break;
				case (int)BraviBex8960.LoadType.PrimeMoverCCW:
					parameterType = ParameterType.Voltage;
					speed = spPrimeMoverCCW;
					torque = 0;
					break;
				case (int)BraviBex8960.LoadType.CSPrimeMoverCW:
					parameterType = ParameterType.Speed;
					speed = spCSPrimeMoverCW;
					torque = 0;
					break;
				case (int)BraviBex8960.LoadType.CSPrimeMoverCCW:
					parameterType = ParameterType.Speed;
					speed = spCSPrimeMoverCCW;
					torque = 0;
					break;
				case (int)BraviBex8960.LoadType.Speed4Quad:
				case (int)BraviBex8960.LoadType.FrictionBeltCompensation:
				case (int)BraviBex8960.LoadType.FrictionCompensation:
					parameterType = ParameterType.Speed;
					speed = spSpeed4Quad;
					torque = 0;
					break;
				case (int)BraviBex8960.LoadType.Torque:
					parameterType = ParameterType.Torque;
					torque = tqPrimeMover;
					speed = 0;
					break;
				case (int)BraviBex8960.LoadType.CTPrimeMoverCW:
					parameterType = ParameterType.Torque;
					torque = tqCTPrimeMoverCW;
					speed = 0;
					break;
				case (int)BraviBex8960.LoadType.CTPrimeMoverCCW:
					parameterType = ParameterType.Torque;
					torque = tqCTPrimeMoverCCW;
					speed = 0;
					break;
				case (int)BraviBex8960.LoadType.MechanicalLoad:
					loadMechanic = true;
					break;
				case (int)BraviBex8960.LoadType.SpeedSweep:
					switch (speedSweepStep)
					{
						// Init sets initTime again on every call and moves to Process only once
						// the operator state is Start, so sweep time counts from the first started
						// refresh.
						case SpeedSweep.Init:
							initTime = DateTime.Now.Ticks;
							dataTableStep = 1;   //Ask table data at the 1 second it start the process
							parameterType = ParameterType.Speed;
							speed = ssStartSpeed;
							torque = 0;

							if (powerBtnState == BraviBex8960.Power.Start)
							{
								speedSweepStep = SpeedSweep.Process;
							}
                            if (data8960Receiver != null)
                                data8960Receiver.SetEndSweep(false);
                            break;
						case SpeedSweep.Process:
							newTime = DateTime.Now.Ticks;
							time = (double)newTime - initTime;
							time /= 10000000;
							parameterType = ParameterType.Speed;
							// Step speeds are equally spaced. With start 0, finish 1000 and 25
							// steps, step k runs at (k-1)*40, and the clamp keeps rounding from
							// passing the finish in either sweep direction.
							speed = (dataTableStep-1) * (ssFinishSpeed - ssStartSpeed) / ssStepNumber + ssStartSpeed;
							
							if (ssFinishSpeed > ssStartSpeed)
							{
								if (speed > ssFinishSpeed)
								{
									speed = ssFinishSpeed;
								}
							}
							else
							{
								if (speed < ssFinishSpeed)
								{
									speed = ssFinishSpeed;
								}
							}
							torque = 0;
							// Each step is recorded once its settle time has passed. With 15 s
							// initial time and 5 s steps, step 1 is recorded after 15 s and step 2
							// after 20 s, and the sweep stops at 15+25*5 = 140 s.
							if (time > (ssInitTime + (ssStepTime * (dataTableStep-1))))
							{
								if (iDataTableProxy != null && _8960RecordData == YesNo.Yes)
								{
									iDataTableProxy.RecordData();	// Record Data
								}
								dataTableStep++;
							}
							if (time >= (ssInitTime + ((ssStepNumber) * ssStepTime)))
							{
								speedSweepStep = SpeedSweep.Stop;
							}
							break;
						case SpeedSweep.Stop:
							newTime = DateTime.Now.Ticks;
							time = (double)newTime - initTime;
							time /= 10000000;
							// Stop writes Stop into the one-shot command on every refresh, so each
							// frame after the sweep repeats the stop.
							_8960Power = BraviBex8960.Power.Stop;
                            if (data8960Receiver != null)
                                data8960Receiver.SetEndSweep(true);
                            break;
					}
					break;
				case (int)BraviBex8960.LoadType.TorqueSweep:
                    switch (torqueSweepStep)
					{
						case TorqueSweep.Init:
							initTime = DateTime.Now.Ticks;
							dataTableStep = 1;   //Ask table data at the 1 second it start the process
							parameterType = ParameterType.Torque;
							torque = tsStartTorque;
							speed = 0;

							if (powerBtnState == BraviBex8960.Power.Start)
							{
								torqueSweepStep = TorqueSweep.Process;
							}
                            if (data8960Receiver != null)
                                data8960Receiver.SetEndSweep(false);
                            break;
						case TorqueSweep.Process:
							newTime = DateTime.Now.Ticks;
							time = (double)newTime - initTime;
							time /= 10000000;
							parameterType = ParameterType.Torque;
							// The step is derived from elapsed time, not dataTableStep. With start
							// 0, finish 3, 25 steps and 5 s per step, t = 12 s gives floor(12/5) =
							// 2 and a torque of 0.24.
							torque = ((int)(time / (tsStepTime))) * (tsFinishTorque - tsStartTorque) / tsStepNumber + tsStartTorque;
							
							if (tsFinishTorque > tsStartTorque)
							{
								if (torque > tsFinishTorque)
								{
									torque = tsFinishTorque;
								}
							}
							else
							{
								if (torque < tsFinishTorque)
								{
									torque = tsFinishTorque;
								}
							}
                            speed = 0;
                            // Recording is tied to dataTableStep and is not gated by
                            // _8960RecordData. With 25 steps of 5 s, the sweep stops at 5*26 = 130
                            // s.
                            if (time > (tsStepTime * dataTableStep))
                            {
                                if (iDataTableProxy != null)
                                {
                                    iDataTableProxy.RecordData();
                                }
                                dataTableStep++;
                            }
                            if (time >= (tsStepTime * (tsStepNumber + 1)))
							{
								torqueSweepStep = TorqueSweep.Stop;
							}
							break;
                        case TorqueSweep.Stop:
                            _8960Power = BraviBex8960.Power.Stop;
                            if (data8960Receiver != null)
                                data8960Receiver.SetEndSweep(true);
                            break;
					}
					break;
				case (int)BraviBex8960.LoadType.Emulator:
					switch (_8960EmulatorType)
					{
						case BraviBex8960.EmulatorType.FlyWheel:
						case BraviBex8960.EmulatorType.Fan:
						case BraviBex8960.EmulatorType.Grinder:
						case BraviBex8960.EmulatorType.Conveyor:
						case BraviBex8960.EmulatorType.Calender:
						case BraviBex8960.EmulatorType.Crane:
						case BraviBex8960.EmulatorType.UserDefined:
							loadMechanic = true;
							break;
						case BraviBex8960.EmulatorType.WindTurbine:
							loadWindTurb = true;
							break;
						case BraviBex8960.EmulatorType.HydraulicTurbine:
							loadHydrTurb = true;
							break;
						case BraviBex8960.EmulatorType.Engine:
							loadEngine = true;
							break;
						case BraviBex8960.EmulatorType.Bicycle:
							loadBicycle = true;
							break;
					}
					break;
				case (int)BraviBex8960.LoadType.WindTurbine:
					loadWindTurb = true;
					break;
				case (int)BraviBex8960.LoadType.HydraulicTurbine:
					loadHydrTurb = true;
					break;
				case (int)BraviBex8960.LoadType.Engine:
					loadEngine = true;
					break;
				case (int)BraviBex8960.LoadType.Bicycle:
					loadBicycle = true;
					break;
			}

			if (loadMechanic)
			{
				parameterType = ParameterType.Speed;
				inertia = mlInertia;
			}
			if (loadWindTurb)
			{
				parameterType = ParameterType.Speed;
				inertia = wtInertia;
			}
			if (loadHydrTurb)
			{
				parameterType = ParameterType.Speed;
				inertia = htInertia;
			}
			if (loadEngine)
			{
				parameterType = ParameterType.Speed;
				inertia = enInertia;
			}
			if (loadBicycle)
			{
                parameterType = ParameterType.Speed;
				// The bicycle inertia is mass times squared wheel diameter over 1000, divided by
				// the squared gear ratio: 90*700*700/1000/18/18 is about 136.1.
				inertia = (biMass * biWheelDiam * biWheelDiam) / 1000 / biGearRatio / biGearRatio;
			}
		}

		#endregion

		#endregion

		#region Events

        /// <summary>
        /// Queues a full settings frame under the irradiance command, so each tick also sends and
        /// clears any pending start/stop command.
        /// </summary>
        private void OnSolarPanelLoopTick(object sender, EventArgs e)
        {
            Ask8960Irradiance();
        }

        /// <summary>
        /// The feedback iteration and speed request run only in load mode, even if the timer is
        /// still running after a switch to source mode.
        /// </summary>
        private void OnFirmwareLoopTick(object sender, EventArgs e)
        {
            if (loadSwitch)
            {
                CalculForFeedbackLoop();
                Ask8960Speed();
            }
        }

        /// <summary>
        /// deltaT is the time since the previous iteration, or 0 on the first one after initTimeFB
        /// is cleared. The order matters: torque uses the last decoded speed, inertia comes next,
        /// and CalculNewSpeed needs both.
        /// </summary>
        private void CalculForFeedbackLoop()
        {
            if (initTimeFB == 0)
            {
                newTimeFB = DateTime.Now.Ticks;
                deltaT = 0;
                initTimeFB = newTimeFB;
            }
            else
            {
                newTimeFB = DateTime.Now.Ticks;
                deltaT = newTimeFB - initTimeFB;
                initTimeFB = newTimeFB;
            }
            CalculTorqueFromSpeed();
            CalculInertia();
            CalculNewSpeed();
        }

        /// <summary>
        /// Restores reconnected 20 s after SetReconnectedState(true), letting the charger
        /// thresholds act again.
        /// </summary>
        private void OnDeconnexionTick(object sender, EventArgs e)
        {
			timerDeconnection.Stop();

			reconnected = true;

		}
		#endregion

		#region Private Methods

		/// <summary>
		/// Models are evaluated at speed×pulleyRatio and their torque is multiplied by pulleyRatio
		/// again. Load types not listed leave instantTorque unchanged.
		/// </summary>
		private void CalculTorqueFromSpeed()
		{
			switch (_8960LoadType)
			{
				case (int)BraviBex8960.LoadType.Emulator:
					switch (_8960EmulatorType)
					{
						case BraviBex8960.EmulatorType.HydraulicTurbine:
							CalculVanePosition();
							instantTorque = CalculHTTorqueFromSpeed(instantSpeed * pulleyRatio);
							instantTorque *= pulleyRatio;
							break;
						case BraviBex8960.EmulatorType.Bicycle:
							instantTorque = CalculBiTorqueFromSpeed(instantSpeed * pulleyRatio);
							instantTorque *= pulleyRatio;
							break;
					}
					break;
				case (int)BraviBex8960.LoadType.HydraulicTurbine:
					CalculVanePosition();
					instantTorque = CalculHTTorqueFromSpeed(instantSpeed * pulleyRatio);
					instantTorque *= pulleyRatio;
					break;
				case (int)BraviBex8960.LoadType.Bicycle:
					instantTorque = CalculBiTorqueFromSpeed(instantSpeed * pulleyRatio);
					instantTorque *= pulleyRatio;
					break;
			}
		}

		private void CalculInertia()
		{
			bool applyPulleyRatio = false;
			switch (_8960LoadType)
			{
				case (int)BraviBex8960.LoadType.Emulator:
					if (_8960EmulatorType == BraviBex8960.EmulatorType.HydraulicTurbine || _8960EmulatorType == BraviBex8960.EmulatorType.Bicycle)
					{
						applyPulleyRatio = true;
					}
					break;
				case (int)BraviBex8960.LoadType.HydraulicTurbine:
				case (int)BraviBex8960.LoadType.Bicycle:
					applyPulleyRatio = true;
					break;
			}
			if(applyPulleyRatio)
			{
				// Only the modelled feedback loads scale inertia by |pulleyRatio|: 0.3 at a 2:1
				// ratio gives 0.6.
				instantInertia = inertia * Math.Abs(pulleyRatio);
			}
			else
			{
				instantInertia = inertia;
			}
		}

		private void CalculVanePosition()
		{
			// Integrates vane speed over deltaT in seconds and clamps the result to 0..100. For
			// example, speed 10 over 500000 ticks (50 ms) adds 0.5.
			instantVanePosition += (((float)deltaT / (float)10000000) * htVaneSpeed);
			if (instantVanePosition < 0)
			{
				instantVanePosition = 0;
			}
			if (instantVanePosition > 100)
			{
				instantVanePosition = 100;
			}
		}
		
		/// <summary>
		/// Vane position 0..100 maps to an angle of 0..25. The quadratic angle factor is normalised
		/// to 1 at 25 and scaled by 3.6, then multiplied by a cubic in speed chosen by the AC
		/// network, minus a loss term of 0.6π·w/60. The local A1 to C2 values hide the fields of
		/// the same names.
		/// </summary>
		private float CalculHTTorqueFromSpeed(float s)
		{
			double A1, A2, B1, B2, C1, C2; 
			double ratioAngle = ((instantVanePosition * 25d) / 100d);
			double rA2 = ratioAngle * ratioAngle;
			double a = 25;
			double a2 = a * a;
			double A = 360;
			double w = s;
			double w2 = w * w;
			double w3 = w * w * w;
			switch (data8960Receiver.ACNetwork)
			{
				case BraviBexGlobal.ACNetwork.Net120_60:
				case BraviBexGlobal.ACNetwork.Net220_60:
				default:
					A1 = 0.0001728;
					B1 = 0.01993;
					C1 = 0.000000001007198499707;
					A2 = 0.000006523102120667;
					B2 = 0.075793553088;
					C2 = 0.4465280090267;
					break;
				case BraviBexGlobal.ACNetwork.Net220_50:
				case BraviBexGlobal.ACNetwork.Net230_50:
				case BraviBexGlobal.ACNetwork.Net240_50:
					A1 = 0.0001728;
					B1 = 0.01993;
					C1 = 0.00000000178220;
					A2 = 0.0000106427;
					B2 = 0.089898989;
					C2 = 0.935841238;
					break;
			}
			turbineP = (((((-A1 * rA2) + (B1 * ratioAngle)) / ((-A1 * a2) + (B1 * a))) * A / 100) * ((-C1 * w3) + (A2 * w2) + (B2 * w) + C2)) + ((-0.6f * Math.PI) * w / 60);

			float T;
			// Speeds below 20, negative ones included, use 20 as the divisor, so the
			// power-to-torque step never divides by zero or a tiny speed.
			if (s < 20)	// In order to avoid float overflow in some instances
			{
				T = (float)(turbineP * 60 / (2 * Math.PI * 20));
			}
			else
			{
				T = (float)(turbineP * 60 / (2 * Math.PI * s));
			}
			return T;
			
		}

		/// <summary>
		/// Sums rolling, air and grade forces at the wheel, scales them to the motor shaft, and
		/// adds rider torque. At 1800 rpm, with a 700 mm wheel, gear 18 and the defaults, the wheel
		/// runs at about 7.33 m/s. Rolling gives -8.83 N and air -14.48 N, so the road torque is
		/// about -0.45; the rider adds 150*60/(2π*1800), about 0.80, for a total of about 0.34.
		/// </summary>
		private float CalculBiTorqueFromSpeed(float s)	// speed in rpm
		{
			float Tf, Ta, Tg;
			float wheelSpeed = 6.28318540176954f * s * biWheelDiam / 1000f / 60f / biGearRatio;		// Speed in m/s
			float riderTorque;
			if (wheelSpeed > 0)
			{
				Tf = -biCoeffRoll * biMass * 9.81f;
			}
			else
			{
				Tf = biCoeffRoll * biMass * 9.81f;
			}

			if (wheelSpeed > 0)
			{
				Ta = -biDrag * biAirDensity * biArea * (wheelSpeed + biWindSpeed) * (wheelSpeed + biWindSpeed) / 2;
			}
			else
			{
				Ta = biDrag * biAirDensity * biArea * (wheelSpeed + biWindSpeed) * (wheelSpeed + biWindSpeed) / 2;
			}

			// The grade force always has this sign, whatever the direction of travel. A 5% grade
			// with 90 kg gives about -44.1 N.
			Tg = -biMass * 9.81f * biRoadGrade / 100f;

			float drivingTorque = (Tf + Ta + Tg) * biWheelDiam / 1000f / (2 * biGearRatio);			// Driving torque
			// At standstill a fixed 1000 replaces the rider torque, because power over zero speed
			// is undefined.
			if (s == 0)
			{
				riderTorque = 1000;
			}
			else
			{
				riderTorque = biPowerRider * 60 / ((2f * (float)Math.PI) * (float)Math.Abs(s));		// Rider torque
			}
			return (drivingTorque + riderTorque);
		}

		/// <summary>
		/// In Automatic panel control, irradiance 0.8 with a cosine factor of 0.5 becomes 0.4.
		/// Power supply types other than the four solar variants leave vpv/ipv unchanged.
		/// </summary>
		private void CreateSolarPanelTables()
		{
			float actualIrradiance;
            if (spePanelCtrl == BraviBex8960.PanelCtrlEnum.Automatic)
			{
				actualIrradiance = (float)(speIrradiance * speCosTeta);
			}
			else
			{
				actualIrradiance = speIrradiance;
			}

			if (actualIrradiance == 0)
			{
				actualIrradiance = 0.001f;	//To avoid log(0) = -infinity
			}
			if (_8960PowerSupplyType == (int)BraviBex8960.PowerSupplyType.SolarPanel || (_8960PowerSupplyType == (int)BraviBex8960.PowerSupplyType.Emulators && _8960EmulatorTypePS == BraviBex8960.EmulatorTypePSEnum.SolarPanel))
			{
				CreateSolarPanelTableNormal(actualIrradiance);
			}
			else if(_8960PowerSupplyType == (int)BraviBex8960.PowerSupplyType.SolarPanelWithShading || (_8960PowerSupplyType == (int)BraviBex8960.PowerSupplyType.Emulators && _8960EmulatorTypePS == BraviBex8960.EmulatorTypePSEnum.SolarPanelWithShading))
			{
				if (speShading == BraviBex8960.SpeShadingEnum.No)
				{
					CreateSolarPanelTableNoDiode(actualIrradiance);
				}
				else if (speShading == BraviBex8960.SpeShadingEnum.Yes)
				{
					CreateSolarPanelTableWithDiode(actualIrradiance);
				}
			}
		}

		private void CreateSolarPanelTableNormal(float irradiance)
		{
			float[] vpvZone1 = new float[NB_SOLAR_PANEL_POINTS];

			// Point ind sweeps V = 0.539*ind/511, so point 511 is at SP_ECC1. Irradiance scales
			// the current and shifts the diode voltage by 0.020*(1-irradiance). Once current turns
			// negative, the point takes 0 A and the previous voltage, which flattens the tail of
			// the curve.
			for (int ind = 0; ind < NB_SOLAR_PANEL_POINTS; ind++)
			{
				float V = (SP_ECC1 * (float)ind) / ((float)NB_SOLAR_PANEL_POINTS - 1f);
				vpvZone1[ind] = 18f * (V - SP_RS * (SP_ISC - SP_I0 * ((float)Math.Exp(V / SP_VT) - 1f) - V / SP_RP));
				vpv[ind] = vpvZone1[ind] * speNbrInSeries;
				ipv[ind] = (SP_ISC - SP_I0 * ((float)Math.Exp((V + 0.020f * (1f - irradiance)) / SP_VT) - 1f) - V / SP_RP) * speNbrInParallel * irradiance;
				if (vpv[ind] < 0)
				{
					vpv[ind] = 0;
				}
				if (ipv[ind] < 0)
				{
					if (ind > 0)
					{
						vpv[ind] = vpv[ind - 1];
					}
					ipv[ind] = 0;
				}
			}
        }

        private void CreateSolarPanelTableNoDiode(float irradiance)
		{
			// Diode offset polynomial in irradiance, added to one fewer panel in series. At
			// irradiance 1 it evaluates to 9.6.
			float diodeEffect = (float)(-675 * Math.Pow((double)irradiance, (double)(6))
				+ 2308 * Math.Pow((double)irradiance, (double)(5))
				- 3097 * Math.Pow((double)irradiance, (double)(4))
				+ 2063 * Math.Pow((double)irradiance, (double)(3))
				- 711 * Math.Pow((double)irradiance, (double)(2))
				+ 120 * irradiance + 1.6);

			float[] vpvZone1 = new float[NB_SOLAR_PANEL_POINTS];

			for (int ind = 0; ind < NB_SOLAR_PANEL_POINTS; ind++)
			{
				float V = (SP_ECC1 * (float)ind) / ((float)NB_SOLAR_PANEL_POINTS - 1f);
				vpvZone1[ind] = 18f * (V - SP_RS * (SP_ISC - SP_I0 * ((float)Math.Exp(V / SP_VT) - 1f) - V / SP_RP));
				vpv[ind] = vpvZone1[ind] * (speNbrInSeries - 1f) + diodeEffect;
				ipv[ind] = (SP_ISC - SP_I0 * ((float)Math.Exp((V + 0.020f * (1f - irradiance)) / SP_VT) - 1f) - V / SP_RP) * speNbrInParallel * irradiance;
				if (vpv[ind] < 0)
				{
					vpv[ind] = 0;
				}
				if (ipv[ind] < 0)
				{
					if (ind > 0)
					{
						vpv[ind] = vpv[ind - 1];
					}
					ipv[ind] = 0;
				}
			}
		}

		/// <summary>
		/// Zone 1 uses the unshaded cell current over up to 256 points, minus 0.7 V, until that
		/// current falls below the shaded short-circuit current. Zone 2 starts at that break index,
		/// so the zones tile all 512 points. It is rescaled from ipvLimit..vpvLimit onto
		/// vpv127..vZero and uses the shaded current.
		/// </summary>
		private void CreateSolarPanelTableWithDiode(float irradiance)
		{
			float[] vpvZone1 = new float[512];
			int n_zone2 = 512 / 2;
			float vpv127 = 0.0f;
			float vpvLimit, ipvLimit, vZero;

			for (int ind = 0; ind < 512 / 2; ind++)
			{
				float V = (SP_ECC1 * (float)ind) / ((float)512 / 2 - 1f);
				vpvZone1[ind] = 18f * (V - SP_RS * (SP_ISC - SP_I0 * ((float)Math.Exp(V / SP_VT) - 1f) - V / SP_RP));
				vpv[ind] = vpvZone1[ind] * (speNbrInSeries - 1) - 0.7f;
				ipv[ind] = (SP_ISC - SP_I0 * ((float)Math.Exp(V / SP_VT) - 1f) - V / SP_RP) * speNbrInParallel;
				if (ipv[ind] < (SP_ISC - SP_I0 * ((float)Math.Exp((0.020f * (1f - irradiance)) / SP_VT) - 1f)) * speNbrInParallel * irradiance)
				{
					// At ind 0 there is no previous point, so the first point is used. This is
					// only reached when the first point already meets the break condition.
					n_zone2 = 512 - ind;
					vpv127 = ind > 0 ? vpv[ind - 1] : vpv[ind];
					break;
				}
				if (vpv[ind] < 0)
				{
					vpv[ind] = 0;
				}
				if (ipv[ind] < 0)
				{
					if (ind > 0)
					{
						vpv[ind] = vpv[ind - 1];
					}
					ipv[ind] = 0;
				}
			}

			ipvLimit = -0.66779995f;
			vpvLimit = 18f * (SP_ECC1 - SP_RS * (SP_ISC - SP_I0 * ((float)Math.Exp(SP_ECC1 / SP_VT) - 1f) - SP_ECC1 / SP_RP));
			vZero = 18f * (SP_ECC1 - SP_RS * (SP_ISC - SP_I0 * ((float)Math.Exp(SP_ECC1 / SP_VT) - 1f) - SP_ECC1 / SP_RP)) * (speNbrInSeries - 1) - 0.7f + vpvLimit - ipvLimit;

			// With no break, zone 2 takes the upper 256 points and starts from the last zone 1
			// voltage.
			if (n_zone2 == 256)
			{
				vpv127 = vpv[255];
			}
			float deltaV = (vZero - vpv127);


            for (int ind = 0; ind < n_zone2; ind++) 
            {
		        int indV = 512 - n_zone2 + ind;
		        float V = (SP_ECC1 * (float) ind) / ((float)n_zone2 - 1.0f);
                vpvZone1[indV] = 18.0f*(V - SP_RS*(SP_ISC - SP_I0*((float)Math.Exp(V/SP_VT)-1.0f) - V/SP_RP));
                vpv[indV] = ((vpvZone1[indV] - ipvLimit) * (deltaV)) / (vpvLimit - ipvLimit) + vpv127;
                ipv[indV] = (SP_ISC - SP_I0*((float)Math.Exp((V + 0.020f * (1f - irradiance))/SP_VT) - 1.0f) - V/SP_RP) * speNbrInParallel * irradiance;
                if (vpv[indV] < 0) 
                { 
                    vpv[indV] = 0;
                }
                if (ipv[indV] < 0) 
                {		
			        if (indV > 0) 
                    {
				        vpv[indV] = vpv[indV-1];
			        }
			        ipv[indV] = 0;
		        }
            }
        }

		/// <summary>
		/// Maps the interface type and its sub-selections to the byte the firmware expects.
		/// Combinations not listed, such as a non-solar emulator or an unmatched polarity, fall
		/// through to 99.
		/// </summary>
		private byte ConvertPowerSupplyTypeForFirmware(BraviBex8960.PowerSupplyType value)
		{
			switch (value)
			{
				case BraviBex8960.PowerSupplyType.DCVoltageSource:
					switch (_8960Polarity)
					{
						case BraviBex8960.PolarityEnum.Bipolar:
							return (int)BraviBex8960.PowerSupplyTypeFiremware.DCVoltageSourceBipolar;
						case BraviBex8960.PolarityEnum.Positive:
							return (int)BraviBex8960.PowerSupplyTypeFiremware.DCVoltageSourcePositive;
						case BraviBex8960.PolarityEnum.Negative:
							return (int)BraviBex8960.PowerSupplyTypeFiremware.DCVoltageSourceNegative;
					}
					break;
				case BraviBex8960.PowerSupplyType.Voltage:
					return (int)BraviBex8960.PowerSupplyTypeFiremware.DCVoltageSourceBipolar;
				case BraviBex8960.PowerSupplyType.VoltagePlus:
					return (int)BraviBex8960.PowerSupplyTypeFiremware.DCVoltageSourcePositive;
				case BraviBex8960.PowerSupplyType.VoltageNeg:
					return (int)BraviBex8960.PowerSupplyTypeFiremware.DCVoltageSourceNegative;
				case BraviBex8960.PowerSupplyType.DCCurrentSource:
					switch (_8960Polarity)
					{
						case BraviBex8960.PolarityEnum.Bipolar:
							return (int)BraviBex8960.PowerSupplyTypeFiremware.CurrentSourceBipolar;
						case BraviBex8960.PolarityEnum.Positive:
							return (int)BraviBex8960.PowerSupplyTypeFiremware.CurrentSourcePositive;
						case BraviBex8960.PolarityEnum.Negative:
							return (int)BraviBex8960.PowerSupplyTypeFiremware.CurrentSourceNegative;
					}
					break;
				case BraviBex8960.PowerSupplyType.Current:
					return (int)BraviBex8960.PowerSupplyTypeFiremware.CurrentSourceBipolar;
				case BraviBex8960.PowerSupplyType.CurrentPlus:
					return (int)BraviBex8960.PowerSupplyTypeFiremware.CurrentSourcePositive;
				case BraviBex8960.PowerSupplyType.CurrentNeg:
					return (int)BraviBex8960.PowerSupplyTypeFiremware.CurrentSourceNegative;
				case BraviBex8960.PowerSupplyType.ACPowerSource:
					return (int)BraviBex8960.PowerSupplyTypeFiremware.ACPowerSourceWithParameters;
				case BraviBex8960.PowerSupplyType.ACPowerSource50Hz:
					return (int)BraviBex8960.PowerSupplyTypeFiremware.ACPowerSource50Hz;
				case BraviBex8960.PowerSupplyType.ACPowerSource60Hz:
					return (int)BraviBex8960.PowerSupplyTypeFiremware.ACPowerSource60Hz;
				case BraviBex8960.PowerSupplyType.DCFixed200V:
					return (int)BraviBex8960.PowerSupplyTypeFiremware.DCFixed200V;
				case BraviBex8960.PowerSupplyType.BatteryChargers:
					switch (_8960BatteryType)
					{
						case BraviBex8960.BatteryTypeEnum.LeadAcid:
							switch (_8960ChargerTypeLeadAcid)
							{
								case BraviBex8960.ChargerTypeLeadAcidEnum.FloatLeadAcid:
									return (int)BraviBex8960.PowerSupplyTypeFiremware.FloatLeadAcid;
								case BraviBex8960.ChargerTypeLeadAcidEnum.FastLeadAcid:
									return (int)BraviBex8960.PowerSupplyTypeFiremware.FastLeadAcid;
							}
							break;
						case BraviBex8960.BatteryTypeEnum.NiMH:
							switch (_8960ChargerTypeNiMH)
							{
								case BraviBex8960.ChargerTypeNiMHEnum.VoltageCutOff:
									return (int)BraviBex8960.PowerSupplyTypeFiremware.VoltageCutOff;
								case BraviBex8960.ChargerTypeNiMHEnum.TimedCharge:
									return (int)BraviBex8960.PowerSupplyTypeFiremware.TimedCharge;
								case BraviBex8960.ChargerTypeNiMHEnum.WithdVdt:
									return (int)BraviBex8960.PowerSupplyTypeFiremware.WithdVdt;
								case BraviBex8960.ChargerTypeNiMHEnum.WithdTdt:
									return (int)BraviBex8960.PowerSupplyTypeFiremware.WithdTdt;
								case BraviBex8960.ChargerTypeNiMHEnum.ThreeStepCharge:
									return (int)BraviBex8960.PowerSupplyTypeFiremware.ThreeStepCharge;
							}
							break;
						case BraviBex8960.BatteryTypeEnum.LithiumIon:
							switch (_8960ChargerTypeLithiumIon)
							{
								case BraviBex8960.ChargerTypeLithiumIonEnum.LithiumIon:
									return (int)BraviBex8960.PowerSupplyTypeFiremware.LithiumIon;
							}
							break;
					}
					break;
				case BraviBex8960.PowerSupplyType.FloatLeadAcid:
					return (int)BraviBex8960.PowerSupplyTypeFiremware.FloatLeadAcid;
				case BraviBex8960.PowerSupplyType.FastLeadAcid:
					return (int)BraviBex8960.PowerSupplyTypeFiremware.FastLeadAcid;
				case BraviBex8960.PowerSupplyType.VoltageCutOff:
					return (int)BraviBex8960.PowerSupplyTypeFiremware.VoltageCutOff;
				case BraviBex8960.PowerSupplyType.TimedCharge:
					return (int)BraviBex8960.PowerSupplyTypeFiremware.TimedCharge;
				case BraviBex8960.PowerSupplyType.WithdVdt:
					return (int)BraviBex8960.PowerSupplyTypeFiremware.WithdVdt;
				case BraviBex8960.PowerSupplyType.WithdTdt:
					return (int)BraviBex8960.PowerSupplyTypeFiremware.WithdTdt;
				case BraviBex8960.PowerSupplyType.ThreeStepCharge:
					return (int)BraviBex8960.PowerSupplyTypeFiremware.ThreeStepCharge;
				case BraviBex8960.PowerSupplyType.LithiumIon:
					return (int)BraviBex8960.PowerSupplyTypeFiremware.LithiumIon;
				case BraviBex8960.PowerSupplyType.BatteryDischarger:
                    return (int)BraviBex8960.PowerSupplyTypeFiremware.Discharger;
				case BraviBex8960.PowerSupplyType.Discharger:
                    return (int)BraviBex8960.PowerSupplyTypeFiremware.Discharger;
                case BraviBex8960.PowerSupplyType.Emulators:
                    BraviBex8960.EmulatorTypePSEnum type = _8960EmulatorTypePS;
                    switch (type)
                    {
                        case BraviBex8960.EmulatorTypePSEnum.SolarPanel:
                        case BraviBex8960.EmulatorTypePSEnum.SolarPanelWithShading:
                            return (int)BraviBex8960.PowerSupplyTypeFiremware.SolarPanel;
                    }
                        break;
				case BraviBex8960.PowerSupplyType.SolarPanel:
				case BraviBex8960.PowerSupplyType.SolarPanelWithShading:
					return (int)BraviBex8960.PowerSupplyTypeFiremware.SolarPanel;
			}
			return 99;
		}

		/// <summary>
		/// Plain Speed and Torque loads map by DirectionType, and emulators map by emulator type.
		/// Anything unmatched returns 99.
		/// </summary>
		private byte ConvertLoadTypeForFirmware(BraviBex8960.LoadType value)
		{
			switch (value)
			{
				case BraviBex8960.LoadType.Brake:
				case BraviBex8960.LoadType.Torque2Quad:
					return (int)BraviBex8960.LoadTypeFiremware.Torque2Quad;
				case BraviBex8960.LoadType.Speed:
					switch (_8960DirectionType)
					{
						case BraviBex8960.DirectionType.Clockwise:
							return (int)BraviBex8960.LoadTypeFiremware.CSPrimeMoverCW;
						case BraviBex8960.DirectionType.CounterClockwise:
							return (int)BraviBex8960.LoadTypeFiremware.CSPrimeMoverCCW;
						case BraviBex8960.DirectionType.Bidirectional:
							return (int)BraviBex8960.LoadTypeFiremware.Speed4Quad;
					}
					break;
				case BraviBex8960.LoadType.PrimeMoverCW:
					return (int)BraviBex8960.LoadTypeFiremware.PrimeMoverCW;
				case BraviBex8960.LoadType.PrimeMoverCCW:
					return (int)BraviBex8960.LoadTypeFiremware.PrimeMoverCCW;
				case BraviBex8960.LoadType.CSPrimeMoverCW:
					return (int)BraviBex8960.LoadTypeFiremware.CSPrimeMoverCW;
				case BraviBex8960.LoadType.CSPrimeMoverCCW:
					return (int)BraviBex8960.LoadTypeFiremware.CSPrimeMoverCCW;
				case BraviBex8960.LoadType.Torque:
					switch (_8960DirectionType)
					{
						case BraviBex8960.DirectionType.Clockwise:
							return (int)BraviBex8960.LoadTypeFiremware.CTPrimeMoverCW;
						case BraviBex8960.DirectionType.CounterClockwise:
							return (int)BraviBex8960.LoadTypeFiremware.CTPrimeMoverCCW;
						case BraviBex8960.DirectionType.Bidirectional:
							return (int)BraviBex8960.LoadTypeFiremware.TorqueBidirectional;
					}
					break;
				case BraviBex8960.LoadType.CTPrimeMoverCW:
					return (int)BraviBex8960.LoadTypeFiremware.CTPrimeMoverCW;
				case BraviBex8960.LoadType.CTPrimeMoverCCW:
					return (int)BraviBex8960.LoadTypeFiremware.CTPrimeMoverCCW;
				case BraviBex8960.LoadType.Speed4Quad:
					return (int)BraviBex8960.LoadTypeFiremware.Speed4Quad;
				case BraviBex8960.LoadType.MechanicalLoad:
					return (int)BraviBex8960.LoadTypeFiremware.MechanicalLoad;
				case BraviBex8960.LoadType.SpeedSweep:
					return (int)BraviBex8960.LoadTypeFiremware.SpeedSweep;
				case BraviBex8960.LoadType.TorqueSweep:
					return (int)BraviBex8960.LoadTypeFiremware.TorqueSweep;
				case BraviBex8960.LoadType.Emulator:
					switch (_8960EmulatorType)
					{
						case BraviBex8960.EmulatorType.FlyWheel:
						case BraviBex8960.EmulatorType.Fan:
						case BraviBex8960.EmulatorType.Grinder:
						case BraviBex8960.EmulatorType.Conveyor:
						case BraviBex8960.EmulatorType.Calender:
						case BraviBex8960.EmulatorType.Crane:
						case BraviBex8960.EmulatorType.UserDefined:
							return (int)BraviBex8960.LoadTypeFiremware.MechanicalLoad;
						case BraviBex8960.EmulatorType.WindTurbine:
							return (int)BraviBex8960.LoadTypeFiremware.WindTurbine;
						case BraviBex8960.EmulatorType.HydraulicTurbine:
							return (int)BraviBex8960.LoadTypeFiremware.HydraulicTurbine;
						case BraviBex8960.EmulatorType.Engine:
							return (int)BraviBex8960.LoadTypeFiremware.Engine;
						case BraviBex8960.EmulatorType.Bicycle:
							return (int)BraviBex8960.LoadTypeFiremware.Bicycle;
					}
					break;
				case BraviBex8960.LoadType.WindTurbine:
					return (int)BraviBex8960.LoadTypeFiremware.WindTurbine;
				case BraviBex8960.LoadType.HydraulicTurbine:
					return (int)BraviBex8960.LoadTypeFiremware.HydraulicTurbine;
				case BraviBex8960.LoadType.Engine:
					return (int)BraviBex8960.LoadTypeFiremware.Engine;
				case BraviBex8960.LoadType.Bicycle:
					return (int)BraviBex8960.LoadTypeFiremware.Bicycle;
				case BraviBex8960.LoadType.FrictionBeltCompensation:
					return (int)BraviBex8960.LoadTypeFiremware.FrictionBeltCompensation;
				case BraviBex8960.LoadType.FrictionCompensation:
					return (int)BraviBex8960.LoadTypeFiremware.FrictionCompensation;
				case BraviBex8960.LoadType.InertiaCalibration:
					return (int)BraviBex8960.LoadTypeFiremware.InertiaCalibration;
				case BraviBex8960.LoadType.TorqueCalibration:
					return (int)BraviBex8960.LoadTypeFiremware.TorqueCalibration;
				case BraviBex8960.LoadType.SpeedCalibration:
					return (int)BraviBex8960.LoadTypeFiremware.SpeedCalibration;
			}
			return 99;
		}

		/// <summary>
		/// Builds the 29-byte settings frame: mode, type, control mode, one-shot power command, a
		/// 32-bit big-endian speed or voltage field, a 32-bit torque, inertia or current field,
		/// then type-specific bytes. Negative values travel as two's complement: current -1.5 gives
		/// -1500, or FF FF FA 24.
		/// </summary>
		private byte[] Build8960Cmd()
		{
			int val;
			byte[] buf = new byte[29];

			//Operation status
			buf[0] = (byte)(!loadSwitch ? 0x01 : 0x00);

			//Power supply type (Multimode or Load simulator mode)
			if (loadSwitch)
			{
				buf[1] = ConvertLoadTypeForFirmware((BraviBex8960.LoadType)_8960LoadType);
			}
			else
			{
				buf[1] = ConvertPowerSupplyTypeForFirmware((BraviBex8960.PowerSupplyType)_8960PowerSupplyType);
			}

			//Control mode
			buf[2] = (byte)_8960ControlMode;

			//Start / Stop / No Change
			buf[3] = (byte)_8960Power;
			//We reset _8960Power to not resend a start or stop command loop
			_8960Power = BraviBex8960.Power.NoChange;	//So that we don't send the Start command everytime in here. 

			//Speed
			if (loadSwitch)
			{
                // The speed field carries the fuel rack or wind speed in tenths for engines and
                // turbines, the integrated sum for the modelled loads, and otherwise the speed
                // divided by pulleyRatio: 1000 at 2:1 is sent as 500.
                if (_8960LoadType == (int)BraviBex8960.LoadType.Emulator && _8960EmulatorType == BraviBex8960.EmulatorType.Engine || _8960LoadType == (int)BraviBex8960.LoadType.Engine)
                {
                    val = (int)(enFuelRackPosition * 10 + 0.5f);
                }
                else if(_8960LoadType == (int)BraviBex8960.LoadType.Emulator && _8960EmulatorType == BraviBex8960.EmulatorType.WindTurbine || _8960LoadType == (int)BraviBex8960.LoadType.WindTurbine)
                {
                    val = (int)(wtWindSpeed * 10 + 0.5f);
                }
                else if(_8960LoadType == (int)BraviBex8960.LoadType.Emulator || _8960LoadType == (int)BraviBex8960.LoadType.HydraulicTurbine || _8960LoadType == (int)BraviBex8960.LoadType.Bicycle)
                {
                    val = (int)(sum + 0.5);
                }
                else
                {
                    val = (int)Math.Round(speed / pulleyRatio);
                }
				buf[4] = (byte)((val & 0xFF000000) >> 24);
				buf[5] = (byte)((val & 0xFF0000) >> 16);
				buf[6] = (byte)((val & 0xFF00) >> 8);
				buf[7] = (byte)(val & 0xFF);

                // This flag reads only the emulator type. It matters only in the branch that also
                // requires an Emulator load.
                bool loadMechanic = _8960EmulatorType != BraviBex8960.EmulatorType.WindTurbine && _8960EmulatorType != BraviBex8960.EmulatorType.HydraulicTurbine && _8960EmulatorType != BraviBex8960.EmulatorType.Bicycle;
				//Inertia
                if (_8960LoadType == (int)BraviBex8960.LoadType.Emulator && _8960EmulatorType == BraviBex8960.EmulatorType.Engine || _8960LoadType == (int)BraviBex8960.LoadType.Engine)
                {
                    val = (int)(enInertia * 1000 + 0.5f);
                }
                else if(_8960LoadType == (int)BraviBex8960.LoadType.MechanicalLoad || (_8960LoadType == (int)BraviBex8960.LoadType.Emulator && loadMechanic))
                {
                    val = (int)(mlInertia * 1000 + 0.5f);
                }
                else if (_8960LoadType == (int)BraviBex8960.LoadType.Emulator && _8960EmulatorType == BraviBex8960.EmulatorType.WindTurbine || _8960LoadType == (int)BraviBex8960.LoadType.WindTurbine)
                {
                    val = (int)(wtInertia * 1000 + 0.5f);
                }
                else if (_8960LoadType == (int)BraviBex8960.LoadType.Speed)
                {
                    // Plain Speed loads send the nominal torque in thousandths here, negated for
                    // counter-clockwise: 1.2 gives 1200 or -1200.
                    if (_8960DirectionType == BraviBex8960.DirectionType.CounterClockwise)
                    {
                        val = (int)((-nominalTorque) * 1000 - 0.5f);
                    }
                    else
                    {
                        val = (int)(nominalTorque * 1000 + 0.5f);
                    }
                }
                else
                {
                    var flip = 1f;
                    // On A4 hardware, a Brake load at the 1:1 pulley index sends its torque with
                    // the sign reversed.
                    if (data8960Receiver != null &&
                        data8960Receiver.FormFactor == BraviBexGlobal.FormFactor.A4 &&
                        _8960LoadType == (int)BraviBex8960.LoadType.Brake &&
                        pRatioIndex == (int)BraviBex8960.PulleyRatio._1_1)
                    {
                        flip = -1.0f;
                    }

                    val = (int)(Math.Round(torque * pulleyRatio * flip * 1000));
                }

				buf[8] = (byte)((val & 0xFF000000) >> 24);
				buf[9] = (byte)((val & 0xFF0000) >> 16);
				buf[10] = (byte)((val & 0xFF00) >> 8);
				buf[11] = (byte)(val & 0xFF);

				buf[12] = (byte)pRatioIndex;

                if ((_8960LoadType == (int)BraviBex8960.LoadType.Emulator && _8960EmulatorType == BraviBex8960.EmulatorType.WindTurbine) || _8960LoadType == (int)BraviBex8960.LoadType.WindTurbine)
				{
					// Wind turbine bytes: type, air density in thousandths (1.225 gives 1225),
					// gear ratio in hundredths, auto pitch, then pitch in tenths or the power
					// limit.
					buf[13] = (byte)wtType;
					
					val = (int)(wtAirDensity * 1000 + 0.5f);
					buf[14] = (byte)((val & 0xFF00) >> 8);
					buf[15] = (byte)(val & 0xFF);
					val = (int)(wtGearRatio * 100f + 0.5f);
					buf[16] = (byte)((val & 0xFF00) >> 8);
					buf[17] = (byte)(val & 0xFF);

					buf[18] = (byte)wtAutoPitch;

					if (wtAutoPitch == BraviBex8960.WindTurbineAutoPitchEnum.Off)
					{
						val = (int)(wtPitch * 10 + 0.5f);
						buf[19] = (byte)((val & 0xFF00) >> 8);
						buf[20] = (byte)(val & 0xFF);
					}
					else
					{
						val = (int)(wtPowerLimit);
						buf[19] = (byte)((val & 0xFF00) >> 8);
						buf[20] = (byte)(val & 0xFF);
					}
				}
				else
				{
                    // Other loads send only the droop flag and droop in tenths, truncated to one
                    // byte: 2.5 gives 25.
                    buf[13] = (byte)(speedDroop == BraviBex8960.SpeedDroopType.On ? 0x01 : 0x00);
					buf[14] = (byte)(droop * 10 + 0.5f);
				}

				// Gains are truncated to int and the low 16 bits are sent big-endian: Kp 512 gives
				// 02 00, and Ki 192 for torque gives 00 C0.
				val = (int)speedKp;
				buf[21] = (byte)((val & 0xFF00) >> 8);
				buf[22] = (byte)(val & 0xFF);
				val = (int)speedKi;
				buf[23] = (byte)((val & 0xFF00) >> 8);
				buf[24] = (byte)(val & 0xFF);

				val = (int)torqueKp;
				buf[25] = (byte)((val & 0xFF00) >> 8);
				buf[26] = (byte)(val & 0xFF);
				val = (int)torqueKi;
				buf[27] = (byte)((val & 0xFF00) >> 8);
				buf[28] = (byte)(val & 0xFF);

			}
			else
			{
                // Voltage is sent in hundredths (12.34 gives 1234) and current in thousandths,
                // both rounded by Math.Round.
                val = (int)Math.Round((voltage * 100f));	//Just converting to integer
				buf[4] = (byte)((val & 0xFF000000) >> 24);
				buf[5] = (byte)((val & 0xFF0000) >> 16);
				buf[6] = (byte)((val & 0xFF00) >> 8);
				buf[7] = (byte)(val & 0xFF);

                val = (int)Math.Round((current * 1000));	//Just converting to integer
				buf[8] = (byte)((val & 0xFF000000) >> 24);
				buf[9] = (byte)((val & 0xFF0000) >> 16);
				buf[10] = (byte)((val & 0xFF00) >> 8);
				buf[11] = (byte)(val & 0xFF);
                
				// The raw type values 8, 9 and 10 carry frequency and offset, 20 carries the
				// lithium-ion settings, and all others carry parameterType in byte 12.
				if (_8960PowerSupplyType == 8 || _8960PowerSupplyType == 9 || _8960PowerSupplyType == 10)
				{
					val = (int)(frequency + 0.5f);
					buf[12] = (byte)((val & 0xFF00) >> 8);
					buf[13] = (byte)(val & 0xFF);

					val = offset;
					buf[14] = (byte)((val & 0xFF00) >> 8);
					buf[15] = (byte)(val & 0xFF);
				}
				else if (_8960PowerSupplyType == 20)
				{
					buf[12] = (byte)liType;
					buf[13] = (byte)liCellType;
					buf[14] = liCV == "-" ? (byte)0 : (byte)(Convert.ToDouble(liCV) * 10);

                    val = liCC == "-" ? 0 : (int)(Convert.ToDouble(liCC) * 100); ;
					buf[15] = (byte)((val & 0xFF00) >> 8);
					buf[16] = (byte)(val & 0xFF);

					buf[17] = liCutOffCurrent == "-" ? (byte)0 : (byte)(Convert.ToDouble(liCutOffCurrent) * 100);
					buf[18] = liCutOffVoltage == "-" ? (byte)0 : (byte)(Convert.ToDouble(liCutOffVoltage) * 10);

					val = liRatedCapacity == "-" ? 0 : (int)(Convert.ToDouble(liRatedCapacity) * 1000);
					buf[19] = (byte)((val & 0xFF00) >> 8);
					buf[20] = (byte)(val & 0xFF);
				}
				else
				{
					buf[12] = (byte)parameterType;
				}
			}

			return buf;
		}

		/// <summary>
		/// The first 1024 bytes hold 512 voltage codes and the next 1024 hold current codes, each
		/// 16-bit big-endian. The offset and scale put 0 V and 0 A at code 0, and negative codes
		/// are sent as two's complement. PoolAdding.Replace is used.
		/// </summary>
		private bool SetLookupSolarPanel()
		{
			int val;
			byte[] buf = new byte[2 * LOOKUP_FRICTION_8960_SIZE];

			for (int i = 0; i < 512; i++)
			{
				val = (int)((vpv[i] - (-154.70592f)) / 309.3363f * 4095f + 0.5f) - 2048;
				buf[i * 2] = (byte)((val & 0xFF00) >> 8);
				buf[i * 2 + 1] = (byte)(val & 0xFF);
			}

			//Lower
			for (int i = 0; i < 512; i++)
			{
				val = (int)((ipv[i] - (-8.6021f)) / 17.2f * 4095f + 0.5f) - 2048;
				buf[LOOKUP_FRICTION_8960_SIZE + i * 2] = (byte)((val & 0xFF00) >> 8);
				buf[LOOKUP_FRICTION_8960_SIZE + i * 2 + 1] = (byte)(val & 0xFF);
			}
					
			BraviBexCommand cmd = new BraviBexCommand();
			cmd.name = BraviBexGlobal.Commands.SetLookup8960;
			cmd.command = buf;
			cmd.length = 0;
			cmd.module = BraviBexGlobal.Module.Module8960;
			return data8960Receiver.AddCommand8960(cmd, BraviBexGlobal.PoolAdding.Replace);
		}

		/// <summary>
		/// Byte 0 holds the point count, truncated to one byte. Speeds are scaled by 30×pulleyRatio
		/// (50 gives 1500 at 1:1) and torques by 3/pulleyRatio and truncated (1.2 gives 3). The
		/// torque table is queued only if the speed table was accepted.
		/// </summary>
		private bool SetLookupMechanicalLoad()
		{
			int val;
			int totalPoint = mlTNCurve.GetLength(0);
			byte[] speedArray = new byte[totalPoint * 2 + 1];
			byte[] torqueArray = new byte[totalPoint * 2 + 1];

			bool success = false;

			speedArray[0] = (byte)(totalPoint);
			for (int i = 0; i < totalPoint; i++)
			{
				val = (int)(mlTNCurve[i, 0] / 100.0 * 3000.0 * pulleyRatio);
				speedArray[i * 2 + 1] = (byte)((val & 0xFF00) >> 8);
				speedArray[i * 2 + 2] = (byte)(val & 0xFF);
			}
			BraviBexCommand cmd = new BraviBexCommand();
			cmd.name = BraviBexGlobal.Commands.SetSpeedLut;
			cmd.command = speedArray;
			cmd.length = totalPoint * 2 + 1;
			cmd.module = BraviBexGlobal.Module.Module8960;
			success = data8960Receiver.AddCommand8960(cmd, BraviBexGlobal.PoolAdding.Replace);

			if (success)
			{
				torqueArray[0] = (byte)(totalPoint);
				for (int i = 0; i < totalPoint; i++)
				{
					val = (int)((mlTNCurve[i, 1]) * 3.0 / pulleyRatio);
					torqueArray[i * 2 + 1] = (byte)((val & 0xFF00) >> 8);
					torqueArray[i * 2 + 2] = (byte)(val & 0xFF);
				}
				cmd = new BraviBexCommand();
				cmd.name = BraviBexGlobal.Commands.SetTorqueLut;
				cmd.command = torqueArray;
				cmd.length = totalPoint * 2 + 1;
				cmd.module = BraviBexGlobal.Module.Module8960;
				success = data8960Receiver.AddCommand8960(cmd, BraviBexGlobal.PoolAdding.Replace);
			}

			return success;
		}

		private bool SetLookup8960()
		{
			int val;
			byte[] buf = new byte[LOOKUP_FRICTION_8960_SIZE];

			for (int i = 0; i < 512; i++)
			{
				val = (int)(lookup[i] * 8192f);
				buf[i * 2] = (byte)((val & 0xFF00) >> 8);
				buf[i * 2 + 1] = (byte)(val & 0xFF);
			}
			BraviBexCommand cmd = new BraviBexCommand();
			cmd.name = BraviBexGlobal.Commands.SetLookup8960;
			cmd.command = buf;
			cmd.length = 0;
			cmd.module = BraviBexGlobal.Module.Module8960;
			return data8960Receiver.AddCommand8960(cmd, BraviBexGlobal.PoolAdding.Always);
		}

		/// <summary>
		/// IfNotAdded is used for the polling requests, so repeated refreshes do not stack
		/// identical requests in the pool.
		/// </summary>
		private bool Ask8960data()
		{
            BraviBexCommand cmd = Get8960CmdAskData();
            return data8960Receiver.AddCommand8960(cmd, BraviBexGlobal.PoolAdding.IfNotAdded);
		}

		private bool Ask8960Switch()
		{
			BraviBexCommand cmd = Get8960CmdSwitch();
			return data8960Receiver.AddCommand8960(cmd, BraviBexGlobal.PoolAdding.IfNotAdded);
		}

		/// <summary>
		/// The irradiance request carries the full settings frame with a reply length of 0, while
		/// Ask8960Speed carries the same frame with a reply length of 28.
		/// </summary>
		private bool Ask8960Irradiance()
		{
			byte[] command = Build8960Cmd();
			BraviBexCommand cmd = new BraviBexCommand();
			cmd.name = BraviBexGlobal.Commands.Ask8960Irradiance;
			cmd.command = command;
			cmd.length = 0;
			cmd.module = BraviBexGlobal.Module.Module8960;
			return data8960Receiver.AddCommand8960(cmd, BraviBexGlobal.PoolAdding.IfNotAdded);
		}

		private bool Ask8960Speed()
		{
			byte[] command = Build8960Cmd();
			BraviBexCommand cmd = new BraviBexCommand();
			cmd.name = BraviBexGlobal.Commands.Ask8960Speed;
			cmd.command = command;
			cmd.length = 28;
			cmd.module = BraviBexGlobal.Module.Module8960;
			return data8960Receiver.AddCommand8960(cmd, BraviBexGlobal.PoolAdding.IfNotAdded);
		}

		/// <summary>
		/// Speed change in rpm = (torque - tGen)/inertia × seconds × 60/(2π). A net 0.5 over an
		/// inertia of 0.5 for 50 ms adds about 0.48 rpm. The sum is clamped to 0..3000, or -3000..0
		/// at a -1 ratio, and bicycle steps are capped at +500 each.
		/// </summary>
		private void CalculNewSpeed()
		{
			float s = (float)(((instantTorque - tGen) / instantInertia * deltaT / 10000000f) * 60f / 2f / Math.PI);

			float sMinLimit = 0.0f;					// Min speed limit
			float sMaxLimit = 3000.0f;				// Max speed limit
			switch (_8960LoadType)
			{
				case (int)BraviBex8960.LoadType.Emulator:
					switch (_8960EmulatorType)
					{
						case BraviBex8960.EmulatorType.HydraulicTurbine:
							sMinLimit = pulleyRatio == -1 ? -3000f : 0;
							sMaxLimit = pulleyRatio == -1 ? -0 : 3000f;
							break;
						case BraviBex8960.EmulatorType.Bicycle:
							sMinLimit = pulleyRatio == -1 ? -3000f : 0;
							sMaxLimit = pulleyRatio == -1 ? -0 : 3000f;
							break;
					}
					break;
				case (int)BraviBex8960.LoadType.HydraulicTurbine:
					sMinLimit = pulleyRatio == -1 ? -3000f : 0;
					sMaxLimit = pulleyRatio == -1 ? -0 : 3000f;
					break;
				case (int)BraviBex8960.LoadType.Bicycle:
					sMinLimit = pulleyRatio == -1 ? -3000f : 0;
					sMaxLimit = pulleyRatio == -1 ? -0 : 3000f;
					break;
			}

			if (_8960LoadType == (int)BraviBex8960.LoadType.Bicycle || (_8960LoadType == (int)BraviBex8960.LoadType.Emulator && _8960EmulatorType == BraviBex8960.EmulatorType.Bicycle))
			{
				if (s > 500)
				{
					s = 500;
				}
			}

			bool calculateNewSpeed = false;

			switch (_8960LoadType)
			{
				case (int)BraviBex8960.LoadType.Emulator:
					BraviBex8960.EmulatorType emulatorType = _8960EmulatorType;
					switch (emulatorType)
					{
						case BraviBex8960.EmulatorType.HydraulicTurbine:
						case BraviBex8960.EmulatorType.Bicycle:
							calculateNewSpeed = true;
							break;
					}
					break;
				case (int)BraviBex8960.LoadType.HydraulicTurbine:
				case (int)BraviBex8960.LoadType.Bicycle:
					calculateNewSpeed = true;
					break;
			}

            // Only hydraulic turbine and bicycle loads accumulate. For other loads, sum keeps its
            // last value.
            if (calculateNewSpeed)
            {
                sum += s;
                if (sum > sMaxLimit)
                {
                    sum = sMaxLimit;
                }
                else if (sum < sMinLimit)
                {
                    sum = sMinLimit;
                }
            }
		}

		/// <summary>
		/// The 1 s irradiance request runs only in source mode, for a solar variant, under
		/// AutoBoundless control. Any other combination stops it.
		/// </summary>
		private void UpdateTimerIrradiance()
		{
            bool startTimer = false;
			if (!loadSwitch)
			{
				if (_8960PowerSupplyType == (int)BraviBex8960.PowerSupplyType.SolarPanel
                    || _8960PowerSupplyType == (int)BraviBex8960.PowerSupplyType.SolarPanelWithShading
                    || (_8960PowerSupplyType == (int)BraviBex8960.PowerSupplyType.Emulators && _8960EmulatorTypePS == BraviBex8960.EmulatorTypePSEnum.SolarPanel)
                    || (_8960PowerSupplyType == (int)BraviBex8960.PowerSupplyType.Emulators && _8960EmulatorTypePS == BraviBex8960.EmulatorTypePSEnum.SolarPanelWithShading))
                {
                    if (_8960ControlMode == (int)BraviBex8960.ControlMode.AutoBoundless)
                    {
                        startTimer = true;
                    }
                }
			}
			if (startTimer)
            {
                timerSolarPanel.Interval = 1000;
                timerSolarPanel.Start();
            }
            else
            {
                timerSolarPanel.Stop();
            }
		}

		/// <summary>
		/// Starts a new averaging window. It does not touch the means, so they keep their last
		/// values until the next window closes.
		/// </summary>
		private void ResetMeanCalcul()
		{
			cntLiveVoltage = 0;
			iterationForMean = 0;
			sumVoltage = 0;
			sumCurrent = 0;
			sumTemperature = 0;
		}

		private float GetWindSpeedMax()
		{
			float windSpeedMax = 12f;
			switch (wtType)
			{
				case BraviBex8960.WindTurbineType.Typical3:
					windSpeedMax = 25;
					break;
				case BraviBex8960.WindTurbineType.Typical4:
					windSpeedMax = 24;
					break;
			}
			
			return windSpeedMax;
		}

		#endregion
	}
}
