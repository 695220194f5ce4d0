/*
 * Drives one 8960 module through flat calls that return an ErrorCode, built on an LV8960Controller
 * that keeps the settings and builds the commands, and an LVDacEmsPtsAcq wrapper that moves bytes
 * to and from the device. InitDevice has to succeed first, because every write and read goes
 * through the wrapper and reports Communication while it is null; CloseDevice releases it again.
 * Setters change controller state and then send an ask-data command so the device receives the new
 * settings. Getters send that same command, wait 10 ms, read a 28-byte reply and let the
 * controller convert it into nine floats. Torque, power and temperature pass through the unit
 * conversions chosen by SetUnits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using RaltaLia.GarmeTec;
using RaltaLia.GarmeTec.Acq;
using RaltaLia.GarmeTec.PrivoTia;
using RaltaLia.Collections;
using System.IO.Ports;

namespace LV8960 
{
    public class LV8960EntryPoint
        {
            #region Enum

            /// <summary>
            /// SetThermistor casts these numbers straight to BraviBex8960.ThermistorType, so each
            /// must equal the matching member of that type. Only T1 and T2 have lookup tables used
            /// by the temperature reads, and T3 is only acted on by GetOverheat.
            /// </summary>
            public enum Thermistor
            {
                T1 = 1,
                T2 = 2,
                T3 = 3
            }

            /// <summary>
            /// Only IMPERIAL is tested by the conversion helpers; any other value, SI included,
            /// leaves values unchanged.
            /// </summary>
            public enum Units
            {
                SI = 0,
                IMPERIAL = 3
            }

            /// <summary>
            /// None is zero and every failure is a distinct negative value, so callers can compare
            /// with None or test for a value below zero.
            /// </summary>
            public enum ErrorCode
            {
                None = 0,
                Communication = -1,
                OperatingMode = -2,
                OutOfBounds = -3,
                DeviceID = -4,
                UnavailablePackage = -5
            }

            /// <summary>
            /// Positions in the nine-float array that controller.ConvertData fills;
            /// ReadData(AcqData, ...) rejects any position outside 0 to 8.
            /// </summary>
            private enum AcqData
            {
                OperatingMode = 0,
                VoltageSpeed = 1,
                CurrentTorque = 2,
                Temperature = 3,
                StartStop = 4,
                Faults = 5,
                Saturation = 6
            }

            /// <summary>
            /// Compared with the first byte of the switch reply in GetOperatingMode, so these
            /// numbers must match what the device reports.
            /// </summary>
            public enum OperatingMode
            {
                Dynamometer = 0,
                PowerSupply = 1
            }

            /// <summary>
            /// Stored as an int in controller.PowerSupplyType, which SetVoltage, SetCurrent,
            /// SetFrequency and SetDCOffset test before forwarding their value.
            /// </summary>
            public enum PowerSupplyFunction
            {
                Voltage = 1,
                Current = 5,
                ACPowerSource = 8
            }

            /// <summary>
            /// Stored as an int in controller.LoadType, which SetSpeed, SetTorque and
            /// SetPulleyRatio test to pick the controller setter. The numbers are not in
            /// declaration order, so code must compare by value, never by position.
            /// </summary>
            public enum DynamometerFunction
            {
                TwoQuad_CTBrake = 1,
                CW_PrimeMoverBrake = 3,
                CCW_PrimeMoverBrake = 4,
                CW_CSPrimeMoverBrake = 5,
                CCW_CSPrimeMoverBrake = 6,
                Pos_CTPrimeMoverBrake = 8,
                Neg_CTPrimeMoverBrake = 9,
                FourQuad_CTPrimeMoverBrake = 7,
                FourQuad_CSPrimeMoverBrake = 10
            }

            /// <summary>
            /// InitDevice always selects Host before it sends the init command, whatever mode was
            /// chosen earlier.
            /// </summary>
            public enum ControlMode
            {
                Host = 0,
                Manual = 1,
                CommandInput = 2
            }

            /// <summary>
            /// Sent as its int value to Set8960PulleyRatio, so _1_1 sends 0 and _24_32 sends 3.
            /// </summary>
            public enum PulleyRatio
            {
                _1_1 = 0,
                _24_12 = 1,
                _24_24 = 2,
                _24_32 = 3
            }

            #endregion

            #region Members

            /// <summary>
            /// Built once in the constructor and kept for the object's lifetime, so its settings
            /// carry over across CloseDevice and a later InitDevice.
            /// </summary>
            private LV8960Controller controller;
            /// <summary>
            /// Null before InitDevice succeeds and after CloseDevice; WriteAcq and ReadAcq turn a
            /// null wrapper into ErrorCode.Communication.
            /// </summary>
            private LVDacEmsPtsAcq wrapper;
            /// <summary>
            /// Starts as SI, the enum's default value, until SetUnits is called.
            /// </summary>
            private Units units;
            /// <summary>
            /// Replaced with the selected module's packages by InitDevice and set to null by
            /// CloseDevice.
            /// </summary>
            private Module8960Packages packages = new Module8960Packages(0);

            #endregion

            #region Constructor

            public LV8960EntryPoint()
            {
                controller = new LV8960Controller(null, null);
            }

            #endregion

            #region Methods

            // Communication
            public ErrorCode InitDevice(int moduleIndex)
            {
                // Validates the index, checks the SDK package and the device ID, then forces Host
                // control mode before the init command is sent. A failed index or package check
                // returns early and leaves any previous wrapper in place.
                ErrorCode result;
                
                List<BraviBexFunctionality> functionalities = ModuleFunctionality.GetModuleFunctionality(BraviBexGlobal.Module.Module8960);
                // The index is checked against the number of functionality entries: with two
                // entries, 0 and 1 pass and 2 returns OutOfBounds.
                if (moduleIndex < 0 || moduleIndex >= functionalities.Count)
                    return ErrorCode.OutOfBounds;
                
                packages = Module8960Packages.GetPackages(functionalities)[moduleIndex];
                if (!packages.SDKActive)
                    return ErrorCode.UnavailablePackage;
                
                // The wrapper is released and replaced here before the device ID is checked, and a
                // DeviceID failure releases the new wrapper as well.
                if (wrapper != null)
                    wrapper.Dispose();
                wrapper = new LVDacEmsPtsAcq(BraviBexGlobal.Module.Module8960, moduleIndex);
                if (!wrapper.ValidateDeviceId())
                {
                    wrapper.Dispose();
                    wrapper = null;
                    return ErrorCode.DeviceID;
                }

                // Host is set on the controller before Get8960CmdInit, so the init command is
                // built after that mode is selected.
                controller.Set8960ControlMode((int)ControlMode.Host);
                BraviBexCommand cmd = controller.Get8960CmdInit();
                result = WriteAcq(cmd);
                if (result != ErrorCode.None)
                    return result;

                return ErrorCode.None;
            }

            public ErrorCode CloseDevice()
            {
                ErrorCode result;

                if (wrapper == null)
                    return ErrorCode.Communication;

                // Before the close command, the controller is set to power supply type 2 and the
                // two-quadrant constant-torque brake, and one more init command carries those
                // settings.
                controller.PowerSupplyType = 2;
                controller.LoadType = (int)DynamometerFunction.TwoQuad_CTBrake;
                BraviBexCommand cmd = controller.Get8960CmdInit();
                result = WriteAcq(cmd);
                if (result != ErrorCode.None)
                    return result;

                // The 200 ms pauses separate the init and close commands and come before disposal.
                // A failed write returns early with the wrapper still open, so CloseDevice can be
                // called again.
                Thread.Sleep(200);
                cmd = controller.Get8960CmdClose();
                result = WriteAcq(cmd);
                if (result != ErrorCode.None)
                    return result;

                Thread.Sleep(200);
                wrapper.Dispose();
                wrapper = null;
                // InitDevice assigns packages again before reading it, so a new session starts
                // from the module's own packages.
                packages = null;

                return ErrorCode.None;
            }

            public ErrorCode GetFirmwareVersion(ref int version)
            {
                if (wrapper == null)
                    return ErrorCode.Communication;

                // Needs only a non-null wrapper; no command is sent through WriteAcq first.
                version = wrapper.GetFirmwareVersion();
                return ErrorCode.None;
            }

            // Initialization module status
            public ErrorCode GetOperatingMode(ref int modeSwitch)
            {
                byte[] buffer = new byte[28];
                ErrorCode result;

                // Each call makes a full round trip, and CheckPowerSupply, CheckDynamometer,
                // GetAllData and GetActualPower all call it.
                BraviBexCommand cmd = controller.Get8960CmdSwitch();
                result = WriteAcq(cmd);
                if (result != ErrorCode.None)
                    return result;

                // The same 10 ms wait between command and read as in ReadData.
                Thread.Sleep(10);
                result = ReadAcq(buffer.Length, buffer, 129);
                if (result != ErrorCode.None)
                    return result;

                // Only the first of the 28 bytes is used; 0 matches Dynamometer and 1 matches
                // PowerSupply.
                modeSwitch = buffer[0];
                // The controller's load switch is set true when the byte is 0, so every mode
                // query, including those inside the Check methods, updates that controller state.
                controller.SetLoadSwitch(modeSwitch == 0x00);
                return ErrorCode.None;
            }

            public ErrorCode GetStartStop(ref int value)
            {
                float status = -1;
                ErrorCode result;

                result = ReadData(AcqData.StartStop, ref status);
                if (result != ErrorCode.None)
                    return result;

                // The float is truncated: 1.0 gives 1 and 0.0 gives 0.
                value = (int)status;
                return ErrorCode.None;
            }

            public ErrorCode GetAllData(ref float[] value)
            {
                int mode = -1;
                float[] data = new float[9];
                ErrorCode result;

                // A null array or one of the wrong length is replaced, which is why the parameter
                // is passed by ref.
                if (value == null || value.Length != 4)
                    value = new float[4];

                result = GetOperatingMode(ref mode);
                if (result != ErrorCode.None)
                    return result;
                
                result = ReadData(ref data);
                if (result != ErrorCode.None)
                    return result;

                // If the mode byte is neither value, value[0] to value[2] keep what the caller
                // passed.
                if (mode == (int)OperatingMode.PowerSupply)
                {
                    value[0] = data[(int)AcqData.VoltageSpeed];
                    value[1] = data[(int)AcqData.CurrentTorque];
                    // Power-supply power is volts times amps, with no unit conversion.
                    value[2] = data[(int)AcqData.VoltageSpeed] * data[(int)AcqData.CurrentTorque];
                }
                else if (mode == (int)OperatingMode.Dynamometer) // Dynamometer
                {
                    value[0] = data[(int)AcqData.VoltageSpeed];
                    value[1] = GetTorqueInCurrentUnitsFromSI(data[(int)AcqData.CurrentTorque]);
                    // Speed in r/min times torque in N·m times 2π/60 gives watts: 1800 and 2 give
                    // about 377 W; in imperial units that becomes 377 / 745.7 ≈ 0.506 hp, while
                    // torque shows 2 × 8.850744 ≈ 17.70.
                    value[2] = GetPowerInCurrentUnitsFromSI(data[(int)AcqData.VoltageSpeed] * data[(int)AcqData.CurrentTorque] * 2 * (float)Math.PI / 60);
                }
                
                // The raw temperature divided by 16 picks a lookup entry, clamped to 255: raw 4000
                // gives 250, raw 5000 gives 312, clamped to 255. The entry is then divided by 16f
                // before conversion.
                int index = (int)data[(int)AcqData.Temperature] / 16;
                if (index > 255)
                    index = 255;
                
                // With a T3 thermistor neither branch runs and value[3] keeps what the caller
                // passed.
                if (controller.ThermistorType == BraviBex8960.ThermistorType.T1)
                    value[3] = GetTemperatureInCurrentUnitsFromSI(BraviBex8960.lutT1[index] / 16f);
                else if (controller.ThermistorType == BraviBex8960.ThermistorType.T2)
                    value[3] = GetTemperatureInCurrentUnitsFromSI(BraviBex8960.lutT2[index] / 16f);
                
                return ErrorCode.None;
            }

            // Power-supply
            public ErrorCode SetPowerSupplyFunction(PowerSupplyFunction psType)
            {
                ErrorCode result;

                // The device must report power-supply mode before a function is accepted.
                result = CheckPowerSupply();
                if (result != ErrorCode.None)
                    return result;

                // This check depends only on psType being a defined member, not on the packages
                // field.
                if (!CheckPowerSupplyPackage(psType))
                    return ErrorCode.UnavailablePackage;

                // The stored type decides which later setters forward their value; AskData sends
                // it to the device.
                controller.PowerSupplyType = (int)psType;
                return AskData();
            }

            public ErrorCode SetVoltage(float voltage)
            {
                // These setters do not check the operating mode. A value that does not fit the
                // current type is dropped, but the parameters are still recomputed and sent.
                if (controller.PowerSupplyType == (int)PowerSupplyFunction.Voltage)
                    controller.Set8960Voltage(voltage);
                else if (controller.PowerSupplyType == (int)PowerSupplyFunction.ACPowerSource)
                    controller.Set8960ACSourceVoltage(voltage);
                return CalculSourceParameter();
            }

            public ErrorCode SetCurrent(float current)
            {
                if (controller.PowerSupplyType == (int)PowerSupplyFunction.Current)
                    controller.Set8960Current(current);
                return CalculSourceParameter();
            }

            public ErrorCode SetFrequency(int frequency)
            {
                // Frequency and offset apply only to the AC power source; for other types only the
                // recompute and send happen.
                if (controller.PowerSupplyType == (int)PowerSupplyFunction.ACPowerSource)
                    controller.Set8960ACSourceFrequency(frequency);
                return CalculSourceParameter();
            }

            public ErrorCode SetDCOffset(int offset)
            {
                if (controller.PowerSupplyType == (int)PowerSupplyFunction.ACPowerSource)
                    controller.Set8960ACSourceOffset(offset);
                return CalculSourceParameter();
            }

            // Dynamometer
            public ErrorCode SetDynamometerFunction(DynamometerFunction dynType)
            {
                ErrorCode result;

                result = CheckDynamometer();
                if (result != ErrorCode.None)
                    return result;

                if (!CheckDynamometerPackage(dynType))
                    return ErrorCode.UnavailablePackage;

                controller.LoadType = (int)dynType;

                // Adjust direction type
                if (dynType == DynamometerFunction.FourQuad_CTPrimeMoverBrake)
                    controller.DirectionType = BraviBex8960.DirectionType.Bidirectional;

                // Only the four-quadrant constant-torque function changes direction, to
                // bidirectional; the other functions keep whatever direction was set before.
                return AskData();
            }

            public ErrorCode SetSpeed(float speed)
            {
                // The constant-torque functions have no speed setter here, so for them the speed
                // is dropped. Speed is never unit-converted.
                if (controller.LoadType == (int)DynamometerFunction.CW_PrimeMoverBrake)
                    controller.Set8960SpPrimeMoverCW(speed);
                else if (controller.LoadType == (int)DynamometerFunction.CCW_PrimeMoverBrake)
                    controller.Set8960SpPrimeMoverCCW(speed);
                else if (controller.LoadType == (int)DynamometerFunction.CW_CSPrimeMoverBrake)
                    controller.Set8960SpCSPrimeMoverCW(speed);
                else if (controller.LoadType == (int)DynamometerFunction.CCW_CSPrimeMoverBrake)
                    controller.Set8960SpCSPrimeMoverCCW(speed);
                else if (controller.LoadType == (int)DynamometerFunction.FourQuad_CSPrimeMoverBrake)
                    controller.Set8960SpSpeed4Quad(speed);
                return CalculLoadParameter();
            }

            public ErrorCode SetTorque(float torque)
            {
                // Torque is turned into SI first: in imperial units 17.70 becomes about 2.0 before
                // it reaches the controller.
                torque = GetTorqueInSIFromCurrentUnits(torque);
                if (controller.LoadType == (int)DynamometerFunction.TwoQuad_CTBrake)
                    controller.Set8960TqTorque2Quad(torque);
                else if (controller.LoadType == (int)DynamometerFunction.Pos_CTPrimeMoverBrake)
                    controller.Set8960TqCTPrimeMoverCW(torque);
                else if (controller.LoadType == (int)DynamometerFunction.Neg_CTPrimeMoverBrake)
                    controller.Set8960TqCTPrimeMoverCCW(torque);
                else if (controller.LoadType == (int)DynamometerFunction.FourQuad_CTPrimeMoverBrake)
                    controller.Set8960TqPrimeMover(torque);
                return CalculLoadParameter();
            }

            public ErrorCode SetPulleyRatio(PulleyRatio ratio)
            {
                // The list covers all nine DynamometerFunction members, so the ratio is applied
                // whenever LoadType holds a defined value.
                if (controller.LoadType == (int)DynamometerFunction.TwoQuad_CTBrake ||
                    controller.LoadType == (int)DynamometerFunction.CW_PrimeMoverBrake ||
                    controller.LoadType == (int)DynamometerFunction.CCW_PrimeMoverBrake ||
                    controller.LoadType == (int)DynamometerFunction.CW_CSPrimeMoverBrake ||
                    controller.LoadType == (int)DynamometerFunction.CCW_CSPrimeMoverBrake ||
                    controller.LoadType == (int)DynamometerFunction.Pos_CTPrimeMoverBrake ||
                    controller.LoadType == (int)DynamometerFunction.Neg_CTPrimeMoverBrake ||
                    controller.LoadType == (int)DynamometerFunction.FourQuad_CSPrimeMoverBrake ||
                    controller.LoadType == (int)DynamometerFunction.FourQuad_CTPrimeMoverBrake)
                    controller.Set8960PulleyRatio((int)ratio);
                return CalculLoadParameter();
            }
                        
            // General
            public ErrorCode SetUnits(Units units)
            {
                // Only stored; no command is sent. It affects later torque, power and temperature
                // conversions, while voltage, current and speed are passed as they are.
                this.units = units;
                return ErrorCode.None;
            }

            public ErrorCode SetControlMode(ControlMode controlMode)
            {
                controller.Set8960ControlMode((int)controlMode);
                // AskData sends the new mode to the device; an error here means only the send
                // failed, and the controller already holds the new mode.
                return AskData();
            }

            public ErrorCode SetThermistor(Thermistor thermistor)
            {
                controller.ThermistorType = (BraviBex8960.ThermistorType)thermistor;
                return AskData();
            }

            public ErrorCode StartStop(bool start)
            {
                // 1 starts the module and 0 stops it.
                if (start)
                    controller.Set8960OpStatus(1);
                else
                    controller.Set8960OpStatus(0);
                return AskData();
            }

            public ErrorCode GetActualVoltage(ref float voltage)
            {
                // ReadModeData checks the mode first, so a device in dynamometer mode returns
                // OperatingMode instead of a reading.
                return ReadModeData(OperatingMode.PowerSupply, AcqData.VoltageSpeed, ref voltage);
            }

            public ErrorCode GetActualCurrent(ref float current)
            {
                return ReadModeData(OperatingMode.PowerSupply, AcqData.CurrentTorque, ref current);
            }

            public ErrorCode GetActualPower(ref float power)
            {
                float[] data = new float[9];
                int mode = -1;
                ErrorCode result;

                result = GetOperatingMode(ref mode);
                if (result != ErrorCode.None)
                    return result;

                result = ReadData(ref data);
                if (result != ErrorCode.None)
                    return result;

                if (mode == (int)OperatingMode.PowerSupply)
                    power = data[(int)AcqData.VoltageSpeed] * data[(int)AcqData.CurrentTorque];
                else if (mode == (int)OperatingMode.Dynamometer)
                    power = GetPowerInCurrentUnitsFromSI(data[(int)AcqData.VoltageSpeed] * data[(int)AcqData.CurrentTorque] * 2 * (float)Math.PI / 60);

                return ErrorCode.None;
            }

            public ErrorCode GetTemperature(ref float temperature)
            {
                int index;
                float data = 0;
                ErrorCode result;

                result = ReadData(AcqData.Temperature, ref data);
                if (result != ErrorCode.None)
                    return result;

                // Same divide and clamp as in GetAllData; with a T3 thermistor, temperature keeps
                // the caller's value.
                index = (int)data / 16;
                if (index > 255)
                    index = 255;

                if (controller.ThermistorType == BraviBex8960.ThermistorType.T1)
                    temperature = GetTemperatureInCurrentUnitsFromSI(BraviBex8960.lutT1[index] / 16f);
                else if (controller.ThermistorType == BraviBex8960.ThermistorType.T2)
                    temperature = GetTemperatureInCurrentUnitsFromSI(BraviBex8960.lutT2[index] / 16f);

                return ErrorCode.None;
            }

            public ErrorCode GetOverheat(ref bool overheat)
            {
                float temperature = 0;
                ErrorCode result;

                // The raw channel value is compared here, without the lookup table or unit
                // conversion.
                result = ReadData(AcqData.Temperature, ref temperature);
                if (result != ErrorCode.None)
                    return result;

                overheat = false;
                if (controller.ThermistorType == BraviBex8960.ThermistorType.T3) // On NTC sensor, a temperature above 100 degrees Celsius means overheat.
                    overheat = (temperature > 100f);

                return ErrorCode.None;
            }

            public ErrorCode GetActualSpeed(ref float speed)
            {
                return ReadModeData(OperatingMode.Dynamometer, AcqData.VoltageSpeed, ref speed);
            }

            public ErrorCode GetActualTorque(ref float torque)
            {
                // Torque comes from the device in SI and is converted to the current units after
                // the read.
                ErrorCode result = ReadModeData(OperatingMode.Dynamometer, AcqData.CurrentTorque, ref torque);
                torque = GetTorqueInCurrentUnitsFromSI(torque);
                return result;
            }

            #endregion

            #region Private Methods

            private ErrorCode WriteAcq(BraviBexCommand cmd)
            {
                // A null wrapper and a false return from the wrapper both become Communication.
                return (wrapper == null) ? ErrorCode.Communication : (wrapper.WriteAcq(cmd) ? ErrorCode.None : ErrorCode.Communication);
            }

            /// <summary>
            /// Every caller here reads 28 bytes from end point 129.
            /// </summary>
            private ErrorCode ReadAcq(int length, byte[] buffer, byte endPoint)
            {
                return (wrapper == null) ? ErrorCode.Communication : (wrapper.ReadAcq(length, buffer, endPoint) ? ErrorCode.None : ErrorCode.Communication);
            }

            private ErrorCode CalculSourceParameter()
            {
                // The controller recomputes its command values from its stored settings, and
                // AskData then sends them.
                controller.CalculSourceParameter();
                return AskData();
            }

            private ErrorCode CalculLoadParameter()
            {
                controller.CalculLoadParameter();
                return AskData();
            }

            /// <summary>
            /// This one command both delivers settings to the device and requests data before each
            /// read.
            /// </summary>
            private ErrorCode AskData()
            {
                BraviBexCommand cmd = controller.Get8960CmdAskData();
                return WriteAcq(cmd);
            }

            private ErrorCode ReadData(ref float[] outData)
            {
                ErrorCode result;
                byte[] inData = new byte[28];
                float[] tempData = new float[9];

                result = AskData();
                if (result != ErrorCode.None)
                    return result;

                Thread.Sleep(10);
                result = ReadAcq(28, inData, 129);
                if (result != ErrorCode.None)
                    return result;

                // outData is replaced only after a full success, so on any failure the caller's
                // array stays as it was.
                controller.ConvertData(inData, tempData);

                outData = tempData;
                return ErrorCode.None;
            }

            private ErrorCode ReadData(AcqData index, ref float value)
            {
                // The range 0 to 8 matches the nine floats; every AcqData member, 0 to 6, passes.
                if ((int)index < 0 || (int)index >= 9)
                    return ErrorCode.OutOfBounds;

                float[] globalData = new float[9];
                ErrorCode result = ReadData(ref globalData);
                if (result != ErrorCode.None)
                    return result;

                value = globalData[(int)index];
                return ErrorCode.None;
            }

            private ErrorCode ReadModeData(OperatingMode mode, AcqData index, ref float value)
            {
                ErrorCode result = ErrorCode.None;
                // A mode outside both cases leaves result at None, so the read goes ahead without
                // a mode check.
                switch (mode)
                {
                    case OperatingMode.Dynamometer:
                        result = CheckDynamometer();
                        break;
                    case OperatingMode.PowerSupply:
                        result = CheckPowerSupply();
                        break;
                }
                if (result != ErrorCode.None)
                    return result;

                return ReadData(index, ref value);
            }

            private ErrorCode CheckPowerSupply()
            {
                int modeSwitch = -1;
                ErrorCode result;

                result = GetOperatingMode(ref modeSwitch);
                if (result != ErrorCode.None)
                    return result;

                if (modeSwitch != (int)OperatingMode.PowerSupply)
                    return ErrorCode.OperatingMode;

                return ErrorCode.None;
            }

            private ErrorCode CheckDynamometer()
            {
                int modeSwitch = -1;
                ErrorCode result;

                result = GetOperatingMode(ref modeSwitch);
                if (result != ErrorCode.None)
                    return result;

                if (modeSwitch != (int)OperatingMode.Dynamometer)
                    return ErrorCode.OperatingMode;

                return ErrorCode.None;
            }

            /// <summary>
            /// True for each defined member; only a value cast from outside the enum gives false.
            /// </summary>
            private bool CheckPowerSupplyPackage(PowerSupplyFunction psFunction)
            {
                switch (psFunction)
                {
                    case PowerSupplyFunction.Voltage:
                    case PowerSupplyFunction.Current:
                    case PowerSupplyFunction.ACPowerSource:
                        return true;
                }
                return false;
            }

            private bool CheckDynamometerPackage(DynamometerFunction dynFunction)
            {
                switch (dynFunction)
                {
                    case DynamometerFunction.TwoQuad_CTBrake:
                    case DynamometerFunction.CW_PrimeMoverBrake:
                    case DynamometerFunction.CCW_PrimeMoverBrake:
                    case DynamometerFunction.CW_CSPrimeMoverBrake:
                    case DynamometerFunction.CCW_CSPrimeMoverBrake:
                    case DynamometerFunction.Pos_CTPrimeMoverBrake:
                    case DynamometerFunction.Neg_CTPrimeMoverBrake:
                    case DynamometerFunction.FourQuad_CSPrimeMoverBrake:
                    case DynamometerFunction.FourQuad_CTPrimeMoverBrake:
                        return true;
                }
                return false;
            }

            private float GetTorqueInCurrentUnitsFromSI(float value)
            {
                float result = value;
                if (units == Units.IMPERIAL)
                    result = value * 8.850744f;
                return result;
            }

            private float GetTorqueInSIFromCurrentUnits(float value)
            {
                float result = value;
                if (units == Units.IMPERIAL)
                    result = value / 8.850744f;
                return result;
            }

            private float GetPowerInCurrentUnitsFromSI(float value)
            {
                float result = value;
                // 745.7 is watts per horsepower: 377 W gives about 0.506 hp.
                if (units == Units.IMPERIAL)
                    result = value / 745.7f;
                return result;
            }

            private float GetTemperatureInCurrentUnitsFromSI(float value)
            {
                float result = value;
                // Celsius to Fahrenheit: 25 gives 77.
                if (units == Units.IMPERIAL)
                    result = (value * 1.8f) + 32;
                return result;
            }

            #endregion
        }
}
