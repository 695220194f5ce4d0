// Stand-in for outside hardware that can't be had here: the 8540 drive that RaltaLia's LV8540 class
// (RaltaLia/src/LV8540/LV8540.cs) drives over RS-232. The drive sits on a pseudo-terminal and answers
// the class's frames (ENQ, station "00", instruction code, wait digit, data, sum check, CR LF) from
// the state it keeps: a write (codes 80 and up) is stored and acknowledged with ACK "00" CR, a
// read is answered STX "00", four hex digits, ETX, sum check, CR, and a frame with a wrong sum
// check or a code the drive does not keep gets NAK "00", error code, CR. It is reached through the
// port name the class opens: LV8540.Initialize(n) opens "COMn", which Mono takes as a path, so the
// drive puts a link COMn to its terminal in the current directory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace Drive8540
{
    public class Drive : IDisposable
    {
        private const char ENQ = (char)5, STX = (char)2, ETX = (char)3, ACK = (char)6, NAK = (char)21;

        private readonly Dictionary<int, int> registers = new Dictionary<int, int>();
        private readonly int master, slave;
        private readonly string link;
        private readonly Thread thread;
        private volatile bool stopping;

        /// <summary>
        /// Opens a pseudo-terminal and links ./COM{port} to it. The drive keeps the terminal's
        /// other end open itself, so it stays up while the class closes and opens the port.
        /// </summary>
        public Drive(int port)
        {
            master = posix_openpt(O_RDWR | O_NOCTTY);
            if (master < 0 || grantpt(master) != 0 || unlockpt(master) != 0)
                throw new IOException("No pseudo-terminal");
            string path = Marshal.PtrToStringAnsi(ptsname(master));
            slave = open(path, O_RDWR | O_NOCTTY);
            // The control the drive is under (read 7B, written FB) until it is told another.
            registers[0xFB] = 2;
            link = "COM" + port;
            File.Delete(link);
            if (symlink(path, link) != 0)
                throw new IOException("Cannot link " + link + " to " + path);
            thread = new Thread(Serve) { IsBackground = true };
            thread.Start();
        }

        public void Dispose()
        {
            stopping = true;
            thread.Join();
            File.Delete(link);
            close(slave);
            close(master);
        }

        private void Serve()
        {
            StringBuilder received = new StringBuilder();
            byte[] buffer = new byte[256];
            PollFd pollFd = new PollFd { fd = master, events = POLLIN };
            while (!stopping)
            {
                if (poll(ref pollFd, 1, 100) <= 0)
                    continue;
                int count = read(master, buffer, (IntPtr)buffer.Length);
                if (count <= 0)
                    continue;
                received.Append(Encoding.ASCII.GetString(buffer, 0, count));
                int end;
                while ((end = received.ToString().IndexOf("\r\n")) >= 0)
                {
                    string frame = received.ToString(0, end);
                    received.Remove(0, end + 2);
                    int start = frame.IndexOf(ENQ);
                    if (start < 0)
                        continue;
                    byte[] reply = Encoding.ASCII.GetBytes(Answer(frame.Substring(start + 1)));
                    write(master, reply, (IntPtr)reply.Length);
                }
            }
        }

        /// <summary>
        /// Answers one frame: body = station, code, wait digit, data, sum check.
        /// </summary>
        private string Answer(string body)
        {
            if (body.Length < 7 || SumCheck(body.Substring(0, body.Length - 2)) != body.Substring(body.Length - 2))
                return NAK + "002\r";
            int code = Convert.ToInt32(body.Substring(2, 2), 16);
            string data = body.Substring(5, body.Length - 7);
            lock (registers)
            {
                if (code >= 0x80)
                {
                    registers[code] = data.Length > 0 ? Convert.ToInt32(data, 16) : 0;
                    return ACK + "00\r";
                }
                int value;
                if (!Read(code, out value))
                    return NAK + "00B\r";
                string answer = "00" + (value & 0xFFFF).ToString("X4");
                return STX + answer + ETX + SumCheck(answer) + "\r";
            }
        }

        private int Register(int code)
        {
            int value;
            return registers.TryGetValue(code, out value) ? value : 0;
        }

        /// <summary>
        /// The run command (FA) starts forward (02) or reverse (04); the drive then turns at the set
        /// speed (ED) in speed mode (83 = 0), or holds the set torque (96) in torque mode (83 = 1).
        /// The special monitor (72) shows what F3 selected: 06 the running speed, 07 the torque;
        /// 7B the control it is under. What it does not model (input and output power, output
        /// current and voltage, peak values, load factors) reads 0.
        /// </summary>
        private bool Read(int code, out int value)
        {
            bool running = (Register(0xFA) & 0x06) != 0;
            bool torqueMode = Register(0x83) == 1;
            value = 0;
            switch (code)
            {
                case 0x6F:
                    value = running && !torqueMode ? Register(0xED) : 0;
                    return true;
                case 0x72:
                    if (Register(0xF3) == 0x06)
                        value = running && !torqueMode ? Register(0xED) : 0;
                    else if (Register(0xF3) == 0x07)
                        value = running && torqueMode ? Register(0x96) : 0;
                    return true;
                case 0x7A:
                    value = running ? (torqueMode ? 1 : 2) : 0;
                    return true;
                case 0x7B:
                    value = Register(0xFB);
                    return true;
                case 0x70:
                case 0x71:
                    return true;
            }
            return false;
        }

        private static string SumCheck(string text)
        {
            int sum = 0;
            foreach (char c in text)
                sum += c;
            return (sum & 0xFF).ToString("X2");
        }

        private const int O_RDWR = 2, O_NOCTTY = 0x100;
        private const short POLLIN = 1;
        private struct PollFd { public int fd; public short events, revents; }
        [DllImport("libc")] private static extern int posix_openpt(int flags);
        [DllImport("libc")] private static extern int grantpt(int fd);
        [DllImport("libc")] private static extern int unlockpt(int fd);
        [DllImport("libc")] private static extern IntPtr ptsname(int fd);
        [DllImport("libc")] private static extern int open(string path, int flags);
        [DllImport("libc")] private static extern int close(int fd);
        [DllImport("libc")] private static extern int symlink(string target, string link);
        [DllImport("libc")] private static extern int poll(ref PollFd fd, int count, int timeout);
        [DllImport("libc")] private static extern int read(int fd, byte[] buffer, IntPtr count);
        [DllImport("libc")] private static extern int write(int fd, byte[] buffer, IntPtr count);
    }
}
