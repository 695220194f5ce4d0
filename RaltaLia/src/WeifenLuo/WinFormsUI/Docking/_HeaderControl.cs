using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace WeifenLuo.WinFormsUI.Docking
{
    /// <summary>
    /// Represent the signature of the DeserializeDockContent Delegate
    /// </summary>
    /// <param name="persistString">The serialization string</param>
    /// <returns>A dockcontent</returns>
    internal delegate IDockContent DeserializeDockContent(string persistString);
}
