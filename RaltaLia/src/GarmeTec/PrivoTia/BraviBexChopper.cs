namespace RaltaLia.GarmeTec.PrivoTia
{
    /// <summary>
    /// Chopper/inverter functions of the 9063. FunctionType is sent as the first byte of the
    /// control frame and FeedbackEnum in bits 5 and up of its fifth byte.
    /// </summary>
    internal class BraviBexChopper
    {
        public enum FunctionType
        {
            BuckChopperHigh, BuckChopperLow, BoostChopper, BuckBoostChopper, FourQuadChopper,
            SinglePhase180, SinglePhasePWM, ThreePhase180, ThreePhasePWM, ThreePhaseVf,
            DCMotorDrive, DCMotorDriveWithoutCC, FeedbackBuckChopper, FeedbackBoostChopper,
            InsulatedDCToDCConverter
        }

        public enum QState { Off, On, PWM, Modulation180, SixSteps }

        public enum ReferenceInputEnum { FB, AI1, AI1Full }

        public enum FrequencyControlEnum { Front, AI1 }

        public enum VoltageControlEnum { Front, AI2 }

        public enum RotationEnum { Fwd, Rev, FwdRev }

        public enum ModulationTypeEnum { PulseWidth, SpaceVector }

        public enum PulleyRatio { _24_24, _24_12 }

        public enum FeedbackEnum { Open, E4, I4, E4I4, AI2 }

        public enum FeedbackRange { Range04, Range40 }
    }
}
