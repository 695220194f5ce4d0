// Stand-in for outside hardware: runs BatteryModuleService (see there) until Enter is pressed.
// Usage: BatteryModule.exe [port] [checkNetworkCode] [sendFilesCode] [numberOfICs]
using System;

namespace BatteryModule
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 80;
            uint checkNetworkCode = args.Length > 1 ? uint.Parse(args[1]) : 0u;
            uint sendFilesCode = args.Length > 2 ? uint.Parse(args[2]) : 0u;
            int numberOfIcs = args.Length > 3 ? int.Parse(args[3]) : 1;
            using (new BatteryModuleService(port, checkNetworkCode, sendFilesCode, numberOfIcs))
            {
                Console.WriteLine("Battery module on http://127.0.0.1:" + port + "/ ; Enter stops it.");
                Console.ReadLine();
            }
        }
    }
}
