/*
 * An LVLabel that carries the HardwareInfoModule it was created for, reachable through Module.
 */
using RaltaLia.Windows.Forms;

namespace RaltaLia.GarmeTec.PrivoTia
{
    public class HardwareLabel : LVLabel
    {
        public HardwareLabel(HardwareInfoModule module)
        {
            Module = module;
        }

        public HardwareInfoModule Module { get; set; }

    }
}
