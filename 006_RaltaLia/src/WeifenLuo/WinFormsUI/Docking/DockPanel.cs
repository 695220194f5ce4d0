using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace WeifenLuo.WinFormsUI.Docking
{
    /// <summary>
    /// Represents the callback method that gets the string value of an IDockContent.
    /// </summary>
    internal delegate string GetPersistStringCallback();
}
