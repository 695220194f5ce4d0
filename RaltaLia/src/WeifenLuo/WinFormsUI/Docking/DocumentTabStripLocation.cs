namespace WeifenLuo.WinFormsUI.Docking
{
    /// <summary>
    /// Represents the location of the document tab strip.
    /// </summary>
    internal enum DocumentTabStripLocation
    {
        /// <summary>
        /// Top of the parent control.
        /// </summary>
        Top = 0,

        /// <summary>
        /// Bottom of parent control.
        /// </summary>
        Bottom = 1
    }

}
