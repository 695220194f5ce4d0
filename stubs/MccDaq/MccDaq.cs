// Stand-in for outside code that can't be had here: the Measurement Computing Universal Library
// (MccDaq.dll) with the members DIO24.cs calls. It models one USB-DIO24H/37 installed as board 0
// that keeps the direction and the output latch of its 24 lines: port A (bits 0-7), B (8-15),
// CL (16-19) and CH (20-23). DBitOut numbers bits from the first line of the port it is given, on
// across the following ports, as the real library does. Nothing is wired to the lines, so a line
// configured as input reads low; an output line reads back its latch. Error code numbers are not
// the library's, except NoErrors. A test may take the board off the bus (Plugged = false): it is
// then not found and keeps its latch.
namespace MccDaq {
    public enum DigitalPortType {
        FirstPortA = 10,
        FirstPortB = 11,
        FirstPortCL = 12,
        FirstPortCH = 13,
    }

    public enum DigitalPortDirection {
        DigitalOut = 1,
        DigitalIn = 2,
    }

    public enum DigitalLogicState {
        Low = 0,
        High = 1,
    }

    public class ErrorInfo {
        public enum ErrorCode {
            NoErrors = 0,
            BadBoard,
            BadPortNum,
            BadBitNumber,
        }

        public ErrorInfo(ErrorCode value) {
            Value = value;
        }

        public ErrorCode Value { get; private set; }
    }

    public class cBoardConfig {
        private readonly MccBoard board;

        internal cBoardConfig(MccBoard board) {
            this.board = board;
        }

        public ErrorInfo GetBoardType(out int boardType) {
            boardType = board.Installed ? MccBoard.Dio24BoardType : 0;
            return board.Status(ErrorInfo.ErrorCode.NoErrors);
        }
    }

    public class MccBoard {
        internal const int Dio24BoardType = 148;
        private const int Lines = 24;

        // The one board's state outlives the MccBoard objects that reach it, as the hardware does.
        private static int outputMask;
        private static int latch;

        internal static bool Plugged = true;

        private readonly int boardNum;

        public MccBoard(int boardNum) {
            this.boardNum = boardNum;
            BoardConfig = new cBoardConfig(this);
        }

        internal bool Installed {
            get { return boardNum == 0 && Plugged; }
        }

        public string BoardName {
            get { return Installed ? "USB-DIO24H/37" : ""; }
        }

        public cBoardConfig BoardConfig { get; private set; }

        public ErrorInfo FlashLED() {
            return Status(ErrorInfo.ErrorCode.NoErrors);
        }

        public ErrorInfo DConfigPort(DigitalPortType portType, DigitalPortDirection direction) {
            int mask;
            if (!PortMask(portType, out mask)) {
                return Status(ErrorInfo.ErrorCode.BadPortNum);
            }
            if (Installed) {
                outputMask = direction == DigitalPortDirection.DigitalOut ? outputMask | mask : outputMask & ~mask;
            }
            return Status(ErrorInfo.ErrorCode.NoErrors);
        }

        // Bits above the port's width have no line and are dropped.
        public ErrorInfo DOut(DigitalPortType portType, ushort dataValue) {
            int mask;
            if (!PortMask(portType, out mask)) {
                return Status(ErrorInfo.ErrorCode.BadPortNum);
            }
            if (Installed) {
                latch = (latch & ~mask) | ((dataValue << FirstBit(portType)) & mask);
            }
            return Status(ErrorInfo.ErrorCode.NoErrors);
        }

        public ErrorInfo DBitOut(DigitalPortType portType, int bitNum, DigitalLogicState bitValue) {
            int mask;
            if (!PortMask(portType, out mask)) {
                return Status(ErrorInfo.ErrorCode.BadPortNum);
            }
            int bit = FirstBit(portType) + bitNum;
            if (bitNum < 0 || bit >= Lines) {
                return Status(ErrorInfo.ErrorCode.BadBitNumber);
            }
            if (Installed) {
                latch = bitValue == DigitalLogicState.High ? latch | (1 << bit) : latch & ~(1 << bit);
            }
            return Status(ErrorInfo.ErrorCode.NoErrors);
        }

        public ErrorInfo DIn(DigitalPortType portType, out short dataValue) {
            int mask;
            dataValue = 0;
            if (!PortMask(portType, out mask)) {
                return Status(ErrorInfo.ErrorCode.BadPortNum);
            }
            if (Installed) {
                dataValue = (short)((latch & outputMask & mask) >> FirstBit(portType));
            }
            return Status(ErrorInfo.ErrorCode.NoErrors);
        }

        internal ErrorInfo Status(ErrorInfo.ErrorCode code) {
            return new ErrorInfo(Installed ? code : ErrorInfo.ErrorCode.BadBoard);
        }

        private static int FirstBit(DigitalPortType portType) {
            switch (portType) {
                case DigitalPortType.FirstPortB: return 8;
                case DigitalPortType.FirstPortCL: return 16;
                case DigitalPortType.FirstPortCH: return 20;
                default: return 0;
            }
        }

        private static bool PortMask(DigitalPortType portType, out int mask) {
            switch (portType) {
                case DigitalPortType.FirstPortA:
                case DigitalPortType.FirstPortB:
                    mask = 0xFF << FirstBit(portType);
                    return true;
                case DigitalPortType.FirstPortCL:
                case DigitalPortType.FirstPortCH:
                    mask = 0x0F << FirstBit(portType);
                    return true;
                default:
                    mask = 0;
                    return false;
            }
        }
    }
}
