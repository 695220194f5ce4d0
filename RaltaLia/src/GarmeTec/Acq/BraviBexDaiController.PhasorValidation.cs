/*
 * Checks whether the phasor controller's settings clash with the channels that the active function
 * mode of another controller uses. There is one check for each of six controllers: generator, PWM
 * rectifier, StatCom, synchroscope, home energy and DFIG. Each check starts from NO_ERROR and
 * reads the mode from its controller field. For each channel listed for that mode, it asks
 * phasorController whether that channel's phasor input is On or whether the single phasor
 * reference is that channel. Any match is recorded as an ErrorType that names both the controller
 * and the channel. The methods only read controller state and change nothing.
 */
using System;
using System.Runtime.Remoting;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Management;
using System.Timers;
using RaltaLia;
using RaltaLia.Acq;
using RaltaLia.GarmeTec;
using RaltaLia.GarmeTec.PrivoTia;

namespace RaltaLia.GarmeTec.Acq
{
    /// <summary>
    /// The <c>BraviBexDaiController</c> class contains method and properties to control any EMS system. It is not meant to be instantiated to be used by application software.
    /// </summary>
    internal partial class BraviBexDaiController : MarshalByRefObject, IEmsDaiController, IController, IBufferController
    {
        /// <summary>
        /// Validate the phasor input in Generator.
        /// </summary>
        /// <returns>Error code.</returns>
        private BraviBexGlobal.ErrorType ValidatePhasorInputForGenerator()
        {
            // no error
            BraviBexGlobal.ErrorType errType = BraviBexGlobal.ErrorType.NO_ERROR;

            // The phasor inputs and reference must not be connected to any input of the generator
            if (generatorController.GetGeneratorCtrlType() == BraviBexGeneratorCtrl.FunctionType.Generator)
            {
                // In Generator mode five channels are tested: Ia3, Ib4, Eab2, Eab3 and Eab4. A
                // channel fails if its phasor input is On, or if it is the phasor reference. So a
                // channel chosen only as the reference still fails even when its input is Off.
                if (phasorController.GetPhasorInput(BraviBexPhasor.PhasorInput.Ia3) == BraviBexPhasor.OnOffEnumPhasor.On || phasorController.GetPhasorRef() == BraviBexPhasor.RefType.Ia3)
                {
                    // The code is assigned rather than returned, so checking continues and any
                    // later match replaces it. For example, Ia3 On together with Eab3 as the
                    // reference yields GENERATOR_E3, not GENERATOR_I3.
                    errType = BraviBexGlobal.ErrorType.GENERATOR_I3;
                }
                // Ib4 is tested in every generator mode, including Microgrid, so an Ib4 input or
                // reference always fails the known generator modes.
                if (phasorController.GetPhasorInput(BraviBexPhasor.PhasorInput.Ib4) == BraviBexPhasor.OnOffEnumPhasor.On || phasorController.GetPhasorRef() == BraviBexPhasor.RefType.Ib4)
                {
                    // This code survives only if none of the voltage checks below match.
                    errType = BraviBexGlobal.ErrorType.GENERATOR_I4;
                }
                // Eab2 is tested in Generator and GenParalleling modes but not in the two
                // infinite-bus modes below.
                if (phasorController.GetPhasorInput(BraviBexPhasor.PhasorInput.Eab2) == BraviBexPhasor.OnOffEnumPhasor.On || phasorController.GetPhasorRef() == BraviBexPhasor.RefType.Eab2)
                {
                    errType = BraviBexGlobal.ErrorType.GENERATOR_E2;
                }
                // GetPhasorRef is queried again in each condition rather than cached. The result
                // therefore assumes the phasor state does not change while this method runs.
                if (phasorController.GetPhasorInput(BraviBexPhasor.PhasorInput.Eab3) == BraviBexPhasor.OnOffEnumPhasor.On || phasorController.GetPhasorRef() == BraviBexPhasor.RefType.Eab3)
                {
                    errType = BraviBexGlobal.ErrorType.GENERATOR_E3;
                }
                // Eab4 is the last test in this branch. Whenever Eab4 matches, GENERATOR_E4 is
                // returned regardless of any earlier generator code.
                if (phasorController.GetPhasorInput(BraviBexPhasor.PhasorInput.Eab4) == BraviBexPhasor.OnOffEnumPhasor.On || phasorController.GetPhasorRef() == BraviBexPhasor.RefType.Eab4)
                {
                    errType = BraviBexGlobal.ErrorType.GENERATOR_E4;
                }
            }
            else if (generatorController.GetGeneratorCtrlType() == BraviBexGeneratorCtrl.FunctionType.InfiniteBusBal)
            {
                // InfiniteBusBal tests the same channels as Generator minus Eab2: Ia3, Ib4, Eab3
                // and Eab4. An Eab2 input or reference leaves the result NO_ERROR in this mode.
                if (phasorController.GetPhasorInput(BraviBexPhasor.PhasorInput.Ia3) == BraviBexPhasor.OnOffEnumPhasor.On || phasorController.GetPhasorRef() == BraviBexPhasor.RefType.Ia3)
                {
                    errType = BraviBexGlobal.ErrorType.GENERATOR_I3;
                }
                // Same Ib4 test and code as in the Generator branch.
                if (phasorController.GetPhasorInput(BraviBexPhasor.PhasorInput.Ib4) == BraviBexPhasor.OnOffEnumPhasor.On || phasorController.GetPhasorRef() == BraviBexPhasor.RefType.Ib4)
                {
                    errType = BraviBexGlobal.ErrorType.GENERATOR_I4;
                }
                // With Eab2 skipped, Eab3 is the first voltage tested here, so GENERATOR_E3
                // replaces any current code found above.
                if (phasorController.GetPhasorInput(BraviBexPhasor.PhasorInput.Eab3) == BraviBexPhasor.OnOffEnumPhasor.On || phasorController.GetPhasorRef() == BraviBexPhasor.RefType.Eab3)
                {
                    errType = BraviBexGlobal.ErrorType.GENERATOR_E3;
                }
                if (phasorController.GetPhasorInput(BraviBexPhasor.PhasorInput.Eab4) == BraviBexPhasor.OnOffEnumPhasor.On || phasorController.GetPhasorRef() == BraviBexPhasor.RefType.Eab4)
                {
                    errType = BraviBexGlobal.ErrorType.GENERATOR_E4;
                }
            }
            else if (generatorController.GetGeneratorCtrlType() == BraviBexGeneratorCtrl.FunctionType.InfiniteBus)
            {
                // InfiniteBus tests the same four channels as InfiniteBusBal, in the same order
                // and with the same codes. Both modes therefore give identical results for any
                // phasor setup.
                if (phasorController.GetPhasorInput(BraviBexPhasor.PhasorInput.Ia3) == BraviBexPhasor.OnOffEnumPhasor.On || phasorController.GetPhasorRef() == BraviBexPhasor.RefType.Ia3)
                {
                    errType = BraviBexGlobal.ErrorType.GENERATOR_I3;
                }
                if (phasorController.GetPhasorInput(BraviBexPhasor.PhasorInput.Ib4) == BraviBexPhasor.OnOffEnumPhasor.On || phasorController.GetPhasorRef() == BraviBexPhasor.RefType.Ib4)
                {
                    errType = BraviBexGlobal.ErrorType.GENERATOR_I4;
                }
                // As in InfiniteBusBal, Eab2 is not tested, so only Eab3 and Eab4 can produce a
                // voltage code here.
                if (phasorController.GetPhasorInput(BraviBexPhasor.PhasorInput.Eab3) == BraviBexPhasor.OnOffEnumPhasor.On || phasorController.GetPhasorRef() == BraviBexPhasor.RefType.Eab3)
                {
                    errType = BraviBexGlobal.ErrorType.GENERATOR_E3;
                }
                // GENERATOR_E4 outranks every other code in this branch because this test runs
                // last.
                if (phasorController.GetPhasorInput(BraviBexPhasor.PhasorInput.Eab4) == BraviBexPhasor.OnOffEnumPhasor.On || phasorController.GetPhasorRef() == BraviBexPhasor.RefType.Eab4)
                {
                    errType = BraviBexGlobal.ErrorType.GENERATOR_E4;
                }
            }
            else if (generatorController.GetGeneratorCtrlType() == BraviBexGeneratorCtrl.FunctionType.GenParalleling)
            {
                // GenParalleling tests the same five channels as Generator, in the same order. Its
                // code precedence is therefore the same too.
                if (phasorController.GetPhasorInput(BraviBexPhasor.PhasorInput.Ia3) == BraviBexPhasor.OnOffEnumPhasor.On || phasorController.GetPhasorRef() == BraviBexPhasor.RefType.Ia3)
                {
                    errType = BraviBexGlobal.ErrorType.GENERATOR_I3;
                }
                if (phasorController.GetPhasorInput(BraviBexPhasor.PhasorInput.Ib4) == BraviBexPhasor.OnOffEnumPhasor.On || phasorController.GetPhasorRef() == BraviBexPhasor.RefType.Ib4)
                {
                    errType = BraviBexGlobal.ErrorType.GENERATOR_I4;
                }
                // Eab2 is tested here as in Generator mode, unlike the infinite-bus modes.
                if (phasorController.GetPhasorInput(BraviBexPhasor.PhasorInput.Eab2) == BraviBexPhasor.OnOffEnumPhasor.On || phasorController.GetPhasorRef() == BraviBexPhasor.RefType.Eab2)
                {
                    errType = BraviBexGlobal.ErrorType.GENERATOR_E2;
                }
                if (phasorController.GetPhasorInput(BraviBexPhasor.PhasorInput.Eab3) == BraviBexPhasor.OnOffEnumPhasor.On || phasorController.GetPhasorRef() == BraviBexPhasor.RefType.Eab3)
                {
                    errType = BraviBexGlobal.ErrorType.GENERATOR_E3;
                }
                if (phasorController.GetPhasorInput(BraviBexPhasor.PhasorInput.Eab4) == BraviBexPhasor.OnOffEnumPhasor.On || phasorController.GetPhasorRef() == BraviBexPhasor.RefType.Eab4)
                {
                    // As in every branch, the last matching channel decides the code.
                    errType = BraviBexGlobal.ErrorType.GENERATOR_E4;
                }
            }
            // microgrid
            else if (generatorController.GetGeneratorCtrlType() == BraviBexGeneratorCtrl.FunctionType.Microgrid)
            {
                // Microgrid tests seven channels: Ia1, Ia2, Ib4 and Eab1 to Eab4. It is the only
                // generator mode that tests Ia1, Ia2 and Eab1, and the only one that does not test
                // Ia3. An Ia3 input or reference therefore passes in this mode.
                if (phasorController.GetPhasorInput(BraviBexPhasor.PhasorInput.Ia1) == BraviBexPhasor.OnOffEnumPhasor.On || phasorController.GetPhasorRef() == BraviBexPhasor.RefType.Ia1)
                {
                    // GENERATOR_I1 is the lowest-precedence microgrid code; any other microgrid
                    // match found later replaces it.
                    errType = BraviBexGlobal.ErrorType.GENERATOR_I1;
                }
                if (phasorController.GetPhasorInput(BraviBexPhasor.PhasorInput.Ia2) == BraviBexPhasor.OnOffEnumPhasor.On || phasorController.GetPhasorRef() == BraviBexPhasor.RefType.Ia2)
                {
                    errType = BraviBexGlobal.ErrorType.GENERATOR_I2;
                }
                // Ib4 comes after Ia1 and Ia2, so it replaces GENERATOR_I1 or GENERATOR_I2 when
                // several currents are flagged.
                if (phasorController.GetPhasorInput(BraviBexPhasor.PhasorInput.Ib4) == BraviBexPhasor.OnOffEnumPhasor.On || phasorController.GetPhasorRef() == BraviBexPhasor.RefType.Ib4)
                {
                    errType = BraviBexGlobal.ErrorType.GENERATOR_I4;
                }
                // Voltage tests follow all current tests, so any flagged Eab channel outranks a
                // flagged current. For example, Ia2 On and Eab1 as the reference gives
                // GENERATOR_E1.
                if (phasorController.GetPhasorInput(BraviBexPhasor.PhasorInput.Eab1) == BraviBexPhasor.OnOffEnumPhasor.On || phasorController.GetPhasorRef() == BraviBexPhasor.RefType.Eab1)
                {
                    errType = BraviBexGlobal.ErrorType.GENERATOR_E1;
                }
                if (phasorController.GetPhasorInput(BraviBexPhasor.PhasorInput.Eab2) == BraviBexPhasor.OnOffEnumPhasor.On || phasorController.GetPhasorRef() == BraviBexPhasor.RefType.Eab2)
                {
                    errType = BraviBexGlobal.ErrorType.GENERATOR_E2;
                }
                if (phasorController.GetPhasorInput(BraviBexPhasor.PhasorInput.Eab3) == BraviBexPhasor.OnOffEnumPhasor.On || phasorController.GetPhasorRef() == BraviBexPhasor.RefType.Eab3)
                {
                    errType = BraviBexGlobal.ErrorType.GENERATOR_E3;
                }
                if (phasorController.GetPhasorInput(BraviBexPhasor.PhasorInput.Eab4) == BraviBexPhasor.OnOffEnumPhasor.On || phasorController.GetPhasorRef() == BraviBexPhasor.RefType.Eab4)
                {
                    // Eab4 comes last and overrides any earlier microgrid code when it matches.
                    errType = BraviBexGlobal.ErrorType.GENERATOR_E4;
                }
            }

            // NO_ERROR comes back in two cases: the mode matches none of the five branches, or
            // none of the tested channels is On or set as the reference. GetGeneratorCtrlType is
            // read again for each else-if until one branch matches.
            return errType;
        }

        /// <summary>
        /// Validate the phasor input in PwmRectifier.
        /// </summary>
        /// <returns>Error code.</returns>
        private BraviBexGlobal.ErrorType ValidatePhasorInputForPwmRectifier()
        {
            // no error
            BraviBexGlobal.ErrorType errType = BraviBexGlobal.ErrorType.NO_ERROR;

            // The phasor inputs and reference must not be connected to any input of the PwmRectifier
            if (pwmRectifierController.GetPwmRectifierType() == BraviBexPwmRectifier.FunctionType.ThreePhasePWMRectifier)
            {
                // All eight channels are tested for ThreePhasePWMRectifier: Ia1, Ia2, Ia3 and Ib4,
                // then Eab1 to Eab4. Each condition follows the same input-On-or-reference rule as
                // the generator checks.
                if (phasorController.GetPhasorInput(BraviBexPhasor.PhasorInput.Ia1) == BraviBexPhasor.OnOffEnumPhasor.On || phasorController.GetPhasorRef() == BraviBexPhasor.RefType.Ia1)
                {
                    // Like the generator checks, codes are overwritten, so the last matching
                    // channel in this list is what the method returns.
                    errType = BraviBexGlobal.ErrorType.PWMRECT_I1;
                }
                if (phasorController.GetPhasorInput(BraviBexPhasor.PhasorInput.Ia2) == BraviBexPhasor.OnOffEnumPhasor.On || phasorController.GetPhasorRef() == BraviBexPhasor.RefType.Ia2)
                {
                    errType = BraviBexGlobal.ErrorType.PWMRECT_I2;
                }
                if (phasorController.GetPhasorInput(BraviBexPhasor.PhasorInput.Ia3) == BraviBexPhasor.OnOffEnumPhasor.On || phasorController.GetPhasorRef() == BraviBexPhasor.RefType.Ia3)
                {
                    errType = BraviBexGlobal.ErrorType.PWMRECT_I3;
                }
                // Ib4 sits between Ia3 and Eab1, so all currents are tested before any voltage,
                // and a voltage match outranks a current match.
                if (phasorController.GetPhasorInput(BraviBexPhasor.PhasorInput.Ib4) == BraviBexPhasor.OnOffEnumPhasor.On || phasorController.GetPhasorRef() == BraviBexPhasor.RefType.Ib4)
                {
                    errType = BraviBexGlobal.ErrorType.PWMRECT_I4;
                }
                // For example, Ia1 On and Eab1 as the reference returns PWMRECT_E1.
                if (phasorController.GetPhasorInput(BraviBexPhasor.PhasorInput.Eab1) == BraviBexPhasor.OnOffEnumPhasor.On || phasorController.GetPhasorRef() == BraviBexPhasor.RefType.Eab1)
                {
                    errType = BraviBexGlobal.ErrorType.PWMRECT_E1;
                }
                if (phasorController.GetPhasorInput(BraviBexPhasor.PhasorInput.Eab2) == BraviBexPhasor.OnOffEnumPhasor.On || phasorController.GetPhasorRef() == BraviBexPhasor.RefType.Eab2)
                {
                    errType = BraviBexGlobal.ErrorType.PWMRECT_E2;
                }
                if (phasorController.GetPhasorInput(BraviBexPhasor.PhasorInput.Eab3) == BraviBexPhasor.OnOffEnumPhasor.On || phasorController.GetPhasorRef() == BraviBexPhasor.RefType.Eab3)
                {
                    errType = BraviBexGlobal.ErrorType.PWMRECT_E3;
                }
                // Eab4 comes last, so PWMRECT_E4 wins whenever it matches.
                if (phasorController.GetPhasorInput(BraviBexPhasor.PhasorInput.Eab4) == BraviBexPhasor.OnOffEnumPhasor.On || phasorController.GetPhasorRef() == BraviBexPhasor.RefType.Eab4)
                {
                    errType = BraviBexGlobal.ErrorType.PWMRECT_E4;
                }
            }
            else if (pwmRectifierController.GetPwmRectifierType() == BraviBexPwmRectifier.FunctionType.PWMWithBuckBoost)
            {
                // PWMWithBuckBoost tests the same eight channels, in the same order and with the
                // same codes, as ThreePhasePWMRectifier. Both types therefore give identical
                // results.
                if (phasorController.GetPhasorInput(BraviBexPhasor.PhasorInput.Ia1) == BraviBexPhasor.OnOffEnumPhasor.On || phasorController.GetPhasorRef() == BraviBexPhasor.RefType.Ia1)
                {
                    errType = BraviBexGlobal.ErrorType.PWMRECT_I1;
                }
                if (phasorController.GetPhasorInput(BraviBexPhasor.PhasorInput.Ia2) == BraviBexPhasor.OnOffEnumPhasor.On || phasorController.GetPhasorRef() == BraviBexPhasor.RefType.Ia2)
                {
                    errType = BraviBexGlobal.ErrorType.PWMRECT_I2;
                }
                if (phasorController.GetPhasorInput(BraviBexPhasor.PhasorInput.Ia3) == BraviBexPhasor.OnOffEnumPhasor.On || phasorController.GetPhasorRef() == BraviBexPhasor.RefType.Ia3)
                {
                    errType = BraviBexGlobal.ErrorType.PWMRECT_I3;
                }
                // Same Ib4 test as the three-phase branch.
                if (phasorController.GetPhasorInput(BraviBexPhasor.PhasorInput.Ib4) == BraviBexPhasor.OnOffEnumPhasor.On || phasorController.GetPhasorRef() == BraviBexPhasor.RefType.Ib4)
                {
                    errType = BraviBexGlobal.ErrorType.PWMRECT_I4;
                }
                if (phasorController.GetPhasorInput(BraviBexPhasor.PhasorInput.Eab1) == BraviBexPhasor.OnOffEnumPhasor.On || phasorController.GetPhasorRef() == BraviBexPhasor.RefType.Eab1)
                {
                    errType = BraviBexGlobal.ErrorType.PWMRECT_E1;
                }
                if (phasorController.GetPhasorInput(BraviBexPhasor.PhasorInput.Eab2) == BraviBexPhasor.OnOffEnumPhasor.On || phasorController.GetPhasorRef() == BraviBexPhasor.RefType.Eab2)
                {
                    errType = BraviBexGlobal.ErrorType.PWMRECT_E2;
                }
                if (phasorController.GetPhasorInput(BraviBexPhasor.PhasorInput.Eab3) == BraviBexPhasor.OnOffEnumPhasor.On || phasorController.GetPhasorRef() == BraviBexPhasor.RefType.Eab3)
                {
                    errType = BraviBexGlobal.ErrorType.PWMRECT_E3;
                }
                // Eab4 again decides the final code whenever it matches.
                if (phasorController.GetPhasorInput(BraviBexPhasor.PhasorInput.Eab4) == BraviBexPhasor.OnOffEnumPhasor.On || phasorController.GetPhasorRef() == BraviBexPhasor.RefType.Eab4)
                {
                    errType = BraviBexGlobal.ErrorType.PWMRECT_E4;
                }
            }
            else if (pwmRectifierController.GetPwmRectifierType() == BraviBexPwmRectifier.FunctionType.TypeThreePhaseGridTiedSolarInverter)
            {
                // TypeThreePhaseGridTiedSolarInverter also repeats the same eight tests and codes,
                // so the three rectifier types are indistinguishable to this check.
                if (phasorController.GetPhasorInput(BraviBexPhasor.PhasorInput.Ia1) == BraviBexPhasor.OnOffEnumPhasor.On || phasorController.GetPhasorRef() == BraviBexPhasor.RefType.Ia1)
                {
                    errType = BraviBexGlobal.ErrorType.PWMRECT_I1;
                }
                if (phasorController.GetPhasorInput(BraviBexPhasor.PhasorInput.Ia2) == BraviBexPhasor.OnOffEnumPhasor.On || phasorController.GetPhasorRef() == BraviBexPhasor.RefType.Ia2)
                {
                    errType = BraviBexGlobal.ErrorType.PWMRECT_I2;
                }
                if (phasorController.GetPhasorInput(BraviBexPhasor.PhasorInput.Ia3) == BraviBexPhasor.OnOffEnumPhasor.On || phasorController.GetPhasorRef() == BraviBexPhasor.RefType.Ia3)
                {
                    errType = BraviBexGlobal.ErrorType.PWMRECT_I3;
                }
                // Same Ib4 test, placed between the currents and the voltages as above.
                if (phasorController.GetPhasorInput(BraviBexPhasor.PhasorInput.Ib4) == BraviBexPhasor.OnOffEnumPhasor.On || phasorController.GetPhasorRef() == BraviBexPhasor.RefType.Ib4)
                {
                    errType = BraviBexGlobal.ErrorType.PWMRECT_I4;
                }
                if (phasorController.GetPhasorInput(BraviBexPhasor.PhasorInput.Eab1) == BraviBexPhasor.OnOffEnumPhasor.On || phasorController.GetPhasorRef() == BraviBexPhasor.RefType.Eab1)
                {
                    errType = BraviBexGlobal.ErrorType.PWMRECT_E1;
                }
                if (phasorController.GetPhasorInput(BraviBexPhasor.PhasorInput.Eab2) == BraviBexPhasor.OnOffEnumPhasor.On || phasorController.GetPhasorRef() == BraviBexPhasor.RefType.Eab2)
                {
                    errType = BraviBexGlobal.ErrorType.PWMRECT_E2;
                }
                if (phasorController.GetPhasorInput(BraviBexPhasor.PhasorInput.Eab3) == BraviBexPhasor.OnOffEnumPhasor.On || phasorController.GetPhasorRef() == BraviBexPhasor.RefType.Eab3)
                {
                    errType = BraviBexGlobal.ErrorType.PWMRECT_E3;
                }
                // Last test of the branch; a match here overrides all earlier rectifier codes.
                if (phasorController.GetPhasorInput(BraviBexPhasor.PhasorInput.Eab4) == BraviBexPhasor.OnOffEnumPhasor.On || phasorController.GetPhasorRef() == BraviBexPhasor.RefType.Eab4)
                {
                    errType = BraviBexGlobal.ErrorType.PWMRECT_E4;
                }
            }

            // A rectifier type matching none of the three branches skips every test, and the
            // method returns NO_ERROR without reading the phasor controller.
            return errType;
        }

        /// <summary>
        /// Validate the phasor input in StatCom.
        /// </summary>
        /// <returns>Error code.</returns>
        private BraviBexGlobal.ErrorType ValidatePhasorInputForStatCom()
        {
            // no error
            BraviBexGlobal.ErrorType errType = BraviBexGlobal.ErrorType.NO_ERROR;

            // The phasor inputs and reference must not be connected to any input of the StatCom
            if (statComController.GetStatComType() == BraviBexStatCom.FunctionType.StatCom)
            {
                // Only the StatCom function type is checked. It tests all eight channels in the
                // same order as the rectifier, currents first and then voltages, with STATCOM
                // codes.
                if (phasorController.GetPhasorInput(BraviBexPhasor.PhasorInput.Ia1) == BraviBexPhasor.OnOffEnumPhasor.On || phasorController.GetPhasorRef() == BraviBexPhasor.RefType.Ia1)
                {
                    // Later matches replace this code, so STATCOM_I1 is returned only when Ia1 is
                    // the sole flagged channel.
                    errType = BraviBexGlobal.ErrorType.STATCOM_I1;
                }
                if (phasorController.GetPhasorInput(BraviBexPhasor.PhasorInput.Ia2) == BraviBexPhasor.OnOffEnumPhasor.On || phasorController.GetPhasorRef() == BraviBexPhasor.RefType.Ia2)
                {
                    errType = BraviBexGlobal.ErrorType.STATCOM_I2;
                }
                if (phasorController.GetPhasorInput(BraviBexPhasor.PhasorInput.Ia3) == BraviBexPhasor.OnOffEnumPhasor.On || phasorController.GetPhasorRef() == BraviBexPhasor.RefType.Ia3)
                {
                    errType = BraviBexGlobal.ErrorType.STATCOM_I3;
                }
                // Ib4 precedes the voltage tests, so STATCOM_I4 is kept only if no Eab channel
                // matches.
                if (phasorController.GetPhasorInput(BraviBexPhasor.PhasorInput.Ib4) == BraviBexPhasor.OnOffEnumPhasor.On || phasorController.GetPhasorRef() == BraviBexPhasor.RefType.Ib4)
                {
                    errType = BraviBexGlobal.ErrorType.STATCOM_I4;
                }
                // Any voltage match from here on replaces a current code found above.
                if (phasorController.GetPhasorInput(BraviBexPhasor.PhasorInput.Eab1) == BraviBexPhasor.OnOffEnumPhasor.On || phasorController.GetPhasorRef() == BraviBexPhasor.RefType.Eab1)
                {
                    errType = BraviBexGlobal.ErrorType.STATCOM_E1;
                }
                if (phasorController.GetPhasorInput(BraviBexPhasor.PhasorInput.Eab2) == BraviBexPhasor.OnOffEnumPhasor.On || phasorController.GetPhasorRef() == BraviBexPhasor.RefType.Eab2)
                {
                    errType = BraviBexGlobal.ErrorType.STATCOM_E2;
                }
                if (phasorController.GetPhasorInput(BraviBexPhasor.PhasorInput.Eab3) == BraviBexPhasor.OnOffEnumPhasor.On || phasorController.GetPhasorRef() == BraviBexPhasor.RefType.Eab3)
                {
                    errType = BraviBexGlobal.ErrorType.STATCOM_E3;
                }
                // STATCOM_E4 is returned whenever Eab4 is On or is the reference, regardless of
                // other matches.
                if (phasorController.GetPhasorInput(BraviBexPhasor.PhasorInput.Eab4) == BraviBexPhasor.OnOffEnumPhasor.On || phasorController.GetPhasorRef() == BraviBexPhasor.RefType.Eab4)
                {
                    errType = BraviBexGlobal.ErrorType.STATCOM_E4;
                }
            }

            // If the StatCom controller reports any other type, no phasor state is read and
            // NO_ERROR is returned.
            return errType;
        }

        /// <summary>
        /// Validate the phasor input in Synchroscope.
        /// </summary>
        /// <returns>Error code.</returns>
        private BraviBexGlobal.ErrorType ValidatePhasorInputForSynchroscope()
        {
            // no error
            BraviBexGlobal.ErrorType errType = BraviBexGlobal.ErrorType.NO_ERROR;

            // The phasor inputs and reference must not be connected to any input of the
            // synhcroscope
            if (phasorController.GetPhasorInput(BraviBexPhasor.PhasorInput.Eab3) == BraviBexPhasor.OnOffEnumPhasor.On || phasorController.GetPhasorRef() == BraviBexPhasor.RefType.Eab3)
            {
                // Eab3 and Eab4 are tested for every synchroscope type, before the type is read.
                // The rule is the same: the input is On or the channel is the reference.
                errType = BraviBexGlobal.ErrorType.SYNC_E3;
            }
            if (phasorController.GetPhasorInput(BraviBexPhasor.PhasorInput.Eab4) == BraviBexPhasor.OnOffEnumPhasor.On || phasorController.GetPhasorRef() == BraviBexPhasor.RefType.Eab4)
            {
                // Without a later match, SYNC_E4 outranks SYNC_E3 because it is assigned second.
                errType = BraviBexGlobal.ErrorType.SYNC_E4;
            }

            // PowerMeasurement adds tests for Eab2, Ia3 and Ib4. Because these run after the
            // shared tests, their codes replace SYNC_E3 and SYNC_E4. For example, Eab4 On with Ib4
            // as the reference returns SYNC_I4.
            if (synchroscopeController.GetSynchroscopeType() == BraviBexSynchroscope.FunctionType.PowerMeasurement)
            {
                if (phasorController.GetPhasorInput(BraviBexPhasor.PhasorInput.Eab2) == BraviBexPhasor.OnOffEnumPhasor.On || phasorController.GetPhasorRef() == BraviBexPhasor.RefType.Eab2)
                {
                    errType = BraviBexGlobal.ErrorType.SYNC_E2;
                }
                if (phasorController.GetPhasorInput(BraviBexPhasor.PhasorInput.Ia3) == BraviBexPhasor.OnOffEnumPhasor.On || phasorController.GetPhasorRef() == BraviBexPhasor.RefType.Ia3)
                {
                    // In this type, a current code can replace a voltage code found earlier,
                    // unlike the other controllers, where voltages are tested last.
                    errType = BraviBexGlobal.ErrorType.SYNC_I3;
                }
                if (phasorController.GetPhasorInput(BraviBexPhasor.PhasorInput.Ib4) == BraviBexPhasor.OnOffEnumPhasor.On || phasorController.GetPhasorRef() == BraviBexPhasor.RefType.Ib4)
                {
                    errType = BraviBexGlobal.ErrorType.SYNC_I4;
                }
            }

            // Types other than PowerMeasurement can only yield NO_ERROR, SYNC_E3 or SYNC_E4.
            return errType;
        }

        /// <summary>
        /// Validate the phasor input in Home Energy.
        /// </summary>
        /// <returns>Error code.</returns>
        private BraviBexGlobal.ErrorType ValidatePhasorInputForHomeEnergy()
        {
            // no error
            BraviBexGlobal.ErrorType errType = BraviBexGlobal.ErrorType.NO_ERROR;

            // The phasor inputs and reference must not be connected to any input of the
            // Home Energy
            if (homeEnergyController.GetHomeEnergyType() == BraviBexHomeEnergy.FunctionType.SolarWindPowerInverterHF)
            {
                // SolarWindPowerInverterHF tests Eab2, Ia2 and Ia3 before the shared tests below.
                if (phasorController.GetPhasorInput(BraviBexPhasor.PhasorInput.Eab2) == BraviBexPhasor.OnOffEnumPhasor.On || phasorController.GetPhasorRef() == BraviBexPhasor.RefType.Eab2)
                {
                    errType = BraviBexGlobal.ErrorType.HOME_E2;
                }
                if (phasorController.GetPhasorInput(BraviBexPhasor.PhasorInput.Ia2) == BraviBexPhasor.OnOffEnumPhasor.On || phasorController.GetPhasorRef() == BraviBexPhasor.RefType.Ia2)
                {
                    errType = BraviBexGlobal.ErrorType.HOME_I2;
                }
                if (phasorController.GetPhasorInput(BraviBexPhasor.PhasorInput.Ia3) == BraviBexPhasor.OnOffEnumPhasor.On || phasorController.GetPhasorRef() == BraviBexPhasor.RefType.Ia3)
                {
                    errType = BraviBexGlobal.ErrorType.HOME_I3;
                }
            }

            // This is a separate if rather than an else-if, so the type is read again. For one
            // type value, at most one of these two blocks can match.
            if (homeEnergyController.GetHomeEnergyType() == BraviBexHomeEnergy.FunctionType.SolarPowerInverterLF)
            {
                // SolarPowerInverterLF tests Ia2 and Ia3 but not Eab2. An Eab2 input or reference
                // therefore passes for this type.
                if (phasorController.GetPhasorInput(BraviBexPhasor.PhasorInput.Ia2) == BraviBexPhasor.OnOffEnumPhasor.On || phasorController.GetPhasorRef() == BraviBexPhasor.RefType.Ia2)
                {
                    errType = BraviBexGlobal.ErrorType.HOME_I2;
                }
                if (phasorController.GetPhasorInput(BraviBexPhasor.PhasorInput.Ia3) == BraviBexPhasor.OnOffEnumPhasor.On || phasorController.GetPhasorRef() == BraviBexPhasor.RefType.Ia3)
                {
                    errType = BraviBexGlobal.ErrorType.HOME_I3;
                }
            }

            // Ib4, Eab3 and Eab4 are tested for every home energy type and run last, so their
            // codes replace any type-specific one. For example, HF type with Ia2 On and Eab3 as
            // the reference returns HOME_E3.
            if (phasorController.GetPhasorInput(BraviBexPhasor.PhasorInput.Ib4) == BraviBexPhasor.OnOffEnumPhasor.On || phasorController.GetPhasorRef() == BraviBexPhasor.RefType.Ib4)
            {
                errType = BraviBexGlobal.ErrorType.HOME_I4;
            }
            if (phasorController.GetPhasorInput(BraviBexPhasor.PhasorInput.Eab3) == BraviBexPhasor.OnOffEnumPhasor.On || phasorController.GetPhasorRef() == BraviBexPhasor.RefType.Eab3)
            {
                errType = BraviBexGlobal.ErrorType.HOME_E3;
            }
            // HOME_E4 takes precedence over every other home energy code.
            if (phasorController.GetPhasorInput(BraviBexPhasor.PhasorInput.Eab4) == BraviBexPhasor.OnOffEnumPhasor.On || phasorController.GetPhasorRef() == BraviBexPhasor.RefType.Eab4)
            {
                errType = BraviBexGlobal.ErrorType.HOME_E4;
            }

            // For types other than HF and LF, only the three shared tests apply. NO_ERROR means
            // none of them matched.
            return errType;
        }

        /// <summary>
        /// Validate the phasor input in DFIG.
        /// </summary>
        /// <returns>Error code.</returns>
        private BraviBexGlobal.ErrorType ValidatePhasorInputForDfig()
        {
            // no error
            BraviBexGlobal.ErrorType errType = BraviBexGlobal.ErrorType.NO_ERROR;

            // The phasor inputs and reference must not be connected to any input of the
            // DFIG
            if (dfigController.GetDfigType() == BraviBexDfig.FunctionType.DfigSingleConverter)
            {
                // DfigSingleConverter tests Ia3, Ib4 and Eab4, so DFIG_E4 outranks DFIG_I4, which
                // in turn outranks DFIG_I3.
                if (phasorController.GetPhasorInput(BraviBexPhasor.PhasorInput.Ia3) == BraviBexPhasor.OnOffEnumPhasor.On || phasorController.GetPhasorRef() == BraviBexPhasor.RefType.Ia3)
                {
                    errType = BraviBexGlobal.ErrorType.DFIG_I3;
                }
                if (phasorController.GetPhasorInput(BraviBexPhasor.PhasorInput.Ib4) == BraviBexPhasor.OnOffEnumPhasor.On || phasorController.GetPhasorRef() == BraviBexPhasor.RefType.Ib4)
                {
                    errType = BraviBexGlobal.ErrorType.DFIG_I4;
                }
                // A match on Eab4 replaces any current code found above.
                if (phasorController.GetPhasorInput(BraviBexPhasor.PhasorInput.Eab4) == BraviBexPhasor.OnOffEnumPhasor.On || phasorController.GetPhasorRef() == BraviBexPhasor.RefType.Eab4)
                {
                    errType = BraviBexGlobal.ErrorType.DFIG_E4;
                }
            }
            else if (dfigController.GetDfigType() == BraviBexDfig.FunctionType.DfigDualConverter)
            {
                // DfigDualConverter repeats the same three tests and codes, so both DFIG types
                // give identical results.
                if (phasorController.GetPhasorInput(BraviBexPhasor.PhasorInput.Ia3) == BraviBexPhasor.OnOffEnumPhasor.On || phasorController.GetPhasorRef() == BraviBexPhasor.RefType.Ia3)
                {
                    errType = BraviBexGlobal.ErrorType.DFIG_I3;
                }
                if (phasorController.GetPhasorInput(BraviBexPhasor.PhasorInput.Ib4) == BraviBexPhasor.OnOffEnumPhasor.On || phasorController.GetPhasorRef() == BraviBexPhasor.RefType.Ib4)
                {
                    errType = BraviBexGlobal.ErrorType.DFIG_I4;
                }
                if (phasorController.GetPhasorInput(BraviBexPhasor.PhasorInput.Eab4) == BraviBexPhasor.OnOffEnumPhasor.On || phasorController.GetPhasorRef() == BraviBexPhasor.RefType.Eab4)
                {
                    errType = BraviBexGlobal.ErrorType.DFIG_E4;
                }
            }

            // Any other DFIG type, or no matching channel, returns NO_ERROR.
            return errType;
        }

    }

}
