namespace RaltaLia.GarmeTec.PrivoTia
{
    /// <summary>
    /// Analog output functions of the 9063 (AO1, AO2): a manual command value, a function
    /// generator, or a DC level.
    /// </summary>
    public class BraviBexAnalogOutput
    {
        public enum FunctionType { Manual, Simple, Dc }

        public enum Waveform { Sinusoidal, Square, Triangle, Sawtooth }
    }
}
