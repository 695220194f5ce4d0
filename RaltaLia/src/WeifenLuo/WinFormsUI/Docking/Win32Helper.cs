/*
 * Small Win32 helpers: finding the control under a screen point, and packing two ints into one
 * value.
 */
using System.Drawing;
using System.Windows.Forms;

namespace WeifenLuo.WinFormsUI.Docking
{
    internal static class Win32Helper
    {
        public static Control ControlAtPoint(Point pt)
        {
            return Control.FromChildHandle(NativeMethods.WindowFromPoint(pt));
        }

        /// <summary>
        /// Shifts high into the upper 16 bits and adds low, so low=5, high=2 gives 0x20005.
        /// </summary>
        public static uint MakeLong(int low, int high)
        {
            return (uint)((high << 16) + low);
        }
    }
}
