namespace RaltaLia.Windows.Forms
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Summary description for HexEditBase.
    /// </summary>
    internal class HexEditBase : RichTextBox
    {

        #region Member Variables

        /// <summary>
        /// Not read or written anywhere in this class.
        /// </summary>
        protected bool noUpdate;
        protected ContextMenu menuContext;

        // The key is that the EM_LINEINDEX
        // message will not undo the current
        // selection, like LineFromChar will.
        protected const int EM_LINEINDEX = 187;
        /// <summary>
        /// Win32 edit message: the line number containing a character index.
        /// </summary>
        protected const int EM_LINEFROMCHAR = 201;
        protected const int EM_GETSEL = 176;

        #endregion

        public HexEditBase()
        {
            InitializeComponent();
        }

        #region API Declarations

        public class CharPosition
        {
            protected int line;
            protected int chartr;
            
            public CharPosition()
            {}

            public CharPosition(int line, int chartr)
            {
                this.LinePos = line;
                this.CharPos = chartr;
            }
            
            public int LinePos
            {
                get { return line; }
                set { line = value; }
            }
            
            public int CharPos
            {
                get { return chartr; }
                set { chartr = value; }
            }
            
            public override string ToString()
            {
                return string.Format("{{L={0}, C={1}}}", this.LinePos, this.CharPos);
            }
        }
        #endregion

        #region Keyboard API

        public class Window
        {
            public enum Msgs
            {
                WM_KEYDOWN = 0x100,
            }

            // The windows API that allows for this grunt
            // work of dealing with painting caret only on
            // selected lines.
            [ DllImport("user32")]
                static public extern IntPtr SendMessage(
                HandleRef hWnd, int msg,
                int wParam, int lParam);

            // This is the windows API call to point
            // to where our caret is on the screen.
            [DllImport("user32")]
            public static extern int GetCaretPos(
                ref System.Drawing.Point lpPoint);
        }

        /// <summary>
        /// Summary description for Keyboard.
        /// </summary>
        public class Keyboard
        {


            //
            // Virtual Keys needed for verifying key states
            //
            public enum VirtualKeys
            {
                LSHIFT = 0xA0,
                RSHIFT = 0xA1,
                LCONTROL = 0xA2,
                RCONTROL = 0xA3,
                LMENU = 0xA4,
                RMENU = 0xA5,
                F1 = 0x70,
                F2 = 0x71,
                F3 = 0x72,
                F4 = 0x73,
                F5 = 0x74,
                F6 = 0x75,
                F7 = 0x76,
                F8 = 0x77,
                F9 = 0x78,
                F10 = 0x79,
                F11 = 0x7A,
                F12 = 0x7B,
                KEY_F = 0x46,
            }

            //
            // Get the current state of a virtual key
            //
            [DllImport ("user32.dll")]
            public static extern ushort GetKeyState
                (int keyCode);

            //
            // Is the Shift key currently down?
            //
            public static bool ShiftPressed
            {
                get
                {
                    ushort stateL = 0;
                    ushort stateR = 0;

                    // The high bit of GetKeyState's result marks the key as held down.
                    stateL = GetKeyState (
                        (int)VirtualKeys.LSHIFT);
                    stateR = GetKeyState (
                        (int)VirtualKeys.RSHIFT);

                    return(((stateL & 0x8000) > 0) ||
                        ((stateR & 0x8000) > 0));
                }
            }

            //
            // Is the Ctrl key currently down?
            //
            public static bool CtrlPressed
            {
                get
                {
                    ushort stateL = 0;
                    ushort stateR = 0;

                    stateL = GetKeyState (
                        (int)VirtualKeys.LCONTROL);
                    stateR = GetKeyState (
                        (int)VirtualKeys.RCONTROL);

                    return(((stateL & 0x8000) > 0) ||
                        ((stateR & 0x8000) > 0));
                }
            }
        }
        #endregion

        #region Control Properties

        public Point CaretPosition
        {
            get
            {
                Point pt = Point.Empty;
                // GetCaretPos reports the caret of the calling thread, in client coordinates; on
                // failure the point stays Empty.
                HexEditBase.Window.GetCaretPos(
                    ref pt);
                return pt;
            }
        }

        #endregion

        #region Control Methods

        public int LineIndex(int line) 
        {
            // EM_LINEINDEX gives the character index of the first character on a line; a line of
            // -1 means the line holding the caret.
            return (int)HexEditBase.Window.SendMessage(new HandleRef(this, this.Handle), EM_LINEINDEX, line, 0);
        }

        public int LineIndex() 
        {
            return this.LineIndex(-1);
        }

        public HexEditBase.CharPosition Position
        {
            get
            {
                return new HexEditBase.CharPosition(
                           this.GetLineFromCharIndex(this.SelectionStart),
                           this.SelectionStart - this.LineIndex());
            }
        }

        // Takes from a line of data and gets a simple
        // character back receiving '·' if the
        // character is not visible.
        protected char GetDisplayChar(char data)
        {
            // Control codes below 0x20 and the DEL code 0x7F are replaced.
            if (0x20 > (int)data || 0x7F == (int)data)
            {
                data = '·';
            }
            return data;
        }

        protected char GetDisplayChar(byte data)
        {
            return this.GetDisplayChar(
                (char)data);
        }

        // Measures the width of the font to know how wide
        // to set the font.
        protected int GetFontWidth()
        {
            // The Graphics object is never disposed.
            Graphics g = this.CreateGraphics();
            string str = "WWWWWWWWWWWWWWWW";
            // Averages over 16 W characters, so a proportional font gives the width of its widest
            // letter, not an average width. Example: a width of 112.0 gives 7.
            return (int)(g.MeasureString(str, this.Font).Width + 0.09) / str.Length;
        }

        public void SetTextTabLocations()
        {
            int lMultiplyer = 4;
            int lTabDefCt = 32;
            int[] larTabs = new int[lTabDefCt];
            int lFontWidth = GetFontWidth();

            // 32 tab stops every 4 characters: 4, 8, ... 128 character widths.
            for(int idx = 0; idx < lTabDefCt; idx++)
                larTabs[idx] = lFontWidth * ((idx+1) * lMultiplyer);
            
            this.SelectionTabs = larTabs;
        }

        protected byte HexCtoB(char var)
        {
            byte bRtn = 0;
            // Digits map to 0-9 and capitals A-F to 10-15; any other char, lowercase included,
            // gives an unchecked wrapped byte.
            if ((var >= '0') && (var <= '9'))
                bRtn = (byte)(var-0x30);
            else
                bRtn = (byte)(var-0x41+10);

            return bRtn;
        }
        #endregion

        public virtual void InitializeComponent()
        {
        }

    }
}
