/*
 * Lets a property grid change an integer property by 1 per mouse-wheel step. MouseWheel adds delta
 * to the current value. When the Up/Bottom range is not 0 to 0, the result wraps around that
 * range, and the value is written back only if it changed.
 */
namespace RaltaLia
{
    using System.Drawing.Design;
    using System.Windows.Forms;
    using System.ComponentModel;

	class IncIntTypeConverter : LVIntTypeConverter, IPropertyEventReceiver
	{
        protected int step = 1;

		public IncIntTypeConverter()
		{
		}
        /// <summary>
        /// Executed By Mouse Wheel Event of PropertyGrid
        /// </summary>
        public void MouseWheel(int delta, int x, int y, PropertyDescriptor descriptor, PropertySpec spec, bool ctrl)
        {
            if (spec.Up != null && spec.Bottom != null)
            {
                int val = (int)descriptor.GetValue(spec) + (delta * step);
                if ((int)spec.Up != 0 || (int)spec.Bottom != 0)
                {
                    // Wraps rather than clamps. With Bottom 1, Up 10, value 1 and delta -1, the
                    // sum 0 is below Bottom and becomes 10.
                    if (val > (int)spec.Up)
                        val = (int)spec.Bottom;
                    if (val < (int)spec.Bottom)
                        val = (int)spec.Up;
                }
                if (val != (int)descriptor.GetValue(spec))
                    descriptor.SetValue(spec, val);
            }
        }
	}
}
