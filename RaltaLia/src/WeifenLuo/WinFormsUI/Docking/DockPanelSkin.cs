/*
 * A tree of colour settings: DockPanelSkin holds an AutoHideStripSkin and a DockPaneStripSkin,
 * which in turn hold gradients built from DockPanelGradient (start colour, end colour and
 * direction) and TabGradient (which adds a text colour). Every field starts with its own new
 * default object, so the getters return null only after a setter has stored null. DockPane's
 * painting reads only ToolWindowGradient's two caption gradients.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace WeifenLuo.WinFormsUI.Docking
{
    /// <summary>
    /// The colours of a DockPanel, set by the designers through DockPanel.Skin. The pane
    /// captions are drawn with DockPaneStripSkin.ToolWindowGradient; this fork draws no tab
    /// strip and no auto-hide strip, so the other values are only kept.
    /// </summary>
    internal class DockPanelSkin
    {
        /// <summary>
        /// The setters store the reference they are given, so two skins given the same object share
        /// its later changes.
        /// </summary>
        private AutoHideStripSkin m_autoHideStripSkin = new AutoHideStripSkin();
        private DockPaneStripSkin m_dockPaneStripSkin = new DockPaneStripSkin();

        public AutoHideStripSkin AutoHideStripSkin
        {
            get { return m_autoHideStripSkin; }
            set { m_autoHideStripSkin = value; }
        }

        public DockPaneStripSkin DockPaneStripSkin
        {
            get { return m_dockPaneStripSkin; }
            set { m_dockPaneStripSkin = value; }
        }
    }

    internal class AutoHideStripSkin
    {
        private DockPanelGradient m_dockStripGradient = new DockPanelGradient();
        private TabGradient m_tabGradient = new TabGradient();

        public DockPanelGradient DockStripGradient
        {
            get { return m_dockStripGradient; }
            set { m_dockStripGradient = value; }
        }

        public TabGradient TabGradient
        {
            get { return m_tabGradient; }
            set { m_tabGradient = value; }
        }
    }

    internal class DockPaneStripSkin
    {
        private DockPaneStripGradient m_documentGradient = new DockPaneStripGradient();
        private DockPaneStripToolWindowGradient m_toolWindowGradient = new DockPaneStripToolWindowGradient();

        public DockPaneStripGradient DocumentGradient
        {
            get { return m_documentGradient; }
            set { m_documentGradient = value; }
        }

        public DockPaneStripToolWindowGradient ToolWindowGradient
        {
            get { return m_toolWindowGradient; }
            set { m_toolWindowGradient = value; }
        }
    }

    internal class DockPaneStripGradient
    {
        private DockPanelGradient m_dockStripGradient = new DockPanelGradient();
        private TabGradient m_activeTabGradient = new TabGradient();
        private TabGradient m_inactiveTabGradient = new TabGradient();

        public DockPanelGradient DockStripGradient
        {
            get { return m_dockStripGradient; }
            set { m_dockStripGradient = value; }
        }

        public TabGradient ActiveTabGradient
        {
            get { return m_activeTabGradient; }
            set { m_activeTabGradient = value; }
        }

        public TabGradient InactiveTabGradient
        {
            get { return m_inactiveTabGradient; }
            set { m_inactiveTabGradient = value; }
        }
    }

    /// <summary>
    /// This class inherits the strip, active-tab and inactive-tab gradients and adds the caption
    /// pair that DockPane paints.
    /// </summary>
    internal class DockPaneStripToolWindowGradient : DockPaneStripGradient
    {
        /// <summary>
        /// The active caption runs vertically from GradientActiveCaption to ActiveCaption, with
        /// ActiveCaptionText as its text colour.
        /// </summary>
        private TabGradient m_activeCaptionGradient = new TabGradient(SystemColors.GradientActiveCaption, SystemColors.ActiveCaption, SystemColors.ActiveCaptionText);
        /// <summary>
        /// The start and end colours are the same, so an inactive caption is a flat fill with
        /// ControlText text.
        /// </summary>
        private TabGradient m_inactiveCaptionGradient = new TabGradient(SystemColors.GradientInactiveCaption, SystemColors.GradientInactiveCaption, SystemColors.ControlText);

        public TabGradient ActiveCaptionGradient
        {
            get { return m_activeCaptionGradient; }
            set { m_activeCaptionGradient = value; }
        }

        public TabGradient InactiveCaptionGradient
        {
            get { return m_inactiveCaptionGradient; }
            set { m_inactiveCaptionGradient = value; }
        }
    }

    internal class DockPanelGradient
    {
        /// <summary>
        /// Both ends default to Control, so an untouched gradient paints as a plain fill.
        /// </summary>
        private Color m_startColor = SystemColors.Control;
        private Color m_endColor = SystemColors.Control;
        private LinearGradientMode m_linearGradientMode = LinearGradientMode.Horizontal;

        public Color StartColor
        {
            get { return m_startColor; }
            set { m_startColor = value; }
        }

        public Color EndColor
        {
            get { return m_endColor; }
            set { m_endColor = value; }
        }

        public LinearGradientMode LinearGradientMode
        {
            get { return m_linearGradientMode; }
            set { m_linearGradientMode = value; }
        }
    }

    internal class TabGradient : DockPanelGradient
    {
        private Color m_textColor = SystemColors.ControlText;

        /// <summary>
        /// Keeps the base defaults: Control to Control, horizontal, with ControlText text.
        /// </summary>
        public TabGradient()
        {
        }

        internal TabGradient(Color startColor, Color endColor, Color textColor)
        {
            StartColor = startColor;
            EndColor = endColor;
            TextColor = textColor;
            // This is the only place the direction becomes Vertical, overriding the Horizontal
            // default that the caption gradients would otherwise get.
            LinearGradientMode = LinearGradientMode.Vertical;
        }

        public Color TextColor
        {
            get { return m_textColor; }
            set { m_textColor = value; }
        }
    }
}
