/*
 * Three enumerations with no explicit values, so each member's number is its position in the
 * declaration, counting from zero.
 */
namespace RaltaLia.GarmeTec.PrivoTia
{
    /// <summary>
    /// Doubly-fed induction generator functions.
    /// </summary>
    internal class BraviBexDfig
    {
        public enum FunctionType { VectorControl, DfigSingleConverter, DfigDualConverter }

        public enum RelayOutputEnum { Low, High }

        public enum SpeedControlEnum { Internal, AI1 }
    }
}
