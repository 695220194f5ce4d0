/*
 * Event data that carries one button type value, which handlers can read and write.
 */
using System;

namespace RaltaLia.Windows.Forms
{
    public class MeterEventArgs : EventArgs
    {
        ButtonTypeEnum buttonType;

        public ButtonTypeEnum ButtonType
        {
            get { return buttonType; }
            set { buttonType = value; }
        }

    }
}
