using System;
using System.Windows.Forms;
using RaltaLia.Windows.Forms;

namespace WeifenLuo.WinFormsUI.Docking
{
    /// <summary>
    /// A form that Show(DockPanel, DockState) puts into a DockPanel, docked at one side or
    /// filling the document area. Its docking state is kept by DockHandler. Show(), Hide() and
    /// Visible show or hide it in its pane.
    /// </summary>
    public class DockContent : LVForm, IDockContent
    {
        private DockContentHandler m_dockHandler;

        public DockContent()
        {
            m_dockHandler = new DockContentHandler(this);
            // A content loads while its pane is still small. Mono measures the font that stands
            // for "Microsoft Sans Serif" wider than the 5 x 13 base that LVForm keeps and scales
            // the content as it loads, which moves its anchored controls out of it: under Mono
            // the content keeps its designed size.
            if (Type.GetType("Mono.Runtime") != null)
                AutoScale = false;
        }

        internal DockContentHandler DockHandler
        {
            get { return m_dockHandler; }
        }

        DockContentHandler IDockContent.DockHandler
        {
            get { return m_dockHandler; }
        }

        internal DockPanel DockPanel
        {
            get { return m_dockHandler.DockPanel; }
        }

        /// <summary>
        /// Setting it moves the content to that place of its DockPanel and shows it.
        /// </summary>
        internal DockState DockState
        {
            get { return m_dockHandler.DockState; }
            set { m_dockHandler.DockState = value; }
        }

        /// <summary>
        /// The places where Show and DockState may put the content.
        /// </summary>
        internal DockAreas DockAreas
        {
            get { return m_dockHandler.DockAreas; }
            set { m_dockHandler.DockAreas = value; }
        }

        internal DockState ShowHint
        {
            get { return m_dockHandler.ShowHint; }
            set { m_dockHandler.ShowHint = value; }
        }

        public bool IsHidden
        {
            get { return m_dockHandler.IsHidden; }
        }

        /// <summary>
        /// The caption text of a docked side pane. Null means Text.
        /// </summary>
        public string TabText
        {
            get { return m_dockHandler.TabText; }
            set { m_dockHandler.TabText = value; }
        }

        /// <summary>
        /// Whether the pane caption has a close box. The box calls Close().
        /// </summary>
        public bool CloseButton
        {
            get { return m_dockHandler.CloseButton; }
            set { m_dockHandler.CloseButton = value; }
        }

        public bool AllowEndUserDocking
        {
            get { return m_dockHandler.AllowEndUserDocking; }
            set { m_dockHandler.AllowEndUserDocking = value; }
        }

        internal void Show(DockPanel dockPanel, DockState dockState)
        {
            m_dockHandler.Show(dockPanel, dockState);
        }

        /// <summary>
        /// Brings a docked content to the front of its pane and makes it the active content of its
        /// DockPanel. A content that is not docked is activated as a form.
        /// </summary>
        public new void Activate()
        {
            m_dockHandler.Activate();
        }

        protected override void SetVisibleCore(bool value)
        {
            base.SetVisibleCore(value);
            if (m_dockHandler != null)
                m_dockHandler.OnVisibleSet(value);
        }

        void IDockContent.OnActivated(EventArgs e)
        {
            OnActivated(e);
        }

        void IDockContent.OnDeactivate(EventArgs e)
        {
            OnDeactivate(e);
        }
    }
}
