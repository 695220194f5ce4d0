/*
 * Groups a module's type, serial number and version text; all three are supplied at construction
 * and can be changed later through the setters.
 */
using RaltaLia.Instruments;

namespace RaltaLia.GarmeTec.PrivoTia
{
    public class HardwareInfoModule
    {
        private string serialNumber;
        private string version;
        private BraviBexGlobal.Module moduleType;
        /// <summary>
        /// Stores the values as given, without checks, so null strings are kept.
        /// </summary>
        public HardwareInfoModule(BraviBexGlobal.Module moduleType, string serialNumber, string version)
        {
            ModuleType = moduleType;
            SerialNumber = serialNumber;
            Version = version;
        }

        public BraviBexGlobal.Module ModuleType
        {
            get { return moduleType; }
            set { moduleType = value; }
        }
        public string SerialNumber
        {
            get { return serialNumber; }
            set { serialNumber = value; }
        }
        public string Version
        {
            get { return version; }
            set { version = value; }
        }

    }
}
