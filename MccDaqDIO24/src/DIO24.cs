/*
 * Drives a 24-line digital I/O board through the MccDaq library, exposing its four ports (A, B,
 * CL, CH) as IO numbers 1-24. initialiseMccDaq must run first: it finds the board by name, creates
 * the shared DaqBoard, makes each port an output and writes zero to each. The public methods wrap
 * private helpers that return 0 for success and -1 for failure, and turn those codes into
 * true/false. Every helper stores its target port in the shared PortNum field and the library's
 * result in ULStat, so these fields only hold the latest call, and concurrent calls on one
 * instance would overwrite each other's values.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace MccDaq_DIO24
{
    public class DIO24
    {
        /// <summary>
        /// Matched as a substring of each board's name by GetBoardNum, so any board whose name
        /// contains this text is accepted.
        /// </summary>
        const string DIO24BOARDNAME = "USB-DIO24H/37";
        const int DIO24TYPEVAL = 148;
        /// <summary>
        /// Status of the latest library call; every helper overwrites it, so it only holds the most
        /// recent result.
        /// </summary>
        MccDaq.ErrorInfo ULStat;
        /// <summary>
        /// Null until initialiseMccDaq finds a board; every helper dereferences it, so calling any
        /// other public method first throws NullReferenceException.
        /// </summary>
        MccDaq.MccBoard DaqBoard;
        /// <summary>
        /// Scratch value each helper sets just before its library call; it carries nothing from one
        /// call to the next.
        /// </summary>
        MccDaq.DigitalPortType PortNum;
        MccDaq.DigitalPortDirection Direction;

        /// <summary>
        /// Probes board numbers 0 to 98 in order and returns the first one whose BoardName contains
        /// dev, flashing that board's LED. If several boards match, the lowest number wins. Returns
        /// -1 when none matches, which initialiseMccDaq treats as failure.
        /// </summary>
        private static int GetBoardNum(string dev)
        {
            for (int i = 0; i < 99; i++)
            {
                MccDaq.MccBoard temp = new MccDaq.MccBoard(i);
                if (temp.BoardName.Contains(dev) == true)
                {
                    Console.WriteLine("{0} board number = {1}", dev, i.ToString());
                    temp.FlashLED();
                    return i;
                }
            }
            // board not found
            return -1;
        }
        /// <summary>
        /// Configures port A as a whole: true selects input and false selects output. Returns 0
        /// when the library reports NoErrors and -1 for any other error code.
        /// </summary>
        private int fSetPortAdirection(Boolean bDirectionINnOUT)
        {
            PortNum = MccDaq.DigitalPortType.FirstPortA;
            if (bDirectionINnOUT)
            {
                Direction = MccDaq.DigitalPortDirection.DigitalIn;
            }
            else
            {
                Direction = MccDaq.DigitalPortDirection.DigitalOut;
            }
            ULStat = DaqBoard.DConfigPort(PortNum, Direction);
            if (ULStat.Value == MccDaq.ErrorInfo.ErrorCode.NoErrors)
            {
                return 0;
            }
            return -1;
        }
        /// <summary>
        /// Same pattern as fSetPortAdirection, applied to port B.
        /// </summary>
        private int fSetPortBdirection(Boolean bDirectionINnOUT)
        {
            PortNum = MccDaq.DigitalPortType.FirstPortB;
            if (bDirectionINnOUT)
            {
                Direction = MccDaq.DigitalPortDirection.DigitalIn;
            }
            else
            {
                Direction = MccDaq.DigitalPortDirection.DigitalOut;
            }
            ULStat = DaqBoard.DConfigPort(PortNum, Direction);
            if (ULStat.Value == MccDaq.ErrorInfo.ErrorCode.NoErrors)
            {
                return 0;
            }
            return -1;
        }
        /// <summary>
        /// CL is configured by its own DConfigPort call, separate from CH, so the two halves of
        /// port C can have different directions.
        /// </summary>
        private int fSetPortCLdirection(Boolean bDirectionINnOUT)
        {
            PortNum = MccDaq.DigitalPortType.FirstPortCL;
            if (bDirectionINnOUT)
            {
                Direction = MccDaq.DigitalPortDirection.DigitalIn;
            }
            else
            {
                Direction = MccDaq.DigitalPortDirection.DigitalOut;
            }
            ULStat = DaqBoard.DConfigPort(PortNum, Direction);
            if (ULStat.Value == MccDaq.ErrorInfo.ErrorCode.NoErrors)
            {
                return 0;
            }
            return -1;
        }
        private int fSetPortCHdirection(Boolean bDirectionINnOUT)
        {
            PortNum = MccDaq.DigitalPortType.FirstPortCH;
            if (bDirectionINnOUT)
            {
                Direction = MccDaq.DigitalPortDirection.DigitalIn;
            }
            else
            {
                Direction = MccDaq.DigitalPortDirection.DigitalOut;
            }
            ULStat = DaqBoard.DConfigPort(PortNum, Direction);
            if (ULStat.Value == MccDaq.ErrorInfo.ErrorCode.NoErrors)
            {
                return 0;
            }
            return -1;
        }

        /// <summary>
        /// Writes all eight lines of port A at once. The byte is widened to ushort for DOut, so
        /// values run from 0 to 255; for example, 0x81 sets bits 0 and 7.
        /// </summary>
        private int fSetPortA(byte newValue)
        {
            ushort temp = (ushort)newValue;
            PortNum = MccDaq.DigitalPortType.FirstPortA;
            ULStat = DaqBoard.DOut(PortNum, temp);
            if (ULStat.Value == MccDaq.ErrorInfo.ErrorCode.NoErrors)
            {
                return 0;
            }
            return -1;
        }
        private int fSetPortB(byte newValue)
        {
            ushort temp = (ushort)newValue;
            PortNum = MccDaq.DigitalPortType.FirstPortB;
            ULStat = DaqBoard.DOut(PortNum, temp);
            if (ULStat.Value == MccDaq.ErrorInfo.ErrorCode.NoErrors)
            {
                return 0;
            }
            return -1;
        }
        /// <summary>
        /// Same write pattern as fSetPortA, applied to port CL.
        /// </summary>
        private int fSetPortCL(byte newValue)  // CL is IO numbers 17-20
        {
            ushort temp = (ushort)newValue;
            PortNum = MccDaq.DigitalPortType.FirstPortCL;
            ULStat = DaqBoard.DOut(PortNum, temp);
            if (ULStat.Value == MccDaq.ErrorInfo.ErrorCode.NoErrors)
            {
                return 0;
            }
            return -1;
        }
        private int fSetPortCH(byte newValue)  // CH is IO numbers 21-24
        {
            ushort temp = (ushort)newValue;
            PortNum = MccDaq.DigitalPortType.FirstPortCH;
            ULStat = DaqBoard.DOut(PortNum, temp);
            if (ULStat.Value == MccDaq.ErrorInfo.ErrorCode.NoErrors)
            {
                return 0;
            }
            return -1;
        }


        /// <summary>
        /// Drives one line High for true or Low for false. Accepts bit indices 0-23, wider than the
        /// 0-7 of port B or the 0-3 of CL and CH. Any index outside that range returns -1 without
        /// touching the board.
        /// </summary>
        private int fSetPortAbit(int bitPos, Boolean bValue)
        {
            if (bitPos < 0 || bitPos > 23) { return -1; } // out of range
            PortNum = MccDaq.DigitalPortType.FirstPortA;
            if (bValue)
            {
                ULStat = DaqBoard.DBitOut(PortNum, bitPos, MccDaq.DigitalLogicState.High);
            }
            else
            {
                ULStat = DaqBoard.DBitOut(PortNum, bitPos, MccDaq.DigitalLogicState.Low);
            }
            if (ULStat.Value == MccDaq.ErrorInfo.ErrorCode.NoErrors)
            {
                return 0;
            }
            return -1;
        }
        /// <summary>
        /// Accepts only bits 0-7, the eight lines of port B.
        /// </summary>
        private int fSetPortBbit(int bitPos, Boolean bValue)
        {
            if (bitPos < 0 || bitPos > 7) { return -1; } // out of range
            PortNum = MccDaq.DigitalPortType.FirstPortB;
            if (bValue)
            {
                ULStat = DaqBoard.DBitOut(PortNum, bitPos, MccDaq.DigitalLogicState.High);
            }
            else
            {
                ULStat = DaqBoard.DBitOut(PortNum, bitPos, MccDaq.DigitalLogicState.Low);
            }
            if (ULStat.Value == MccDaq.ErrorInfo.ErrorCode.NoErrors)
            {
                return 0;
            }
            return -1;
        }
        /// <summary>
        /// Accepts only bits 0-3, since CL spans four lines.
        /// </summary>
        private int fSetPortCLbit(int bitPos, Boolean bValue)
        {
            if (bitPos < 0 || bitPos > 3) { return -1; } // out of range
            PortNum = MccDaq.DigitalPortType.FirstPortCL;
            if (bValue)
            {
                ULStat = DaqBoard.DBitOut(PortNum, bitPos, MccDaq.DigitalLogicState.High);
            }
            else
            {
                ULStat = DaqBoard.DBitOut(PortNum, bitPos, MccDaq.DigitalLogicState.Low);
            }
            if (ULStat.Value == MccDaq.ErrorInfo.ErrorCode.NoErrors)
            {
                return 0;
            }
            return -1;
        }
        private int fSetPortCHbit(int bitPos, Boolean bValue)
        {
            if (bitPos < 0 || bitPos > 3) { return -1; } // out of range
            PortNum = MccDaq.DigitalPortType.FirstPortCH;
            if (bValue)
            {
                ULStat = DaqBoard.DBitOut(PortNum, bitPos, MccDaq.DigitalLogicState.High);
            }
            else
            {
                ULStat = DaqBoard.DBitOut(PortNum, bitPos, MccDaq.DigitalLogicState.Low);
            }
            if (ULStat.Value == MccDaq.ErrorInfo.ErrorCode.NoErrors)
            {
                return 0;
            }
            return -1;
        }

        /// <summary>
        /// Reads port A. The library returns a short, which is masked to its low eight bits; for
        /// example, raw 0x01A3 becomes 0xA3, which is 163. Successful results therefore stay within
        /// 0-255 and cannot collide with the -1 error value.
        /// </summary>
        private int sGetPortAbyte()
        {
            short newValue = 0;
            PortNum = MccDaq.DigitalPortType.FirstPortA;
            ULStat = DaqBoard.DIn(PortNum, out newValue);
            if (ULStat.Value == MccDaq.ErrorInfo.ErrorCode.NoErrors)
            {
                int newValue2 = newValue & 0xFF;
                return newValue2;
            }
            return -1;
        }
        private int sGetPortBbyte()
        {
            short newValue = 0;
            PortNum = MccDaq.DigitalPortType.FirstPortB;
            ULStat = DaqBoard.DIn(PortNum, out newValue);
            if (ULStat.Value == MccDaq.ErrorInfo.ErrorCode.NoErrors)
            {
                int newValue2 = newValue & 0xFF;
                return newValue2;
            }
            return -1;
        }
        /// <summary>
        /// Masked to four bits because CL has four lines; for example, raw 0x3C gives 0x0C, which
        /// is 12. Results stay within 0-15, so they remain distinct from -1.
        /// </summary>
        private int sGetPortCLbyte()
        {
            short newValue = 0;
            PortNum = MccDaq.DigitalPortType.FirstPortCL;
            ULStat = DaqBoard.DIn(PortNum, out newValue);
            if (ULStat.Value == MccDaq.ErrorInfo.ErrorCode.NoErrors)
            {
                int newValue2 = newValue & 0x0f;
                return newValue2;
            }
            return -1;
        }
        private int sGetPortCHbyte()
        {
            short newValue = 0;
            PortNum = MccDaq.DigitalPortType.FirstPortCH;
            ULStat = DaqBoard.DIn(PortNum, out newValue);
            if (ULStat.Value == MccDaq.ErrorInfo.ErrorCode.NoErrors)
            {
                int newValue2 = newValue & 0x0f;
                return newValue2;
            }
            return -1;
        }


        /// <summary>
        /// Returns true only when the board is found and all four zero writes succeed. The return
        /// codes of the four direction calls do not affect the result.
        /// </summary>
        public Boolean initialiseMccDaq()
        {
            int tempType;
            int boardnum = GetBoardNum(DIO24BOARDNAME);
            if (boardnum != -1)
            {
                // Replaces the board object used by all later calls, so calling this method again
                // rebinds to whichever matching board the search finds first.
                DaqBoard = new MccDaq.MccBoard(boardnum);
                ULStat = DaqBoard.BoardConfig.GetBoardType(out tempType);
                // set all ports to output and zero
                fSetPortAdirection(false);  // outputs
                fSetPortBdirection(false);
                fSetPortCLdirection(false);
                fSetPortCHdirection(false);
                // A failed zero write stops initialisation at once, leaving the remaining ports
                // unwritten.
                if (fSetPortA(0) == -1) { return false; }
                if (fSetPortB(0) == -1) { return false; }
                if (fSetPortCL(0) == -1) { return false; }   // CL is IO numbers 17-20
                if (fSetPortCH(0) == -1) { return false; }   // CH is IO numbers 21-24
                return true;
            }
            return false;
        }

        /// <summary>
        /// True makes IO 1-8 inputs and false makes them outputs. Returns whether the library
        /// reported NoErrors.
        /// </summary>
        public Boolean SetDirectionIO1to8(Boolean bDirectionINnOUT)
        {
            if (fSetPortAdirection(bDirectionINnOUT) == 0) { return true; }
            return false;
        }
        public Boolean SetDirectionIO9to16(Boolean bDirectionINnOUT)
        {
            if (fSetPortBdirection(bDirectionINnOUT) == 0) { return true; }
            return false;
        }
        public Boolean SetDirectionIO17to20(Boolean bDirectionINnOUT)  // CL is IO numbers 17-20
        {
            if (fSetPortCLdirection(bDirectionINnOUT) == 0) { return true; }
            return false;
        }
        public Boolean SetDirectionIO21to24(Boolean bDirectionINnOUT)  // CH is IO numbers 21-24
        {
            if (fSetPortCHdirection(bDirectionINnOUT) == 0) { return true; }
            return false;
        }

        /// <summary>
        /// Takes a 1-based IO number, and every branch passes bitPos - 1 to fSetPortAbit; for
        /// example, IO 10 becomes bit 9 and IO 24 becomes bit 23. This stays within the 0-23 range
        /// that fSetPortAbit accepts. Numbers outside 1-24 return false before any library call.
        /// </summary>
        public Boolean SetDIO24output(int bitPos, Boolean bValue)       // range 1 - 24
        {
            int resp = 0;
            if (bitPos < 1 || bitPos > 24) { return false; } // out of range

            if (bitPos < 9)
            {
                resp = fSetPortAbit(bitPos - 1, bValue);
            }
            else if (bitPos < 17)
            {
                resp = fSetPortAbit(bitPos - 1, bValue);
            }
            else if (bitPos < 21)  // CL is IO numbers 17-20
            {
                resp = fSetPortAbit(bitPos - 1, bValue);
            }
            else  // CH is IO numbers 21-24
            {
                resp = fSetPortAbit(bitPos - 1, bValue);
            }

            if (resp == 0) { return true; }
            return false;
        }

        /// <summary>
        /// Writes IO 1-8 from one byte; false means the library reported an error.
        /// </summary>
        public Boolean SetPort1to8(byte newValue)
        {
            if (fSetPortA(newValue) == -1) { return false; }
            return true;
        }
        public Boolean SetPort9to16(byte newValue)
        {
            if (fSetPortB(newValue) == -1) { return false; }
            return true;
        }
        /// <summary>
        /// Writes port CL with the given byte through fSetPortCL.
        /// </summary>
        public Boolean SetPort17to20(byte newValue)   // CL is IO numbers 17-20
        {
            if (fSetPortCL(newValue) == -1) { return false; }
            return true;
        }
        public Boolean SetPort21to24(byte newValue)  // CH is IO numbers 21-24
        {
            if (fSetPortCH(newValue) == -1) { return false; }
            return true;
        }
    }
}
