/*
 * Holds the settings of one periodic signal (wave shape, frequency, amplitude, phase, DC offset,
 * max and min) as public fields. The constructor selects the sine shape and sets every number to
 * 0, and Clone copies each field into a new instance.
 */
namespace RaltaLia.Acq
{
    class BraviBexSignal
    {
        public enum WaveForm
        {
            Sinus,
            Square,
            Triangle,
            SawTooth
        }

        public BraviBexSignal.WaveForm waveForm;
        public double frequency;
        public double amplitude;
        public double phase;
        public double DC;
        public double max;
        public double min;

        /// <summary>
        /// Every field is a value type, so the copy shares nothing with the source and can be
        /// changed on its own.
        /// </summary>
        public BraviBexSignal Clone()
        {
            BraviBexSignal lvemssig;

            lvemssig = new BraviBexSignal();
            lvemssig.waveForm = this.waveForm;
            lvemssig.frequency = this.frequency;
            lvemssig.amplitude = this.amplitude;
            lvemssig.phase = this.phase;
            lvemssig.DC = this.DC;
            lvemssig.max = this.max;
            lvemssig.min = this.min;

            return lvemssig;
        }

        public BraviBexSignal()
        {
            waveForm = WaveForm.Sinus;
            frequency = 0;
            amplitude = 0;
            phase = 0;
            DC = 0;
            max = 0;
            min = 0;
        }
    }
}
