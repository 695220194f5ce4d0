using System;

namespace RaltaLia.Windows.Forms
{
    /// <summary>
    /// Specify the side of the shell the object is attached to 
    /// (Up/Down/Left/Right and the *Panel names are other names of the same five sides)
    /// </summary>
    internal enum Orientation { North, South, East, West, Middle,
        Up = North, Down = South, Left = West, Right = East,
        MainPanel = Middle, NorthPanel = North, SouthPanel = South, WestPanel = West };

    /// <summary>
    /// Object circulation direction
    /// </summary>
    internal enum Direction { UP, DOWN };

    internal enum OutOfBoundOrientation { Width, Height };


    /// <summary>
    /// None is member 0, so an unset ButtonTypeEnum field reads as None.
    /// </summary>
    public enum ButtonTypeEnum { None, OnOff, Mode, Scale, Function, AnalogDisplay };

    /// <summary>
    /// Normal is 0, so a default DisplayState is Normal.
    /// </summary>
    public enum DisplayState { Normal, Clipping, Exceeded };

    /// <summary>
    /// Device Types
    /// </summary>
    public enum DeviceType { Analog = 1, Digital = 2 };

    /// <summary>
    /// Values run 0 to 3 in declaration order.
    /// </summary>
    internal enum TextPosition { TopLeft, TopRight, BottomLeft, BottomRight };

    internal interface IScadaItem
    {
        void InitializeSizeAndLocation();
        void SetItemSize(float value);
    }

}
