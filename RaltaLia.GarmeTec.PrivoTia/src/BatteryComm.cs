/*
 * Talks to a battery module's HTTP service. It finds the module's address by name lookup and ping.
 * It then reads live cell data, charge settings, configuration and network lists from
 * /BatteryModule endpoints, and posts balance modes, temperature limits, the clock and update
 * files back. MasterModuleBatteryClient must be assigned first, because every HTTP request goes
 * through that client with relative paths, and the assignment itself posts the current UTC time.
 * The public Read and Send methods start their async work without awaiting it, so callers learn of
 * completion by polling DataReady or ConfigReady or by handling SettingsReadyEvent and
 * TimeOutEvent. Replies are parsed by searching the raw JSON text for field names rather than by
 * deserializing it.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.NetworkInformation;
using System.Text.Json;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Net;

namespace RaltaLia.GarmeTec.PrivoTia
{
    public class BatteryComm
    {
        /// <summary>
        /// Formatted into the code query parameter of the CheckNetwork POST; uiSendFilesPassword
        /// below plays the same part for the SendUpdateFiles POST.
        /// </summary>
        private const uint uiCheckNetworkPassword = 0u;
        private const uint uiSendFilesPassword = 0u;

        /// <summary>
        /// Raised by GetAsyncSettings only after the five charge settings and BatteryType have been
        /// stored, and only when the watchdog did not fire first.
        /// </summary>
        public event EventHandler SettingsReadyEvent;
        /// <summary>
        /// Raised from the timer tick when a settings or network-list request outlasts its limit; a
        /// WinForms timer raises Tick on the UI thread.
        /// </summary>
        public event EventHandler TimeOutEvent;

        /// <summary>
        /// Taken from numberOfICs; only values above 1 and above 2 make ConvertData fill the second
        /// and third rows.
        /// </summary>
        public int NbIcs { get; set; }
        /// <summary>
        /// One row per IC, at most three; each row holds 13 cell values already scaled and
        /// formatted as text such as "3.6512", filled by ConvertData.
        /// </summary>
        public string[][] VoltValue { get; set; }
        public string[][] TempValue { get; set; }
        public string[][] BalanceValue { get; set; }
        public float Voltage { get; set; }
        public float Current { get; set; }
        public float Temperature { get; set; }
        /// <summary>
        /// State of charge in percent, scaled by ConvertData from a fraction.
        /// </summary>
        public float Soc { get; set; }
        public bool Charging { get; set; }
        public bool Discharging { get; set; }
        public bool Standby { get; set; }
        public bool Precharging { get; set; }
        public bool Balancing { get; set; }
        public bool Charged { get; set; }
        public bool Discharged { get; set; }
        public bool Overcurrent { get; set; }
        public bool Overheat { get; set; }
        public bool Overvoltage { get; set; }
        public bool Connected { get; set; }
        /// <summary>
        /// False while GetAsync is waiting and parsing, true once ConvertData has filled every
        /// reading.
        /// </summary>
        public bool DataReady { get; set; }
        public float CellVoltage { get; set; }
        public float CellCurrent { get; set; }
        public float CutOffCurrent { get; set; }
        public float CutOffVoltage { get; set; }
        public float CellRatedCapacity { get; set; }
        public int BatteryType { get; set; }
        /// <summary>
        /// Set by the timer tick. GetAsyncSettings and GetNetworkListAsync clear it before sending
        /// and drop the reply if it became true.
        /// </summary>
        public bool TimeOut { get; set; }
        /// <summary>
        /// False while GetAsyncConfig runs, true once serial number and both versions are set.
        /// </summary>
        public bool ConfigReady { get; set; }
        public string SerialNumber { get; set; }
        public string BoardVersion { get; set; }
        public string SoftVersion { get; set; }
        public double TempLimitCharge { get; set; }
        public double TempLimitDischarge { get; set; }
        public string ModuleHostName { get; set; }
        public string[] ModuleListName { get; set; }
        private delegate void ReadBatteryValuesDelegate();
        private HttpClient masterModuleBatteryClient;
        /// <summary>
        /// WinForms timer used as a watchdog. Its Interval is rewritten before each watched
        /// request: 8000 ms for settings, 1000 ms for the network list.
        /// </summary>
        private System.Windows.Forms.Timer timeOut;
        /// <summary>
        /// Balance mode for the 13 cells that SetAsync sends; SetCellControl throws
        /// IndexOutOfRangeException for indices outside 0 to 12.
        /// </summary>
        private BraviBexBatteryModule.CellControlEnum[] cellControl = new BraviBexBatteryModule.CellControlEnum[13];



        /// <summary>
        /// Result of the last TransferFile that got a reply: the reason phrase and the body joined
        /// by a colon. Exceptions leave it unchanged.
        /// </summary>
        public string httpUpdateConfirmation = "";

        /// <summary>
        /// After construction only the outer arrays exist; their rows stay null until ConvertData
        /// fills them. The timer starts stopped, and every cell starts in Auto.
        /// </summary>
        public BatteryComm()
        {
            VoltValue = new string[3][];
            TempValue = new string[3][];
            BalanceValue = new string[3][];
            for (int index = 0; index < 13; ++index)
            {
                cellControl[index] = BraviBexBatteryModule.CellControlEnum.Auto;
            }
            timeOut = new Timer();
            timeOut.Interval = 8000;
            timeOut.Stop();
            timeOut.Tick += new System.EventHandler(OnTimeOutTick);
            TimeOut = false;
        }

        /// <summary>
        /// Resolves and pings both host names in parallel and waits at most 3000 ms for the pair; a
        /// lookup still running at the deadline is ignored. When both answer, the USB address wins.
        /// When neither answers, or anything throws, the result is an empty string.
        /// </summary>
        public static string GetBaseAddressIP()
        {
            string base_address = "";
            string base_address_usb = "";

            try
            {

                Task<string> task = Task<string>.Factory.StartNew(() =>
                {
                    return ResolveAndPingHost("liionbattery.local");
                });

                Task<string> taskUsb = Task<string>.Factory.StartNew(() =>
                {
                    return ResolveAndPingHost("liionbatteryusb.local");
                });
                // WaitAll with a timeout returns false rather than throwing, so the IsCompleted
                // checks below decide which results can be used.
                Task.WaitAll(new Task[] { task, taskUsb }, 3000);
                if (task.IsCompleted && !task.IsFaulted)
                {
                    try
                    {
                        base_address = task.Result;
                    }
                    //catches the aggregate of all exceptions thrown by our tasks
                    catch (AggregateException e)
                    {
                        Console.WriteLine("task failed: " + e.InnerException?.Message);
                    }
                }

                if (taskUsb.IsCompleted && !taskUsb.IsFaulted)
                {
                    try
                    {
                        base_address_usb = taskUsb.Result;
                    }
                    //catches the aggregate of all exceptions thrown by our tasks
                    catch (AggregateException e)
                    {
                        Console.WriteLine("taskUsb failed: " + e.InnerException?.Message);
                    }
                }

                if (base_address_usb.Length > 0)
                {
                    base_address = base_address_usb;
                }
            }
            catch { }


            return base_address;
        }

        /// <summary>
        /// Returns the first address DNS gives for the name, but only if it answers a ping within
        /// 100 ms. Otherwise, or on any lookup or ping exception, it returns an empty string; later
        /// addresses in the list are never tried.
        /// </summary>
        static string ResolveAndPingHost(string hostName)
        {
            string retourAddress = string.Empty;
            try
            {
                IPAddress[] ipEntries = Dns.GetHostAddresses(hostName);

                if (ipEntries.Length >= 1)
                {
                    using (Ping pinger = new Ping())
                    {
                        PingReply reply = pinger.Send(ipEntries[0], 100);
                        retourAddress = reply.Status == IPStatus.Success ? ipEntries[0].ToString() : string.Empty;
                    }
                }

            }
            catch
            {
                Console.WriteLine("Host non joignable");
            }

            return retourAddress;
        }

        /// <summary>
        /// Only stores the mode; nothing reaches the module until SendState.
        /// </summary>
        public void SetCellControl(int index, BraviBexBatteryModule.CellControlEnum value)
        {
            cellControl[index] = value;
        }

        /// <summary>
        /// Write-only. Besides storing the client, each assignment starts a POST of the current UTC
        /// time without waiting for it. Requests use relative paths, so the client needs a
        /// BaseAddress.
        /// </summary>
        public HttpClient MasterModuleBatteryClient
        {
            set
            {
                masterModuleBatteryClient = value;
                InitDateTime();
            }
        }

        /// <summary>
        /// Starts GetAsync and returns at once; DataReady turns true when parsing completes.
        /// </summary>
        public void ReadBatteryValues()
        {
            GetAsync();
        }

        public void ReadSettings()
        {
            GetAsyncSettings();
        }

        public void ReadConfig()
        {
            GetAsyncConfig();
        }

        /// <summary>
        /// Runs the read on the thread pool and blocks until it ends, so awaits inside do not need
        /// the blocked calling thread to resume. ConfigReady and the version strings are set on
        /// return, and an exception from the read surfaces as AggregateException.
        /// </summary>
        public void ReadConfigWait()
        {
            Task.Run(() => GetAsyncConfig()).Wait();
        }

        public void ReadNetworkList()
        {
            GetNetworkListAsync();
        }

        public void DetectModuleOnNetwork()
        {
            SetCheckNetworkAsync();
        }



        public void SendState()
        {
            SetAsync();
        }

        /// <summary>
        /// The version travels as its decimal text in the updateVersion form field.
        /// </summary>
        public void SendUpdateFile(String sFilePath, int fileVersion)
        {
            TransferFile(sFilePath, fileVersion.ToString());
        }

        /// <summary>
        /// Fetches /BatteryModule and parses it with ConvertData. A parse exception ends the task
        /// and leaves DataReady false.
        /// </summary>
        private async Task GetAsync()
        {
            // Send the GET request
            Connected = false;
            DataReady = false;
            String jsonResponse = await (await masterModuleBatteryClient.GetAsync("/BatteryModule")).Content.ReadAsStringAsync();
            ConvertData(jsonResponse);
            DataReady = true;
        }

        /// <summary>
        /// Guards the settings GET with the 8000 ms timer. If the tick fires first, TimeOut is set
        /// and the reply that arrives later is discarded, because the timer does not cancel the
        /// request. Otherwise it parses five settings, fetches /BatteryModule again for
        /// batteryType, and raises SettingsReadyEvent.
        /// </summary>
        private async Task GetAsyncSettings()
        {
            TimeOut = false;
            timeOut.Interval = 8000;
            timeOut.Start();
            HttpResponseMessage httpResponse = await masterModuleBatteryClient.GetAsync("/BatteryModule/Settings");
            timeOut.Stop();
            if (!TimeOut)
            {
                // The reply writes decimals with a dot, but Convert.ToSingle uses the current
                // culture. Swapping the dot for the local separator keeps values right: "3.65"
                // becomes "3,65" under a comma culture and parses as 3.65.
                string decSeparator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
                string jsonResponse = await httpResponse.Content.ReadAsStringAsync();
                CellVoltage = Convert.ToSingle(GetFieldValue("batteryChargeCellVoltage", jsonResponse).Replace(".", decSeparator));
                CellCurrent = Convert.ToSingle(GetFieldValue("batteryChargeCellCurrent", jsonResponse).Replace(".", decSeparator));
                CutOffCurrent = Convert.ToSingle(GetFieldValue("batteryCutOffCellCurrent", jsonResponse).Replace(".", decSeparator));
                CutOffVoltage = Convert.ToSingle(GetFieldValue("batteryCutOffCellVoltage", jsonResponse).Replace(".", decSeparator));
                CellRatedCapacity = Convert.ToSingle(GetFieldValue("batteryCellRatedCapacity", jsonResponse).Replace(".", decSeparator));
                httpResponse = await masterModuleBatteryClient.GetAsync("/BatteryModule");
                jsonResponse = await httpResponse.Content.ReadAsStringAsync();
                BatteryType = Convert.ToInt32(GetFieldValue("batteryType", jsonResponse));
                if (SettingsReadyEvent != null)
                {
                    SettingsReadyEvent(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Reads serial number and versions. GetFieldValue returns string values with their quotes,
        /// and Substring(1, Length - 2) removes them.
        /// </summary>
        private async Task GetAsyncConfig()
        {
            ConfigReady = false;
            HttpResponseMessage httpResponse = await masterModuleBatteryClient.GetAsync("/BatteryModule/Config");
            string jsonResponse = await httpResponse.Content.ReadAsStringAsync();
            // serialLetter is optional; when present its unquoted text is put ahead of the serial
            // number, so "B" and "1234" give "B1234".
            string serialLetter = jsonResponse.Contains("serialLetter") ? GetFieldValue("serialLetter", jsonResponse) : string.Empty;
            serialLetter = serialLetter.Length > 0 ? serialLetter.Substring(1, serialLetter.Length - 2) : string.Empty;
            SerialNumber = GetFieldValue("serialNumber", jsonResponse);
            SerialNumber = serialLetter + SerialNumber.Substring(1, SerialNumber.Length - 2);
            BoardVersion = GetFieldValue("boardVersion", jsonResponse);
            BoardVersion = BoardVersion.Substring(1, BoardVersion.Length - 2);
            SoftVersion = GetFieldValue("softVersion", jsonResponse);
            SoftVersion = SoftVersion.Substring(1, SoftVersion.Length - 2);
            ConfigReady = true;
        }

        /// <summary>
        /// Same watchdog pattern as GetAsyncSettings, with a 1000 ms limit.
        /// </summary>
        private async Task GetNetworkListAsync()
        {
            TimeOut = false;
            timeOut.Interval = 1000;
            timeOut.Start();
            HttpResponseMessage httpResponse = await masterModuleBatteryClient.GetAsync("/BatteryModule/CheckNetwork");
            timeOut.Stop();
            if (!TimeOut)
            {

                string jsonResponse = await httpResponse.Content.ReadAsStringAsync();
                // All quotes are removed first, so the parsers below skip only the colon
                // (GetFieldValue1) or the colon and bracket (GetFieldStringArray). Example:
                // {moduleHostName:mod1,batteryNetworkList:[a,b]} gives "mod1" and ["a","b"].
                jsonResponse = jsonResponse.Replace("\"", "");
                ModuleHostName = GetFieldValue1("moduleHostName", jsonResponse);
                string search = "batteryNetworkList";
                ModuleListName = GetFieldStringArray(search, jsonResponse);
            }
        }

        private async Task SetCheckNetworkAsync()
        {
            StringContent content = new StringContent("");
            content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
            // Posts an empty body labelled application/json, with the code in the query string.
            HttpResponseMessage httpResponse = await masterModuleBatteryClient.PostAsync(string.Format("/BatteryModule/CheckNetwork?code={0}", uiCheckNetworkPassword), content);
            String jsonResponse = await httpResponse.Content.ReadAsStringAsync();
        }

        /// <summary>
        /// Stops the timer so it fires once per watched request, then flags and announces the
        /// timeout.
        /// </summary>
        private void OnTimeOutTick(Object sender, EventArgs e)
        {
            timeOut.Stop();
            TimeOut = true;
            if (TimeOutEvent != null)
            {
                TimeOutEvent(this, new EventArgs());
            }
        }

        /// <summary>
        /// Each IC block is found by its marker ("iCs", "iCs_2", "iCs_3") and the search text is
        /// cut there, so the cell field lookups find that block's arrays rather than the first
        /// IC's. When NbIcs is 1 or 2, the rows beyond it keep whatever they held before.
        /// </summary>
        private void ConvertData(string jsonResponse)
        {
            NbIcs = Convert.ToInt32(GetFieldValue("numberOfICs", jsonResponse));
            int startIndex = jsonResponse.IndexOf("iCs");
            var jsonIcs = jsonResponse.Substring(startIndex);
            VoltValue[0] = GetFieldValue("cellVoltages", jsonIcs, 13);
            TempValue[0] = GetFieldValue("cellTemperatures", jsonIcs, 13);
            BalanceValue[0] = GetFieldValue("cellBalancing", jsonIcs, 13);
            if (NbIcs > 1)
            {
                startIndex = jsonResponse.IndexOf("iCs_2");
                jsonIcs = jsonResponse.Substring(startIndex);
                VoltValue[1] = GetFieldValue("cellVoltages", jsonIcs, 13);
                TempValue[1] = GetFieldValue("cellTemperatures", jsonIcs, 13);
                BalanceValue[1] = GetFieldValue("cellBalancing", jsonIcs, 13);
                if (NbIcs > 2)
                {
                    startIndex = jsonResponse.IndexOf("iCs_3");
                    jsonIcs = jsonResponse.Substring(startIndex);
                    VoltValue[2] = GetFieldValue("cellVoltages", jsonIcs, 13);
                    TempValue[2] = GetFieldValue("cellTemperatures", jsonIcs, 13);
                    BalanceValue[2] = GetFieldValue("cellBalancing", jsonIcs, 13);
                }
            }
            // Raw voltage and current are in units of 1/10000, so "482000" gives 48.2.
            Voltage = Convert.ToSingle(GetFieldValue("inputVoltage", jsonResponse)) / 10000f;
            Current = Convert.ToSingle(GetFieldValue("batteryCurrent", jsonResponse)) / 10000f;
            // Temperature is the highest of the first IC's 13 cell temperatures, starting from 0,
            // so all-negative readings leave 0.
            Temperature = 0.0f;
            for (int index = 0; index < 13; ++index)
            {
                float temp = Convert.ToSingle(TempValue[0][index]);
                if (temp > Temperature)
                {
                    Temperature = temp;
                }
            }
            // stateOfCharge is parsed independently of culture and scaled to percent, so "0.85"
            // gives 85.
            Soc = Convert.ToSingle(GetFieldValue("stateOfCharge", jsonResponse), System.Globalization.CultureInfo.InvariantCulture) * 100f;
            // The state numbers match positions in BatteryParameters.State: 1 Precharge, 3
            // Standby, 4 Discharge, 5 Charge, 6 Balance, 8 Charged. Any other value, such as 2 for
            // Fault, clears all six flags.
            int nStatus = Convert.ToInt32(GetFieldValue("stateMachineState", jsonResponse));
            Charging = nStatus == 5;
            Discharging = nStatus == 4;
            Standby = nStatus == 3;
            Precharging = nStatus == 1;
            Balancing = nStatus == 6;
            Charged = nStatus == 8;
            // faultFlag numbers match BatteryParameters.FaultFlag: 1 Overtemperature sets
            // Overheat, 2 sets Overcurrent, 3 sets Overvoltage, and 4 Undervoltage sets
            // Discharged. 0 clears all four.
            int nFault = Convert.ToInt32(GetFieldValue("faultFlag", jsonResponse));
            Discharged = nFault == 4;
            Overcurrent = nFault == 2;
            Overheat = nFault == 1;
            Overvoltage = nFault == 3;


        }

        /// <summary>
        /// Skips the name plus three characters (closing quote, colon, opening bracket) and reads
        /// up to the first ']'. Each value followed by a comma is divided by 10000 and formatted
        /// with four decimals in the current culture, so "36512" becomes "3.6512". A value with no
        /// comma after it is left null, as are slots beyond the values found.
        /// </summary>
        private string[] GetFieldValue(string name, string json, int n)
        {
            string[] result = new string[n];

            int startIndex = json.IndexOf(name) + name.Length + 3;
            var field = json.Substring(startIndex);
            string valArray = field.Substring(0, field.IndexOf("]"));
            for (int i = 0; i < n; i++)
            {
                int endIndex = valArray.IndexOf(",");
                if (endIndex != -1)
                {
                    result[i] = (Convert.ToSingle(valArray.Substring(0, endIndex)) / 10000.0f).ToString("0.0000");
                }
                valArray = valArray.Substring(endIndex + 1);
            }

            return result;
        }

        /// <summary>
        /// Expects quotes already stripped. It skips the name plus ":[" and splits the text up to
        /// the first ']' on commas. The count is commas plus one, so an empty list yields one empty
        /// string.
        /// </summary>
        private string[] GetFieldStringArray(string name, string json)
        {


            int startIndex = json.IndexOf(name) + name.Length + 2;
            var field = json.Substring(startIndex);
            string valArray = field.Substring(0, field.IndexOf("]"));
            int n = valArray.Length - valArray.Replace(",", "").Length + 1;
            string[] result = new string[n];
            for (int i = 0; i < n; i++)
            {
                int endIndex = valArray.IndexOf(",");
                if (endIndex != -1)
                {
                    result[i] = (valArray.Substring(0, endIndex));
                }
                else
                {
                    result[i] = valArray;
                }

                valArray = valArray.Substring(endIndex + 1);
            }

            return result;
        }



        /// <summary>
        /// Returns the raw text after "name": up to the next comma, quotes included for strings. In
        /// {"numberOfICs":2,...} the name ends before its closing quote, and +2 skips the quote and
        /// colon, giving "2". With no later comma it drops the last two characters instead, so
        /// "3}}" gives "3". Only the first occurrence of name is used.
        /// </summary>
        private string GetFieldValue(string name, string json)
        {
            int startIndex = json.IndexOf(name) + name.Length;
            var field = json.Substring(startIndex + 2);
            int endIndex = field.IndexOf(",");
            string ret = "";
            if (endIndex != -1)
            {
                ret = field.Substring(0, endIndex);
            }
            else
            {
                ret = field.Substring(0, field.Length - 2);
            }

            return ret;
        }

        /// <summary>
        /// Variant for text without quotes. It skips the name and one colon, and returns an empty
        /// string when no comma follows.
        /// </summary>
        private string GetFieldValue1(string name, string json)
        {
            int startIndex = json.IndexOf(name) + name.Length;
            var field = json.Substring(startIndex + 1);
            int endIndex = field.IndexOf(",");
            string ret = "";
            if (endIndex != -1)
            {
                ret = field.Substring(0, endIndex);
            }

            return ret;
        }

        /// <summary>
        /// Builds an IC whose first 13 CellBalanceState slots carry the cell modes as their enum
        /// numbers; the other 5 stay 0. Both temperature limits are added. System.Text.Json writes
        /// every public property, so the zero-filled voltage, temperature and balancing arrays are
        /// sent too. Any exception is swallowed.
        /// </summary>
        private async Task SetAsync()
        {
            IC ic = new IC();
            for (int i = 0; i < 13; i++)
            {
                ic.CellBalanceState[i] = (uint)cellControl[i];
            }
            ic.faultTempThresholdCharge = this.TempLimitCharge;
            ic.faultTempThresholdDischarge = this.TempLimitDischarge;
            try
            {
                StringContent content = new StringContent(JsonSerializer.Serialize<IC>(ic));
                content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                HttpResponseMessage httpResponse = await masterModuleBatteryClient.PostAsync("/BatteryModule", content);
            }
            catch (Exception)
            {
            }


        }

        /// <summary>
        /// Sends UTC time as ISO text to the second with no zone suffix; exceptions are swallowed.
        /// </summary>
        private async Task InitDateTime()
        {
            try
            {
                BatteryModuleDateTime dt = new BatteryModuleDateTime();
                dt.DateTimeUTCnow = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss");
                StringContent content = new StringContent(JsonSerializer.Serialize<BatteryModuleDateTime>(dt));
                content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                HttpResponseMessage httpResponse = await masterModuleBatteryClient.PostAsync("/BatteryModule/SetDateTime", content);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Sends the file as an octet-stream part named UpdateFile under its own file name, beside
        /// an updateVersion text part. The nested usings keep the file open until the POST
        /// finishes. Exceptions, including a missing file, are swallowed.
        /// </summary>
        private async Task TransferFile(string filePath,string version)
        {
            try
            {
                using (FileStream fileStream = File.OpenRead(filePath))
                {
                    using (StreamContent fileStreamContent = new StreamContent(fileStream))
                    {
                        using (MultipartFormDataContent formData = new MultipartFormDataContent())
                        {
                            fileStreamContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/octet-stream");
                            HttpContent versionContent = new StringContent(version);
                            formData.Add(versionContent, "updateVersion");
                            formData.Add(fileStreamContent, "UpdateFile", Path.GetFileName(filePath));

                            HttpResponseMessage httpResponse = await masterModuleBatteryClient.PostAsync(string.Format("/BatteryModule/SendUpdateFiles?code={0}", uiSendFilesPassword), formData);

                            string ret = await httpResponse.Content.ReadAsStringAsync();
                            httpUpdateConfirmation = httpResponse.ReasonPhrase.ToString() + ":" + ret;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

    }
}
