/*
 * Saves and restores one analog output instrument's state: its output settings plus its window
 * placement, size, state and docking layout. Serialize reads the current form and settings into an
 * LVAnalogOutputSerializable, and Deserialize writes such an object back. Deserialize moves itself
 * onto the form's UI thread when needed and skips fields that the saved data's version predates.
 * Settings are written under a lock on the settings object.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using System.Drawing;

using RaltaLia.Localization;

using RaltaLia.GarmeTec.PrivoTia;
using RaltaLia.Settings;

namespace RaltaLia.Instruments.LVAnalogOutput
{
    public class LVAnalogOutputHelper : LVSerializableHelper
    {
        /// <summary>
        /// Index used to look up the instrument's app through LVAnalogOutput.GetApp; the form is
        /// fetched again on each call rather than cached.
        /// </summary>
        private int analogOutputIndex;
        public LVAnalogOutputHelper(int index) 
        {
            analogOutputIndex = index;
        }

        public void Deserialize(LVAnalogOutputSerializable serializedInstrument, string daiVersion)
        {
            // Off the UI thread, BeginInvoke queues this same method with the same arguments and
            // returns at once, so the restore happens later and the caller cannot assume it has
            // been applied on return.
            if (((LVAnalogOutputModuleForm)LVAnalogOutput.GetApp(analogOutputIndex).MainForm).InvokeRequired)
            {
                ((LVAnalogOutputModuleForm)LVAnalogOutput.GetApp(analogOutputIndex).MainForm).BeginInvoke(new DeserializeThreadSafe(
                    Deserialize),
                    new object[] { serializedInstrument, daiVersion });
            }
            else
            {
                LVAnalogOutputModuleForm mainForm = ((LVAnalogOutputModuleForm)LVAnalogOutput.GetApp(analogOutputIndex).MainForm);
                LVAnalogOutputSettings settings = mainForm.SettingsAnalogOutput;
                // Parsed with en-US culture so a dot-separated version such as "3.16" reads the
                // same on any machine locale; a string that is not a number throws here before
                // anything is changed.
                float droppedVersionNumber = Convert.ToSingle(daiVersion, new CultureInfo("en-US"));
                // If the saved rectangle would be partly off screen, the window is put at the
                // origin instead, but the saved size is still applied.
                if (IsInstrumentPartiallyHidden(serializedInstrument.WindowLocation, serializedInstrument.WindowSize))
                {
                    mainForm.Location = new Point(0, 0);
                }
                else
                {
                    mainForm.Location = serializedInstrument.WindowLocation;
                }
                mainForm.Size = serializedInstrument.WindowSize;
                // Version gates: "3.15" restores docking and splitter but not window state, while
                // anything below 3.13 restores neither, leaving the form's current values in
                // place.
                if (droppedVersionNumber >= 3.19f)
                {
                    mainForm.WindowState = serializedInstrument.WindowState;
                }
                if (droppedVersionNumber >= 3.13f)
                {
                    mainForm.DockRightPortion = serializedInstrument.DockRightPortion;
                    mainForm.Splitter = serializedInstrument.Splitter;
                }

                // Locking the settings instance keeps code that locks the same object from seeing
                // a half-restored set of values.
                lock (settings)
                {
                    settings["Function"].Value = (BraviBexAnalogOutput.FunctionType)serializedInstrument.FunctionType;
                    // ButtonType exists in saved data from 3.16 on; older data falls back to Dual.
                    if (droppedVersionNumber >= (float)3.16)
                    {
                        settings["ButtonType"].Value = (BraviBexAnalogOutput.ButtonType)serializedInstrument.ButtonType;
                    }
                    else
                    {
                        settings["ButtonType"].Value = BraviBexAnalogOutput.ButtonType.Dual; //Default
                    }
                    // The branches differ only in write order: with Units 0 or 1, CommandName is
                    // written last; otherwise CommandNameImp is.
                    if (serializedInstrument.Units == 0 || serializedInstrument.Units == 1)
                    {
                        settings["CommandNameImp"].Value = (BraviBexAnalogOutput.CommandNameImp)serializedInstrument.CommandNameImp;
                        settings["CommandName"].Value = (BraviBexAnalogOutput.CommandName)serializedInstrument.CommandName;
                    }
                    else
                    {
                        settings["CommandName"].Value = (BraviBexAnalogOutput.CommandName)serializedInstrument.CommandName;
                        settings["CommandNameImp"].Value = (BraviBexAnalogOutput.CommandNameImp)serializedInstrument.CommandNameImp;
                    }

                    settings["MaxCommand"].Value = (float)serializedInstrument.MaxCommand;
                    settings["VoltageForMaxCommand"].Value = (float)serializedInstrument.VoltageForMaxCommand;
                    settings["MinCommand"].Value = (float)serializedInstrument.MinCommand;
                    settings["VoltageForMinCommand"].Value = (float)serializedInstrument.VoltageForMinCommand;
                    settings["CommandStep"].Value = (float)serializedInstrument.CommandStep;
                    settings["CommandValue"].Value = (float)serializedInstrument.CommandValue;
                    settings["Waveform"].Value = (BraviBexAnalogOutput.Waveform)serializedInstrument.Waveform;
                    settings["Frequency"].Value = (float)serializedInstrument.Frequency;
                    settings["Amplitude"].Value = (float)serializedInstrument.Amplitude;
                    // Status is assigned after every other value has been restored.
                    settings["Status"].Value = (StartStopStatus)serializedInstrument.Status;
                }
            }
        }

        /// <summary>
        /// Mirror of Deserialize, with no UI-thread check and no lock; enum settings are stored as
        /// ints, matching the casts back in Deserialize. Window geometry comes from Position and
        /// WindowSize, not the Location and Size that Deserialize sets.
        /// </summary>
        public IEmsSerializable Serialize()
        {
            LVAnalogOutputModuleForm mainForm = ((LVAnalogOutputModuleForm)LVAnalogOutput.GetApp(analogOutputIndex).MainForm);
            LVAnalogOutputSettings settings = mainForm.SettingsAnalogOutput;

            return new LVAnalogOutputSerializable
            {
                FunctionType = (int)settings["Function"].Value,
                ButtonType = (int)settings["ButtonType"].Value,
                CommandName = (int)settings["CommandName"].Value,
                CommandNameImp = (int)settings["CommandNameImp"].Value,
                MaxCommand = (float)settings["MaxCommand"].Value,
                VoltageForMaxCommand = (float)settings["VoltageForMaxCommand"].Value,
                MinCommand = (float)settings["MinCommand"].Value,
                VoltageForMinCommand = (float)settings["VoltageForMinCommand"].Value,
                CommandStep = (float)settings["CommandStep"].Value,
                CommandValue = (float)settings["CommandValue"].Value,
                Waveform = (int)settings["Waveform"].Value,
                Frequency = (float)settings["Frequency"].Value,
                Amplitude = (float)settings["Amplitude"].Value,
                Status = (int)settings["Status"].Value,
                Units = (int)settings.Units,
                WindowLocation = mainForm.Position,
                WindowSize = mainForm.WindowSize,
                WindowState = mainForm.WindowState,
                DockRightPortion = mainForm.DockRightPortion,
                Splitter = mainForm.Splitter
            };
        }

        /// <summary>
        /// Same signature as Deserialize, so BeginInvoke can call it again with the original
        /// arguments.
        /// </summary>
        private delegate void DeserializeThreadSafe(LVAnalogOutputSerializable serializedInstrument, string daiVersion);
    }
}
