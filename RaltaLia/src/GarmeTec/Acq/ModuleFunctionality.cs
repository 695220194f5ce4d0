/*
 * Discovers every module of one type, reads its key table, and works out which numbered functions
 * each module's keys unlock. For each member index it opens a native accessor, reads the keys and
 * serial number, and compares each key against hashes derived from the serial. It also records
 * firmware version, form factor and serial number in static fields. Those fields hold the values
 * of the last module found, and the getters return them, or 0 and an empty string before any
 * module is found.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using RaltaLia.GarmeTec.PrivoTia;
using RaltaLia;
using RaltaLia.GarmeTec.Acq;
using RaltaLia.BraviBexDaiComm;

namespace RaltaLia.GarmeTec.Acq
{
    class ModuleFunctionality
    {
        public static List<BraviBexFunctionality> GetModuleFunctionality(BraviBexGlobal.Module moduleType)
        {
            AcqWrapped daiNative;
            List<BraviBexFunctionality> lst = new List<BraviBexFunctionality>();
            bool result = true;
            int memberIndex = 0;
            BraviBexFunctionality func;
            uint combination;
            int ret;
            int moduleId = 0;
            int keysToLoad = 0;
            
            // Only the 9063 and 8960 module types are handled, with 18 and 7 candidate functions.
            // Any other type returns an empty list without touching the static fields.
            switch (moduleType)
            {
                case BraviBexGlobal.Module.Module9063:
                    moduleId = 9063;
                    keysToLoad = 18;
                    break;
                case BraviBexGlobal.Module.Module8960:
                    moduleId = 8960;
                    keysToLoad = 7;
                    break;
                default:
                    return lst;
            }
            // Probes member indices 0, 1, 2 and so on until GetFunctionality fails. The accessor
            // for the failing index is still disposed before the loop ends.
            while (result)
            {
                daiNative = new AcqWrapped((int)moduleType, memberIndex, 1000);
                func = new BraviBexFunctionality();
                func.memberIndex = memberIndex;

                result = daiNative.GetFunctionality(func.keys, moduleId);
                if (result)
                {
                    daiNative.GetModuleSerialNumber(ref func.serialNumber);
                    // Each of the 32 slots starts at -1, and matched function numbers are written
                    // from slot 0 upward.
                    for (int i = 0; i < 32; i++)
                    {
                        func.functionality[i] = -1;
                    }
                    ret = 0;
                    // Each candidate number a is combined with the serial and hashed, and each of
                    // the 32 keys equal to that hash appends a. If keys match for a = 0 and a = 5,
                    // the slots read 0, 5, -1 and so on. A hash repeated in two keys records its
                    // number twice.
                    for (int a = 0; a < keysToLoad; a++)
                    {
                        combination = Utils.formatSerialToUInt32(func.ExtractSerialNumber(), a);

                        for (int k = 0; k < 32; k++)
                        {
                            if (func.keys[k] == Utils.hash32shiftmult(combination))
                            {
                                func.functionality[ret] = a;
                                ret++;
                            }
                        }

                    }
                    lst.Add(func);
                    // These static fields are overwritten for every module found, so after several
                    // modules of one type they describe the last one.
                    if (moduleType == BraviBexGlobal.Module.Module9063)
                    {
                        daiNative.ReadFirmwareVersion(5, 16, 129);
                        firmwareVersion9063 = (int)daiNative.GetFirmwareVersion();
                        factor9063 = daiNative.Get9063FormFactor(17);
                        daiNative.GetModuleSerialNumber(ref serialNumber9063);
                    }
                    else if (moduleType == BraviBexGlobal.Module.Module8960)
                    {
                        daiNative.ReadFirmwareVersion(3, 2, 131);
                        firmwareVersion8960 = (int)daiNative.GetFirmwareVersion();
                        factor8960 = daiNative.Get8960FormFactor(21);
                        daiNative.GetModuleSerialNumber(ref serialNumber8960);
                    }
                }
                memberIndex++;
                daiNative.Dispose();
            }
            return lst;
        }

        public static int GetFirmwareVersion9063()
        {
            return firmwareVersion9063;
        }
        public static int GetFirmwareVersion8960()
        {
            return firmwareVersion8960;
        }
        public static string GetSerialNumber9063()
        {
            return serialNumber9063;
        }
        public static string GetSerialNumber8960()
        {
            return serialNumber8960;
        }
        public static byte GetFactor9063()
        {
            return factor9063;
        }
        public static byte GetFactor8960()
        {
            return factor8960;
        }

       public static int firmwareVersion9063 = 0;
        public static string serialNumber9063 = "";
        public static byte factor9063 = 0;
        public static int firmwareVersion8960 = 0;
        public static string serialNumber8960 = "";
        public static byte factor8960 = 0;
    }
}
