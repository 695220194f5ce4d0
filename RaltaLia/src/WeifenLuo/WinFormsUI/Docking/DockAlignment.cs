using System.Drawing.Drawing2D;

namespace WeifenLuo.WinFormsUI.Docking
{
    /// <summary>
    /// Represent the alignment of the dock control
    /// </summary>
    internal enum DockAlignment
    {
        /// <summary>
        /// Aligned to the left
        /// </summary>
        Left = 0,
        /// <summary>
        /// Aligned to the right
        /// </summary>
        Right = 1,
        /// <summary>
        /// Aligned to the top
        /// </summary>
        Top = 2,
        /// <summary>
        /// Aligned to the bottom
        /// </summary>
        Bottom = 3
    }
}
