namespace WeifenLuo.WinFormsUI.Docking
{
    /// <summary>
    /// Where a content is shown in its DockPanel. Each value except Unknown matches one flag of
    /// DockAreas.
    /// </summary>
    internal enum DockState
    {
        /// <summary>
        /// The content has not been shown in a DockPanel.
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// Fills the document area, the space the docked sides leave.
        /// </summary>
        Document = 1,
        DockTop = 2,
        DockLeft = 3,
        DockBottom = 4,
        DockRight = 5
    }
}
