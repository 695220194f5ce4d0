/*
 * Lets a property grid change a float property with the mouse wheel, in steps of 0.05, or 0.01
 * while ctrl is held. The sum is rounded to two or three decimals to remove float drift. A result
 * outside a non-zero Up/Bottom range wraps to the opposite bound, and the value is written only if
 * it changed.
 */
namespace RaltaLia
{
    using System;
    using System.Drawing.Design;
    using System.Windows.Forms;
    using System.ComponentModel;

	class Inc5CentiFloatTypeConverter : LVFloatTypeConverter, IPropertyEventReceiver
	{
        protected float step = 0.05f;
        protected float fineStep = 0.01f;

		public Inc5CentiFloatTypeConverter()
		{
		}
        /// <summary>
        /// Executed By Mouse Wheel Event of PropertyGrid
        /// </summary>
        public void MouseWheel(int delta, int x, int y, PropertyDescriptor descriptor, PropertySpec spec, bool ctrl)
        {
            if (spec.Up != null && spec.Bottom != null)
            {
                float val;
                // Coarse: 1.23 plus one step gives 1.28. Fine: 1.23 plus one step gives 1.24.
                // Rounding keeps repeated steps from building up float error.
                if (ctrl)
                    val = (float)System.Math.Round((float)descriptor.GetValue(spec) + (delta * fineStep), 3);
                else
                    val = (float)System.Math.Round((float)descriptor.GetValue(spec) + (delta * step), 2);
                // Both bounds zero means there is no range. Otherwise, with Bottom 0 and Up 2, a
                // value of 2 plus one coarse step gives 2.05, which wraps to 0.
                if ((float)spec.Up != 0 || (float)spec.Bottom != 0)
                {
                    if (val > (float)spec.Up)
                        val = (float)spec.Bottom;
                    if (val < (float)spec.Bottom)
                        val = (float)spec.Up;
                }
                if (val != (float)descriptor.GetValue(spec))
                    descriptor.SetValue(spec, val);
            }
        }

	}
}
