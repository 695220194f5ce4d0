/*
 * A serializable value type that records one meter's function, mode and unit selections, device
 * type, screen position, name, active flag and analog range.
 */
using System;
using static RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal;

namespace RaltaLia.GarmeTec.PrivoTia
{
    [Serializable]
    public struct FunctionSerializable
    {
        public int MeterType;

        public int CurrentFunctionIndex;
        public int CurrentModeIndex;
        public int CurrentUnitIndex;

        public Windows.Forms.DeviceType DeviceType;

        public System.Drawing.Point Position;
        public string Name;

        public bool Active;
        public int AnalogRange;
    }
}
