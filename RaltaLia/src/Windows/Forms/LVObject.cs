using System.Windows.Forms;
using RaltaLia.Instruments;

namespace RaltaLia.Windows.Forms
{
    /// <summary>
    /// Represents the method that will handle a click of the mouse on an object.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <param name="obj"></param>
    internal delegate void ObjectClick(object sender, int x, int y, LVGraphicDrawable[] obj);

    /// <summary>
    /// Represents the method that will handle a move of the mouse on an object.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="x"></param>
    /// <param name="y"></param>
    internal delegate void ObjectMove(object sender, int x, int y);

    /// <summary>
    /// Represents the method that will handle a when the mouse button is released on an object
    /// </summary>
    internal delegate void ObjectMouseUp();
}
