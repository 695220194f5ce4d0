/*
 * Extends IDragSource: BeginDrag from a mouse point returns a Rectangle, checks by DockState or
 * DockPane, FloatAt bounds, and DockTo a pane at an index or a panel.
 */
using System.Windows.Forms;
using System.Drawing;

namespace WeifenLuo.WinFormsUI.Docking
{
    internal interface IDockDragSource : IDragSource
    {
        Rectangle BeginDrag(Point ptMouse);

        bool IsDockStateValid(DockState dockState);

        bool CanDockTo(DockPane pane);

        void FloatAt(Rectangle floatWindowBounds);

        void DockTo(DockPane pane, DockStyle dockStyle, int contentIndex);
        void DockTo(DockPanel panel, DockStyle dockStyle);
    }
}
