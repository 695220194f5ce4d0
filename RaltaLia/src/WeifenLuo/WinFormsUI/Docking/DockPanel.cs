using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace WeifenLuo.WinFormsUI.Docking
{
    /// <summary>
    /// Represents the callback method that gets the string value of an IDockContent.
    /// </summary>
    internal delegate string GetPersistStringCallback();

    /// <summary>
    /// Hosts DockContent forms: one DockPane per DockState, the sides docked at the edges with a
    /// splitter each and the document pane filling the rest. The Dock*Portion properties give the
    /// size of each side: a value up to 1 is a fraction of the panel's width (left, right) or
    /// height (top, bottom), a larger value is pixels. Moving a splitter stores the new size the
    /// same way.
    /// </summary>
    internal class DockPanel : Panel
    {
        private readonly DockPane[] m_panes = new DockPane[6];
        private double m_dockLeftPortion = 0.25;
        private double m_dockRightPortion = 0.25;
        private double m_dockTopPortion = 0.25;
        private double m_dockBottomPortion = 0.25;
        private IDockContent m_activeContent;
        private IDockContent m_activeAutoHideContent;
        private DockPanelSkin m_skin = new DockPanelSkin();
        private DocumentStyle m_documentStyle = DocumentStyle.DockingMdi;
        private bool m_dockTabStatusDocument = true;
        private bool m_dockTabStatusToolWindow = true;

        public double DockLeftPortion
        {
            get { return m_dockLeftPortion; }
            set
            {
                m_dockLeftPortion = value;
                ApplyPortions();
            }
        }

        public double DockRightPortion
        {
            get { return m_dockRightPortion; }
            set
            {
                m_dockRightPortion = value;
                ApplyPortions();
            }
        }

        public double DockTopPortion
        {
            get { return m_dockTopPortion; }
            set
            {
                m_dockTopPortion = value;
                ApplyPortions();
            }
        }

        public double DockBottomPortion
        {
            get { return m_dockBottomPortion; }
            set
            {
                m_dockBottomPortion = value;
                ApplyPortions();
            }
        }

        /// <summary>
        /// The colour of the panel where no pane covers it.
        /// </summary>
        public System.Drawing.Color DockBackColor
        {
            get { return BackColor; }
            set { BackColor = value; }
        }

        /// <summary>
        /// The content last activated or entered. A change calls OnDeactivate on the old content
        /// and OnActivated on the new one.
        /// </summary>
        public IDockContent ActiveContent
        {
            get { return m_activeContent; }
            set
            {
                if (m_activeContent == value)
                    return;
                IDockContent old = m_activeContent;
                m_activeContent = value;
                if (old != null)
                    old.OnDeactivate(EventArgs.Empty);
                if (value != null)
                    value.OnActivated(EventArgs.Empty);
                foreach (DockPane pane in m_panes)
                {
                    if (pane != null)
                        pane.Invalidate();
                }
            }
        }

        /// <summary>
        /// Kept for the designers; this fork has no auto-hide states.
        /// </summary>
        public IDockContent ActiveAutoHideContent
        {
            get { return m_activeAutoHideContent; }
            set { m_activeAutoHideContent = value; }
        }

        public DockPanelSkin Skin
        {
            get { return m_skin; }
            set
            {
                m_skin = value;
                Invalidate(true);
            }
        }

        /// <summary>
        /// Kept for the designers; every style shows the documents in the one document pane.
        /// </summary>
        public DocumentStyle DocumentStyle
        {
            get { return m_documentStyle; }
            set { m_documentStyle = value; }
        }

        /// <summary>
        /// Kept for the designers; this fork draws no tab strips.
        /// </summary>
        public bool DockTabStatusDocument
        {
            get { return m_dockTabStatusDocument; }
            set { m_dockTabStatusDocument = value; }
        }

        /// <summary>
        /// Kept for the designers; this fork draws no tab strips.
        /// </summary>
        public bool DockTabStatusToolWindow
        {
            get { return m_dockTabStatusToolWindow; }
            set { m_dockTabStatusToolWindow = value; }
        }

        /// <summary>
        /// The pane of dockState, made on first use.
        /// </summary>
        internal DockPane GetPane(DockState dockState)
        {
            DockPane pane = m_panes[(int)dockState];
            if (pane != null)
                return pane;

            pane = new DockPane(this, dockState);
            m_panes[(int)dockState] = pane;
            if (pane.IsToolWindow)
            {
                Splitter splitter = new Splitter();
                splitter.Dock = pane.Dock;
                splitter.Size = new System.Drawing.Size(Measures.SplitterSize, Measures.SplitterSize);
                splitter.MinSize = MeasurePane.MinSize;
                splitter.MinExtra = MeasurePane.MinSize;
                splitter.Visible = false;
                splitter.SplitterMoved += new SplitterEventHandler(OnSplitterMoved);
                pane.Splitter = splitter;
                Controls.Add(splitter);
            }
            Controls.Add(pane);

            // Docking goes from the back of the z-order to the front: top, bottom, left, right,
            // each pane just before its splitter, and the document pane last, in what is left.
            DockState[] order = { DockState.DockTop, DockState.DockBottom, DockState.DockLeft, DockState.DockRight, DockState.Document };
            foreach (DockState state in order)
            {
                DockPane each = m_panes[(int)state];
                if (each == null)
                    continue;
                each.BringToFront();
                if (each.Splitter != null)
                    each.Splitter.BringToFront();
            }
            ApplyPortions();
            return pane;
        }

        private double GetPortion(DockState dockState)
        {
            switch (dockState)
            {
                case DockState.DockLeft: return m_dockLeftPortion;
                case DockState.DockRight: return m_dockRightPortion;
                case DockState.DockTop: return m_dockTopPortion;
                default: return m_dockBottomPortion;
            }
        }

        private int GetLength(DockState dockState)
        {
            return dockState == DockState.DockLeft || dockState == DockState.DockRight ?
                ClientSize.Width : ClientSize.Height;
        }

        /// <summary>
        /// Sizes each side pane from its portion.
        /// </summary>
        private void ApplyPortions()
        {
            SuspendLayout();
            foreach (DockPane pane in m_panes)
            {
                if (pane == null || !pane.IsToolWindow)
                    continue;
                double portion = GetPortion(pane.DockState);
                int size = portion <= 1 ? (int)(GetLength(pane.DockState) * portion) : (int)portion;
                if (pane.Dock == DockStyle.Left || pane.Dock == DockStyle.Right)
                    pane.Width = size;
                else
                    pane.Height = size;
            }
            ResumeLayout(true);
        }

        private void OnSplitterMoved(object sender, SplitterEventArgs e)
        {
            foreach (DockPane pane in m_panes)
            {
                if (pane == null || pane.Splitter != sender)
                    continue;
                double portion = GetPortion(pane.DockState);
                int length = GetLength(pane.DockState);
                int size = pane.Dock == DockStyle.Left || pane.Dock == DockStyle.Right ? pane.Width : pane.Height;
                if (portion <= 1 && length > 0)
                    portion = (double)size / length;
                else if (portion > 1)
                    portion = size;
                switch (pane.DockState)
                {
                    case DockState.DockLeft: m_dockLeftPortion = portion; break;
                    case DockState.DockRight: m_dockRightPortion = portion; break;
                    case DockState.DockTop: m_dockTopPortion = portion; break;
                    default: m_dockBottomPortion = portion; break;
                }
            }
        }

        protected override void OnResize(EventArgs e)
        {
            ApplyPortions();
            base.OnResize(e);
        }
    }
}
