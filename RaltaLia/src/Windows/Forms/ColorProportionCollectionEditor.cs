using System;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace RaltaLia.Windows.Forms
{
    /// <summary>
    /// Color Proportion Typed List
    /// </summary>
    [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    internal class ColorProportion 
    {
        private System.Drawing.Color m_color;
        private int m_proportion;

        /// <summary>
        /// Constructor
        /// </summary>
        public ColorProportion(System.Drawing.Color color,int prop)
        {
            m_color = color;
            m_proportion = prop;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public ColorProportion()
        {
            m_color = System.Drawing.Color.White;
            m_proportion = 0;
        }

        /// <summary>
        /// Get/Set Color property
        /// </summary>
        [Category("Colors")]
        [NotifyParentProperty(true)]
        public System.Drawing.Color Color
        {
            get { return m_color; }
            set { m_color = value; }
        }

        /// <summary>
        /// Get/Set Proportion property
        /// </summary>
        [Category("Proportions")]
        [NotifyParentProperty(true)]
        public int Proportion
        {
            get 
            {
                return m_proportion;
            }
            set 
            {
                // Proportion must lie in 0..100 inclusive. Negative values throw as well.
                if (value > 100 || value < 0)
                {
                    throw new Exception("Error : The Proportions property is upper than 100");
                }
                m_proportion = value;
            }
        }
    }

    /// <summary>
    /// CollectionEditor for Color Proportion Items
    /// </summary>
    internal class ColorProportionCollectionEditor : CollectionEditor
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="type"></param>
        public ColorProportionCollectionEditor(Type type)
            : base(type)
        {
        }

        /// <summary>
        /// Capacilty of choosing mutiple colorproportion objects
        /// </summary>
        /// <returns></returns>
        protected override bool CanSelectMultipleInstances()
        {
            // Only one item can be selected and edited at a time.
            return false;
        }

        /// <summary>
        /// Builds a list of color proportions with the type of values which can be chosen
        /// by the colorproportion collection editor
        /// </summary>
        /// <returns></returns>
        protected override System.Type CreateCollectionItemType()
        {
            // The type of item added when the user presses Add in the editor.
            return typeof(ColorProportion);
        }
    }
}
