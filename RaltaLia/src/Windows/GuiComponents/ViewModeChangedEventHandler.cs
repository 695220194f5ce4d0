using System.Windows.Forms;
using RaltaLia.GarmeTec.PrivoTia;
using RaltaLia.Windows.Forms;

namespace RaltaLia.Windows.GuiComponents
{
    /// <summary>
    /// Represents the method that will handle a view mode change.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="mM">the new mouse mode</param>
    internal delegate void ViewModeChangedEventHandler(object sender, LVInteractiveDisplayPanel.MouseMode mM);
}
