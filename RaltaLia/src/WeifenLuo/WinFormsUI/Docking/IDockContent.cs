/*
 * DockPanel.ActiveContent calls OnDeactivate on the previous content, then OnActivated on the new
 * one.
 */
using System;
using System.Windows.Forms;

namespace WeifenLuo.WinFormsUI.Docking
{
    internal interface IDockContent
    {
        DockContentHandler DockHandler { get; }

        void OnActivated(EventArgs e);
        void OnDeactivate(EventArgs e);
    }

}
