using System;
using System.Windows.Forms;
using System.Drawing;
using RaltaLia.Instruments;

namespace RaltaLia.Instruments
{
    /// <summary>
    /// Parent of all instrument serializable helpers
    /// used to serialize and deserialize an instrument data
    /// </summary>
    public abstract class LVSerializableHelper
    {
        /// <summary>
        /// Subclasses that are not serialized may leave this throwing.
        /// </summary>
        public virtual IEmsSerializable Serialize()
        {
            throw new NotImplementedException();
        }
        public virtual void Deserialize( IEmsSerializable serializedInstrument, string daiVersion )
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Check if an instrument containing the passed Point to its upper left corner
        /// and the Size passed as horizontal and vertical dimensions is really visible on
        /// screen (at least partially) -> virtual screen is considered.
        /// </summary>
        /// <param name="location">Upper left corner Point</param>
        /// <param name="size">Horizontal and Vertical instrument dimensions</param>
        /// <returns>True if at least a portion of the instrument is hidden, 
        ///          false otherwise</returns>
        public bool IsInstrumentPartiallyHidden(Point location, Size size)
        {
            //Initialize variables
            bool bPartiallyHidden = false;
            // The whole virtual screen rectangle is compared, including its left and top,
            // so monitors at negative coordinates are taken into account.
            Rectangle rcVirtual = SystemInformation.VirtualScreen;
            int iVirtWidth = SystemInformation.VirtualScreen.Width;
            int iVirtHeight = SystemInformation.VirtualScreen.Height;
            Point ptTopLeftCorner = location;
            // Bottom-right corner is exclusive, e.g. X 100 with width 50 gives 150.
            Point ptBottomRightCorner = new Point(location.X + size.Width, location.Y + size.Height);

            //Check for partial coordinates
            if (ptTopLeftCorner.X < rcVirtual.Left || ptTopLeftCorner.Y < rcVirtual.Top ||
                ptBottomRightCorner.X > rcVirtual.Left + iVirtWidth || ptBottomRightCorner.Y > rcVirtual.Top + iVirtHeight)
            {
                bPartiallyHidden = true;
            }

            return bPartiallyHidden;
        }
    }
}
