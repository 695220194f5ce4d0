/*
 * Checks whether the scope channels or phasor inputs the user has selected collide with signals
 * that the active function of a module (synchroscope, home energy, STATCOM, DFIG, chopper, PMSM,
 * thyristor or SVC) uses. Each method reads the function type and, in some cases, a mode from that
 * module's controller field. It then scans either the scope channel sources or the phasor input
 * and reference settings, and returns one ErrorType naming the conflicting signal, or NO_ERROR.
 * Checks run in a fixed order and each match overwrites the previous value, so only the last
 * matching check is reported. The methods only read controller state and do not depend on each
 * other, so they can be called in any order.
 */
using System;
using RaltaLia.Acq;
using RaltaLia.GarmeTec.PrivoTia;

namespace RaltaLia.GarmeTec.Acq
{
    internal partial class BraviBexDaiController : MarshalByRefObject, IEmsDaiController, IController, IBufferController
    {
        /// <summary>
        /// Scans every scope channel for the sources this synchroscope setup reserves. E3/E3_Fast
        /// and E4/E4_Fast are rejected in every synchroscope type. E2, I3 and I4 (normal or fast)
        /// are rejected only in PowerMeasurement. Because later loops overwrite earlier results,
        /// the reported error follows loop order: with PowerMeasurement and channels set to E3 and
        /// I4, the E3 loop sets SYNC_E3 and the I4 loop then replaces it, so SYNC_I4 is returned.
        /// </summary>
        private BraviBexGlobal.ErrorType ValidateScopeInputForSynchroscope()
        {
            BraviBexGlobal.ErrorType error = BraviBexGlobal.ErrorType.NO_ERROR;
            // The freshly allocated array is replaced by the controller's array on the next line.
            // Every loop below indexes up to SCOPE_INPUT, so the returned array must have at least
            // that many entries, or an IndexOutOfRangeException is thrown.
            int[] iScopeInput = new int[BraviBexScope.SCOPE_INPUT];
            iScopeInput = scopeController.GetScopeChInput();

            // The loop never breaks early. Any channel holding E3 or E3_Fast sets the error, and a
            // second matching channel changes nothing.
            for (int iIndex = 0; iIndex < BraviBexScope.SCOPE_INPUT; iIndex++)
            {
                if (iScopeInput[iIndex] == (int)BraviBexScope.SourceEnum.E3 || iScopeInput[iIndex] == (int)BraviBexScope.SourceEnum.E3_Fast)
                {
                    error = BraviBexGlobal.ErrorType.SYNC_E3;
                }
            }

            // This runs after the E3 loop, so a channel on E4 hides an E3 conflict in the result.
            for (int iIndex = 0; iIndex < BraviBexScope.SCOPE_INPUT; iIndex++)
            {
                if (iScopeInput[iIndex] == (int)BraviBexScope.SourceEnum.E4 || iScopeInput[iIndex] == (int)BraviBexScope.SourceEnum.E4_Fast)
                {
                    error = BraviBexGlobal.ErrorType.SYNC_E4;
                }
            }

            // Outside PowerMeasurement, only the E3/E4 checks above apply, and channels on E2, I3
            // or I4 pass.
            if (synchroscopeController.GetSynchroscopeType() == BraviBexSynchroscope.FunctionType.PowerMeasurement)
            {
                for (int iIndex = 0; iIndex < BraviBexScope.SCOPE_INPUT; iIndex++)
                {
                    if (iScopeInput[iIndex] == (int)BraviBexScope.SourceEnum.E2 || iScopeInput[iIndex] == (int)BraviBexScope.SourceEnum.E2_Fast)
                    {
                        error = BraviBexGlobal.ErrorType.SYNC_E2;
                    }
                }

                for (int iIndex = 0; iIndex < BraviBexScope.SCOPE_INPUT; iIndex++)
                {
                    // The operands are listed in the opposite order from the other loops (fast
                    // first), but the test accepts exactly the same two sources.
                    if (iScopeInput[iIndex] == (int)BraviBexScope.SourceEnum.I3_Fast || iScopeInput[iIndex] == (int)BraviBexScope.SourceEnum.I3)
                    {
                        error = BraviBexGlobal.ErrorType.SYNC_I3;
                    }
                }
                // This is the last check, so SYNC_I4 takes precedence over every other
                // synchroscope error when several sources collide.
                for (int iIndex = 0; iIndex < BraviBexScope.SCOPE_INPUT; iIndex++)
                {
                    if (iScopeInput[iIndex] == (int)BraviBexScope.SourceEnum.I4_Fast || iScopeInput[iIndex] == (int)BraviBexScope.SourceEnum.I4)
                    {
                        error = BraviBexGlobal.ErrorType.SYNC_I4;
                    }
                }
            }

            return error;
        }

        /// <summary>
        /// Applies function-specific checks first and then checks E3, E4 and I4 (normal or fast)
        /// for every home energy type. The common checks run last, so they override a
        /// function-specific result. Example: SolarPowerInverterLF with channel 0 on I2 and channel
        /// 1 on E4 first gets HOME_I2, then HOME_E4 replaces it and is returned.
        /// </summary>
        private BraviBexGlobal.ErrorType ValidateScopeInputForHomeEnergy()
        {
            BraviBexGlobal.ErrorType error = BraviBexGlobal.ErrorType.NO_ERROR;
            int[] iScopeInput = new int[BraviBexScope.SCOPE_INPUT];
            // The function type is read once, before the scope inputs, and the switch uses that
            // single value.
            BraviBexHomeEnergy.FunctionType eFunctionType = homeEnergyController.GetHomeEnergyType();
            iScopeInput = scopeController.GetScopeChInput();
            // Function types not named in the switch skip straight to the common E3/E4/I4 checks.
            switch (eFunctionType)
            {
                // For the grid-tied inverter, analog inputs are rejected only when the
                // corresponding current control is set to that input. Only the plain AI1/AI2
                // source values are compared, because no fast variant is tested for analog inputs.
                case BraviBexHomeEnergy.FunctionType.GridTiedInverter:
                    if (homeEnergyController.GetHomeEnergyActiveCurrentControl() == BraviBexHomeEnergy.ActiveCurrentControlEnum.AI1)
                    {
                        for (int iIndex = 0; iIndex < BraviBexScope.SCOPE_INPUT; iIndex++)
                        {
                            if (iScopeInput[iIndex] == (int)BraviBexScope.SourceEnum.AI1)
                            {
                                error = BraviBexGlobal.ErrorType.HOME_AI1;
                            }
                        }
                    }
                    // This is evaluated independently of the AI1 test, so when both analog inputs
                    // are in use and both appear on channels, HOME_AI2 wins.
                    if (homeEnergyController.GetHomeEnergyReactiveCurrentControl() == BraviBexHomeEnergy.ReactiveCurrentControlEnum.AI2)
                    {
                        for (int iIndex = 0; iIndex < BraviBexScope.SCOPE_INPUT; iIndex++)
                        {
                            if (iScopeInput[iIndex] == (int)BraviBexScope.SourceEnum.AI2)
                            {
                                error = BraviBexGlobal.ErrorType.HOME_AI2;
                            }
                        }
                    }
                    break;
                // The low-frequency solar inverter reserves I2 and I3. If both are on channels,
                // HOME_I3 is kept, but any common check that matches below still overrides it.
                case BraviBexHomeEnergy.FunctionType.SolarPowerInverterLF:
                    for (int iIndex = 0; iIndex < BraviBexScope.SCOPE_INPUT; iIndex++)
                    {
                        if (iScopeInput[iIndex] == (int)BraviBexScope.SourceEnum.I2 || iScopeInput[iIndex] == (int)BraviBexScope.SourceEnum.I2_Fast)
                        {
                            error = BraviBexGlobal.ErrorType.HOME_I2;
                        }
                    }
                    for (int iIndex = 0; iIndex < BraviBexScope.SCOPE_INPUT; iIndex++)
                    {
                        if (iScopeInput[iIndex] == (int)BraviBexScope.SourceEnum.I3 || iScopeInput[iIndex] == (int)BraviBexScope.SourceEnum.I3_Fast)
                        {
                            error = BraviBexGlobal.ErrorType.HOME_I3;
                        }
                    }
                    break;
                // The high-frequency solar/wind inverter reserves E2, I2 and I3, checked in that
                // order, so I3 outranks I2, which outranks E2.
                case BraviBexHomeEnergy.FunctionType.SolarWindPowerInverterHF:
                    for (int iIndex = 0; iIndex < BraviBexScope.SCOPE_INPUT; iIndex++)
                    {
                        if (iScopeInput[iIndex] == (int)BraviBexScope.SourceEnum.E2 || iScopeInput[iIndex] == (int)BraviBexScope.SourceEnum.E2_Fast)
                        {
                            error = BraviBexGlobal.ErrorType.HOME_E2;
                        }
                    }
                    for (int iIndex = 0; iIndex < BraviBexScope.SCOPE_INPUT; iIndex++)
                    {
                        if (iScopeInput[iIndex] == (int)BraviBexScope.SourceEnum.I2 || iScopeInput[iIndex] == (int)BraviBexScope.SourceEnum.I2_Fast)
                        {
                            error = BraviBexGlobal.ErrorType.HOME_I2;
                        }
                    }
                    for (int iIndex = 0; iIndex < BraviBexScope.SCOPE_INPUT; iIndex++)
                    {
                        if (iScopeInput[iIndex] == (int)BraviBexScope.SourceEnum.I3 || iScopeInput[iIndex] == (int)BraviBexScope.SourceEnum.I3_Fast)
                        {
                            error = BraviBexGlobal.ErrorType.HOME_I3;
                        }
                    }
                    break;
            }
            // These three checks apply to all home energy types, including those with no case
            // above.
            for (int iIndex = 0; iIndex < BraviBexScope.SCOPE_INPUT; iIndex++)
            {
                if (iScopeInput[iIndex] == (int)BraviBexScope.SourceEnum.E3 || iScopeInput[iIndex] == (int)BraviBexScope.SourceEnum.E3_Fast)
                {
                    error = BraviBexGlobal.ErrorType.HOME_E3;
                }
            }
            for (int iIndex = 0; iIndex < BraviBexScope.SCOPE_INPUT; iIndex++)
            {
                if (iScopeInput[iIndex] == (int)BraviBexScope.SourceEnum.E4 || iScopeInput[iIndex] == (int)BraviBexScope.SourceEnum.E4_Fast)
                {
                    error = BraviBexGlobal.ErrorType.HOME_E4;
                }
            }
            // I4 is checked last and has the highest priority of all home energy errors.
            for (int iIndex = 0; iIndex < BraviBexScope.SCOPE_INPUT; iIndex++)
            {
                if (iScopeInput[iIndex] == (int)BraviBexScope.SourceEnum.I4 || iScopeInput[iIndex] == (int)BraviBexScope.SourceEnum.I4_Fast)
                {
                    error = BraviBexGlobal.ErrorType.HOME_I4;
                }
            }
            return error;
        }

        /// <summary>
        /// Only the StatCom function type reserves inputs. For any other type the method returns
        /// NO_ERROR without looking at the channels. All eight voltage and current sources are
        /// reserved, checked in the order E1, E2, E3, E4, I4, I3, I2, I1, so a channel on I1 or
        /// I1_Fast decides the result whenever it is present.
        /// </summary>
        private BraviBexGlobal.ErrorType ValidateScopeInputForStatCom()
        {
            BraviBexGlobal.ErrorType error = BraviBexGlobal.ErrorType.NO_ERROR;
            int[] iScopeInput = new int[BraviBexScope.SCOPE_INPUT];
            iScopeInput = scopeController.GetScopeChInput();
            // The channel array is fetched before this test, so it is read even when the type
            // makes the scan unnecessary.
            if (statComController.GetStatComType() == BraviBexStatCom.FunctionType.StatCom)
            {
                for (int iIndex = 0; iIndex < BraviBexScope.SCOPE_INPUT; iIndex++)
                {
                    if (iScopeInput[iIndex] == (int)BraviBexScope.SourceEnum.E1 || iScopeInput[iIndex] == (int)BraviBexScope.SourceEnum.E1_Fast)
                    {
                        error = BraviBexGlobal.ErrorType.STATCOM_E1;
                    }
                }
                for (int iIndex = 0; iIndex < BraviBexScope.SCOPE_INPUT; iIndex++)
                {
                    if (iScopeInput[iIndex] == (int)BraviBexScope.SourceEnum.E2 || iScopeInput[iIndex] == (int)BraviBexScope.SourceEnum.E2_Fast)
                    {
                        error = BraviBexGlobal.ErrorType.STATCOM_E2;
                    }
                }
                for (int iIndex = 0; iIndex < BraviBexScope.SCOPE_INPUT; iIndex++)
                {
                    if (iScopeInput[iIndex] == (int)BraviBexScope.SourceEnum.E3 || iScopeInput[iIndex] == (int)BraviBexScope.SourceEnum.E3_Fast)
                    {
                        error = BraviBexGlobal.ErrorType.STATCOM_E3;
                    }
                }
                for (int iIndex = 0; iIndex < BraviBexScope.SCOPE_INPUT; iIndex++)
                {
                    if (iScopeInput[iIndex] == (int)BraviBexScope.SourceEnum.E4 || iScopeInput[iIndex] == (int)BraviBexScope.SourceEnum.E4_Fast)
                    {
                        error = BraviBexGlobal.ErrorType.STATCOM_E4;
                    }
                }
                for (int iIndex = 0; iIndex < BraviBexScope.SCOPE_INPUT; iIndex++)
                {
                    if (iScopeInput[iIndex] == (int)BraviBexScope.SourceEnum.I4 || iScopeInput[iIndex] == (int)BraviBexScope.SourceEnum.I4_Fast)
                    {
                        error = BraviBexGlobal.ErrorType.STATCOM_I4;
                    }
                }
                for (int iIndex = 0; iIndex < BraviBexScope.SCOPE_INPUT; iIndex++)
                {
                    if (iScopeInput[iIndex] == (int)BraviBexScope.SourceEnum.I3 || iScopeInput[iIndex] == (int)BraviBexScope.SourceEnum.I3_Fast)
                    {
                        error = BraviBexGlobal.ErrorType.STATCOM_I3;
                    }
                }
                // The current checks run in descending order (I4 down to I1), unlike the ascending
                // voltage checks, so a lower-numbered current source wins among currents.
                for (int iIndex = 0; iIndex < BraviBexScope.SCOPE_INPUT; iIndex++)
                {
                    if (iScopeInput[iIndex] == (int)BraviBexScope.SourceEnum.I2 || iScopeInput[iIndex] == (int)BraviBexScope.SourceEnum.I2_Fast)
                    {
                        error = BraviBexGlobal.ErrorType.STATCOM_I2;
                    }
                }
                for (int iIndex = 0; iIndex < BraviBexScope.SCOPE_INPUT; iIndex++)
                {
                    if (iScopeInput[iIndex] == (int)BraviBexScope.SourceEnum.I1 || iScopeInput[iIndex] == (int)BraviBexScope.SourceEnum.I1_Fast)
                    {
                        error = BraviBexGlobal.ErrorType.STATCOM_I1;
                    }
                }
            }
            return error;
        }

        /// <summary>
        /// Validates scope settings against the active DFIG function. VectorControl reserves AI1
        /// only when the speed control is AI1. The single- and dual-converter types apply the same
        /// set: AI1, AI2, AI3, E4, I4 and I3 on any channel, and finally an external trigger source
        /// of SYNC. Any other DFIG type returns NO_ERROR. Example: DfigDualConverter with a channel
        /// on AI2 and the external trigger on SYNC first gets DFIG_AI2, then DFIG_SYNC overrides
        /// it.
        /// </summary>
        private BraviBexGlobal.ErrorType ValidateScopeInputForDfig()
        {
            BraviBexGlobal.ErrorType error = BraviBexGlobal.ErrorType.NO_ERROR;
            int[] iScopeInput = new int[BraviBexScope.SCOPE_INPUT];
            // The external trigger source is read up front for every DFIG type, though only the
            // converter cases use it.
            int trigSourceExt = scopeController.GetTrigSourceExt();
            iScopeInput = scopeController.GetScopeChInput();
            
            BraviBexDfig.FunctionType eDfigType = dfigController.GetDfigType();
            switch (eDfigType)
            {
                case BraviBexDfig.FunctionType.VectorControl:
                    // Under vector control, AI1 on a channel is allowed unless speed control
                    // actually uses AI1.
                    if (dfigController.GetDfigSpeedControl() == BraviBexDfig.SpeedControlEnum.AI1)
                    {
                        for (int iIndex = 0; iIndex < BraviBexScope.SCOPE_INPUT; iIndex++)
                        {
                            if (iScopeInput[iIndex] == (int)BraviBexScope.SourceEnum.AI1)
                            {
                                error = BraviBexGlobal.ErrorType.DFIG_AI1;
                            }
                        }
                    }
                    break;
                case BraviBexDfig.FunctionType.DfigSingleConverter:
                    // Analog inputs are compared against their plain source values only, with no
                    // fast variants.
                    for (int iIndex = 0; iIndex < BraviBexScope.SCOPE_INPUT; iIndex++)
                    {
                        if (iScopeInput[iIndex] == (int)BraviBexScope.SourceEnum.AI1)
                        {
                            error = BraviBexGlobal.ErrorType.DFIG_AI1;
                        }
                    }
                    for (int iIndex = 0; iIndex < BraviBexScope.SCOPE_INPUT; iIndex++)
                    {
                        if (iScopeInput[iIndex] == (int)BraviBexScope.SourceEnum.AI2)
                        {
                            error = BraviBexGlobal.ErrorType.DFIG_AI2;
                        }
                    }
                    for (int iIndex = 0; iIndex < BraviBexScope.SCOPE_INPUT; iIndex++)
                    {
                        if (iScopeInput[iIndex] == (int)BraviBexScope.SourceEnum.AI3)
                        {
                            error = BraviBexGlobal.ErrorType.DFIG_AI3;
                        }
                    }
                    for (int iIndex = 0; iIndex < BraviBexScope.SCOPE_INPUT; iIndex++)
                    {
                        if (iScopeInput[iIndex] == (int)BraviBexScope.SourceEnum.E4 || iScopeInput[iIndex] == (int)BraviBexScope.SourceEnum.E4_Fast)
                        {
                            error = BraviBexGlobal.ErrorType.DFIG_E4;
                        }
                    }
                    for (int iIndex = 0; iIndex < BraviBexScope.SCOPE_INPUT; iIndex++)
                    {
                        if (iScopeInput[iIndex] == (int)BraviBexScope.SourceEnum.I4 || iScopeInput[iIndex] == (int)BraviBexScope.SourceEnum.I4_Fast)
                        {
                            error = BraviBexGlobal.ErrorType.DFIG_I4;
                        }
                    }
                    for (int iIndex = 0; iIndex < BraviBexScope.SCOPE_INPUT; iIndex++)
                    {
                        if (iScopeInput[iIndex] == (int)BraviBexScope.SourceEnum.I3 || iScopeInput[iIndex] == (int)BraviBexScope.SourceEnum.I3_Fast)
                        {
                            error = BraviBexGlobal.ErrorType.DFIG_I3;
                        }
                    }
                    // This check comes after all channel loops, so an external SYNC trigger
                    // outranks every channel conflict for this type.
                    if (trigSourceExt == (int)BraviBexScope.TrigSourceExtEnum.SYNC)
                    {
                        error = BraviBexGlobal.ErrorType.DFIG_SYNC;
                    }
                    break;

                // The body repeats the single-converter checks in the same order, so both
                // converter types report identical errors for identical settings.
                case BraviBexDfig.FunctionType.DfigDualConverter:
                    for (int iIndex = 0; iIndex < BraviBexScope.SCOPE_INPUT; iIndex++)
                    {
                        if (iScopeInput[iIndex] == (int)BraviBexScope.SourceEnum.AI1)
                        {
                            error = BraviBexGlobal.ErrorType.DFIG_AI1;
                        }
                    }
                    for (int iIndex = 0; iIndex < BraviBexScope.SCOPE_INPUT; iIndex++)
                    {
                        if (iScopeInput[iIndex] == (int)BraviBexScope.SourceEnum.AI2)
                        {
                            error = BraviBexGlobal.ErrorType.DFIG_AI2;
                        }
                    }
                    for (int iIndex = 0; iIndex < BraviBexScope.SCOPE_INPUT; iIndex++)
                    {
                        if (iScopeInput[iIndex] == (int)BraviBexScope.SourceEnum.AI3)
                        {
                            error = BraviBexGlobal.ErrorType.DFIG_AI3;
                        }
                    }
                    for (int iIndex = 0; iIndex < BraviBexScope.SCOPE_INPUT; iIndex++)
                    {
                        if (iScopeInput[iIndex] == (int)BraviBexScope.SourceEnum.E4 || iScopeInput[iIndex] == (int)BraviBexScope.SourceEnum.E4_Fast)
                        {
                            error = BraviBexGlobal.ErrorType.DFIG_E4;
                        }
                    }
                    for (int iIndex = 0; iIndex < BraviBexScope.SCOPE_INPUT; iIndex++)
                    {
                        if (iScopeInput[iIndex] == (int)BraviBexScope.SourceEnum.I4 || iScopeInput[iIndex] == (int)BraviBexScope.SourceEnum.I4_Fast)
                        {
                            error = BraviBexGlobal.ErrorType.DFIG_I4;
                        }
                    }
                    for (int iIndex = 0; iIndex < BraviBexScope.SCOPE_INPUT; iIndex++)
                    {
                        if (iScopeInput[iIndex] == (int)BraviBexScope.SourceEnum.I3 || iScopeInput[iIndex] == (int)BraviBexScope.SourceEnum.I3_Fast)
                        {
                            error = BraviBexGlobal.ErrorType.DFIG_I3;
                        }
                    }
                    if (trigSourceExt == (int)BraviBexScope.TrigSourceExtEnum.SYNC)
                    {
                        error = BraviBexGlobal.ErrorType.DFIG_SYNC;
                    }
                    break;
            }
            return error;
        }

        /// <summary>
        /// Checks phasor settings against the chopper function. A phasor signal counts as a
        /// conflict when its input is switched On or when it is selected as the phasor reference.
        /// The feedback chopper types are checked against the signal their feedback setting uses.
        /// DCMotorDrive is checked against Ib4. Other chopper types return NO_ERROR.
        /// </summary>
        private BraviBexGlobal.ErrorType ValidatePhasorInputForChopper()
        {
            BraviBexGlobal.ErrorType error = BraviBexGlobal.ErrorType.NO_ERROR;
            // Only the two feedback chopper types reach the feedback switch. Feedback values
            // without a case leave NO_ERROR.
            if (chopperController.GetChopperType() == BraviBexChopper.FunctionType.FeedbackBuckChopper || chopperController.GetChopperType() == BraviBexChopper.FunctionType.FeedbackBoostChopper)
            {
                switch (chopperController.GetChopperFeedback())
                {
                    case BraviBexChopper.FeedbackEnum.E4:
                        // Feedback on E4 maps to phasor Eab4. Either enabling Eab4 or choosing it
                        // as the reference triggers the error.
                        if (phasorController.GetPhasorInput((int)BraviBexPhasor.PhasorInput.Eab4) == BraviBexPhasor.OnOffEnumPhasor.On ||
                            phasorController.GetPhasorRef() == (int)BraviBexPhasor.RefType.Eab4)
                        {
                            error = BraviBexGlobal.ErrorType.CHOPPER_FEEDBACK_E4;
                        }
                        break;

                    case BraviBexChopper.FeedbackEnum.I4:
                        if (phasorController.GetPhasorInput((int)BraviBexPhasor.PhasorInput.Ib4) == BraviBexPhasor.OnOffEnumPhasor.On ||
                            phasorController.GetPhasorRef() == (int)BraviBexPhasor.RefType.Ib4)
                        {
                            error = BraviBexGlobal.ErrorType.CHOPPER_FEEDBACK_I4;
                        }
                        break;

                    // With combined feedback, any of the four conditions (Eab4 or Ib4, as an
                    // enabled input or as the reference) yields the single combined error rather
                    // than the separate E4 or I4 codes.
                    case BraviBexChopper.FeedbackEnum.E4I4:
                        if (phasorController.GetPhasorInput((int)BraviBexPhasor.PhasorInput.Eab4) == BraviBexPhasor.OnOffEnumPhasor.On ||
                            phasorController.GetPhasorInput((int)BraviBexPhasor.PhasorInput.Ib4) == BraviBexPhasor.OnOffEnumPhasor.On ||
                            phasorController.GetPhasorRef() == (int)BraviBexPhasor.RefType.Eab4 || phasorController.GetPhasorRef() == (int)BraviBexPhasor.RefType.Ib4)
                        {
                            error = BraviBexGlobal.ErrorType.CHOPPER_FEEDBACK_E4I4;
                        }
                        break;
                }
            }
            // This tests a type different from those in the block above, so for one returned
            // chopper type at most one of the two blocks sets an error.
            if (chopperController.GetChopperType() == BraviBexChopper.FunctionType.DCMotorDrive)
            {
                if (phasorController.GetPhasorInput((int)BraviBexPhasor.PhasorInput.Ib4) == BraviBexPhasor.OnOffEnumPhasor.On ||
                            phasorController.GetPhasorRef() == (int)BraviBexPhasor.RefType.Ib4)
                {
                    error = BraviBexGlobal.ErrorType.CHOPPER_I4;
                }                
            }
            return error;
        }

        /// <summary>
        /// For PmsmController and PmsmController2kW, vector control reserves Ia3, Ib4 and Eab4, and
        /// any other control mode reserves only Eab1. PmsgController reserves Ia3, Ib4 and Eab4
        /// regardless of control mode. Other PMSM types return NO_ERROR. Checks run in that order,
        /// so with both Ia3 enabled and Eab4 as the reference, the later Eab4 check wins and
        /// PMSM_E4 is returned.
        /// </summary>
        private BraviBexGlobal.ErrorType ValidatePhasorInputForPmsm()
        {
            BraviBexGlobal.ErrorType error = BraviBexGlobal.ErrorType.NO_ERROR;
            if (pmsmController.GetPmsmType() == BraviBexPmsm.FunctionType.PmsmController || 
                pmsmController.GetPmsmType() == BraviBexPmsm.FunctionType.PmsmController2kW)
            {
                if (pmsmController.GetPmsmControlMode() == BraviBexPmsm.ControlModeEnum.VectorControl)
                {
                    // The PMSM_I3 code is raised for phasor Ia3, and PMSM_I4 and PMSM_E4 below
                    // correspond to Ib4 and Eab4.
                    if (phasorController.GetPhasorInput((int)BraviBexPhasor.PhasorInput.Ia3) == BraviBexPhasor.OnOffEnumPhasor.On ||
                            phasorController.GetPhasorRef() == (int)BraviBexPhasor.RefType.Ia3)
                    {
                        error = BraviBexGlobal.ErrorType.PMSM_I3;
                    }
                    if (phasorController.GetPhasorInput((int)BraviBexPhasor.PhasorInput.Ib4) == BraviBexPhasor.OnOffEnumPhasor.On ||
                            phasorController.GetPhasorRef() == (int)BraviBexPhasor.RefType.Ib4)
                    {
                        error = BraviBexGlobal.ErrorType.PMSM_I4;
                    }
                    if (phasorController.GetPhasorInput((int)BraviBexPhasor.PhasorInput.Eab4) == BraviBexPhasor.OnOffEnumPhasor.On ||
                            phasorController.GetPhasorRef() == (int)BraviBexPhasor.RefType.Eab4)
                    {
                        error = BraviBexGlobal.ErrorType.PMSM_E4;
                    }
                }
                else
                {
                    // In non-vector modes the Ia3/Ib4/Eab4 phasors are allowed, and only Eab1
                    // conflicts.
                    if (phasorController.GetPhasorInput((int)BraviBexPhasor.PhasorInput.Eab1) == BraviBexPhasor.OnOffEnumPhasor.On ||
                            phasorController.GetPhasorRef() == (int)BraviBexPhasor.RefType.Eab1)
                    {
                        error = BraviBexGlobal.ErrorType.PMSM_E1;
                    }
                }
            }
            else if (pmsmController.GetPmsmType() == BraviBexPmsm.FunctionType.PmsgController)
            {
                if (phasorController.GetPhasorInput((int)BraviBexPhasor.PhasorInput.Ia3) == BraviBexPhasor.OnOffEnumPhasor.On ||
                        phasorController.GetPhasorRef() == (int)BraviBexPhasor.RefType.Ia3)
                {
                    error = BraviBexGlobal.ErrorType.PMSM_I3;
                }
                if (phasorController.GetPhasorInput((int)BraviBexPhasor.PhasorInput.Ib4) == BraviBexPhasor.OnOffEnumPhasor.On ||
                        phasorController.GetPhasorRef() == (int)BraviBexPhasor.RefType.Ib4)
                {
                    error = BraviBexGlobal.ErrorType.PMSM_I4;
                }
                if (phasorController.GetPhasorInput((int)BraviBexPhasor.PhasorInput.Eab4) == BraviBexPhasor.OnOffEnumPhasor.On ||
                        phasorController.GetPhasorRef() == (int)BraviBexPhasor.RefType.Eab4)
                {
                    error = BraviBexGlobal.ErrorType.PMSM_E4;
                }
            }
            return error;
        }

        /// <summary>
        /// Runs two stages. The first chain reserves Ib4 for DirectOnLineStarter, Ib4 then Eab4 for
        /// SoftStarter, and Eab4 for every other type, including ThreePhaseBridgeFeedback. For
        /// ThreePhaseBridgeFeedback a second, feedback-dependent check can then overwrite that
        /// result. Example: bridge feedback on I4, with Eab4 enabled and Ib4 as reference, gives
        /// THYRISTOR_E4 from the first stage, then THYRISTOR_I4 replaces it. With feedback on
        /// Speed, THYRISTOR_E4 stays.
        /// </summary>
        private BraviBexGlobal.ErrorType ValidatePhasorInputForThyristor()
        {
            BraviBexGlobal.ErrorType error = BraviBexGlobal.ErrorType.NO_ERROR;
            if (thyristorController.GetThyristorType() == BraviBexThyristor.FunctionType.DirectOnLineStarter)
            {
                if (phasorController.GetPhasorInput((int)BraviBexPhasor.PhasorInput.Ib4) == BraviBexPhasor.OnOffEnumPhasor.On ||
                            phasorController.GetPhasorRef() == (int)BraviBexPhasor.RefType.Ib4)
                {
                    error = BraviBexGlobal.ErrorType.THYRISTOR_I4;
                }
            }
            else if (thyristorController.GetThyristorType() == BraviBexThyristor.FunctionType.SoftStarter)
            {
                if (phasorController.GetPhasorInput((int)BraviBexPhasor.PhasorInput.Ib4) == BraviBexPhasor.OnOffEnumPhasor.On ||
                            phasorController.GetPhasorRef() == (int)BraviBexPhasor.RefType.Ib4)
                {
                    error = BraviBexGlobal.ErrorType.THYRISTOR_I4;
                }
                // Checked after Ib4, so for a soft starter with both conflicts THYRISTOR_E4 is
                // returned.
                if (phasorController.GetPhasorInput((int)BraviBexPhasor.PhasorInput.Eab4) == BraviBexPhasor.OnOffEnumPhasor.On ||
                            phasorController.GetPhasorRef() == (int)BraviBexPhasor.RefType.Eab4)
                {
                    error = BraviBexGlobal.ErrorType.THYRISTOR_E4;
                }
            }
            else
            {
                if (phasorController.GetPhasorInput((int)BraviBexPhasor.PhasorInput.Eab4) == BraviBexPhasor.OnOffEnumPhasor.On ||
                        phasorController.GetPhasorRef() == (int)BraviBexPhasor.RefType.Eab4)
                {
                    error = BraviBexGlobal.ErrorType.THYRISTOR_E4;
                }
            }
            if(thyristorController.GetThyristorType() == BraviBexThyristor.FunctionType.ThreePhaseBridgeFeedback)
            {
                // Speed and AI2 feedback reserve no phasor signal and leave the first-stage result
                // unchanged. Feedback values with no case behave the same way.
                switch (thyristorController.GetThyristorFeedback())
                {
                    case BraviBexThyristor.FeedbackEnum.Speed:
                        break;
                    case BraviBexThyristor.FeedbackEnum.AI2:
                        break;

                    case BraviBexThyristor.FeedbackEnum.E3:
                        if (phasorController.GetPhasorInput((int)BraviBexPhasor.PhasorInput.Eab3) == BraviBexPhasor.OnOffEnumPhasor.On ||
                            phasorController.GetPhasorRef() == (int)BraviBexPhasor.RefType.Eab3)
                        {
                            error = BraviBexGlobal.ErrorType.THYRISTOR_E3;
                        }
                        break;

                    case BraviBexThyristor.FeedbackEnum.I4:
                        if (phasorController.GetPhasorInput((int)BraviBexPhasor.PhasorInput.Ib4) == BraviBexPhasor.OnOffEnumPhasor.On ||
                            phasorController.GetPhasorRef() == (int)BraviBexPhasor.RefType.Ib4)
                        {
                            error = BraviBexGlobal.ErrorType.THYRISTOR_I4;
                        }
                        break;

                    // Any of Eab3 or Ib4, enabled or used as the reference, produces the combined
                    // THYRISTOR_E3I4 code.
                    case BraviBexThyristor.FeedbackEnum.E3I4:
                        if (phasorController.GetPhasorInput((int)BraviBexPhasor.PhasorInput.Eab3) == BraviBexPhasor.OnOffEnumPhasor.On ||
                            phasorController.GetPhasorInput((int)BraviBexPhasor.PhasorInput.Ib4) == BraviBexPhasor.OnOffEnumPhasor.On ||
                            phasorController.GetPhasorRef() == (int)BraviBexPhasor.RefType.Eab3 || phasorController.GetPhasorRef() == (int)BraviBexPhasor.RefType.Ib4)
                        {
                            error = BraviBexGlobal.ErrorType.THYRISTOR_E3I4;
                        }
                        break;
                    // RMS voltage feedback reserves the same phasor as E3 feedback and reports the
                    // same THYRISTOR_E3 code.
                    case BraviBexThyristor.FeedbackEnum.E3RMS:
                        if (phasorController.GetPhasorInput((int)BraviBexPhasor.PhasorInput.Eab3) == BraviBexPhasor.OnOffEnumPhasor.On ||
                            phasorController.GetPhasorRef() == (int)BraviBexPhasor.RefType.Eab3)
                        {
                            error = BraviBexGlobal.ErrorType.THYRISTOR_E3;
                        }
                        break;

                }
            }
            return error;
        }

        /// <summary>
        /// Only the StaticVarCompensator type reserves phasor signals, and other SVC types return
        /// NO_ERROR. Eab4 is reserved in every control mode. AutomaticVoltage also reserves Eab3,
        /// and AutomaticReactivePower also reserves Ia3 and then Ib4. Other modes check Eab4 alone.
        /// Example: AutomaticReactivePower with Eab4 as reference and Ia3 switched On gives SVC_E4,
        /// then SVC_I3 replaces it.
        /// </summary>
        private BraviBexGlobal.ErrorType ValidatePhasorInputForSvc()
        {
            BraviBexGlobal.ErrorType error = BraviBexGlobal.ErrorType.NO_ERROR;
            if (svcController.GetSvcType() == BraviBexSvc.FunctionType.StaticVarCompensator)
            {
                if (phasorController.GetPhasorInput((int)BraviBexPhasor.PhasorInput.Eab4) == BraviBexPhasor.OnOffEnumPhasor.On ||
                            phasorController.GetPhasorRef() == (int)BraviBexPhasor.RefType.Eab4)
                {
                    error = BraviBexGlobal.ErrorType.SVC_E4;
                }
                // The mode is read separately for each test. A single mode value matches at most
                // one of these two blocks.
                if (svcController.GetSvcModeSVC() == BraviBexSvc.CtrlModeSVC.AutomaticVoltage)
                {
                    if (phasorController.GetPhasorInput((int)BraviBexPhasor.PhasorInput.Eab3) == BraviBexPhasor.OnOffEnumPhasor.On ||
                            phasorController.GetPhasorRef() == (int)BraviBexPhasor.RefType.Eab3)
                    {
                        error = BraviBexGlobal.ErrorType.SVC_E3;
                    }
                }
                if (svcController.GetSvcModeSVC() == BraviBexSvc.CtrlModeSVC.AutomaticReactivePower)
                {
                    if (phasorController.GetPhasorInput((int)BraviBexPhasor.PhasorInput.Ia3) == BraviBexPhasor.OnOffEnumPhasor.On ||
                            phasorController.GetPhasorRef() == (int)BraviBexPhasor.RefType.Ia3)
                    {
                        error = BraviBexGlobal.ErrorType.SVC_I3;
                    }
                    // Checked after Ia3, so SVC_I4 is reported when both current phasors conflict.
                    if (phasorController.GetPhasorInput((int)BraviBexPhasor.PhasorInput.Ib4) == BraviBexPhasor.OnOffEnumPhasor.On ||
                            phasorController.GetPhasorRef() == (int)BraviBexPhasor.RefType.Ib4)
                    {
                        error = BraviBexGlobal.ErrorType.SVC_I4;
                    }
                }
            }
            return error;
        }
    }
}
