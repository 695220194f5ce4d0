using System;
using System.Drawing.Design;
using System.ComponentModel;

namespace WeifenLuo.WinFormsUI.Docking
{
	/// <summary>
	/// Specifies areas where a dockable window can be displayed.
	/// </summary>
	[Flags]
	[Serializable]
    [Editor(typeof(DockAreasEditor), typeof(UITypeEditor))]
    internal enum DockAreas
    {
        /// <summary>
        /// The window can be float.
        /// </summary>
        Float = 1,
        /// <summary>
        /// The window can be docked on the left side of the DockPanel control.
        /// </summary>
        DockLeft = 2,
        /// <summary>
        /// The window can be docked on the right side of the DockPanel control.
        /// </summary>
        DockRight = 4,
        /// <summary>
        /// The window can be docked on the top of the DockPanel control.
        /// </summary>
        DockTop = 8,
        /// <summary>
        /// The window can be docked on the bottom of the DockPanel control.
        /// </summary>
        DockBottom = 16,
        /// <summary>
        /// The window can be docked by using the tabbed document interface.
        /// </summary>
        Document = 32,
    }
}
