/*
 * Implicit values follow declaration order: Right is 0, Left is 1, Middle is 2.
 */
namespace RaltaLia.Windows.GuiComponents
{
    internal enum MouseButton { Right, Left, Middle};    
}
