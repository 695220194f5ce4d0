// Stand-in for outside hardware: runs the 8540 drive (see Drive.cs) on ./COM<n> until stopped.
// Usage: Drive8540.exe <n>
using System;
using System.Threading;

namespace Drive8540
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 1;
            using (new Drive(port))
            {
                Console.WriteLine("8540 drive on COM" + port + "; Ctrl+C stops it.");
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
