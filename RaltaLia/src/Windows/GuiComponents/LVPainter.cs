using System.Windows.Forms;

namespace RaltaLia.Windows.GuiComponents
{
    /// <summary>
    /// Represents the method that will handle a paint action.
    /// </summary>
    /// <param name="e">the PaintEventArgs sent to the Painter</param>
    internal delegate void Painter(PaintEventArgs e);
}
