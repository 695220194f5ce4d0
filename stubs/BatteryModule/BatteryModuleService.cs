// Stand-in for outside hardware that can't be had here: the Li-ion battery module that
// RaltaLia.GarmeTec.PrivoTia.BatteryComm reaches over HTTP/JSON. It is a small HTTP service on
// 127.0.0.1 that keeps the module's state (cells of up to three ICs, settings, configuration, clock,
// balance commands, temperature limits, last firmware received) and answers the requests that
// BatteryComm makes from that state and from what was posted. BatteryComm finds the module by the
// name liionbattery.local, so that name must map to 127.0.0.1 in the host table (/etc/hosts).
// The JSON layouts are the ones BatteryComm parses; the balancing and fault rules are this
// stand-in's own.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace BatteryModule
{
    public class BatteryModuleService : IDisposable
    {
        public const int CellsPerIc = 18;

        // Cell values are integers in 1/10000 V and 1/10000 degC, as the module sends them.
        public int[][] CellVoltages;
        public int[][] CellTemperatures;
        public uint[] CellBalanceState = new uint[CellsPerIc];
        public int NumberOfIcs;
        public int BatteryType;
        public decimal StateOfCharge = 0.5m;
        public int BatteryCurrent;
        public decimal ChargeCellVoltage = 3.65m, ChargeCellCurrent = 1.3m, CutOffCellCurrent = 0.065m, CutOffCellVoltage = 2.5m, CellRatedCapacity = 2.6m;
        public decimal FaultTempThresholdCharge = 60, FaultTempThresholdDischarge = 80;
        public string SerialLetter = "B", SerialNumber = "1000001", BoardVersion = "A", SoftVersion = "1.0.0";
        public string HostName = "liionbattery";
        public List<string> NetworkList = new List<string>();
        public TimeSpan ClockOffset;
        public string UpdateVersion, UpdateFileName;
        public byte[] UpdateFile;

        private readonly uint checkNetworkCode, sendFilesCode;
        private readonly HttpListener listener = new HttpListener();
        private readonly Thread thread;
        private readonly object sync = new object();

        /// <summary>Starts serving on http://127.0.0.1:port/ with the module's authorisation codes.</summary>
        public BatteryModuleService(int port, uint checkNetworkCode, uint sendFilesCode, int numberOfIcs = 1)
        {
            this.checkNetworkCode = checkNetworkCode;
            this.sendFilesCode = sendFilesCode;
            NumberOfIcs = numberOfIcs;
            CellVoltages = new int[3][];
            CellTemperatures = new int[3][];
            for (int ic = 0; ic < 3; ic++)
            {
                // 13 cells are fitted to each IC; the other entries stay 0.
                CellVoltages[ic] = new int[CellsPerIc];
                CellTemperatures[ic] = new int[CellsPerIc];
                for (int cell = 0; cell < 13; cell++)
                {
                    CellVoltages[ic][cell] = 36000;
                    CellTemperatures[ic][cell] = 250000;
                }
            }
            Port = port;
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            thread = new Thread(Serve) { IsBackground = true, Name = "BatteryModuleService" };
            thread.Start();
        }

        public int Port { get; }

        /// <summary>A free TCP port on 127.0.0.1.</summary>
        public static int FreePort()
        {
            var probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        public void Dispose()
        {
            listener.Close();
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                int status = 200;
                string body;
                try
                {
                    lock (sync)
                    {
                        body = Answer(context.Request, ref status);
                    }
                }
                catch (Exception e)
                {
                    status = 400;
                    body = e.Message;
                }
                try
                {
                    byte[] bytes = Encoding.UTF8.GetBytes(body);
                    context.Response.StatusCode = status;
                    context.Response.ContentType = "application/json";
                    context.Response.ContentLength64 = bytes.Length;
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                }
                catch (Exception)
                {
                    // The client has gone.
                }
            }
        }

        private string Answer(HttpListenerRequest request, ref int status)
        {
            string path = request.Url.AbsolutePath.TrimEnd('/');
            bool post = request.HttpMethod == "POST";
            byte[] posted = new byte[0];
            if (post)
            {
                using (var memory = new MemoryStream())
                {
                    request.InputStream.CopyTo(memory);
                    posted = memory.ToArray();
                }
            }
            switch (path)
            {
                case "/BatteryModule":
                    if (post)
                    {
                        ApplyIc(posted);
                        return "{}";
                    }
                    return Values();
                case "/BatteryModule/Settings":
                    return Serialize(new
                    {
                        batteryChargeCellVoltage = ChargeCellVoltage,
                        batteryChargeCellCurrent = ChargeCellCurrent,
                        batteryCutOffCellCurrent = CutOffCellCurrent,
                        batteryCutOffCellVoltage = CutOffCellVoltage,
                        batteryCellRatedCapacity = CellRatedCapacity,
                        faultTempThresholdCharge = FaultTempThresholdCharge,
                        faultTempThresholdDischarge = FaultTempThresholdDischarge
                    });
                case "/BatteryModule/Config":
                    return Serialize(new
                    {
                        serialLetter = SerialLetter,
                        serialNumber = SerialNumber,
                        boardVersion = BoardVersion,
                        softVersion = SoftVersion,
                        dateTimeUTC = (DateTime.UtcNow + ClockOffset).ToString("yyyy-MM-ddTHH:mm:ss")
                    });
                case "/BatteryModule/CheckNetwork":
                    if (post)
                    {
                        if (!Authorised(request, checkNetworkCode, ref status))
                            return "{}";
                        // This module is alone on its network.
                        NetworkList = new List<string> { HostName };
                        return "{}";
                    }
                    return Serialize(new { moduleHostName = HostName, batteryNetworkList = NetworkList });
                case "/BatteryModule/SetDateTime":
                    using (JsonDocument json = JsonDocument.Parse(posted))
                    {
                        DateTime utc = DateTime.Parse(json.RootElement.GetProperty("DateTimeUTCnow").GetString(), System.Globalization.CultureInfo.InvariantCulture);
                        ClockOffset = utc - DateTime.UtcNow;
                    }
                    return "{}";
                case "/BatteryModule/SendUpdateFiles":
                    if (!Authorised(request, sendFilesCode, ref status))
                        return "refused";
                    ReadUpdate(request.ContentType, posted);
                    return "received " + UpdateFileName + " (" + UpdateFile.Length + " bytes), version " + UpdateVersion;
            }
            status = 404;
            return "{}";
        }

        private static bool Authorised(HttpListenerRequest request, uint code, ref int status)
        {
            if (request.QueryString["code"] == code.ToString())
                return true;
            status = 401;
            return false;
        }

        private static string Serialize(object value)
        {
            return JsonSerializer.Serialize(value);
        }

        /// <summary>
        /// A cell balances when told to discharge, or in Auto when it stands more than 10 mV above
        /// the lowest cell of its IC. A cell above the temperature limit raises Overtemperature.
        /// </summary>
        private string Values()
        {
            var reply = new Dictionary<string, object>();
            reply["numberOfICs"] = NumberOfIcs;
            reply["batteryType"] = BatteryType;
            long input = 0;
            bool balancing = false, hot = false;
            var ics = new Dictionary<string, object>();
            for (int ic = 0; ic < NumberOfIcs; ic++)
            {
                int lowest = CellVoltages[ic].Take(13).Min();
                int[] balance = new int[CellsPerIc];
                for (int cell = 0; cell < 13; cell++)
                {
                    bool on = CellBalanceState[cell] == 2 || (CellBalanceState[cell] == 0 && CellVoltages[ic][cell] > lowest + 100);
                    balance[cell] = on ? 10000 : 0;
                    balancing |= on;
                    hot |= CellTemperatures[ic][cell] > FaultTempThresholdDischarge * 10000;
                    input += CellVoltages[ic][cell];
                }
                ics[ic == 0 ? "iCs" : "iCs_" + (ic + 1)] = new { cellVoltages = CellVoltages[ic], cellTemperatures = CellTemperatures[ic], cellBalancing = balance };
            }
            reply["stateMachineState"] = balancing ? 6 : 3;
            reply["faultFlag"] = hot ? 1 : 0;
            reply["stateOfCharge"] = StateOfCharge;
            reply["inputVoltage"] = input;
            reply["batteryCurrent"] = BatteryCurrent;
            foreach (var pair in ics)
                reply[pair.Key] = pair.Value;
            return Serialize(reply);
        }

        private void ApplyIc(byte[] posted)
        {
            using (JsonDocument json = JsonDocument.Parse(posted))
            {
                JsonElement root = json.RootElement;
                CellBalanceState = root.GetProperty("CellBalanceState").EnumerateArray().Select(e => e.GetUInt32()).ToArray();
                FaultTempThresholdCharge = root.GetProperty("faultTempThresholdCharge").GetDecimal();
                FaultTempThresholdDischarge = root.GetProperty("faultTempThresholdDischarge").GetDecimal();
            }
        }

        /// <summary>Takes the "updateVersion" and "UpdateFile" parts of a multipart/form-data body.</summary>
        private void ReadUpdate(string contentType, byte[] posted)
        {
            string boundary = "--" + contentType.Substring(contentType.IndexOf("boundary=") + 9).Trim('"');
            string text = Encoding.GetEncoding("ISO-8859-1").GetString(posted);
            foreach (string part in text.Split(new[] { boundary }, StringSplitOptions.None))
            {
                int split = part.IndexOf("\r\n\r\n");
                if (split < 0)
                    continue;
                string head = part.Substring(0, split);
                string content = part.Substring(split + 4);
                content = content.EndsWith("\r\n") ? content.Substring(0, content.Length - 2) : content;
                if (head.Contains("name=updateVersion") || head.Contains("name=\"updateVersion\""))
                    UpdateVersion = content;
                else if (head.Contains("name=UpdateFile") || head.Contains("name=\"UpdateFile\""))
                {
                    UpdateFile = Encoding.GetEncoding("ISO-8859-1").GetBytes(content);
                    int name = head.IndexOf("filename=");
                    UpdateFileName = head.Substring(name + 9).Split(';', '\r')[0].Trim('"');
                }
            }
        }
    }
}
