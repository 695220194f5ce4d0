using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace WeifenLuo.WinFormsUI.Docking
{
    /// <summary>
    /// The panes of one INestedPanesContainer. Callers only read it.
    /// </summary>
    internal sealed class NestedPaneCollection : ReadOnlyCollection<DockPane>
    {
        internal NestedPaneCollection(IList<DockPane> panes)
            : base(panes)
        {
        }
    }

    /// <summary>
    /// The panes of a NestedPaneCollection that are visible, taken when it is made.
    /// </summary>
    internal sealed class VisibleNestedPaneCollection : ReadOnlyCollection<DockPane>
    {
        internal VisibleNestedPaneCollection(NestedPaneCollection nestedPanes)
            : base(VisibleOf(nestedPanes))
        {
        }

        private static IList<DockPane> VisibleOf(NestedPaneCollection nestedPanes)
        {
            List<DockPane> visible = new List<DockPane>();
            foreach (DockPane pane in nestedPanes)
            {
                if (pane.Visible)
                    visible.Add(pane);
            }
            return visible;
        }
    }
}
