/*
 * A WinForms panel that holds the contents docked in one DockState of a DockPanel, with the first
 * child that is a non-hidden DockContent treated as the front one. The constructor maps the state
 * to a Dock style, starts hidden and reserves a caption band at the top through Padding.
 * RefreshState, which also runs after a child is removed, shows or hides the pane and its splitter
 * depending on whether any content is visible. For side panes, OnPaint fills the caption with the
 * skin's active or inactive gradient and draws the front content's TabText. OnMouseDown on that
 * band closes or activates that content.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace WeifenLuo.WinFormsUI.Docking
{
    /// <summary>
    /// The area of a DockPanel for one DockState. Its contents fill it, the front one on top; it
    /// is visible while one of them is not hidden. A side pane has a caption with the front
    /// content's TabText and, when that content has CloseButton, a close box.
    /// </summary>
    internal class DockPane : Panel
    {
        private readonly DockPanel m_dockPanel;
        private readonly DockState m_dockState;
        private Splitter m_splitter;

        public DockPane(DockPanel dockPanel, DockState dockState)
        {
            m_dockPanel = dockPanel;
            m_dockState = dockState;
            // Document and Unknown both fall to the default and fill the space the docked sides
            // leave; the four side states dock to their edge.
            switch (dockState)
            {
                case DockState.DockTop: Dock = DockStyle.Top; break;
                case DockState.DockLeft: Dock = DockStyle.Left; break;
                case DockState.DockBottom: Dock = DockStyle.Bottom; break;
                case DockState.DockRight: Dock = DockStyle.Right; break;
                default: Dock = DockStyle.Fill; break;
            }
            // ResizeRedraw is needed because the caption width and the close box position both
            // follow ClientSize.
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
            // The pane stays hidden until RefreshState finds a content that is not hidden.
            Visible = false;
            UpdateCaptionPadding();
        }

        public DockPanel DockPanel
        {
            get { return m_dockPanel; }
        }

        public DockState DockState
        {
            get { return m_dockState; }
        }

        public bool IsToolWindow
        {
            get { return m_dockState != DockState.Document; }
        }

        /// <summary>
        /// The splitter that resizes a side pane; null for the document pane.
        /// </summary>
        internal Splitter Splitter
        {
            get { return m_splitter; }
            set { m_splitter = value; }
        }

        /// <summary>
        /// The frontmost content that is not hidden, or null.
        /// </summary>
        public DockContent ActiveContent
        {
            get
            {
                // WinForms keeps Controls in z-order with index 0 in front, so the first match is
                // the frontmost; children that are not DockContent are skipped.
                foreach (Control control in Controls)
                {
                    DockContent content = control as DockContent;
                    if (content != null && !content.IsHidden)
                        return content;
                }
                return null;
            }
        }

        private int CaptionHeight
        {
            // For example, a 13 px font gives a 17 px caption; the document pane gets 0, so it has
            // neither a caption nor top padding.
            get { return IsToolWindow ? Font.Height + 4 : 0; }
        }

        private Rectangle CloseButtonRectangle
        {
            get
            {
                // The close box is a square inset 2 px: with a 17 px caption on a 200 px wide pane
                // it is 13 px wide at x 185, y 2.
                int size = CaptionHeight - 4;
                return new Rectangle(ClientSize.Width - size - 2, 2, size, size);
            }
        }

        /// <summary>
        /// Shows the pane and its splitter while a content is not hidden, hides them otherwise.
        /// </summary>
        internal void RefreshState()
        {
            bool visible = ActiveContent != null;
            Visible = visible;
            if (m_splitter != null)
                m_splitter.Visible = visible;
            // Repaints the caption, whose title and gradient depend on which content is now in
            // front.
            Invalidate();
        }

        private void UpdateCaptionPadding()
        {
            // The top padding keeps docked children off the band that OnPaint draws.
            Padding = new Padding(0, CaptionHeight, 0, 0);
        }

        protected override void OnFontChanged(System.EventArgs e)
        {
            base.OnFontChanged(e);
            // Font height sets the caption height, so the padding has to follow it.
            UpdateCaptionPadding();
        }

        protected override void OnControlRemoved(ControlEventArgs e)
        {
            base.OnControlRemoved(e);
            // A removal can leave no visible content, or bring another one to the front.
            RefreshState();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            DockContent content = ActiveContent;
            Rectangle caption = new Rectangle(0, 0, ClientSize.Width, CaptionHeight);
            // The document pane always returns here, because its caption height is 0.
            if (content == null || caption.Width <= 0 || caption.Height <= 0)
                return;

            DockPaneStripToolWindowGradient gradients = m_dockPanel.Skin.DockPaneStripSkin.ToolWindowGradient;
            // The active gradient is used only when the DockPanel's active content is this same
            // object; the cast makes == a reference comparison.
            TabGradient gradient = m_dockPanel.ActiveContent == (IDockContent)content ?
                gradients.ActiveCaptionGradient : gradients.InactiveCaptionGradient;
            using (LinearGradientBrush brush = new LinearGradientBrush(caption, gradient.StartColor, gradient.EndColor, gradient.LinearGradientMode))
            {
                e.Graphics.FillRectangle(brush, caption);
            }

            // The text keeps 2 px margins; with a close box it stops at the box's left edge, so in
            // the 200 px example it is 183 px wide.
            Rectangle text = new Rectangle(2, 0, caption.Width - 4, caption.Height);
            if (content.CloseButton)
            {
                Rectangle box = CloseButtonRectangle;
                text.Width = box.Left - text.Left;
                using (Pen pen = new Pen(gradient.TextColor, 2))
                {
                    // Shrinking the 13 px box to 7 px keeps the cross inside it.
                    box.Inflate(-3, -3);
                    e.Graphics.DrawLine(pen, box.Left, box.Top, box.Right, box.Bottom);
                    e.Graphics.DrawLine(pen, box.Left, box.Bottom, box.Right, box.Top);
                }
            }
            TextRenderer.DrawText(e.Graphics, content.TabText, Font, text, gradient.TextColor,
                TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            DockContent content = ActiveContent;
            // Only left clicks inside the caption count, and the document pane, whose caption is 0
            // px high, never gets past this check.
            if (content == null || e.Button != MouseButtons.Left || e.Y >= CaptionHeight)
                return;

            // A click in the close box closes the content; anywhere else in the caption brings it
            // forward.
            if (content.CloseButton && CloseButtonRectangle.Contains(e.Location))
                content.Close();
            else
                content.Activate();
        }
    }
}
