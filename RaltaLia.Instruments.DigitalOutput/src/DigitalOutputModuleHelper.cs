/*
 * Saves and restores one instrument's window layout, its function type and 24 on/off outputs.
 * Deserialize first moves itself onto the main form's UI thread. It then puts the window back on
 * screen and writes the stored values into the form's settings object under a lock. Serialize
 * reads the same settings and window properties into a new DigitalOutputModuleSerializable,
 * storing each enum as an int. A save followed by a load therefore carries the same set of values
 * both ways, except that window state is only restored for version 3.19 or later.
 */
using System;
using System.Windows.Forms;

using RaltaLia;
using RaltaLia.GarmeTec.PrivoTia;

namespace RaltaLia.Instruments.DigitalOutputModule
{
    public class DigitalOutputModuleHelper : LVSerializableHelper
    {
        /// <summary>
        /// Has the same signature as Deserialize, so BeginInvoke can queue a call back into it with
        /// the same two arguments.
        /// </summary>
        private delegate void DeserializeThreadSafe(DigitalOutputModuleSerializable serializedInstrument, string daiVersion);

        public void Deserialize(DigitalOutputModuleSerializable serializedInstrument, string daiVersion)
        {
            // Off the UI thread, the same call is queued on the form's thread and this call
            // returns at once. The caller does not wait, so the settings change only later, when
            // the UI thread runs the queued call. The branch keeps the form properties below from
            // being set from a worker thread.
            if (DigitalOutputModule.GetApp().MainForm.InvokeRequired)
            {
                DigitalOutputModule.GetApp().MainForm.BeginInvoke(new DeserializeThreadSafe(Deserialize), new object[] { serializedInstrument, daiVersion });
                return;
            }

            // The cast assumes the application's main form is a DigitalOutputModuleForm; any other
            // form type throws InvalidCastException here.
            DigitalOutputModuleForm frmDigitalOutputModule = (DigitalOutputModuleForm)DigitalOutputModule.GetApp().MainForm;
            DigitalOutputModuleSettings settingsDigitalOutputModule = frmDigitalOutputModule.SettingsDigitalOutputModule;

            // Parsing with en-US reads the dot as the decimal separator whatever the machine's
            // culture, so "3.19" becomes 3.19f. A null string gives 0, and text that is not a
            // number throws FormatException before anything is applied.
            float DaiVersion = Convert.ToSingle(daiVersion, new System.Globalization.CultureInfo("en-US"));

            // A window the base helper reports as partly hidden is moved to the screen origin. Its
            // saved size is still applied on the next step.
            if (IsInstrumentPartiallyHidden(serializedInstrument.WindowLocation, serializedInstrument.WindowSize))
                frmDigitalOutputModule.Location = new System.Drawing.Point(0, 0);
            else
                frmDigitalOutputModule.Location = serializedInstrument.WindowLocation;

            frmDigitalOutputModule.Size = serializedInstrument.WindowSize;

            // Only version strings from 3.19 up restore the window state. For example, "3.18"
            // gives 3.18f, which is below 3.19f, so the form keeps its current state. "3.19"
            // parses to the same float as the literal and is included.
            if (DaiVersion >= 3.19f)
                frmDigitalOutputModule.WindowState = serializedInstrument.WindowState;

            frmDigitalOutputModule.DockRightPortion = serializedInstrument.DockRightPortion;

            // Other code that locks this same settings object cannot run while the function and
            // outputs are half written.
            lock (settingsDigitalOutputModule)
            {
                // The stored ints are cast straight to the enums without a range check, so an
                // unknown number becomes an undefined enum value rather than an error.
                settingsDigitalOutputModule["Function"].Value = (BraviBexDigitalOutputModule.FunctionType)serializedInstrument.FunctionType;
                settingsDigitalOutputModule["Output1"].Value = (BraviBexDigitalOutputModule.OnOffEnum)serializedInstrument.Output1;
                settingsDigitalOutputModule["Output2"].Value = (BraviBexDigitalOutputModule.OnOffEnum)serializedInstrument.Output2;
                settingsDigitalOutputModule["Output3"].Value = (BraviBexDigitalOutputModule.OnOffEnum)serializedInstrument.Output3;
                settingsDigitalOutputModule["Output4"].Value = (BraviBexDigitalOutputModule.OnOffEnum)serializedInstrument.Output4;
                settingsDigitalOutputModule["Output5"].Value = (BraviBexDigitalOutputModule.OnOffEnum)serializedInstrument.Output5;
                settingsDigitalOutputModule["Output6"].Value = (BraviBexDigitalOutputModule.OnOffEnum)serializedInstrument.Output6;
                settingsDigitalOutputModule["Output7"].Value = (BraviBexDigitalOutputModule.OnOffEnum)serializedInstrument.Output7;
                settingsDigitalOutputModule["Output8"].Value = (BraviBexDigitalOutputModule.OnOffEnum)serializedInstrument.Output8;
                settingsDigitalOutputModule["Output9"].Value = (BraviBexDigitalOutputModule.OnOffEnum)serializedInstrument.Output9;
                settingsDigitalOutputModule["Output10"].Value = (BraviBexDigitalOutputModule.OnOffEnum)serializedInstrument.Output10;
                settingsDigitalOutputModule["Output11"].Value = (BraviBexDigitalOutputModule.OnOffEnum)serializedInstrument.Output11;
                settingsDigitalOutputModule["Output12"].Value = (BraviBexDigitalOutputModule.OnOffEnum)serializedInstrument.Output12;
                settingsDigitalOutputModule["Output13"].Value = (BraviBexDigitalOutputModule.OnOffEnum)serializedInstrument.Output13;
                settingsDigitalOutputModule["Output14"].Value = (BraviBexDigitalOutputModule.OnOffEnum)serializedInstrument.Output14;
                settingsDigitalOutputModule["Output15"].Value = (BraviBexDigitalOutputModule.OnOffEnum)serializedInstrument.Output15;
                settingsDigitalOutputModule["Output16"].Value = (BraviBexDigitalOutputModule.OnOffEnum)serializedInstrument.Output16;
                settingsDigitalOutputModule["Output17"].Value = (BraviBexDigitalOutputModule.OnOffEnum)serializedInstrument.Output17;
                settingsDigitalOutputModule["Output18"].Value = (BraviBexDigitalOutputModule.OnOffEnum)serializedInstrument.Output18;
                settingsDigitalOutputModule["Output19"].Value = (BraviBexDigitalOutputModule.OnOffEnum)serializedInstrument.Output19;
                settingsDigitalOutputModule["Output20"].Value = (BraviBexDigitalOutputModule.OnOffEnum)serializedInstrument.Output20;
                settingsDigitalOutputModule["Output21"].Value = (BraviBexDigitalOutputModule.OnOffEnum)serializedInstrument.Output21;
                settingsDigitalOutputModule["Output22"].Value = (BraviBexDigitalOutputModule.OnOffEnum)serializedInstrument.Output22;
                settingsDigitalOutputModule["Output23"].Value = (BraviBexDigitalOutputModule.OnOffEnum)serializedInstrument.Output23;
                settingsDigitalOutputModule["Output24"].Value = (BraviBexDigitalOutputModule.OnOffEnum)serializedInstrument.Output24;
            }
        }
        /// <summary>
        /// Reads the live settings and form properties on whatever thread calls it. It neither
        /// takes the settings lock nor switches threads, unlike Deserialize.
        /// </summary>
        public IEmsSerializable Serialize()
        {
            DigitalOutputModuleForm frmDigitalOutputModule = (DigitalOutputModuleForm)DigitalOutputModule.GetApp().MainForm;
            DigitalOutputModuleSettings settingsDigitalOutputModule = frmDigitalOutputModule.SettingsDigitalOutputModule;

            // Each Value is unboxed to int, the reverse of the enum casts in Deserialize. The
            // window fields come from the form's Position and WindowSize properties, while
            // Deserialize writes back to Location and Size.
            return new DigitalOutputModuleSerializable
            {
                FunctionType = (int)settingsDigitalOutputModule["Function"].Value,
                Output1 = (int)settingsDigitalOutputModule["Output1"].Value,
                Output2 = (int)settingsDigitalOutputModule["Output2"].Value,
                Output3 = (int)settingsDigitalOutputModule["Output3"].Value,
                Output4 = (int)settingsDigitalOutputModule["Output4"].Value,
                Output5 = (int)settingsDigitalOutputModule["Output5"].Value,
                Output6 = (int)settingsDigitalOutputModule["Output6"].Value,
                Output7 = (int)settingsDigitalOutputModule["Output7"].Value,
                Output8 = (int)settingsDigitalOutputModule["Output8"].Value,
                Output9 = (int)settingsDigitalOutputModule["Output9"].Value,
                Output10 = (int)settingsDigitalOutputModule["Output10"].Value,
                Output11 = (int)settingsDigitalOutputModule["Output11"].Value,
                Output12 = (int)settingsDigitalOutputModule["Output12"].Value,
                Output13 = (int)settingsDigitalOutputModule["Output13"].Value,
                Output14 = (int)settingsDigitalOutputModule["Output14"].Value,
                Output15 = (int)settingsDigitalOutputModule["Output15"].Value,
                Output16 = (int)settingsDigitalOutputModule["Output16"].Value,
                Output17 = (int)settingsDigitalOutputModule["Output17"].Value,
                Output18 = (int)settingsDigitalOutputModule["Output18"].Value,
                Output19 = (int)settingsDigitalOutputModule["Output19"].Value,
                Output20 = (int)settingsDigitalOutputModule["Output20"].Value,
                Output21 = (int)settingsDigitalOutputModule["Output21"].Value,
                Output22 = (int)settingsDigitalOutputModule["Output22"].Value,
                Output23 = (int)settingsDigitalOutputModule["Output23"].Value,
                Output24 = (int)settingsDigitalOutputModule["Output24"].Value,
                WindowLocation = frmDigitalOutputModule.Position,
                WindowSize = frmDigitalOutputModule.WindowSize,
                WindowState = frmDigitalOutputModule.WindowState,
                DockRightPortion = frmDigitalOutputModule.DockRightPortion
            };
        }
    }
}
