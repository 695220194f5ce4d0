using System;
using System.Windows.Forms;

namespace WeifenLuo.WinFormsUI.Docking
{
    /// <summary>
    /// The docking state of one content form: its DockPanel, where it is docked and whether it is
    /// hidden. The form is placed in the DockPane of its DockState as a borderless child that
    /// fills the pane.
    /// </summary>
    internal class DockContentHandler
    {
        private readonly Form m_form;
        private DockPanel m_dockPanel;
        private DockState m_dockState = DockState.Unknown;
        private bool m_isHidden = true;
        private DockAreas m_dockAreas = DockAreas.Float | DockAreas.DockLeft | DockAreas.DockRight |
            DockAreas.DockTop | DockAreas.DockBottom | DockAreas.Document;
        private DockState m_showHint = DockState.Unknown;
        private string m_tabText;
        private bool m_closeButton = true;
        private bool m_allowEndUserDocking = true;

        public DockContentHandler(Form form)
        {
            m_form = form;
            m_form.TextChanged += new EventHandler(OnFormTextChanged);
            m_form.Enter += new EventHandler(OnFormEnter);
            m_form.Disposed += new EventHandler(OnFormDisposed);
        }

        public Form Form
        {
            get { return m_form; }
        }

        public IDockContent Content
        {
            get { return m_form as IDockContent; }
        }

        public DockPanel DockPanel
        {
            get { return m_dockPanel; }
        }

        public DockPane Pane
        {
            get { return m_form.Parent as DockPane; }
        }

        public DockState DockState
        {
            get { return m_dockState; }
            set
            {
                if (m_dockPanel == null)
                    throw new InvalidOperationException(m_form.Name + " is not in a DockPanel; use Show(DockPanel, DockState).");
                Show(m_dockPanel, value);
            }
        }

        public bool IsHidden
        {
            get { return m_isHidden; }
        }

        public DockAreas DockAreas
        {
            get { return m_dockAreas; }
            set { m_dockAreas = value; }
        }

        public DockState ShowHint
        {
            get { return m_showHint; }
            set { m_showHint = value; }
        }

        public string TabText
        {
            get { return m_tabText == null ? m_form.Text : m_tabText; }
            set
            {
                m_tabText = value;
                InvalidatePane();
            }
        }

        public bool CloseButton
        {
            get { return m_closeButton; }
            set
            {
                m_closeButton = value;
                InvalidatePane();
            }
        }

        public bool AllowEndUserDocking
        {
            get { return m_allowEndUserDocking; }
            set { m_allowEndUserDocking = value; }
        }

        public bool IsDockStateValid(DockState dockState)
        {
            DockAreas area;
            switch (dockState)
            {
                case DockState.Document: area = DockAreas.Document; break;
                case DockState.DockTop: area = DockAreas.DockTop; break;
                case DockState.DockLeft: area = DockAreas.DockLeft; break;
                case DockState.DockBottom: area = DockAreas.DockBottom; break;
                case DockState.DockRight: area = DockAreas.DockRight; break;
                default: return false;
            }
            return (m_dockAreas & area) != 0;
        }

        /// <summary>
        /// Puts the form into the pane of dockState, in front of the other contents there, and
        /// shows it. A content that is in another pane or DockPanel moves.
        /// </summary>
        public void Show(DockPanel dockPanel, DockState dockState)
        {
            if (dockPanel == null)
                throw new ArgumentNullException("dockPanel");
            if (!IsDockStateValid(dockState))
                throw new ArgumentException("The DockAreas of " + m_form.Name + " do not allow " + dockState + ".", "dockState");

            DockPane pane = dockPanel.GetPane(dockState);
            m_dockPanel = dockPanel;
            m_dockState = dockState;
            m_form.TopLevel = false;
            m_form.FormBorderStyle = FormBorderStyle.None;
            m_form.Dock = DockStyle.Fill;
            // The pane is shown first, so that it has its place in the DockPanel before the
            // content fills it: Mono lays out no hidden control, and a content that fills a pane
            // smaller than its design keeps its anchored controls out of place.
            pane.Visible = true;
            if (m_form.Parent != pane)
                pane.Controls.Add(m_form);
            m_form.BringToFront();
            m_isHidden = false;
            m_form.Visible = true;
            pane.RefreshState();
        }

        public void Activate()
        {
            DockPane pane = Pane;
            if (m_dockPanel == null || pane == null)
            {
                m_form.Activate();
                return;
            }
            m_form.BringToFront();
            m_dockPanel.ActiveContent = Content;
            pane.RefreshState();
            if (m_form.CanFocus)
                m_form.Focus();
        }

        /// <summary>
        /// Called by the form each time its visibility is set, from Show(), Hide() or Visible.
        /// </summary>
        public void OnVisibleSet(bool visible)
        {
            m_isHidden = !visible;
            DockPane pane = Pane;
            if (pane != null)
                pane.RefreshState();
        }

        private void InvalidatePane()
        {
            DockPane pane = Pane;
            if (pane != null)
                pane.Invalidate();
        }

        private void OnFormTextChanged(object sender, EventArgs e)
        {
            InvalidatePane();
        }

        private void OnFormEnter(object sender, EventArgs e)
        {
            if (m_dockPanel != null && Pane != null)
                m_dockPanel.ActiveContent = Content;
        }

        private void OnFormDisposed(object sender, EventArgs e)
        {
            if (m_dockPanel != null && m_dockPanel.ActiveContent == Content)
                m_dockPanel.ActiveContent = null;
        }
    }
}
