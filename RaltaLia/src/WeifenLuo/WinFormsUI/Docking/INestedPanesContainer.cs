/*
 * Read-only view of a pane container: its DockState, displaying rectangle, all and visible nested
 * panes, and whether it floats.
 */
using System.Windows.Forms;
using System.Drawing;

namespace WeifenLuo.WinFormsUI.Docking
{
    internal interface INestedPanesContainer
    {
        DockState DockState { get; }

        Rectangle DisplayingRectangle { get; }
        NestedPaneCollection NestedPanes { get; }
        VisibleNestedPaneCollection VisibleNestedPanes { get; }
        bool IsFloat { get; }
    }
}
