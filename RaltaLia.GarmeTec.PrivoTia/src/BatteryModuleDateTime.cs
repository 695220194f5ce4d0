/*
 * Carries the UTC time text that BatteryComm serializes to JSON for SetDateTime.
 */
using System;

namespace RaltaLia.GarmeTec.PrivoTia
{
    public class BatteryModuleDateTime
    {
        public String DateTimeUTCnow { get; set; }
    }
}
