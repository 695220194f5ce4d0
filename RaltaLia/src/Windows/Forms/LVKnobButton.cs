using System;
using System.Drawing.Text;
using System.Management.Instrumentation;
using System.Windows.Forms;
using RaltaLia.GarmeTec.PrivoTia;

namespace RaltaLia.Windows.Forms
{
    /// <summary>
    /// Object circulation direction
    /// </summary>
    internal enum LVRotationDir  { Clockwise, CounterClockwise };
    /// <summary>
    /// None is 0, so an unset DragMode field reads as None.
    /// </summary>
    public enum DragMode { None, Radial, Linear };
    /// <summary>
    /// Proportional is 0 and is the default value; Normal is its other name.
    /// </summary>
    public enum DragType { Proportional, Direct, Step, Normal = Proportional };

    /// <summary>
    /// Represents the method that will handle a change of the knob button.
    /// </summary>
    /// <param name="e"></param>
    public delegate void KnobButtonChanged(KnobButtonEventArgs e);
}
