/*
 * Compares the integer code returned by harmonicController.GetHarmonicInput() against the settings
 * of the chopper, PMSM, thyristor, SVC or generator controller, and returns a
 * BraviBexGlobal.ErrorType naming the clash. Each of the five methods reads the current settings
 * from one controller field, then runs a chain of checks. Every match writes the error variable,
 * so when several checks match, the last one wins. A configuration with no clash, or a function
 * type the method does not list, returns NO_ERROR. The methods only read the controllers and
 * change no state, so they can be called in any order and as often as needed.
 */
using RaltaLia.Acq;
using RaltaLia.GarmeTec.PrivoTia;
using System;

namespace RaltaLia.GarmeTec.Acq
{
    internal partial class BraviBexDaiController : MarshalByRefObject, RaltaLia.GarmeTec.PrivoTia.IEmsDaiController, RaltaLia.Acq.IController, RaltaLia.Acq.IBufferController
    {
        #region "Class Variables"

        /// <summary>
        /// Read only by ValidateHarmonicInputForChopper, for the type, reference input, feedback,
        /// frequency control and voltage control. It is not assigned here and must be set before
        /// that method runs, or the first call throws NullReferenceException.
        /// </summary>
        private LVChopperController chopperController;
        /// <summary>
        /// Read only by ValidateHarmonicInputForThyristor, for the type, reference input, command
        /// input and feedback selection. It must be non-null before that method runs.
        /// </summary>
        private LVThyristorController thyristorController;
        /// <summary>
        /// Read only by ValidateHarmonicInputForSvc, for the type, the SVC control mode and the
        /// firing angle control.
        /// </summary>
        private LVSvcController svcController;
        /// <summary>
        /// Shared by all five methods here: its GetHarmonicInput() result is the integer code that
        /// every check compares. Each comparison calls the getter again rather than caching the
        /// value.
        /// </summary>
        private LVHarmonicController harmonicController;
        /// <summary>
        /// Read only by ValidateHarmonicInputForPmsm, for the type, frequency control, control
        /// mode, command input and MPP tracker setting.
        /// </summary>
        private LVPmsmController pmsmController;
        /// <summary>
        /// Read only by ValidateHarmonicInputForGenerator, for the control type.
        /// </summary>
        private LVGeneratorController generatorController;

        #endregion

        #region "Private Members"
        /// <summary>
        /// Branches on the chopper function type and flags a clash when the harmonic code equals a
        /// code tied to a signal that type is using. For example, BoostChopper with reference
        /// AI1Full and harmonic code 9 returns CHOPPER_AI1, while the same chopper with code 8
        /// returns NO_ERROR.
        /// </summary>
        private BraviBexGlobal.ErrorType ValidateHarmonicInputForChopper()
        {
            BraviBexGlobal.ErrorType errorType = BraviBexGlobal.ErrorType.NO_ERROR;

            // Function types not listed among the cases fall out of the switch and leave NO_ERROR.
            switch (chopperController.GetChopperType())
            {
                case BraviBexChopper.FunctionType.BuckChopperHigh:
                case BraviBexChopper.FunctionType.BuckChopperLow:
                case BraviBexChopper.FunctionType.BuckBoostChopper:
                case BraviBexChopper.FunctionType.BoostChopper:
                case BraviBexChopper.FunctionType.FourQuadChopper:
                case BraviBexChopper.FunctionType.DCMotorDriveWithoutCC:
                    // AI1 and AI1Full are treated alike here; any other reference input skips the
                    // code-9 check entirely.
                    if (chopperController.GetChopperRefInput() == BraviBexChopper.ReferenceInputEnum.AI1 || chopperController.GetChopperRefInput() == BraviBexChopper.ReferenceInputEnum.AI1Full)
                    {
                        if (harmonicController.GetHarmonicInput() == 9)
                        {
                            errorType = BraviBexGlobal.ErrorType.CHOPPER_AI1;
                        }
                    }
                    break;

                // Same reference check as the group above, plus an unconditional code-8 check. The
                // harmonic code is a single value, so code 9 and code 8 can never both match.
                case BraviBexChopper.FunctionType.DCMotorDrive:
                    if (chopperController.GetChopperRefInput() == BraviBexChopper.ReferenceInputEnum.AI1 || chopperController.GetChopperRefInput() == BraviBexChopper.ReferenceInputEnum.AI1Full)
                    {
                        if (harmonicController.GetHarmonicInput() == 9)
                        {
                            errorType = BraviBexGlobal.ErrorType.CHOPPER_AI1;
                        }
                    }
                    if (harmonicController.GetHarmonicInput() == 8)
                    {
                        errorType = BraviBexGlobal.ErrorType.CHOPPER_I4;
                    }
                    break;

                // The feedback chopper types report a reference clash as CHOPPER_REFINPUT_AI1
                // rather than CHOPPER_AI1. Callers that compare error values must expect that
                // distinct name.
                case BraviBexChopper.FunctionType.FeedbackBuckChopper:
                case BraviBexChopper.FunctionType.FeedbackBoostChopper:
                    if (chopperController.GetChopperRefInput() == BraviBexChopper.ReferenceInputEnum.AI1 || chopperController.GetChopperRefInput() == BraviBexChopper.ReferenceInputEnum.AI1Full)
                    {
                        if (harmonicController.GetHarmonicInput() == 9)
                        {
                            errorType = BraviBexGlobal.ErrorType.CHOPPER_REFINPUT_AI1;
                        }
                    }

                    // None of the feedback cases compare against code 9, so they never overwrite
                    // the reference result above. Feedback values not listed here add no check.
                    switch (chopperController.GetChopperFeedback())
                    {
                        case BraviBexChopper.FeedbackEnum.E4:
                            if (harmonicController.GetHarmonicInput() == 4)
                            {
                                errorType = BraviBexGlobal.ErrorType.CHOPPER_FEEDBACK_E4;
                            }
                            break;

                        case BraviBexChopper.FeedbackEnum.I4:
                            if (harmonicController.GetHarmonicInput() == 8)
                            {
                                errorType = BraviBexGlobal.ErrorType.CHOPPER_FEEDBACK_I4;
                            }
                            break;

                        case BraviBexChopper.FeedbackEnum.AI2:
                            if (harmonicController.GetHarmonicInput() == 10)
                            {
                                errorType = BraviBexGlobal.ErrorType.CHOPPER_FEEDBACK_AI2;
                            }
                            break;

                        // Combined feedback flags either code, 4 or 8, under one error. For
                        // example, code 8 with E4I4 feedback returns CHOPPER_FEEDBACK_E4I4, not
                        // CHOPPER_FEEDBACK_I4.
                        case BraviBexChopper.FeedbackEnum.E4I4:
                            if (harmonicController.GetHarmonicInput() == 4 || harmonicController.GetHarmonicInput() == 8)
                            {
                                errorType = BraviBexGlobal.ErrorType.CHOPPER_FEEDBACK_E4I4;
                            }
                            break;
                    }
                    break;

                // For the 180 types only the frequency control setting matters, and only the exact
                // AI1 value counts.
                case BraviBexChopper.FunctionType.SinglePhase180:
                case BraviBexChopper.FunctionType.ThreePhase180:
                    if (chopperController.GetChopperFrequencyControl() == BraviBexChopper.FrequencyControlEnum.AI1 && harmonicController.GetHarmonicInput() == 9)
                    {
                        errorType = BraviBexGlobal.ErrorType.CHOPPER_AI1;
                    }

                    break;

                case BraviBexChopper.FunctionType.SinglePhasePWM:
                case BraviBexChopper.FunctionType.ThreePhasePWM:
                    if (chopperController.GetChopperFrequencyControl() == BraviBexChopper.FrequencyControlEnum.AI1 && harmonicController.GetHarmonicInput() == 9)
                    {
                        errorType = BraviBexGlobal.ErrorType.CHOPPER_AI1;
                    }

                    // The voltage check uses code 10 and the frequency check uses code 9, so at
                    // most one of the two can set the result.
                    if (chopperController.GetChopperVoltageControl() == BraviBexChopper.VoltageControlEnum.AI2 && harmonicController.GetHarmonicInput() == 10)
                    {
                        errorType = BraviBexGlobal.ErrorType.CHOPPER_AI2;
                    }

                    break;

                case BraviBexChopper.FunctionType.ThreePhaseVf:
                    if (chopperController.GetChopperFrequencyControl() == BraviBexChopper.FrequencyControlEnum.AI1 && harmonicController.GetHarmonicInput() == 9)
                    {
                        errorType = BraviBexGlobal.ErrorType.CHOPPER_AI1;
                    }

                    break;

                // Code 4 is flagged for this type whatever the reference setting is. Unlike the
                // first group, the code-9 check below matches reference AI1 only, not AI1Full.
                case BraviBexChopper.FunctionType.InsulatedDCToDCConverter:
                    if (harmonicController.GetHarmonicInput() == 4)
                    {
                        errorType = BraviBexGlobal.ErrorType.CHOPPER_E4;
                    }

                    if (chopperController.GetChopperRefInput() == BraviBexChopper.ReferenceInputEnum.AI1 && harmonicController.GetHarmonicInput() == 9)
                    {
                        errorType = BraviBexGlobal.ErrorType.CHOPPER_AI1;
                    }

                    break;
            }

            return errorType;
        }

        /// <summary>
        /// Branches on the PMSM function type and, for some types, on control mode, frequency
        /// control, command input or the MPP tracker. It returns the PMSM_* error for the first
        /// clashing code found, or NO_ERROR. Types not listed return NO_ERROR.
        /// </summary>
        private BraviBexGlobal.ErrorType ValidateHarmonicInputForPmsm()
        {
            BraviBexGlobal.ErrorType errorType = BraviBexGlobal.ErrorType.NO_ERROR;

            switch (pmsmController.GetPmsmType())
            {
                case BraviBexPmsm.FunctionType.ThreePhase:
                case BraviBexPmsm.FunctionType.ThreePhase2kW:
                    // Code 9 is a clash here only when frequency control is AI1. Any other code,
                    // or any other frequency source, passes.
                    if (pmsmController.GetPmsmFrequencyControl() == BraviBexPmsm.FrequencyControlEnum.AI1 && harmonicController.GetHarmonicInput() == 9)
                    {
                        errorType = BraviBexGlobal.ErrorType.PMSM_AI1;
                    }
                    break;
                // The brushless DC types flag codes 9, 10 and 11 whatever the other PMSM settings
                // are.
                case BraviBexPmsm.FunctionType.BrushlessDCMotor:
                case BraviBexPmsm.FunctionType.BrushlessDCMotor2kW:
                    if (harmonicController.GetHarmonicInput() == 9)
                    {
                        errorType = BraviBexGlobal.ErrorType.PMSM_AI1;
                    }

                    if (harmonicController.GetHarmonicInput() == 10)
                    {
                        errorType = BraviBexGlobal.ErrorType.PMSM_AI2;
                    }

                    if (harmonicController.GetHarmonicInput() == 11)
                    {
                        errorType = BraviBexGlobal.ErrorType.PMSM_AI3;
                    }

                    break;
                case BraviBexPmsm.FunctionType.PmsmController:
                case BraviBexPmsm.FunctionType.PmsmController2kW:
                    // This mode check and the VectorControl check below are separate ifs, so a
                    // ConstantVfRatio configuration also reaches the else branch further down.
                    if (pmsmController.GetPmsmControlMode() == BraviBexPmsm.ControlModeEnum.ConstantVfRatio)
                    {
                        if (pmsmController.GetPmsmFrequencyControl() == BraviBexPmsm.FrequencyControlEnum.AI1 && harmonicController.GetHarmonicInput() == 9)
                        {
                            errorType = BraviBexGlobal.ErrorType.PMSM_AI1;
                        }
                    }

                    if (pmsmController.GetPmsmControlMode() == BraviBexPmsm.ControlModeEnum.VectorControl)
                    {
                        // In vector control, codes 9, 10, 11, 7, 8 and 4 are each flagged
                        // unconditionally. Because they are distinct values, at most one
                        // assignment fires.
                        if (harmonicController.GetHarmonicInput() == 9)
                        {
                            errorType = BraviBexGlobal.ErrorType.PMSM_AI1;
                        }

                        if (harmonicController.GetHarmonicInput() == 10)
                        {
                            errorType = BraviBexGlobal.ErrorType.PMSM_AI2;
                        }

                        if (harmonicController.GetHarmonicInput() == 11)
                        {
                            errorType = BraviBexGlobal.ErrorType.PMSM_AI3;
                        }

                        if (harmonicController.GetHarmonicInput() == 7)
                        {
                            errorType = BraviBexGlobal.ErrorType.PMSM_I3;
                        }

                        if (harmonicController.GetHarmonicInput() == 8)
                        {
                            errorType = BraviBexGlobal.ErrorType.PMSM_I4;
                        }

                        if (harmonicController.GetHarmonicInput() == 4)
                        {
                            errorType = BraviBexGlobal.ErrorType.PMSM_E4;
                        }

                        // Code 12 is a clash only when the command input is something other than
                        // Knob. With Knob selected, code 12 passes.
                        if (pmsmController.GetPmsmCommandInput() != BraviBexPmsm.CommandInputEnum.Knob &&
                            harmonicController.GetHarmonicInput() == 12)
                        {
                            errorType = BraviBexGlobal.ErrorType.PMSM_AI4;
                        }
                    }
                    else
                    {
                        // This else covers every control mode other than VectorControl,
                        // ConstantVfRatio included. In ConstantVfRatio with AI1 frequency control,
                        // code 9 yields PMSM_AI1 and code 1 yields PMSM_E1.
                        if (harmonicController.GetHarmonicInput() == 1)
                        {
                            errorType = BraviBexGlobal.ErrorType.PMSM_E1;
                        }
                    }

                    break;
                // Checks the same unconditional code list as vector control. Code 12 here depends
                // on the MPP tracker being On, not on the command input.
                case BraviBexPmsm.FunctionType.PmsgController:
                    if (harmonicController.GetHarmonicInput() == 9)
                    {
                        errorType = BraviBexGlobal.ErrorType.PMSM_AI1;
                    }

                    if (harmonicController.GetHarmonicInput() == 10)
                    {
                        errorType = BraviBexGlobal.ErrorType.PMSM_AI2;
                    }

                    if (harmonicController.GetHarmonicInput() == 11)
                    {
                        errorType = BraviBexGlobal.ErrorType.PMSM_AI3;
                    }

                    if (harmonicController.GetHarmonicInput() == 7)
                    {
                        errorType = BraviBexGlobal.ErrorType.PMSM_I3;
                    }

                    if (harmonicController.GetHarmonicInput() == 8)
                    {
                        errorType = BraviBexGlobal.ErrorType.PMSM_I4;
                    }

                    if (harmonicController.GetHarmonicInput() == 4)
                    {
                        errorType = BraviBexGlobal.ErrorType.PMSM_E4;
                    }

                    if (pmsmController.GetPmsmMPPTracker() == BraviBexPmsm.MPPTrackerEnum.On && harmonicController.GetHarmonicInput() == 12)
                    {
                        errorType = BraviBexGlobal.ErrorType.PMSM_AI4;
                    }

                    break;
            }

            return errorType;
        }

        /// <summary>
        /// Runs three stages in order: a type-based check on codes 8 and 4, an AI1 check on code 9,
        /// and a feedback check for ThreePhaseBridgeFeedback only. A later stage overwrites an
        /// earlier result when it matches. For example, ThreePhaseBridgeFeedback with E3 feedback
        /// and code 3 returns THYRISTOR_E3, while code 4 stays THYRISTOR_E4 from the first stage.
        /// </summary>
        private BraviBexGlobal.ErrorType ValidateHarmonicInputForThyristor()
        {
            BraviBexGlobal.ErrorType errorType = BraviBexGlobal.ErrorType.NO_ERROR;
            // A direct-on-line starter flags only code 8. A soft starter flags codes 8 and 4.
            // Every other type falls to the final else.
            if (thyristorController.GetThyristorType() == BraviBexThyristor.FunctionType.DirectOnLineStarter)
            {
                if (harmonicController.GetHarmonicInput() == 8)
                {
                    errorType = BraviBexGlobal.ErrorType.THYRISTOR_I4;
                }
            }
            else if (thyristorController.GetThyristorType() == BraviBexThyristor.FunctionType.SoftStarter)
            {
                if (harmonicController.GetHarmonicInput() == 8)
                {
                    errorType = BraviBexGlobal.ErrorType.THYRISTOR_I4;
                }

                if (harmonicController.GetHarmonicInput() == 4)
                {
                    errorType = BraviBexGlobal.ErrorType.THYRISTOR_E4;
                }
            }
            else
            {
                // This branch covers all remaining types, ThreePhaseBridgeFeedback included, so
                // code 4 is flagged for every type except the direct-on-line starter.
                if (harmonicController.GetHarmonicInput() == 4)
                {
                    errorType = BraviBexGlobal.ErrorType.THYRISTOR_E4;
                }
            }

            //AI1 Checking
            if (thyristorController.GetThyristorType() == BraviBexThyristor.FunctionType.SinglePhaseRectifier || thyristorController.GetThyristorType() == BraviBexThyristor.FunctionType.SinglePhaseBridge || thyristorController.GetThyristorType() == BraviBexThyristor.FunctionType.ThreePhaseBridge || thyristorController.GetThyristorType() == BraviBexThyristor.FunctionType.ThreePhaseBridgeFeedback || thyristorController.GetThyristorType() == BraviBexThyristor.FunctionType.SinglePhaseACPower || thyristorController.GetThyristorType() == BraviBexThyristor.FunctionType.ThreePhaseACPower)
            {
                // Only the six listed types take part in the AI1 reference check. Both AI1 and
                // CompAI1 count as using AI1.
                if (thyristorController.GetThyristorRefInput() == BraviBexThyristor.ControlInputEnum.AI1 || thyristorController.GetThyristorRefInput() == BraviBexThyristor.ControlInputEnum.CompAI1)
                {
                    if (harmonicController.GetHarmonicInput() == 9)
                    {
                        // The error value comes from GetThyristorAI1Error rather than a fixed
                        // constant, so its result depends on that method.
                        errorType = GetThyristorAI1Error();
                    }
                }
            }

            //Feedback Input
            if (thyristorController.GetThyristorType() == BraviBexThyristor.FunctionType.ThreePhaseBridgeFeedback)
            {
                //Input AI1 Command
                if (thyristorController.GetThyristorCommandInput() == BraviBexThyristor.CommandInputEnum.AI1 || thyristorController.GetThyristorCommandInput() == BraviBexThyristor.CommandInputEnum.CompAI1)
                {
                    // Uses the same code and the same GetThyristorAI1Error call as the reference
                    // check. If both the reference and command inputs use AI1, the second
                    // assignment writes the same kind of result again.
                    if (harmonicController.GetHarmonicInput() == 9)
                    {
                        errorType = GetThyristorAI1Error();
                    }
                }

                //Input Feedback Selection
                switch (thyristorController.GetThyristorFeedback())
                {
                    // The feedback cases compare codes 3, 8 and 10, none of which the first stage
                    // checks for this type. So a match here never replaces an earlier
                    // THYRISTOR_E4.
                    case BraviBexThyristor.FeedbackEnum.E3:
                        if (harmonicController.GetHarmonicInput() == 3)
                        {
                            errorType = BraviBexGlobal.ErrorType.THYRISTOR_E3;
                        }
                        break;

                    case BraviBexThyristor.FeedbackEnum.I4:
                        if (harmonicController.GetHarmonicInput() == 8)
                        {
                            // The first stage's else branch does not check code 8 for this type.
                            // This case, together with E3I4, is the only way code 8 is flagged for
                            // a feedback bridge.
                            errorType = BraviBexGlobal.ErrorType.THYRISTOR_I4;
                        }
                        break;

                    case BraviBexThyristor.FeedbackEnum.AI2:
                        if (harmonicController.GetHarmonicInput() == 10)
                        {
                            errorType = BraviBexGlobal.ErrorType.THYRISTOR_AI2;
                        }
                        break;

                    case BraviBexThyristor.FeedbackEnum.E3I4:
                        // Combined feedback flags either code, 3 or 8, under THYRISTOR_E3I4.
                        if (harmonicController.GetHarmonicInput() == 3 || harmonicController.GetHarmonicInput() == 8)
                        {
                            errorType = BraviBexGlobal.ErrorType.THYRISTOR_E3I4;
                        }
                        break;

                    case BraviBexThyristor.FeedbackEnum.E3RMS:
                        // RMS feedback is reported with the same THYRISTOR_E3 value as plain E3
                        // feedback.
                        if (harmonicController.GetHarmonicInput() == 3)
                        {
                            errorType = BraviBexGlobal.ErrorType.THYRISTOR_E3;
                        }
                        break;
                }
            }

            return errorType;
        }

        /// <summary>
        /// Only the StaticVarCompensator type is checked; any other SVC type returns NO_ERROR.
        /// Within that type, code 4 is checked first and then one mode-specific check is applied.
        /// </summary>
        private BraviBexGlobal.ErrorType ValidateHarmonicInputForSvc()
        {
            BraviBexGlobal.ErrorType errorType = BraviBexGlobal.ErrorType.NO_ERROR;

            if (svcController.GetSvcType() == BraviBexSvc.FunctionType.StaticVarCompensator)
            {
                // Code 4 is flagged in every mode. The mode checks below use codes 9, 3, 7 and 8,
                // so none of them can override this result.
                if (harmonicController.GetHarmonicInput() == 4)
                {
                    errorType = BraviBexGlobal.ErrorType.SVC_E4;
                }

                // Modes not listed in the switch add no further check.
                switch (svcController.GetSvcModeSVC())
                {
                    case BraviBexSvc.CtrlModeSVC.Manual:
                        // In manual mode, code 9 is a clash only when the firing angle follows
                        // AI1.
                        if (svcController.GetSvcFiringAngleControl() == BraviBexSvc.FiringAngleControlEnum.AI1 && harmonicController.GetHarmonicInput() == 9)
                        {
                            errorType = BraviBexGlobal.ErrorType.SVC_AI1;
                        }
                        break;
                    case BraviBexSvc.CtrlModeSVC.AutomaticVoltage:
                        if (harmonicController.GetHarmonicInput() == 3)
                        {
                            errorType = BraviBexGlobal.ErrorType.SVC_E3;
                        }
                        break;
                    case BraviBexSvc.CtrlModeSVC.AutomaticReactivePower:
                        // Reactive power mode flags codes 7 and 8. They are distinct values, so
                        // only one assignment can fire.
                        if (harmonicController.GetHarmonicInput() == 7)
                        {
                            errorType = BraviBexGlobal.ErrorType.SVC_I3;
                        }

                        if (harmonicController.GetHarmonicInput() == 8)
                        {
                            errorType = BraviBexGlobal.ErrorType.SVC_I4;
                        }
                        break;
                }
            }

            return errorType;
        }

        /// <summary>
        /// Picks a fixed set of flagged codes per generator control type and maps the matching code
        /// to a GENERATOR_* error. For example, Microgrid with code 6 returns GENERATOR_I2, while
        /// Normal with code 6 returns NO_ERROR.
        /// </summary>
        private BraviBexGlobal.ErrorType ValidateHarmonicInputForGenerator()
        {
            BraviBexGlobal.ErrorType errorType = BraviBexGlobal.ErrorType.NO_ERROR;

            if (generatorController.GetGeneratorCtrlType() == BraviBexGeneratorCtrl.FunctionType.Normal)
            {
                // Normal control flags codes 7, 8, 2, 3 and 4, each to its own error value.
                if (harmonicController.GetHarmonicInput() == 7)
                {
                    errorType = BraviBexGlobal.ErrorType.GENERATOR_I3;
                }

                if (harmonicController.GetHarmonicInput() == 8)
                {
                    errorType = BraviBexGlobal.ErrorType.GENERATOR_I4;
                }

                if (harmonicController.GetHarmonicInput() == 2)
                {
                    errorType = BraviBexGlobal.ErrorType.GENERATOR_E2;
                }

                if (harmonicController.GetHarmonicInput() == 3)
                {
                    errorType = BraviBexGlobal.ErrorType.GENERATOR_E3;
                }

                if (harmonicController.GetHarmonicInput() == 4)
                {
                    errorType = BraviBexGlobal.ErrorType.GENERATOR_E4;
                }
            }
            else if (generatorController.GetGeneratorCtrlType() == BraviBexGeneratorCtrl.FunctionType.InfiniteBusBal)
            {
                // InfiniteBusBal checks the same codes as Normal except code 2, so code 2 passes
                // for this type.
                if (harmonicController.GetHarmonicInput() == 7)
                {
                    errorType = BraviBexGlobal.ErrorType.GENERATOR_I3;
                }

                if (harmonicController.GetHarmonicInput() == 8)
                {
                    errorType = BraviBexGlobal.ErrorType.GENERATOR_I4;
                }

                if (harmonicController.GetHarmonicInput() == 3)
                {
                    errorType = BraviBexGlobal.ErrorType.GENERATOR_E3;
                }

                if (harmonicController.GetHarmonicInput() == 4)
                {
                    errorType = BraviBexGlobal.ErrorType.GENERATOR_E4;
                }
            }
            else if (generatorController.GetGeneratorCtrlType() == BraviBexGeneratorCtrl.FunctionType.InfiniteBus)
            {
                // InfiniteBus uses the identical code set as InfiniteBusBal: 7, 8, 3 and 4.
                if (harmonicController.GetHarmonicInput() == 7)
                {
                    errorType = BraviBexGlobal.ErrorType.GENERATOR_I3;
                }

                if (harmonicController.GetHarmonicInput() == 8)
                {
                    errorType = BraviBexGlobal.ErrorType.GENERATOR_I4;
                }

                if (harmonicController.GetHarmonicInput() == 3)
                {
                    errorType = BraviBexGlobal.ErrorType.GENERATOR_E3;
                }

                if (harmonicController.GetHarmonicInput() == 4)
                {
                    errorType = BraviBexGlobal.ErrorType.GENERATOR_E4;
                }
            }
            else if (generatorController.GetGeneratorCtrlType() == BraviBexGeneratorCtrl.FunctionType.GenParalleling)
            {
                // GenParalleling uses the identical code set as Normal: 7, 8, 2, 3 and 4.
                if (harmonicController.GetHarmonicInput() == 7)
                {
                    errorType = BraviBexGlobal.ErrorType.GENERATOR_I3;
                }

                if (harmonicController.GetHarmonicInput() == 8)
                {
                    errorType = BraviBexGlobal.ErrorType.GENERATOR_I4;
                }

                if (harmonicController.GetHarmonicInput() == 2)
                {
                    errorType = BraviBexGlobal.ErrorType.GENERATOR_E2;
                }

                if (harmonicController.GetHarmonicInput() == 3)
                {
                    errorType = BraviBexGlobal.ErrorType.GENERATOR_E3;
                }

                if (harmonicController.GetHarmonicInput() == 4)
                {
                    errorType = BraviBexGlobal.ErrorType.GENERATOR_E4;
                }
            }
            else if (generatorController.GetGeneratorCtrlType() == BraviBexGeneratorCtrl.FunctionType.Microgrid)
            {
                // Microgrid has the widest set. It adds code 6 and code 1 to the Normal set,
                // giving seven flagged codes in all.
                if (harmonicController.GetHarmonicInput() == 6)
                {
                    errorType = BraviBexGlobal.ErrorType.GENERATOR_I2;
                }

                if (harmonicController.GetHarmonicInput() == 7)
                {
                    errorType = BraviBexGlobal.ErrorType.GENERATOR_I3;
                }

                if (harmonicController.GetHarmonicInput() == 8)
                {
                    errorType = BraviBexGlobal.ErrorType.GENERATOR_I4;
                }

                if (harmonicController.GetHarmonicInput() == 1)
                {
                    errorType = BraviBexGlobal.ErrorType.GENERATOR_E1;
                }

                if (harmonicController.GetHarmonicInput() == 2)
                {
                    errorType = BraviBexGlobal.ErrorType.GENERATOR_E2;
                }

                if (harmonicController.GetHarmonicInput() == 3)
                {
                    errorType = BraviBexGlobal.ErrorType.GENERATOR_E3;
                }

                if (harmonicController.GetHarmonicInput() == 4)
                {
                    errorType = BraviBexGlobal.ErrorType.GENERATOR_E4;
                }
            }

            // Control types not matched by any branch reach this point with NO_ERROR.
            return errorType;
        }
        #endregion
    }
}
