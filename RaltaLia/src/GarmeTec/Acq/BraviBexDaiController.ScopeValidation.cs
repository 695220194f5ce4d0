/*
 * Checks the scope's channel selections against the active setup of the PMSM, thyristor, SVC,
 * generator and PWM rectifier controllers, and reports a clash as a BraviBexGlobal.ErrorType. Each
 * method reads the eight channel input codes from scopeController, asks its own function
 * controller for the selected function type and modes, and scans the codes for values that clash
 * with that setup. The scans run in a fixed order and each hit overwrites the result, so the last
 * matching scan decides what is returned. With no match the result stays NO_ERROR. Nothing in this
 * file stores a result between calls, and no method depends on another having run first.
 */
#region "Imports"
using System;
using RaltaLia.Acq;
using RaltaLia.GarmeTec.PrivoTia;
#endregion

namespace RaltaLia.GarmeTec.Acq
{
    partial class BraviBexDaiController : MarshalByRefObject, PrivoTia.IEmsDaiController, IController, IBufferController
    {
        #region "Function"

        /// <summary>
        /// Returns the PMSM-related clash for the current scope channels, with the branch chosen by
        /// pmsmController's function type. Paired types such as ThreePhase and ThreePhase2kW share
        /// one branch. Any type not listed in the switch returns NO_ERROR. Within a branch, later
        /// hits overwrite earlier ones, so the order of the blocks sets the priority when several
        /// channels clash.
        /// </summary>
        BraviBexGlobal.ErrorType ValidateScopeInputForPmsm()
        {
            // Stays NO_ERROR unless a check below matches; each match replaces the value rather
            // than combining with it.
            BraviBexGlobal.ErrorType eError = BraviBexGlobal.ErrorType.NO_ERROR;
            int[] arryScopeInput = new int[8];
            int iTrigSourceExt;

            // Read once before the switch; only the PmsmController and PmsgController branches
            // compare it, against 22.
            iTrigSourceExt = scopeController.GetTrigSourceExt();

            // This replaces the eight-element array created above. The loops index entries 0
            // through 7, so the returned array needs at least eight entries, or indexing throws
            // (IndexOutOfRangeException, or NullReferenceException for null).
            arryScopeInput = scopeController.GetScopeChInput();

            // The function type alone selects the branch; frequency control, control mode, command
            // input and MPP tracker settings are read only inside the branches that use them.
            BraviBexPmsm.FunctionType type = pmsmController.GetPmsmType();

            switch (type)
            {
                // Only AI-1 (code 13) can clash here, and only when frequency control is AI1; any
                // other frequency control leaves NO_ERROR, and the trigger source is not looked
                // at.
                case BraviBexPmsm.FunctionType.ThreePhase:
                case BraviBexPmsm.FunctionType.ThreePhase2kW:
                    if (pmsmController.GetPmsmFrequencyControl() == BraviBexPmsm.FrequencyControlEnum.AI1)
                        for (int iSearch = 0; iSearch < 8; ++iSearch)
                            if (arryScopeInput[iSearch] == 13)  //AI-1
                                eError = BraviBexGlobal.ErrorType.PMSM_AI1;
                    break;

                // AI-1, AI-2 and AI-3 are all checked without reading any other setting. Because
                // AI-3 is scanned last, channels holding 13 and 15 return PMSM_AI3, while 13 with
                // 14 returns PMSM_AI2.
                case BraviBexPmsm.FunctionType.BrushlessDCMotor:
                case BraviBexPmsm.FunctionType.BrushlessDCMotor2kW:
                    for (int iSearch = 0; iSearch < 8; ++iSearch)
                        if (arryScopeInput[iSearch] == 13)  //AI-1
                            eError = BraviBexGlobal.ErrorType.PMSM_AI1;
                    // Runs after the AI-1 scan, so a 14 on any channel replaces PMSM_AI1.
                    for (int iSearch = 0; iSearch < 8; ++iSearch)
                        if (arryScopeInput[iSearch] == 14)  //AI-2
                            eError = BraviBexGlobal.ErrorType.PMSM_AI2;
                    for (int iSearch = 0; iSearch < 8; ++iSearch)
                        if (arryScopeInput[iSearch] == 15)  //AI-3
                            eError = BraviBexGlobal.ErrorType.PMSM_AI3;
                    break;

                // Splits on control mode: constant V/f ratio checks AI-1 (only when frequency
                // control is AI1), E-1 and the sync trigger. Every other mode checks AI-1 to AI-3,
                // E-4, I-4, I-3 and the sync trigger, and checks AI-4 unless the command input is
                // Knob.
                case BraviBexPmsm.FunctionType.PmsmController:
                case BraviBexPmsm.FunctionType.PmsmController2kW:
                    if (pmsmController.GetPmsmControlMode() == BraviBexPmsm.ControlModeEnum.ConstantVfRatio)
                    {
                        // As in the three-phase branch, AI-1 only clashes when frequency control
                        // uses AI1.
                        if (pmsmController.GetPmsmFrequencyControl() == BraviBexPmsm.FrequencyControlEnum.AI1)
                            for (int iSearch = 0; iSearch < 8; ++iSearch)
                                if (arryScopeInput[iSearch] == 13)  //AI-1
                                    eError = BraviBexGlobal.ErrorType.PMSM_AI1;
                        // Both 1 and 9 count as E-1; this scan follows AI-1, so an E-1 code
                        // outranks PMSM_AI1.
                        for (int iSearch = 0; iSearch < 8; ++iSearch)
                            if ((arryScopeInput[iSearch] == 1)  //E-1
                                || (arryScopeInput[iSearch] == 9))  //E-1
                                eError = BraviBexGlobal.ErrorType.PMSM_E1;
                        // Last check of this sub-case, so an external trigger source of 22 returns
                        // PMSM_SYNC whatever the channels hold.
                        if (iTrigSourceExt == 22)
                            eError = BraviBexGlobal.ErrorType.PMSM_SYNC;
                    }
                    else
                    {
                        // Unlike the V/f sub-case, AI-1 is flagged here without looking at
                        // frequency control.
                        for (int iSearch = 0; iSearch < 8; ++iSearch)
                            if (arryScopeInput[iSearch] == 13)  //AI-1
                                eError = BraviBexGlobal.ErrorType.PMSM_AI1;
                        for (int iSearch = 0; iSearch < 8; ++iSearch)
                            if (arryScopeInput[iSearch] == 14)  //AI-2
                                eError = BraviBexGlobal.ErrorType.PMSM_AI2;
                        for (int iSearch = 0; iSearch < 8; ++iSearch)
                            if (arryScopeInput[iSearch] == 15)  //AI-3
                                eError = BraviBexGlobal.ErrorType.PMSM_AI3;
                        // Code 12 matches both this E-4 check and the I-4 check below. Because I-4
                        // runs later, code 12 reports PMSM_I4, not PMSM_E4.
                        for (int iSearch = 0; iSearch < 8; ++iSearch)
                            if ((arryScopeInput[iSearch] == 4)  //E-4
                                || (arryScopeInput[iSearch] == 12))  //E-4
                                eError = BraviBexGlobal.ErrorType.PMSM_E4;
                        // Both codes 8 and 12 trigger the I-4 conflict.
                        for (int iSearch = 0; iSearch < 8; ++iSearch)
                            if ((arryScopeInput[iSearch] == 8)  //I-4
                                || (arryScopeInput[iSearch] == 12))  //I-4
                                eError = BraviBexGlobal.ErrorType.PMSM_I4;
                        // I-3 (7 or 11) is the last channel scan, so it outranks I-4, E-4 and the
                        // AI errors; channels holding 8 and 7 return PMSM_I3.
                        for (int iSearch = 0; iSearch < 8; ++iSearch)
                            if ((arryScopeInput[iSearch] == 7)  //I-3
                                || (arryScopeInput[iSearch] == 11))  //I-3
                                eError = BraviBexGlobal.ErrorType.PMSM_I3;
                        // Placed after every channel scan, so PMSM_SYNC replaces any error above;
                        // only the AI-4 check below can still replace it.
                        if (iTrigSourceExt == 22)
                            eError = BraviBexGlobal.ErrorType.PMSM_SYNC;
                        // Any command input other than Knob makes code 16 a clash. Because this
                        // check comes last, it decides the result even when the trigger source is
                        // 22. The resulting priority in this sub-case, highest first, is AI-4,
                        // SYNC, I-3, I-4, E-4, AI-3, AI-2, AI-1.
                        if (pmsmController.GetPmsmCommandInput() != BraviBexPmsm.CommandInputEnum.Knob)
                        {
                            for (int iSearch = 0; iSearch < 8; ++iSearch)
                                if (arryScopeInput[iSearch] == 16)  //AI-4
                                    eError = BraviBexGlobal.ErrorType.PMSM_AI4;
                        }
                    }
                    break;

                // PMSG runs the same scans in the same order as the non-V/f PMSM sub-case and
                // reports them with the same PMSM_* values. It has no control-mode split, and its
                // AI-4 check depends on the MPP tracker instead of the command input.
                case BraviBexPmsm.FunctionType.PmsgController:
                    for (int iSearch = 0; iSearch < 8; ++iSearch)
                        if (arryScopeInput[iSearch] == 13)  //AI-1
                            eError = BraviBexGlobal.ErrorType.PMSM_AI1;
                    for (int iSearch = 0; iSearch < 8; ++iSearch)
                        if (arryScopeInput[iSearch] == 14)  //AI-2
                            eError = BraviBexGlobal.ErrorType.PMSM_AI2;
                    for (int iSearch = 0; iSearch < 8; ++iSearch)
                        if (arryScopeInput[iSearch] == 15)  //AI-3
                            eError = BraviBexGlobal.ErrorType.PMSM_AI3;
                    // Same order as the non-V/f PMSM branch: code 12 ends as PMSM_I4, and code
                    // 11 ends as PMSM_I3.
                    for (int iSearch = 0; iSearch < 8; ++iSearch)
                        if ((arryScopeInput[iSearch] == 4)  //E-4
                            || (arryScopeInput[iSearch] == 12))  //E-4
                            eError = BraviBexGlobal.ErrorType.PMSM_E4;
                    // With channels holding 4 and 8, the E-4 scan sets PMSM_E4 and this scan then
                    // replaces it with PMSM_I4.
                    for (int iSearch = 0; iSearch < 8; ++iSearch)
                        if ((arryScopeInput[iSearch] == 8)  //I-4
                            || (arryScopeInput[iSearch] == 12))  //I-4
                            eError = BraviBexGlobal.ErrorType.PMSM_I4;
                    // Last channel scan; with channels holding 4 and 7 the result moves from
                    // PMSM_E4 to PMSM_I3.
                    for (int iSearch = 0; iSearch < 8; ++iSearch)
                        if ((arryScopeInput[iSearch] == 7)  //I-3
                            || (arryScopeInput[iSearch] == 11))  //I-3
                            eError = BraviBexGlobal.ErrorType.PMSM_I3;
                    // Overrides every channel error above; only the AI-4 check below can replace
                    // it.
                    if (iTrigSourceExt == 22)
                        eError = BraviBexGlobal.ErrorType.PMSM_SYNC;
                    // Code 16 only clashes when the MPP tracker is On; with it off, the sync or
                    // channel result above stands.
                    if (pmsmController.GetPmsmMPPTracker() == BraviBexPmsm.MPPTrackerEnum.On)
                    {
                        for (int iSearch = 0; iSearch < 8; ++iSearch)
                            if (arryScopeInput[iSearch] == 16)  //AI-4
                                eError = BraviBexGlobal.ErrorType.PMSM_AI4;
                    }
                    break;
            }
            // Holds the last error set, or NO_ERROR when the type is outside the switch or nothing
            // matched.
            return eError;
        }

        /// <summary>
        /// Builds the thyristor clash in three stages whose order matters. First comes an E-4/I-4
        /// stage keyed on the function type, then an AI-1 stage keyed on the reference or command
        /// input, then a feedback stage used only by ThreePhaseBridgeFeedback. Each stage can
        /// overwrite the one before, so a feedback clash outranks an AI-1 clash, which outranks an
        /// E-4 or I-4 clash. The first stage compares single codes (8 and 4), while the feedback
        /// stage also accepts 11 and 12.
        /// </summary>
        BraviBexGlobal.ErrorType ValidateScopeInputForThyristor()
        {
            BraviBexGlobal.ErrorType eError = BraviBexGlobal.ErrorType.NO_ERROR;
            int[] arryScopeInput = new int[8];
            // Read once and shared by all three stages.
            arryScopeInput = scopeController.GetScopeChInput();

            #region "E4 - I4"
            //If thyristor function is Direct On-Line Starter, check for I4
            if (thyristorController.GetThyristorType() == BraviBexThyristor.FunctionType.DirectOnLineStarter)
            {
                // For a direct on-line starter only code 8 is checked; code 4 is not a clash for
                // this type.
                for (int iSearch = 0; iSearch < 8; ++iSearch)
                {
                    if (arryScopeInput[iSearch] == 8)  //I-4
                    {
                        eError = BraviBexGlobal.ErrorType.THYRISTOR_I4;
                    }
                }
            }
                //else if thyristor function is Soft Starter, check for E4
            else if (thyristorController.GetThyristorType() == BraviBexThyristor.FunctionType.SoftStarter)
            {
                // Soft starter checks I-4 and then E-4, so channels holding both 8 and 4 return
                // THYRISTOR_E4.
                for (int iSearch = 0; iSearch < 8; ++iSearch)
                {
                    if (arryScopeInput[iSearch] == 8)  //I-4
                    {
                        eError = BraviBexGlobal.ErrorType.THYRISTOR_I4;
                    }
                }
                for (int iSearch = 0; iSearch < 8; ++iSearch)
                {
                    if (arryScopeInput[iSearch] == 4)  //E-4
                    {
                        eError = BraviBexGlobal.ErrorType.THYRISTOR_E4;
                    }
                }

            }
                //else if thyristor function is not a  DirectOnLineStarter, SoftStarter check for E4
            else
            {
                // Every other function type, ThreePhaseBridgeFeedback included, gets the E-4 check
                // here, so that type can reach the later stages already carrying THYRISTOR_E4.
                for (int iSearch = 0; iSearch < 8; ++iSearch)
                {
                    if (arryScopeInput[iSearch] == 4)  //E-4
                    {
                        eError = BraviBexGlobal.ErrorType.THYRISTOR_E4;
                    }
                }
            }
            #endregion

            #region "AI1"
            //Check if Inituit selected is AI1 for the various function
            if ((thyristorController.GetThyristorType() == BraviBexThyristor.FunctionType.SinglePhaseRectifier)
                || (thyristorController.GetThyristorType() == BraviBexThyristor.FunctionType.SinglePhaseBridge)
                || (thyristorController.GetThyristorType() == BraviBexThyristor.FunctionType.ThreePhaseBridge)
                    || (thyristorController.GetThyristorType() == BraviBexThyristor.FunctionType.SinglePhaseACPower)
                || (thyristorController.GetThyristorType() == BraviBexThyristor.FunctionType.ThreePhaseACPower))
                if ((thyristorController.GetThyristorRefInput() == BraviBexThyristor.ControlInputEnum.AI1) || (thyristorController.GetThyristorRefInput() == BraviBexThyristor.ControlInputEnum.CompAI1))
                {
                    // For these five types, code 13 is a clash only when the reference input is
                    // AI1 or CompAI1. The value comes from GetThyristorAI1Error and replaces any
                    // first-stage result.
                    for (int iSearch = 0; iSearch < 8; ++iSearch)
                    {
                        if (arryScopeInput[iSearch] == 13)  //AI-1
                        {
                            // Called once for each channel holding 13, not once overall; the last
                            // call's value is kept.
                            eError = GetThyristorAI1Error();
                        }
                    }
                }
            // ThreePhaseBridgeFeedback keys the same AI-1 check on its command input instead of
            // the reference input.
            if (thyristorController.GetThyristorType() == BraviBexThyristor.FunctionType.ThreePhaseBridgeFeedback)
                if ((thyristorController.GetThyristorCommandInput() == BraviBexThyristor.CommandInputEnum.AI1) || (thyristorController.GetThyristorCommandInput() == BraviBexThyristor.CommandInputEnum.CompAI1))
                {
                    for (int iSearch = 0; iSearch < 8; ++iSearch)
                    {
                        if (arryScopeInput[iSearch] == 13)  //AI-1
                        {
                            eError = GetThyristorAI1Error();
                        }
                    }
                }
            #endregion

            #region "I4"

            // Feedback checks are the last stage, so for ThreePhaseBridgeFeedback they replace
            // both the E-4 result and any AI-1 result. A feedback value not named in the switch
            // adds no check.
            if (thyristorController.GetThyristorType() == BraviBexThyristor.FunctionType.ThreePhaseBridgeFeedback)
            {
                BraviBexThyristor.FeedbackEnum feedback = thyristorController.GetThyristorFeedback();
                switch (feedback)
                {
                    // E-3 feedback flags code 3 or 11.
                    case BraviBexThyristor.FeedbackEnum.E3:
                        for (int iSearch = 0; iSearch < 8; ++iSearch)
                        {
                            if (arryScopeInput[iSearch] == 3
                            || arryScopeInput[iSearch] == 11)
                            {
                                eError = BraviBexGlobal.ErrorType.THYRISTOR_E3;
                            }
                        }
                        break;

                    // I-4 feedback flags 8 or 12, wider than the first stage's single code 8.
                    case BraviBexThyristor.FeedbackEnum.I4:
                        for (int iSearch = 0; iSearch < 8; ++iSearch)
                        {
                            if (arryScopeInput[iSearch] == 8
                            || arryScopeInput[iSearch] == 12)
                            {
                                eError = BraviBexGlobal.ErrorType.THYRISTOR_I4;
                            }
                        }
                        break;

                    // AI-2 feedback flags only code 14.
                    case BraviBexThyristor.FeedbackEnum.AI2:
                        for (int iSearch = 0; iSearch < 8; ++iSearch)
                        {
                            if (arryScopeInput[iSearch] == 14)
                            {
                                eError = BraviBexGlobal.ErrorType.THYRISTOR_AI2;
                            }
                        }
                        break;

                    // Combined feedback flags any of 3, 8, 11 or 12 and reports the single
                    // THYRISTOR_E3I4 value.
                    case BraviBexThyristor.FeedbackEnum.E3I4:
                        for (int iSearch = 0; iSearch < 8; ++iSearch)
                        {
                            if (arryScopeInput[iSearch] == 3
                            || arryScopeInput[iSearch] == 8
                            || arryScopeInput[iSearch] == 11
                            || arryScopeInput[iSearch] == 12)
                            {
                                eError = BraviBexGlobal.ErrorType.THYRISTOR_E3I4;
                            }
                        }
                        break;

                    // Uses the same codes as E3 feedback and reports the same THYRISTOR_E3 value,
                    // so the result alone does not tell the two feedback modes apart.
                    case BraviBexThyristor.FeedbackEnum.E3RMS:
                        for (int iSearch = 0; iSearch < 8; ++iSearch)
                        {
                            if (arryScopeInput[iSearch] == 3
                            || arryScopeInput[iSearch] == 11)
                            {
                                eError = BraviBexGlobal.ErrorType.THYRISTOR_E3;
                            }
                        }
                        break;
                }
            }
            #endregion
            // With ThreePhaseBridgeFeedback, command input AI1, feedback I4 and channels holding
            // 4, 13 and 12, E-4 is set first. The AI-1 stage then replaces it with
            // GetThyristorAI1Error's value, and the feedback stage ends with THYRISTOR_I4.
            return eError;
        }

        /// <summary>
        /// Only the StaticVarCompensator type is checked; any other SVC type returns NO_ERROR. Code
        /// 4 is checked first for every control mode, and the control mode then adds one or two
        /// scans that can overwrite it. Like the thyristor method, this one compares single codes,
        /// so 11 and 12 are never flagged here.
        /// </summary>
        BraviBexGlobal.ErrorType ValidateScopeInputForSvc()
        {
            BraviBexGlobal.ErrorType eError = BraviBexGlobal.ErrorType.NO_ERROR;

            int[] arryScopeInput = new int[8];
            // Read once; every scan below indexes entries 0 through 7.
            arryScopeInput = scopeController.GetScopeChInput();

            BraviBexSvc.FunctionType type = svcController.GetSvcType();

            switch (type)
            {
                case BraviBexSvc.FunctionType.StaticVarCompensator:

                    // This scan applies to all control modes and runs first, so a mode-specific
                    // match below replaces SVC_E4.
                    for (int iSearch = 0; iSearch < 8; ++iSearch)
                    {
                        //search for E4
                        if (arryScopeInput[iSearch] == 4)
                        {
                            eError = BraviBexGlobal.ErrorType.SVC_E4;
                        }
                    }

                    // A control mode outside the three cases leaves only the E-4 result.
                    BraviBexSvc.CtrlModeSVC ctrlModeSVC = svcController.GetSvcModeSVC();

                    switch (ctrlModeSVC)
                    {
                        case BraviBexSvc.CtrlModeSVC.Manual:
                            // In manual mode AI-1 matters only when the firing angle comes from
                            // AI1; otherwise manual mode keeps the E-4 result.
                            if (svcController.GetSvcFiringAngleControl() == BraviBexSvc.FiringAngleControlEnum.AI1)
                            {
                                for (int iSearch = 0; iSearch < 8; ++iSearch)
                                {
                                    //search for AI-1
                                    if (arryScopeInput[iSearch] == 13)
                                    {
                                        eError = BraviBexGlobal.ErrorType.SVC_AI1;
                                    }
                                }
                            }
                            break;

                        case BraviBexSvc.CtrlModeSVC.AutomaticVoltage:
                            // Automatic voltage mode flags code 3 only.
                            for (int iSearch = 0; iSearch < 8; ++iSearch)
                            {
                                //search for E3
                                if (arryScopeInput[iSearch] == 3)
                                {
                                    eError = BraviBexGlobal.ErrorType.SVC_E3;
                                }
                            }
                            break;

                        case BraviBexSvc.CtrlModeSVC.AutomaticReactivePower:
                            // Reactive-power mode checks I-3 and then I-4, so channels holding 7
                            // and 8 return SVC_I4.
                            for (int iSearch = 0; iSearch < 8; ++iSearch)
                            {
                                //search for I3
                                if (arryScopeInput[iSearch] == 7)
                                {
                                    eError = BraviBexGlobal.ErrorType.SVC_I3;
                                }
                            }
                            for (int iSearch = 0; iSearch < 8; ++iSearch)
                            {
                                //search for I4
                                if (arryScopeInput[iSearch] == 8)
                                {
                                    eError = BraviBexGlobal.ErrorType.SVC_I4;
                                }
                            }
                            break;
                    }

                    break;
            }

            return eError;
        }

        /// <summary>
        /// Picks a set of channel scans by generator function type; types other than the five
        /// listed return NO_ERROR. Each scan stops at its first matching channel via break. That
        /// break leaves only the inner loop, so every following scan still runs and can overwrite
        /// the result. As in the methods without break, the last matching scan decides.
        /// </summary>
        BraviBexGlobal.ErrorType ValidateScopeInputForGenerator()
        {
            BraviBexGlobal.ErrorType eError = BraviBexGlobal.ErrorType.NO_ERROR;

            int[] arryScopeInput = new int[8];
            arryScopeInput = scopeController.GetScopeChInput();
            // Read once; the if-else chain compares it with each type in turn.
            BraviBexGeneratorCtrl.FunctionType genType = generatorController.GetGeneratorCtrlType();

            // AVRSync and GenParalleling run the same five scans, E-2, E-3, E-4, I-3 and I-4, in
            // that order.
            if (genType == BraviBexGeneratorCtrl.FunctionType.AVRSync)
            {
                // Both 2 and 10 count as E-2; no later scan in this branch tests either code, so a
                // lone 2 or 10 returns GENERATOR_E2.
                for (int iSeacrh = 0; iSeacrh < 8; ++iSeacrh)
                {
                    if ((arryScopeInput[iSeacrh] == 2)
                        || (arryScopeInput[iSeacrh] == 10))
                    {
                        eError = BraviBexGlobal.ErrorType.GENERATOR_E2;
                        break;
                    }
                }

                // Code 11 matches here and again in the I-3 scan below, so a lone 11 ends as
                // GENERATOR_I3.
                for (int iSeacrh = 0; iSeacrh < 8; ++iSeacrh)
                {
                    if ((arryScopeInput[iSeacrh] == 3)
                        || (arryScopeInput[iSeacrh] == 11))
                    {
                        eError = BraviBexGlobal.ErrorType.GENERATOR_E3;
                        break;
                    }
                }

                // Code 12 matches here and in the I-4 scan, so a lone 12 ends as GENERATOR_I4;
                // only code 4 leaves GENERATOR_E4.
                for (int iSeacrh = 0; iSeacrh < 8; ++iSeacrh)
                {
                    if ((arryScopeInput[iSeacrh] == 4)
                        || (arryScopeInput[iSeacrh] == 12))
                    {
                        eError = BraviBexGlobal.ErrorType.GENERATOR_E4;
                        break;
                    }

                }

                for (int iSeacrh = 0; iSeacrh < 8; ++iSeacrh)
                {
                    if ((arryScopeInput[iSeacrh] == 7)
                        || (arryScopeInput[iSeacrh] == 11))
                    {
                        eError = BraviBexGlobal.ErrorType.GENERATOR_I3;
                        break;
                    }
                }

                // Last scan of the branch; a match here outranks every other generator error for
                // AVRSync.
                for (int iSeacrh = 0; iSeacrh < 8; ++iSeacrh)
                {
                    if ((arryScopeInput[iSeacrh] == 8)
                        || (arryScopeInput[iSeacrh] == 12))
                    {
                        eError = BraviBexGlobal.ErrorType.GENERATOR_I4;
                        break;
                    }
                }
            }
            else if (genType == BraviBexGeneratorCtrl.FunctionType.InfiniteBusBal)
            {
                // This branch has no E-2 scan, so 2 and 10 are not clashes here. The remaining
                // four scans match the AVRSync ones in codes and order.
                for (int iSeacrh = 0; iSeacrh < 8; ++iSeacrh)
                {
                    if ((arryScopeInput[iSeacrh] == 3)
                        || (arryScopeInput[iSeacrh] == 11))
                    {
                        eError = BraviBexGlobal.ErrorType.GENERATOR_E3;
                        break;
                    }
                }

                for (int iSeacrh = 0; iSeacrh < 8; ++iSeacrh)
                {
                    if ((arryScopeInput[iSeacrh] == 4)
                        || (arryScopeInput[iSeacrh] == 12))
                    {
                        eError = BraviBexGlobal.ErrorType.GENERATOR_E4;
                        break;
                    }

                }

                for (int iSeacrh = 0; iSeacrh < 8; ++iSeacrh)
                {
                    if ((arryScopeInput[iSeacrh] == 7)
                        || (arryScopeInput[iSeacrh] == 11))
                    {
                        eError = BraviBexGlobal.ErrorType.GENERATOR_I3;
                        break;
                    }
                }

                for (int iSeacrh = 0; iSeacrh < 8; ++iSeacrh)
                {
                    if ((arryScopeInput[iSeacrh] == 8)
                        || (arryScopeInput[iSeacrh] == 12))
                    {
                        eError = BraviBexGlobal.ErrorType.GENERATOR_I4;
                        break;
                    }
                }
            }
            else if (genType == BraviBexGeneratorCtrl.FunctionType.InfiniteBus)
            {
                // Same four scans, codes and order as the InfiniteBusBal branch.
                for (int iSeacrh = 0; iSeacrh < 8; ++iSeacrh)
                {
                    if ((arryScopeInput[iSeacrh] == 3)
                        || (arryScopeInput[iSeacrh] == 11))
                    {
                        eError = BraviBexGlobal.ErrorType.GENERATOR_E3;
                        break;
                    }
                }

                for (int iSeacrh = 0; iSeacrh < 8; ++iSeacrh)
                {
                    if ((arryScopeInput[iSeacrh] == 4)
                        || (arryScopeInput[iSeacrh] == 12))
                    {
                        eError = BraviBexGlobal.ErrorType.GENERATOR_E4;
                        break;
                    }
                }

                for (int iSeacrh = 0; iSeacrh < 8; ++iSeacrh)
                {
                    if ((arryScopeInput[iSeacrh] == 7)
                        || (arryScopeInput[iSeacrh] == 11))
                    {
                        eError = BraviBexGlobal.ErrorType.GENERATOR_I3;
                        break;
                    }
                }

                for (int iSeacrh = 0; iSeacrh < 8; ++iSeacrh)
                {
                    if ((arryScopeInput[iSeacrh] == 8)
                        || (arryScopeInput[iSeacrh] == 12))
                    {
                        eError = BraviBexGlobal.ErrorType.GENERATOR_I4;
                        break;
                    }
                }
            }
            else if (genType == BraviBexGeneratorCtrl.FunctionType.GenParalleling)
            {
                // Same scans and order as AVRSync, so the same overwrite results apply; code 11,
                // for example, returns GENERATOR_I3.
                for (int iSeacrh = 0; iSeacrh < 8; ++iSeacrh)
                {
                    if ((arryScopeInput[iSeacrh] == 2)
                        || (arryScopeInput[iSeacrh] == 10))
                    {
                        eError = BraviBexGlobal.ErrorType.GENERATOR_E2;
                        break;
                    }
                }

                for (int iSeacrh = 0; iSeacrh < 8; ++iSeacrh)
                {
                    if ((arryScopeInput[iSeacrh] == 3)
                        || (arryScopeInput[iSeacrh] == 11))
                    {
                        eError = BraviBexGlobal.ErrorType.GENERATOR_E3;
                        break;
                    }
                }

                for (int iSeacrh = 0; iSeacrh < 8; ++iSeacrh)
                {
                    if ((arryScopeInput[iSeacrh] == 4)
                        || (arryScopeInput[iSeacrh] == 12))
                    {
                        eError = BraviBexGlobal.ErrorType.GENERATOR_E4;
                        break;
                    }

                }

                for (int iSeacrh = 0; iSeacrh < 8; ++iSeacrh)
                {
                    if ((arryScopeInput[iSeacrh] == 7)
                        || (arryScopeInput[iSeacrh] == 11))
                    {
                        eError = BraviBexGlobal.ErrorType.GENERATOR_I3;
                        break;
                    }
                }

                for (int iSeacrh = 0; iSeacrh < 8; ++iSeacrh)
                {
                    if ((arryScopeInput[iSeacrh] == 8)
                        || (arryScopeInput[iSeacrh] == 12))
                    {
                        eError = BraviBexGlobal.ErrorType.GENERATOR_I4;
                        break;
                    }
                }
            }
            else if (genType == BraviBexGeneratorCtrl.FunctionType.Microgrid)
            {
                // Microgrid runs seven scans: E-1 to E-4, then I-1, I-2 and I-4. With no I-3 scan,
                // code 7 is not a clash here and code 11 stays GENERATOR_E3.
                for (int iSeacrh = 0; iSeacrh < 8; ++iSeacrh)
                {
                    if ((arryScopeInput[iSeacrh] == 1)
                        || (arryScopeInput[iSeacrh] == 9))
                    {
                        eError = BraviBexGlobal.ErrorType.GENERATOR_E1;
                        break;
                    }
                }

                for (int iSeacrh = 0; iSeacrh < 8; ++iSeacrh)
                {
                    if ((arryScopeInput[iSeacrh] == 2)
                        || (arryScopeInput[iSeacrh] == 10))
                    {
                        eError = BraviBexGlobal.ErrorType.GENERATOR_E2;
                        break;
                    }
                }

                for (int iSeacrh = 0; iSeacrh < 8; ++iSeacrh)
                {
                    if ((arryScopeInput[iSeacrh] == 3)
                        || (arryScopeInput[iSeacrh] == 11))
                    {
                        eError = BraviBexGlobal.ErrorType.GENERATOR_E3;
                        break;
                    }
                }

                for (int iSeacrh = 0; iSeacrh < 8; ++iSeacrh)
                {
                    if ((arryScopeInput[iSeacrh] == 4)
                        || (arryScopeInput[iSeacrh] == 12))
                    {
                        eError = BraviBexGlobal.ErrorType.GENERATOR_E4;
                        break;
                    }
                }

                // Code 9 also matched the E-1 scan above; since this scan runs later, a lone 9
                // ends as GENERATOR_I1.
                for (int iSeacrh = 0; iSeacrh < 8; ++iSeacrh)
                {
                    if ((arryScopeInput[iSeacrh] == 5)
                        || (arryScopeInput[iSeacrh] == 9))
                    {
                        eError = BraviBexGlobal.ErrorType.GENERATOR_I1;
                        break;
                    }
                }

                // Likewise, code 10 matched E-2 first and ends as GENERATOR_I2.
                for (int iSeacrh = 0; iSeacrh < 8; ++iSeacrh)
                {
                    if ((arryScopeInput[iSeacrh] == 6)
                        || (arryScopeInput[iSeacrh] == 10))
                    {
                        eError = BraviBexGlobal.ErrorType.GENERATOR_I2;
                        break;
                    }
                }

                // With channels holding 1 and 6, E-1 is set, I-2 replaces it, and this scan finds
                // nothing, so GENERATOR_I2 is returned.
                for (int iSeacrh = 0; iSeacrh < 8; ++iSeacrh)
                {
                    if ((arryScopeInput[iSeacrh] == 8)
                        || (arryScopeInput[iSeacrh] == 12))
                    {
                        eError = BraviBexGlobal.ErrorType.GENERATOR_I4;
                        break;
                    }
                }
            }
            return eError;
        }

        BraviBexGlobal.ErrorType ValidateScopeInputForPwmRectifier()
        {
            BraviBexGlobal.ErrorType eError = BraviBexGlobal.ErrorType.NO_ERROR;
            int[] arryScopeInput = new int[8];

            arryScopeInput = scopeController.GetScopeChInput();

            // GetPwmRectifierType is called again for each else-if test, so the type can be read
            // up to three times.
            if (pwmRectifierController.GetPwmRectifierType() == BraviBexPwmRectifier.FunctionType.ThreePhasePWMRectifier)
            {
                for (int iSeacrh = 0; iSeacrh < 8; ++iSeacrh)
                {
                    // Codes 1 and 9 both count as E-1; a 9 is overwritten by the I-1 scan at the
                    // end of this branch.
                    if (arryScopeInput[iSeacrh] == 1 || arryScopeInput[iSeacrh] == 9)
                    {
                        eError = BraviBexGlobal.ErrorType.PWMRECT_E1;
                    }
                }

                for (int iSeacrh = 0; iSeacrh < 8; ++iSeacrh)
                {
                    if (arryScopeInput[iSeacrh] == 2 || arryScopeInput[iSeacrh] == 10)
                    {
                        eError = BraviBexGlobal.ErrorType.PWMRECT_E2;
                    }
                }

                for (int iSeacrh = 0; iSeacrh < 8; ++iSeacrh)
                {
                    if (arryScopeInput[iSeacrh] == 3 || arryScopeInput[iSeacrh] == 11)
                    {
                        eError = BraviBexGlobal.ErrorType.PWMRECT_E3;
                    }
                }

                for (int iSeacrh = 0; iSeacrh < 8; ++iSeacrh)
                {
                    // Code 12 passes here and in the I-4 scan right after, so PWMRECT_E4 survives
                    // only for code 4.
                    if (arryScopeInput[iSeacrh] == 4 || arryScopeInput[iSeacrh] == 12)
                    {
                        eError = BraviBexGlobal.ErrorType.PWMRECT_E4;
                    }

                }

                for (int iSeacrh = 0; iSeacrh < 8; ++iSeacrh)
                {
                    if (arryScopeInput[iSeacrh] == 8 || arryScopeInput[iSeacrh] == 12)
                    {
                        eError = BraviBexGlobal.ErrorType.PWMRECT_I4;
                    }
                }
                for (int iSeacrh = 0; iSeacrh < 8; ++iSeacrh)
                {
                    if (arryScopeInput[iSeacrh] == 7 || arryScopeInput[iSeacrh] == 11)
                    {
                        eError = BraviBexGlobal.ErrorType.PWMRECT_I3;
                    }
                }
                for (int iSeacrh = 0; iSeacrh < 8; ++iSeacrh)
                {
                    if (arryScopeInput[iSeacrh] == 6 || arryScopeInput[iSeacrh] == 10)
                    {
                        eError = BraviBexGlobal.ErrorType.PWMRECT_I2;
                    }
                }
                // Last scan: a channel holding 5 or 9 decides the result. Channels holding 12 and
                // 5 give E-4, then I-4, then PWMRECT_I1.
                for (int iSeacrh = 0; iSeacrh < 8; ++iSeacrh)
                {
                    if (arryScopeInput[iSeacrh] == 5 || arryScopeInput[iSeacrh] == 9)
                    {
                        eError = BraviBexGlobal.ErrorType.PWMRECT_I1;
                    }
                }
            }
            else if (pwmRectifierController.GetPwmRectifierType() == BraviBexPwmRectifier.FunctionType.PWMWithBuckBoost)
            {
                // Buck-boost repeats the first branch's codes, errors and order exactly.
                for (int iSeacrh = 0; iSeacrh < 8; ++iSeacrh)
                {
                    if (arryScopeInput[iSeacrh] == 1 || arryScopeInput[iSeacrh] == 9)
                    {
                        eError = BraviBexGlobal.ErrorType.PWMRECT_E1;
                    }
                }

                for (int iSeacrh = 0; iSeacrh < 8; ++iSeacrh)
                {
                    if (arryScopeInput[iSeacrh] == 2 || arryScopeInput[iSeacrh] == 10)
                    {
                        eError = BraviBexGlobal.ErrorType.PWMRECT_E2;
                    }
                }

                for (int iSeacrh = 0; iSeacrh < 8; ++iSeacrh)
                {
                    if (arryScopeInput[iSeacrh] == 3 || arryScopeInput[iSeacrh] == 11)
                    {
                        eError = BraviBexGlobal.ErrorType.PWMRECT_E3;
                    }
                }

                for (int iSeacrh = 0; iSeacrh < 8; ++iSeacrh)
                {
                    if (arryScopeInput[iSeacrh] == 4 || arryScopeInput[iSeacrh] == 12)
                    {
                        eError = BraviBexGlobal.ErrorType.PWMRECT_E4;
                    }

                }

                for (int iSeacrh = 0; iSeacrh < 8; ++iSeacrh)
                {
                    if (arryScopeInput[iSeacrh] == 8 || arryScopeInput[iSeacrh] == 12)
                    {
                        eError = BraviBexGlobal.ErrorType.PWMRECT_I4;
                    }
                }

                for (int iSeacrh = 0; iSeacrh < 8; ++iSeacrh)
                {
                    if (arryScopeInput[iSeacrh] == 7 || arryScopeInput[iSeacrh] == 11)
                    {
                        eError = BraviBexGlobal.ErrorType.PWMRECT_I3;
                    }
                }
                for (int iSeacrh = 0; iSeacrh < 8; ++iSeacrh)
                {
                    if (arryScopeInput[iSeacrh] == 6 || arryScopeInput[iSeacrh] == 10)
                    {
                        eError = BraviBexGlobal.ErrorType.PWMRECT_I2;
                    }
                }
                for (int iSeacrh = 0; iSeacrh < 8; ++iSeacrh)
                {
                    if (arryScopeInput[iSeacrh] == 5 || arryScopeInput[iSeacrh] == 9)
                    {
                        eError = BraviBexGlobal.ErrorType.PWMRECT_I1;
                    }
                }
            }
            else if (pwmRectifierController.GetPwmRectifierType() == BraviBexPwmRectifier.FunctionType.TypeThreePhaseGridTiedSolarInverter)
            {
                // The grid-tied solar inverter also repeats the same scans, so all three types
                // report the same result for the same channels.
                for (int iSeacrh = 0; iSeacrh < 8; ++iSeacrh)
                {
                    if (arryScopeInput[iSeacrh] == 1 || arryScopeInput[iSeacrh] == 9)
                    {
                        eError = BraviBexGlobal.ErrorType.PWMRECT_E1;
                    }
                }

                for (int iSeacrh = 0; iSeacrh < 8; ++iSeacrh)
                {
                    if (arryScopeInput[iSeacrh] == 2 || arryScopeInput[iSeacrh] == 10)
                    {
                        eError = BraviBexGlobal.ErrorType.PWMRECT_E2;
                    }
                }

                for (int iSeacrh = 0; iSeacrh < 8; ++iSeacrh)
                {
                    if (arryScopeInput[iSeacrh] == 3 || arryScopeInput[iSeacrh] == 11)
                    {
                        eError = BraviBexGlobal.ErrorType.PWMRECT_E3;
                    }
                }

                for (int iSeacrh = 0; iSeacrh < 8; ++iSeacrh)
                {
                    if (arryScopeInput[iSeacrh] == 4 || arryScopeInput[iSeacrh] == 12)
                    {
                        eError = BraviBexGlobal.ErrorType.PWMRECT_E4;
                    }

                }

                for (int iSeacrh = 0; iSeacrh < 8; ++iSeacrh)
                {
                    if (arryScopeInput[iSeacrh] == 8 || arryScopeInput[iSeacrh] == 12)
                    {
                        eError = BraviBexGlobal.ErrorType.PWMRECT_I4;
                    }
                }
                for (int iSeacrh = 0; iSeacrh < 8; ++iSeacrh)
                {
                    if (arryScopeInput[iSeacrh] == 7 || arryScopeInput[iSeacrh] == 11)
                    {
                        eError = BraviBexGlobal.ErrorType.PWMRECT_I3;
                    }
                }
                for (int iSeacrh = 0; iSeacrh < 8; ++iSeacrh)
                {
                    if (arryScopeInput[iSeacrh] == 6 || arryScopeInput[iSeacrh] == 10)
                    {
                        eError = BraviBexGlobal.ErrorType.PWMRECT_I2;
                    }
                }
                for (int iSeacrh = 0; iSeacrh < 8; ++iSeacrh)
                {
                    if (arryScopeInput[iSeacrh] == 5 || arryScopeInput[iSeacrh] == 9)
                    {
                        eError = BraviBexGlobal.ErrorType.PWMRECT_I1;
                    }
                }
            }
            // NO_ERROR here means either a rectifier type outside the three branches or no
            // matching channel.
            return eError;
        }
        #endregion
    }
}
