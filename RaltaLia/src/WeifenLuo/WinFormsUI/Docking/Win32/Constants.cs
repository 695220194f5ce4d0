/*
 * Win32 constants: SB_* choose the scroll bar a call targets; GWL_* index window styles for
 * GetWindowLong.
 */
namespace WeifenLuo.WinFormsUI.Docking.Win32
{
    internal enum ScrollBars : uint
    {
        SB_HORZ = 0,
        SB_VERT = 1,
        SB_CTL = 2,
        SB_BOTH = 3
    }

    internal enum GetWindowLongIndex
    {
        GWL_STYLE = -16,
        GWL_EXSTYLE = -20
    }
}
