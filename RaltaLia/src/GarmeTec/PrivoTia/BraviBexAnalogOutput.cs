using RaltaLia.Settings;

namespace RaltaLia.GarmeTec.PrivoTia
{
    /// <summary>
    /// Analog output functions of the 9063 (AO1, AO2): a command value (a DC level set with a knob
    /// or a slider) or a function generator. The values are sent to the module in this order.
    /// </summary>
    public class BraviBexAnalogOutput
    {
        public enum FunctionType
        {
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "AOCommandButton")]
            CommandButton = 0,
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "AOFunctionGenerator")]
            FunctionGenerator = 1
        }

        /// <summary>
        /// The control that sets the command value: the knob or the slider.
        /// </summary>
        public enum ButtonType
        {
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "AOCommandKey")]
            CommandKey = 0,
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "AODual")]
            Dual = 1
        }

        /// <summary>
        /// The quantity the command stands for (metric names); CommandNameImp has the same values.
        /// </summary>
        public enum CommandName
        {
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "AOCmdNameVoltage")]
            Voltage = 0,
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "AOCmdNameCurrent")]
            Current = 1,
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "AOCmdNameSpeed")]
            Speed = 2,
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "AOCmdNameTorque")]
            Torque = 3,
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "AOCmdNameFrequency")]
            Frequency = 4,
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "AOCmdNameRatio")]
            Ratio = 5,
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "AOCmdNameAngle")]
            Angle = 6,
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "AOCmdNameWindSpeed")]
            WindSpeed = 7
        }

        /// <summary>
        /// The same quantities under their imperial names.
        /// </summary>
        public enum CommandNameImp
        {
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "AOCmdNameVoltage")]
            Voltage = 0,
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "AOCmdNameCurrent")]
            Current = 1,
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "AOCmdNameSpeed")]
            Speed = 2,
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "AOCmdNameTorqueImp")]
            Torque = 3,
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "AOCmdNameFrequency")]
            Frequency = 4,
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "AOCmdNameRatio")]
            Ratio = 5,
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "AOCmdNameAngle")]
            Angle = 6,
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "AOCmdNameWindSpeedImp")]
            WindSpeed = 7
        }

        public enum Waveform
        {
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "AOSinusoidal")]
            Sinusoidal = 0,
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "AOSquare")]
            Square = 1,
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "AOTriangle")]
            Triangle = 2,
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "AOSawtooth")]
            Sawtooth = 3
        }
    }
}
