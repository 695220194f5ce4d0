/*
 * Checks the acquisition setup against the function selected on each module controller and returns
 * a BraviBexGlobal.ErrorType code. Each metering method reads the enabled-input flags from
 * meteringController. It then picks a set of ConfigMapping indexes based on the function type
 * reported by the generator, PWM rectifier, STATCOM, synchroscope, home energy or DFIG controller,
 * and turns any enabled index in that set into a module-specific code. The chopper method works
 * the same way but uses the eight scope channel assignments from scopeController, comparing stored
 * values instead of reading flags. Every check is a plain if with no early return, so when several
 * inputs match, the last matching check decides the result. NO_ERROR comes back only when nothing
 * matches.
 */
using RaltaLia.Acq;
using RaltaLia.GarmeTec.PrivoTia;
using System;
using System.Management;
using System.Windows.Forms;
using System.IO.Ports;

namespace RaltaLia.GarmeTec.Acq
{
    partial class BraviBexDaiController : MarshalByRefObject, IEmsDaiController, IController, IBufferController
	{

    #region -- Class methods --
        /// <summary>
        /// Returns a GENERATOR_* code when a metering input is enabled on a channel listed for the
        /// generator's current function type. ThreePhaseSyncMachine and GenParalleling check E2_I2,
        /// E3_I3, E4_I4, I3 and I4. The two infinite-bus types drop E2_I2. Microgrid checks all
        /// four paired entries plus I1, I2 and I4, but not I3. A type that matches none of the
        /// branches returns NO_ERROR without reading any flag.
        /// </summary>
        private BraviBexGlobal.ErrorType ValidateMeteringInputForGenerator()
        {

            // Starts at NO_ERROR and is overwritten by every matching check below. Nothing stops
            // at the first hit, so a later check in the same branch replaces an earlier code.
            BraviBexGlobal.ErrorType retVal = BraviBexGlobal.ErrorType.NO_ERROR;
            bool[] meteringInputValue = new bool[16];
            // Flags are read by casting BraviBexMetering.ConfigMapping values to int. The returned
            // array must therefore be at least as long as the largest index used here, or the
            // indexing throws IndexOutOfRangeException.
            meteringInputValue = meteringController.GetInputEnabled();

            // Only one branch runs. The function type is read again in each else-if condition
            // until one equals the current type.
            if (generatorController.GetGeneratorCtrlType() == BraviBexGeneratorCtrl.FunctionType.ThreePhaseSyncMachine)
            {
                // Example: with ThreePhaseSyncMachine and both E2_I2 and I4 enabled, retVal
                // becomes GENERATOR_E2 here and is then overwritten by the I4 check, so
                // GENERATOR_I4 is returned.
                if (meteringInputValue[(int)BraviBexMetering.ConfigMapping.E2_I2])
                    retVal = BraviBexGlobal.ErrorType.GENERATOR_E2;

                if (meteringInputValue[(int)BraviBexMetering.ConfigMapping.E3_I3])
                    retVal = BraviBexGlobal.ErrorType.GENERATOR_E3;

                if (meteringInputValue[(int)BraviBexMetering.ConfigMapping.E4_I4])
                    retVal = BraviBexGlobal.ErrorType.GENERATOR_E4;

                // I3 and I4 are separate indexes from the paired E3_I3 and E4_I4 entries. Channel
                // 3 or 4 is flagged whether it is enabled through the paired entry or through its
                // own current entry.
                if (meteringInputValue[(int)BraviBexMetering.ConfigMapping.I3])
                    retVal = BraviBexGlobal.ErrorType.GENERATOR_I3;

                if (meteringInputValue[(int)BraviBexMetering.ConfigMapping.I4])
                    retVal = BraviBexGlobal.ErrorType.GENERATOR_I4;
            }
            else if(generatorController.GetGeneratorCtrlType() == BraviBexGeneratorCtrl.FunctionType.InfiniteBusBal)
            {
                // InfiniteBusBal checks the same entries as ThreePhaseSyncMachine except E2_I2, so
                // an enabled E2_I2 passes under this type.
                if (meteringInputValue[(int)BraviBexMetering.ConfigMapping.E3_I3])
                    retVal = BraviBexGlobal.ErrorType.GENERATOR_E3;

                if (meteringInputValue[(int)BraviBexMetering.ConfigMapping.E4_I4])
                    retVal = BraviBexGlobal.ErrorType.GENERATOR_E4;

                if (meteringInputValue[(int)BraviBexMetering.ConfigMapping.I3])
                    retVal = BraviBexGlobal.ErrorType.GENERATOR_I3;

                if (meteringInputValue[(int)BraviBexMetering.ConfigMapping.I4])
                    retVal = BraviBexGlobal.ErrorType.GENERATOR_I4;
            }
            else if (generatorController.GetGeneratorCtrlType() == BraviBexGeneratorCtrl.FunctionType.InfiniteBus)
            {
                // InfiniteBus checks exactly the same four entries, in the same order, as
                // InfiniteBusBal, so both types return the same code for the same flags.
                if (meteringInputValue[(int)BraviBexMetering.ConfigMapping.E3_I3])
                    retVal = BraviBexGlobal.ErrorType.GENERATOR_E3;

                if (meteringInputValue[(int)BraviBexMetering.ConfigMapping.E4_I4])
                    retVal = BraviBexGlobal.ErrorType.GENERATOR_E4;

                if (meteringInputValue[(int)BraviBexMetering.ConfigMapping.I3])
                    retVal = BraviBexGlobal.ErrorType.GENERATOR_I3;

                if (meteringInputValue[(int)BraviBexMetering.ConfigMapping.I4])
                    retVal = BraviBexGlobal.ErrorType.GENERATOR_I4;
            }
            else if (generatorController.GetGeneratorCtrlType() == BraviBexGeneratorCtrl.FunctionType.GenParalleling)
            {
                // GenParalleling repeats the ThreePhaseSyncMachine set and order: E2_I2, E3_I3,
                // E4_I4, I3, then I4.
                if (meteringInputValue[(int)BraviBexMetering.ConfigMapping.E2_I2])
                    retVal = BraviBexGlobal.ErrorType.GENERATOR_E2;

                if (meteringInputValue[(int)BraviBexMetering.ConfigMapping.E3_I3])
                    retVal = BraviBexGlobal.ErrorType.GENERATOR_E3;

                if (meteringInputValue[(int)BraviBexMetering.ConfigMapping.E4_I4])
                    retVal = BraviBexGlobal.ErrorType.GENERATOR_E4;

                if (meteringInputValue[(int)BraviBexMetering.ConfigMapping.I3])
                    retVal = BraviBexGlobal.ErrorType.GENERATOR_I3;

                if (meteringInputValue[(int)BraviBexMetering.ConfigMapping.I4])
                    retVal = BraviBexGlobal.ErrorType.GENERATOR_I4;
            }
            else if (generatorController.GetGeneratorCtrlType() == BraviBexGeneratorCtrl.FunctionType.Microgrid)
            {
                // Microgrid is the only generator type that checks E1_I1 and I1. It omits I3 while
                // still checking E3_I3, so an enabled I3 alone passes here.
                if (meteringInputValue[(int)BraviBexMetering.ConfigMapping.E1_I1])
                    retVal = BraviBexGlobal.ErrorType.GENERATOR_E1;

                if (meteringInputValue[(int)BraviBexMetering.ConfigMapping.E2_I2])
                    retVal = BraviBexGlobal.ErrorType.GENERATOR_E2;

                if (meteringInputValue[(int)BraviBexMetering.ConfigMapping.E3_I3])
                    retVal = BraviBexGlobal.ErrorType.GENERATOR_E3;

                if (meteringInputValue[(int)BraviBexMetering.ConfigMapping.E4_I4])
                    retVal = BraviBexGlobal.ErrorType.GENERATOR_E4;

                // The current-only entries are checked after all paired ones. With E4_I4 and I1
                // both enabled, GENERATOR_E4 is set first and then replaced, so GENERATOR_I1 wins;
                // I4 in turn would override I1.
                if (meteringInputValue[(int)BraviBexMetering.ConfigMapping.I1])
                    retVal = BraviBexGlobal.ErrorType.GENERATOR_I1;

                if (meteringInputValue[(int)BraviBexMetering.ConfigMapping.I2])
                    retVal = BraviBexGlobal.ErrorType.GENERATOR_I2;

                if (meteringInputValue[(int)BraviBexMetering.ConfigMapping.I4])
                    retVal = BraviBexGlobal.ErrorType.GENERATOR_I4;
            }
            // NO_ERROR here means either no listed flag was set or the generator type matched none
            // of the five branches.
            return retVal;
        }

        /// <summary>
        /// Returns a PWMRECT_* code for an enabled metering input used by the selected PWM
        /// rectifier function. The three handled types check the same eight indexes in the same
        /// order and give the same results. Any other type returns NO_ERROR.
        /// </summary>
        private BraviBexGlobal.ErrorType ValidateMeteringInputForPwmRectifier()
        {
            BraviBexGlobal.ErrorType retVal = BraviBexGlobal.ErrorType.NO_ERROR;
            bool[] meteringInputValue = new bool[16];
            meteringInputValue = meteringController.GetInputEnabled();

            // Checks go channel by channel, pair first and then current entry. The
            // highest-numbered enabled channel wins, and within one channel the current entry
            // beats the pair. Example: with I1 and E2_I2 enabled, PWMRECT_I1 is set and then
            // replaced by PWMRECT_E2.
            if (pwmRectifierController.GetPwmRectifierType() == BraviBexPwmRectifier.FunctionType.ThreePhasePWMRectifier)
            {
                if (meteringInputValue[(int)BraviBexMetering.ConfigMapping.E1_I1])
                    retVal = BraviBexGlobal.ErrorType.PWMRECT_E1;

                if (meteringInputValue[(int)BraviBexMetering.ConfigMapping.I1])
                    retVal = BraviBexGlobal.ErrorType.PWMRECT_I1;

                if (meteringInputValue[(int)BraviBexMetering.ConfigMapping.E2_I2])
                    retVal = BraviBexGlobal.ErrorType.PWMRECT_E2;

                if (meteringInputValue[(int)BraviBexMetering.ConfigMapping.I2])
                    retVal = BraviBexGlobal.ErrorType.PWMRECT_I2;

                if (meteringInputValue[(int)BraviBexMetering.ConfigMapping.E3_I3])
                    retVal = BraviBexGlobal.ErrorType.PWMRECT_E3;

                if (meteringInputValue[(int)BraviBexMetering.ConfigMapping.I3])
                    retVal = BraviBexGlobal.ErrorType.PWMRECT_I3;

                if (meteringInputValue[(int)BraviBexMetering.ConfigMapping.E4_I4])
                    retVal = BraviBexGlobal.ErrorType.PWMRECT_E4;

                if (meteringInputValue[(int)BraviBexMetering.ConfigMapping.I4])
                    retVal = BraviBexGlobal.ErrorType.PWMRECT_I4;

           }
            else if(pwmRectifierController.GetPwmRectifierType() == BraviBexPwmRectifier.FunctionType.PWMWithBuckBoost)
            {
                // PWMWithBuckBoost runs the same eight checks as ThreePhasePWMRectifier. Keeping
                // the branches aligned keeps the two types' results identical for the same flags.
                if (meteringInputValue[(int)BraviBexMetering.ConfigMapping.E1_I1])
                    retVal = BraviBexGlobal.ErrorType.PWMRECT_E1;

                if (meteringInputValue[(int)BraviBexMetering.ConfigMapping.I1])
                    retVal = BraviBexGlobal.ErrorType.PWMRECT_I1;

                if (meteringInputValue[(int)BraviBexMetering.ConfigMapping.E2_I2])
                    retVal = BraviBexGlobal.ErrorType.PWMRECT_E2;

                if (meteringInputValue[(int)BraviBexMetering.ConfigMapping.I2])
                    retVal = BraviBexGlobal.ErrorType.PWMRECT_I2;

                if (meteringInputValue[(int)BraviBexMetering.ConfigMapping.E3_I3])
                    retVal = BraviBexGlobal.ErrorType.PWMRECT_E3;

                if (meteringInputValue[(int)BraviBexMetering.ConfigMapping.I3])
                    retVal = BraviBexGlobal.ErrorType.PWMRECT_I3;

                if (meteringInputValue[(int)BraviBexMetering.ConfigMapping.E4_I4])
                    retVal = BraviBexGlobal.ErrorType.PWMRECT_E4;

                if (meteringInputValue[(int)BraviBexMetering.ConfigMapping.I4])
                    retVal = BraviBexGlobal.ErrorType.PWMRECT_I4;

            }
            else if(pwmRectifierController.GetPwmRectifierType() == BraviBexPwmRectifier.FunctionType.TypeThreePhaseGridTiedSolarInverter)
            {
                // TypeThreePhaseGridTiedSolarInverter also repeats the same eight-check sequence,
                // so all three rectifier types treat every metering channel alike.
                if (meteringInputValue[(int)BraviBexMetering.ConfigMapping.E1_I1])
                    retVal = BraviBexGlobal.ErrorType.PWMRECT_E1;

                if (meteringInputValue[(int)BraviBexMetering.ConfigMapping.I1])
                    retVal = BraviBexGlobal.ErrorType.PWMRECT_I1;

                if (meteringInputValue[(int)BraviBexMetering.ConfigMapping.E2_I2])
                    retVal = BraviBexGlobal.ErrorType.PWMRECT_E2;

                if (meteringInputValue[(int)BraviBexMetering.ConfigMapping.I2])
                    retVal = BraviBexGlobal.ErrorType.PWMRECT_I2;

                if (meteringInputValue[(int)BraviBexMetering.ConfigMapping.E3_I3])
                    retVal = BraviBexGlobal.ErrorType.PWMRECT_E3;

                if (meteringInputValue[(int)BraviBexMetering.ConfigMapping.I3])
                    retVal = BraviBexGlobal.ErrorType.PWMRECT_I3;

                if (meteringInputValue[(int)BraviBexMetering.ConfigMapping.E4_I4])
                    retVal = BraviBexGlobal.ErrorType.PWMRECT_E4;

                if (meteringInputValue[(int)BraviBexMetering.ConfigMapping.I4])
                    retVal = BraviBexGlobal.ErrorType.PWMRECT_I4;

            }
            // Returns the code from the last matching check, or NO_ERROR.
            return retVal;
        }

        /// <summary>
        /// Returns a STATCOM_* code for an enabled metering input, but only when the STATCOM
        /// function is FunctionType.StatCom. Any other type returns NO_ERROR without reading a
        /// flag.
        /// </summary>
        private BraviBexGlobal.ErrorType ValidateMeteringInputForStatCom()
        {
            BraviBexGlobal.ErrorType retVal = BraviBexGlobal.ErrorType.NO_ERROR;
            bool[] meteringInputValue = new bool[16];
            meteringInputValue = meteringController.GetInputEnabled();

            if (statComController.GetStatComType() == BraviBexStatCom.FunctionType.StatCom)
            {
                // Same eight indexes and the same channel-by-channel order as the PWM rectifier
                // check. With E1_I1 and I3 enabled, STATCOM_I3 is returned because it is checked
                // later.
                if (meteringInputValue[(int)BraviBexMetering.ConfigMapping.E1_I1])
                    retVal = BraviBexGlobal.ErrorType.STATCOM_E1;

                if (meteringInputValue[(int)BraviBexMetering.ConfigMapping.I1])
                    retVal = BraviBexGlobal.ErrorType.STATCOM_I1;

                if (meteringInputValue[(int)BraviBexMetering.ConfigMapping.E2_I2])
                    retVal = BraviBexGlobal.ErrorType.STATCOM_E2;

                if (meteringInputValue[(int)BraviBexMetering.ConfigMapping.I2])
                    retVal = BraviBexGlobal.ErrorType.STATCOM_I2;

                if (meteringInputValue[(int)BraviBexMetering.ConfigMapping.E3_I3])
                    retVal = BraviBexGlobal.ErrorType.STATCOM_E3;

                if (meteringInputValue[(int)BraviBexMetering.ConfigMapping.I3])
                    retVal = BraviBexGlobal.ErrorType.STATCOM_I3;

                if (meteringInputValue[(int)BraviBexMetering.ConfigMapping.E4_I4])
                    retVal = BraviBexGlobal.ErrorType.STATCOM_E4;

                if (meteringInputValue[(int)BraviBexMetering.ConfigMapping.I4])
                    retVal = BraviBexGlobal.ErrorType.STATCOM_I4;

            }
            return retVal;
        }

        /// <summary>
        /// Returns a SYNC_* code. E3_I3 and E4_I4 are checked for every synchroscope type.
        /// PowerMeasurement adds E2_I2, I3 and I4, and because those checks run afterward, they
        /// override the common ones.
        /// </summary>
        private BraviBexGlobal.ErrorType ValidateMeteringInputForSynchroscope()
        {
            BraviBexGlobal.ErrorType retVal = BraviBexGlobal.ErrorType.NO_ERROR;
            bool[] meteringInputValue = new bool[16];
            meteringInputValue = meteringController.GetInputEnabled();

            // These two checks do not depend on the synchroscope type, so even a type with no
            // extra branch can return SYNC_E3 or SYNC_E4.
            if (meteringInputValue[(int)BraviBexMetering.ConfigMapping.E3_I3])
                retVal = BraviBexGlobal.ErrorType.SYNC_E3;

            if (meteringInputValue[(int)BraviBexMetering.ConfigMapping.E4_I4])
                retVal = BraviBexGlobal.ErrorType.SYNC_E4;


            // Example: with E4_I4 and E2_I2 enabled, PowerMeasurement first sets SYNC_E4 and then
            // replaces it with SYNC_E2. Under any other type, the result stays SYNC_E4.
            if (synchroscopeController.GetSynchroscopeType() == BraviBexSynchroscope.FunctionType.PowerMeasurement)
            {
                if (meteringInputValue[(int)BraviBexMetering.ConfigMapping.E2_I2])
                    retVal = BraviBexGlobal.ErrorType.SYNC_E2;

                if (meteringInputValue[(int)BraviBexMetering.ConfigMapping.I3])
                    retVal = BraviBexGlobal.ErrorType.SYNC_I3;

                if (meteringInputValue[(int)BraviBexMetering.ConfigMapping.I4])
                    retVal = BraviBexGlobal.ErrorType.SYNC_I4;

            }
            return retVal;
        }

        /// <summary>
        /// Returns a HOME_* code. A type-specific switch runs first, then E3_I3, E4_I4 and I4 are
        /// checked for every home energy type. Those common checks come last, so they override
        /// whatever the switch set.
        /// </summary>
        private BraviBexGlobal.ErrorType ValidateMeteringInputForHomeEnergy()
        {
            BraviBexGlobal.ErrorType retVal = BraviBexGlobal.ErrorType.NO_ERROR;
            bool[] meteringInputValue = new bool[16];
            // The function type is read once before the flags and used only to select the switch
            // case.
            BraviBexHomeEnergy.FunctionType homeEnergyType = homeEnergyController.GetHomeEnergyType();
            meteringInputValue = meteringController.GetInputEnabled();

            switch (homeEnergyType)
            {
                case BraviBexHomeEnergy.FunctionType.GridTiedInverter:
                    // The AI1 flag counts only when active current control is set to AI1. If
                    // another control source is chosen, an enabled AI1 passes. The AI2 check below
                    // follows the same rule for reactive current control.
                    if (homeEnergyController.GetHomeEnergyActiveCurrentControl() == BraviBexHomeEnergy.ActiveCurrentControlEnum.AI1 && meteringInputValue[(int)BraviBexMetering.ConfigMapping.AI1])
                       retVal = BraviBexGlobal.ErrorType.HOME_AI1;
  
                    if (homeEnergyController.GetHomeEnergyReactiveCurrentControl() == BraviBexHomeEnergy.ReactiveCurrentControlEnum.AI2 && meteringInputValue[(int)BraviBexMetering.ConfigMapping.AI2])
                        retVal = BraviBexGlobal.ErrorType.HOME_AI2;

                    break;
                // SolarPowerInverterLF checks I2 and I3 but not E2_I2, and it checks no analog
                // inputs at all.
                case BraviBexHomeEnergy.FunctionType.SolarPowerInverterLF:
                    if (meteringInputValue[(int)BraviBexMetering.ConfigMapping.I2])
                        retVal = BraviBexGlobal.ErrorType.HOME_I2;

                    if (meteringInputValue[(int)BraviBexMetering.ConfigMapping.I3])
                        retVal = BraviBexGlobal.ErrorType.HOME_I3;
                    // No Analogin Check
                    break;
                case BraviBexHomeEnergy.FunctionType.SolarWindPowerInverterHF:
                    // SolarWindPowerInverterHF adds an E2_I2 check ahead of the LF set. With E2_I2
                    // and I3 enabled, HOME_E2 is replaced by HOME_I3.
                    if (meteringInputValue[(int)BraviBexMetering.ConfigMapping.E2_I2])
                        retVal = BraviBexGlobal.ErrorType.HOME_E2;

                    if (meteringInputValue[(int)BraviBexMetering.ConfigMapping.I2])
                        retVal = BraviBexGlobal.ErrorType.HOME_I2;

                    if (meteringInputValue[(int)BraviBexMetering.ConfigMapping.I3])
                        retVal = BraviBexGlobal.ErrorType.HOME_I3;
                    // No Analogin Check
                    break;
            }

            // These checks also run for types the switch does not handle, so an unlisted type can
            // still return HOME_E3, HOME_E4 or HOME_I4. Example: SolarPowerInverterLF with I2 and
            // I4 enabled returns HOME_I4.
            if (meteringInputValue[(int)BraviBexMetering.ConfigMapping.E3_I3])
                retVal = BraviBexGlobal.ErrorType.HOME_E3;

            if (meteringInputValue[(int)BraviBexMetering.ConfigMapping.E4_I4])
                retVal = BraviBexGlobal.ErrorType.HOME_E4;

            if (meteringInputValue[(int)BraviBexMetering.ConfigMapping.I4])
                retVal = BraviBexGlobal.ErrorType.HOME_I4;

            return retVal;
        }

        /// <summary>
        /// Returns a DFIG_* code based on the DFIG function type. Types not listed in the switch
        /// return NO_ERROR.
        /// </summary>
        private BraviBexGlobal.ErrorType ValidateMeteringInputForDfig()
        {
            BraviBexGlobal.ErrorType retVal = BraviBexGlobal.ErrorType.NO_ERROR;
            bool[] meteringInputValue = new bool[16];
            meteringInputValue = meteringController.GetInputEnabled();

            switch (dfigController.GetDfigType())
            {
                case BraviBexDfig.FunctionType.VectorControl:
                    // VectorControl checks only AI1, and only when speed control is set to AI1. No
                    // other metering flag affects this type.
                    if (dfigController.GetDfigSpeedControl() == BraviBexDfig.SpeedControlEnum.AI1 && meteringInputValue[(int)BraviBexMetering.ConfigMapping.AI1])
                        retVal = BraviBexGlobal.ErrorType.DFIG_AI1;
                    break;
                // DfigSingleConverter and DfigDualConverter run the same six checks in the same
                // order. They check I3 but not E3_I3, so an enabled E3_I3 passes for both.
                case BraviBexDfig.FunctionType.DfigSingleConverter:

                    if (meteringInputValue[(int)BraviBexMetering.ConfigMapping.AI1])
                        retVal = BraviBexGlobal.ErrorType.DFIG_AI1;

                    if (meteringInputValue[(int)BraviBexMetering.ConfigMapping.AI2])
                        retVal = BraviBexGlobal.ErrorType.DFIG_AI2;

                    if (meteringInputValue[(int)BraviBexMetering.ConfigMapping.AI3])
                        retVal = BraviBexGlobal.ErrorType.DFIG_AI3;

                    // The metering current and pair checks follow the analog ones. With AI2 and I4
                    // both enabled, DFIG_I4 is returned.
                    if (meteringInputValue[(int)BraviBexMetering.ConfigMapping.I3])
                        retVal = BraviBexGlobal.ErrorType.DFIG_I3;

                    if (meteringInputValue[(int)BraviBexMetering.ConfigMapping.E4_I4])
                        retVal = BraviBexGlobal.ErrorType.DFIG_E4;

                    if (meteringInputValue[(int)BraviBexMetering.ConfigMapping.I4])
                        retVal = BraviBexGlobal.ErrorType.DFIG_I4;

                    break;
                case BraviBexDfig.FunctionType.DfigDualConverter:

                    if (meteringInputValue[(int)BraviBexMetering.ConfigMapping.AI1])
                        retVal = BraviBexGlobal.ErrorType.DFIG_AI1;

                    if (meteringInputValue[(int)BraviBexMetering.ConfigMapping.AI2])
                        retVal = BraviBexGlobal.ErrorType.DFIG_AI2;

                    if (meteringInputValue[(int)BraviBexMetering.ConfigMapping.AI3])
                        retVal = BraviBexGlobal.ErrorType.DFIG_AI3;

                    if (meteringInputValue[(int)BraviBexMetering.ConfigMapping.I3])
                        retVal = BraviBexGlobal.ErrorType.DFIG_I3;

                    if (meteringInputValue[(int)BraviBexMetering.ConfigMapping.E4_I4])
                        retVal = BraviBexGlobal.ErrorType.DFIG_E4;

                    if (meteringInputValue[(int)BraviBexMetering.ConfigMapping.I4])
                        retVal = BraviBexGlobal.ErrorType.DFIG_I4;

                    break;
            }
            // Returns the last matching DFIG code, or NO_ERROR.
            return retVal;
        }

        /// <summary>
        /// Unlike the metering checks, this compares oscilloscope channel assignments, not enabled
        /// flags: each of the 8 scope channels holds a BraviBexScope.ConfigMapping value.
        /// </summary>
        private BraviBexGlobal.ErrorType ValidateScopeInputForChopper()
        {
            // Each channel loop keeps scanning after a match. Later checks in the same case
            // overwrite earlier codes, so the last check that matches any channel decides the
            // result.
            BraviBexGlobal.ErrorType retVal = BraviBexGlobal.ErrorType.NO_ERROR;
            int[] scopeInputValues = new int[8];
            // The loops index channels 0 to 7, so the returned array must hold at least eight
            // entries. The value stored in each entry is compared against
            // BraviBexScope.ConfigMapping values cast to int.
            scopeInputValues = scopeController.GetScopeChInput();
            BraviBexChopper.FunctionType chopperType = chopperController.GetChopperType();

            // Chopper types not named in the switch return NO_ERROR without reading the scope
            // channels.
            switch (chopperType)
            {
                case BraviBexChopper.FunctionType.BuckChopperHigh:
                case BraviBexChopper.FunctionType.BuckChopperLow:
                case BraviBexChopper.FunctionType.BuckBoostChopper:
                case BraviBexChopper.FunctionType.BoostChopper:
                case BraviBexChopper.FunctionType.FourQuadChopper:
                case BraviBexChopper.FunctionType.DCMotorDriveWithoutCC:
                    // AI1Full is treated the same as AI1 here. If the reference comes from any
                    // other source, scope channels set to AI1 pass.
                    if (chopperController.GetChopperRefInput() == BraviBexChopper.ReferenceInputEnum.AI1 || chopperController.GetChopperRefInput() == BraviBexChopper.ReferenceInputEnum.AI1Full)
                    {
                        for (int i = 0; i < 8; i++)
                        {
                            if (scopeInputValues[i] == (int)BraviBexScope.ConfigMapping.AI1)
                                    retVal = BraviBexGlobal.ErrorType.CHOPPER_AI1;
                        }
                    }
                    break;
                // The feedback scan always runs after the reference check. When both match,
                // CHOPPER_I4 replaces CHOPPER_AI1. The feedback scan flags channels set to either
                // I4 or E4_I4.
                case BraviBexChopper.FunctionType.DCMotorDrive:
                    // DCMotorDrive Ref Input
                    if (chopperController.GetChopperRefInput() == BraviBexChopper.ReferenceInputEnum.AI1 || chopperController.GetChopperRefInput() == BraviBexChopper.ReferenceInputEnum.AI1Full)
                    {
                        for (int i = 0; i < 8; i++)
                        {
                            if (scopeInputValues[i] == (int)BraviBexScope.ConfigMapping.AI1)
                                    retVal = BraviBexGlobal.ErrorType.CHOPPER_AI1;
                        }
                    }
                    // DCMotorDrive Feedback
                    for (int i = 0; i < 8; i++)
                    {
                        if (scopeInputValues[i] == (int)BraviBexScope.ConfigMapping.I4 || scopeInputValues[i] == (int)BraviBexScope.ConfigMapping.E4_I4)
                                retVal = BraviBexGlobal.ErrorType.CHOPPER_I4;
                    }
                    break;
                // This case reports a reference conflict as CHOPPER_REFINPUT_AI1, not CHOPPER_AI1.
                // The feedback switch that follows can replace that code.
                case BraviBexChopper.FunctionType.FeedbackBuckChopper:
                    //Feedback Buck Chopper Ref input
                    if (chopperController.GetChopperRefInput() == BraviBexChopper.ReferenceInputEnum.AI1 || chopperController.GetChopperRefInput() == BraviBexChopper.ReferenceInputEnum.AI1Full)
                    {
                        for (int i = 0; i < 8; i++)
                        {
                            if (scopeInputValues[i] == (int)BraviBexScope.ConfigMapping.AI1)
                                retVal = BraviBexGlobal.ErrorType.CHOPPER_REFINPUT_AI1;
                        }
                    }

                    //Feedback Buck Chopper input
                    BraviBexChopper.FeedbackEnum feedbackInput = chopperController.GetChopperFeedback();
                    // E4 and I4 feedback also match the combined E4_I4 mapping. E4I4 feedback
                    // matches any of E4_I4, E4 or I4. AI2 feedback matches only AI2. A feedback
                    // value outside these four adds no check.
                    switch (feedbackInput)
                    {
                        case BraviBexChopper.FeedbackEnum.E4:
                            for (int i = 0; i < 8; i++)
                            {
                                if (scopeInputValues[i] == (int)BraviBexScope.ConfigMapping.E4_I4 || scopeInputValues[i] == (int)BraviBexScope.ConfigMapping.E4)
                                        retVal = BraviBexGlobal.ErrorType.CHOPPER_FEEDBACK_E4;
                            }
                            break;
                        case BraviBexChopper.FeedbackEnum.I4:
                            for (int i = 0; i < 8; i++)
                            {
                                if (scopeInputValues[i] == (int)BraviBexScope.ConfigMapping.I4 || scopeInputValues[i] == (int)BraviBexScope.ConfigMapping.E4_I4)
                                        retVal = BraviBexGlobal.ErrorType.CHOPPER_FEEDBACK_I4;
                            }
                            break;
                        case BraviBexChopper.FeedbackEnum.AI2:
                            for (int i = 0; i < 8; i++)
                            {
                                if (scopeInputValues[i] == (int)BraviBexScope.ConfigMapping.AI2)
                                        retVal = BraviBexGlobal.ErrorType.CHOPPER_FEEDBACK_AI2;
                            }
                            break;
                        case BraviBexChopper.FeedbackEnum.E4I4:
                            for (int i = 0; i < 8; i++)
                            {
                                if (scopeInputValues[i] == (int)BraviBexScope.ConfigMapping.E4_I4 || scopeInputValues[i] == (int)BraviBexScope.ConfigMapping.E4 || scopeInputValues[i] == (int)BraviBexScope.ConfigMapping.I4)
                                    retVal = BraviBexGlobal.ErrorType.CHOPPER_FEEDBACK_E4I4;
                            }
                            break;
                    }
                    break;
                // FeedbackBoostChopper repeats the FeedbackBuckChopper logic exactly, including
                // the reference check, the four feedback cases and their error codes.
                case BraviBexChopper.FunctionType.FeedbackBoostChopper:
                    //Feedback boost Chopper Ref input
                    if (chopperController.GetChopperRefInput() == BraviBexChopper.ReferenceInputEnum.AI1 || chopperController.GetChopperRefInput() == BraviBexChopper.ReferenceInputEnum.AI1Full)
                    {
                        for (int i = 0; i < 8; i++)
                        {
                            if (scopeInputValues[i] == (int)BraviBexScope.ConfigMapping.AI1)
                                retVal = BraviBexGlobal.ErrorType.CHOPPER_REFINPUT_AI1;
                        }
                    }

                    //Feedback boost Chopper input
                    BraviBexChopper.FeedbackEnum valueChopperFeedback = chopperController.GetChopperFeedback();
                    // Same mapping sets as the buck feedback switch, so a scope channel set to
                    // E4_I4 is flagged whether E4, I4 or E4I4 feedback is selected.
                    switch (valueChopperFeedback)
                    {
                        case BraviBexChopper.FeedbackEnum.E4:
                            for (int i = 0; i < 8; i++)
                            {
                                if (scopeInputValues[i] == (int)BraviBexScope.ConfigMapping.E4_I4 || scopeInputValues[i] == (int)BraviBexScope.ConfigMapping.E4)
                                        retVal = BraviBexGlobal.ErrorType.CHOPPER_FEEDBACK_E4;
                            }
                            break;
                        case BraviBexChopper.FeedbackEnum.I4:
                            for (int i = 0; i < 8; i++)
                            {
                                if (scopeInputValues[i] == (int)BraviBexScope.ConfigMapping.I4 || scopeInputValues[i] == (int)BraviBexScope.ConfigMapping.E4_I4)
                                        retVal = BraviBexGlobal.ErrorType.CHOPPER_FEEDBACK_I4;
                            }
                            break;
                        case BraviBexChopper.FeedbackEnum.AI2:
                            for (int i = 0; i < 8; i++)
                            {
                                if (scopeInputValues[i] == (int)BraviBexScope.ConfigMapping.AI2)
                                        retVal = BraviBexGlobal.ErrorType.CHOPPER_FEEDBACK_AI2;
                            }
                            break;
                        case BraviBexChopper.FeedbackEnum.E4I4:
                            for (int i = 0; i < 8; i++)
                            {
                                if (scopeInputValues[i] == (int)BraviBexScope.ConfigMapping.E4_I4 || scopeInputValues[i] == (int)BraviBexScope.ConfigMapping.E4 || scopeInputValues[i] == (int)BraviBexScope.ConfigMapping.I4)
                                    retVal = BraviBexGlobal.ErrorType.CHOPPER_FEEDBACK_E4I4;
                            }
                            break;

                    }
                    break;
                // The 180-degree types check AI1 only when frequency control is set to AI1.
                // Reference input is not consulted here.
                case BraviBexChopper.FunctionType.SinglePhase180:
                case BraviBexChopper.FunctionType.ThreePhase180:
                    if (chopperController.GetChopperFrequencyControl() == BraviBexChopper.FrequencyControlEnum.AI1)
                    {
                        for (int i = 0; i < 8; i++)
                        {
                            if (scopeInputValues[i] == (int)BraviBexScope.ConfigMapping.AI1)
                                retVal = BraviBexGlobal.ErrorType.CHOPPER_AI1;
                        }
                    }
                    break;
                // The PWM types check AI1 for frequency control and then AI2 for voltage control.
                // Example: with both controls on analog inputs, channel 0 set to AI1 and channel 5
                // set to AI2, CHOPPER_AI1 is replaced by CHOPPER_AI2.
                case BraviBexChopper.FunctionType.SinglePhasePWM:
                case BraviBexChopper.FunctionType.ThreePhasePWM:
                    if (chopperController.GetChopperFrequencyControl() == BraviBexChopper.FrequencyControlEnum.AI1)
                    {
                        for (int i = 0; i < 8; i++)
                        {
                            if (scopeInputValues[i] == (int)BraviBexScope.ConfigMapping.AI1)
                                    retVal = BraviBexGlobal.ErrorType.CHOPPER_AI1;
                        }
                    }
                    if (chopperController.GetChopperVoltageControl() == BraviBexChopper.VoltageControlEnum.AI2)
                    {
                        for (int i = 0; i < 8; i++)
                        {
                            if (scopeInputValues[i] == (int)BraviBexScope.ConfigMapping.AI2)
                               retVal = BraviBexGlobal.ErrorType.CHOPPER_AI2;
                        }
                    }
                break;
                // ThreePhaseVf applies the same frequency-control AI1 check as the 180-degree
                // types.
                case BraviBexChopper.FunctionType.ThreePhaseVf:
                    if (chopperController.GetChopperFrequencyControl() == BraviBexChopper.FrequencyControlEnum.AI1)
                    {
                        for (int i = 0; i < 8; i++)
                        {
                            if (scopeInputValues[i] == (int)BraviBexScope.ConfigMapping.AI1)
                                retVal = BraviBexGlobal.ErrorType.CHOPPER_AI1;
                        }
                    }
                    break;
                // The output check on E4 or E4_I4 runs for every reference source. The reference
                // check after it accepts only AI1, not AI1Full as other cases do. When both match,
                // CHOPPER_AI1 replaces CHOPPER_E4.
                case BraviBexChopper.FunctionType.InsulatedDCToDCConverter:
                    for (int i = 0; i < 8; i++)
                    {
                        // Output channel
                        if (scopeInputValues[i] == (int)BraviBexScope.ConfigMapping.E4 || scopeInputValues[i] == (int)BraviBexScope.ConfigMapping.E4_I4)
                            retVal = BraviBexGlobal.ErrorType.CHOPPER_E4;
                    }
                    if (chopperController.GetChopperRefInput() == BraviBexChopper.ReferenceInputEnum.AI1)
                    {
                        for (int i = 0; i < 8; i++)
                        {
                            if (scopeInputValues[i] == (int)BraviBexScope.ConfigMapping.AI1)
                                retVal = BraviBexGlobal.ErrorType.CHOPPER_AI1;
                        }
                    }
                    break;
            }
            // Returns the code from the last matching channel check, or NO_ERROR.
            return retVal;
        }
        #endregion
    }
}
