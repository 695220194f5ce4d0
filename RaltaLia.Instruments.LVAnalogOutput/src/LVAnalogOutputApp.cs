/*
 * Two subclasses of LVAnalogOutput pass the form and number to the base constructor, and each
 * hides GetApp with a version that casts the base lookup for analogOutputType to its own type.
 */
using System.Windows.Forms;

using RaltaLia.Acq;
using RaltaLia.Windows.Forms;
using RaltaLia.Localization;

namespace RaltaLia.Instruments.LVAnalogOutput
{
    public class LVAnalogOutput1 : LVAnalogOutput
    {
        public LVAnalogOutput1(LVAnalogOutputModuleForm form, int no)
            : base(form, no)
        { }
        public static new LVAnalogOutput1 GetApp()
        {
            // The explicit cast throws InvalidCastException if the instance found is of another
            // type, while a null result passes through unchanged.
            return (LVAnalogOutput1)GetApp(analogOutputType);
        }
    }

    public class LVAnalogOutput2 : LVAnalogOutput
    {
        public LVAnalogOutput2(LVAnalogOutputModuleForm form, int no)
            : base(form, no)
        { }

        public static new LVAnalogOutput2 GetApp()
        {
            return (LVAnalogOutput2)GetApp(analogOutputType);
        }
    }
}
