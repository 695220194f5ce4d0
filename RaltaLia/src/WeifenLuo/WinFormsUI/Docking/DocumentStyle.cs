namespace WeifenLuo.WinFormsUI.Docking
{
    /// <summary>
    /// The document style of the document panel.
    /// </summary>
    internal enum DocumentStyle
    {
        /// <summary>
        /// Display as MDI client window.
        /// </summary>
        DockingMdi = 0,
        /// <summary>
        /// Display as floating windows.
        /// </summary>
        DockingWindow = 1,
        /// <summary>
        /// Display as DockingMdi, but use SystemMDI when only one document.
        /// </summary>
        DockingSdi = 2,
        /// <summary>
        /// Display as top level windows.
        /// </summary>
        SystemMdi = 3
    }
}
