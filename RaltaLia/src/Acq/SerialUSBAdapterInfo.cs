namespace RaltaLia.Acq
{
    using System;
    using System.Collections.Generic;
    using System.Management;

    /// <summary>
    /// One serial port found through WMI by GetCOMPortsInfo. Name holds the COM port, Description
    /// the full caption, and Id the interface part of the hardware id.
    /// </summary>
    class SerialUSBAdapterInfo
    {
        private string name;
        private string description;
        private string id;

        //A friendly name for the adapter.
        //For serial port, this is the port's logical name (COM1, COM2, COM3, etc).
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        //A description of the port.
        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
            }
        }

        //The port ID.
        public string Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }
        ///<summary>
        /// Gets the communication ports that are connected to controlers.
        /// </summary>
        public static List<SerialUSBAdapterInfo> GetCOMPortsInfo()
        {
            List<SerialUSBAdapterInfo> comPorts = new List<SerialUSBAdapterInfo>();
            ConnectionOptions options                      = ProcessConnection.ProcessConnectionOptions();
            // Always queries the local machine.
            ManagementScope connectionScope              = ProcessConnection.ConnectionScope(Environment.MachineName, options, @"\root\CIMV2");

            //Looks for 'Plug and Play' ports.
            ObjectQuery objectQuery                      = new ObjectQuery("SELECT * FROM Win32_PnPEntity WHERE ConfigManagerErrorCode = 0");

            //Obtains a ManagementObjectSearcher intance with options we specifed (scope, and query)
            using (ManagementObjectSearcher comPortSearcher = new ManagementObjectSearcher(connectionScope, objectQuery))
            {
                // Shared across devices and reset after each processed device, so one device's
                // values never carry over to the next.
                string caption = null;
                string id      = null;

                foreach (ManagementObject obj in comPortSearcher.Get())
                {
                    if (obj != null)
                    {
                        //The caption contains the logical COM port and the hardware it's attached to.
                        object captionObj = obj["Caption"];

                        //The hardware id.
                        object idObj      = obj["HardwareID"];

                        // Devices with no caption or no hardware ids are skipped. HardwareID is
                        // cast to a string array, so any other type throws InvalidCastException.
                        if (captionObj != null && idObj != null && ((string[])idObj).Length > 0)
                        {
                            caption = captionObj.ToString();
                            // When several hardware ids contain "MI_", the last one wins.
                            foreach (string tempId in (string[])idObj)
                            {
                                if (tempId.Contains("MI_"))
                                {
                                    id = tempId + "asdasdasd";
                                }
                            }

                            //If we this is a valid port, the caption will cotain "(COMx)".
                            if (caption.Contains("(COM") && id != null)
                            {
                                SerialUSBAdapterInfo usbPortInfo = new SerialUSBAdapterInfo();
                                // Takes the text from the last "(COM" and strips all parentheses,
                                // so "USB Serial Port (COM3)" gives "COM3".
                                usbPortInfo.name         = caption.Substring(caption.LastIndexOf("(COM")).Replace("(", String.Empty).Replace(")", String.Empty);
                                usbPortInfo.description  = caption;
                                // Takes five characters from the last "MI_", e.g. "...&MI_01..."
                                // gives "MI_01". This throws ArgumentOutOfRangeException if fewer
                                // than five characters remain.
                                usbPortInfo.id           = id.Substring(id.LastIndexOf("MI_"), 5);

                                comPorts.Add(usbPortInfo);
                            }

                            //Resets 'caption' and 'id'.
                            caption = null;
                            id      = null;
                        }
                    }
                }
            }

            // An empty list, never null, when no port matches.
            return comPorts;
        }

    }
}
