/*
 * Implicit values follow declaration order: MouseDown is 0, MouseUp is 1, DoubleClick is 2.
 */
namespace RaltaLia.Windows.GuiComponents
{
    internal enum MouseEvent { MouseDown, MouseUp, DoubleClick };
}
