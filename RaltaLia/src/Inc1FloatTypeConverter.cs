/*
 * Lets a property grid change a float property with the mouse wheel. Each unit of delta moves the
 * value by 1, or by 0.1 while ctrl is held, and the sum is rounded to whole units or to tenths. A
 * result outside a non-zero Up/Bottom range wraps to the opposite bound, and the value is written
 * only if it changed.
 */
namespace RaltaLia
{
    using System;
    using System.Drawing.Design;
    using System.Windows.Forms;
    using System.ComponentModel;


	class Inc1FloatTypeConverter : LVFloatTypeConverter, IPropertyEventReceiver
	{
        protected float step = 1f;
		protected float fineStep = 0.1f;
		public Inc1FloatTypeConverter()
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
                // Rounding also snaps values that lie between steps: 2.3 plus one step gives 3.3,
                // which rounds to 3. Math.Round sends halves to the even number, so 1.5 plus 1
                // gives 2.
                if (ctrl)
                    val = (float)System.Math.Round((float)descriptor.GetValue(spec) + (delta * fineStep), 1);
                else
                    val = (float)System.Math.Round((float)descriptor.GetValue(spec) + (delta * step), 0);
                // Wrapping is skipped only when both bounds are zero. Bottom 0 with Up 10 is still
                // a range.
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
