/*
 * Checks the DIO24 wrapper against board 0: initialisation succeeds, and output 9 switched on
 * reads back through MccBoard as port B equal to 1 with port A at 0.
 */
using MccDaq;
using MccDaq_DIO24;
using Xunit;

namespace RaltaLia.Tests
{
    /// <summary>
    /// This class shares a collection with DigitalOutputTests, so xUnit never runs the two in
    /// parallel on board 0.
    /// </summary>
    [Collection("DIO24 board")]
    public class DIO24Tests
    {
        [Fact]
        public void InitialiseFindsTheBoard()
        {
            Assert.True(new DIO24().initialiseMccDaq());
        }

        [Fact]
        public void Output9SetsBit0OfPortB()
        {
            var dio24 = new DIO24();
            Assert.True(dio24.initialiseMccDaq());
            Assert.True(dio24.SetDIO24output(9, true));
            var board = new MccBoard(0);
            short portA, portB;
            board.DIn(DigitalPortType.FirstPortA, out portA);
            board.DIn(DigitalPortType.FirstPortB, out portB);
            Assert.Equal(0, portA);
            Assert.Equal(1, portB);
        }
    }
}
