/*
 * Holds a 6-byte transmit buffer and an 8-byte receive buffer, both allocated zeroed at
 * construction.
 */
namespace RaltaLia.GarmeTec.PrivoTia
{
    public class ICRegister
    {
        public byte[] TxData;
        public byte[] RxData;

        public ICRegister()
        {
            TxData = new byte[6];
            RxData = new byte[8];
        }

    }
}
