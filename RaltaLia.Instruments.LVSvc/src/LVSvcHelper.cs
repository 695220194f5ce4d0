/*
 * Saves and restores the SVC instrument's window layout and control settings. Deserialize re-posts
 * itself to the main form's UI thread when called from another thread. It then places the window
 * and writes each setting under a lock on the settings object, applying fields from later formats
 * only when the version is high enough. Serialize reads the same settings and window values back
 * into a new serializable object.
 */
using System;
using RaltaLia.Instruments;
using RaltaLia.GarmeTec.PrivoTia;
using System.Drawing;
using System.Globalization;

namespace RaltaLia.Instruments.LVSvc
{
	public class LVSvcHelper : LVSerializableHelper
	{
		#region IEmsSerializableHelper Members

		public void Deserialize(LVSvcSerializable serializedInstrument, string daiVersion)
		{
			// When called off the UI thread, the same call is queued through BeginInvoke and this
			// one returns at once, so the restore runs later on the form's thread.
			if (LVSvc.GetApp().MainForm.InvokeRequired)
			{
				LVSvc.GetApp().MainForm.BeginInvoke(new DeserializeThreadSafe(Deserialize), serializedInstrument, daiVersion);
				return;
			}

			LVSvcModuleForm lvMainForm = (LVSvcModuleForm)(object)LVSvc.GetApp().MainForm;

			LVSvcSettings lvSettings = lvMainForm.SettingsSvc;

			// Parsed with en-US culture so that "3.15" reads as 3.15 whatever the local decimal
			// separator is; a non-numeric string throws here, before the window or any setting
			// changes.
			float versionValue = Convert.ToSingle(daiVersion, new CultureInfo("en-US"));

			Point position = serializedInstrument.WindowLocation;
			// A saved window that IsInstrumentPartiallyHidden reports as partly hidden is moved to
			// the top-left corner, while its saved size is still applied.
			if (IsInstrumentPartiallyHidden(serializedInstrument.WindowLocation, serializedInstrument.WindowSize) == true)
			{
				position = new Point(0, 0);
			}

			// Init general location and size / state / splitters
			lvMainForm.Location = position;
			lvMainForm.Size = serializedInstrument.WindowSize;
			// For example, version 3.15 restores the docking, splitter, firing-angle control and
			// TSC control, but not the window state, which needs 3.19.
			if (versionValue >= 3.19f)
			{
				lvMainForm.WindowState = serializedInstrument.WindowState;
			}
			if (versionValue >= 3.13f)
			{
				lvMainForm.DockRightPortion = serializedInstrument.DockRightPortion;
				lvMainForm.Splitter = serializedInstrument.Splitter;
			}

			lock (lvSettings)
			{
				lvSettings["SvcType"].Value = (BraviBexSvc.FunctionType)serializedInstrument.SvcType;
				if (versionValue >= 3.15f)
				{
					lvSettings["FiringAngleControl"].Value = (BraviBexSvc.FiringAngleControlEnum)serializedInstrument.FiringAngleControl;
				}
				lvSettings["FiringAngle"].Value = (float)serializedInstrument.FiringAngle;
				// Start/stop is always set to Stopped here rather than taken from the saved value.
				lvSettings["StartStop"].Value = RaltaLia.Settings.StartStopStatus.Stopped;
				lvSettings["CtrlModeSVC"].Value = (BraviBexSvc.CtrlModeSVC)serializedInstrument.CtrlModeSVC;
				if (versionValue >= 3.15f)
				{
					lvSettings["TscControl"].Value = (BraviBexSvc.TscControlEnum)serializedInstrument.TscControl;
				}
				lvSettings["Tsc1"].Value = (BraviBexSvc.TscState)serializedInstrument.Tsc1;
				lvSettings["Tsc2"].Value = (BraviBexSvc.TscState)serializedInstrument.Tsc2;
				lvSettings["SVCReference"].Value = (float)serializedInstrument.SVCReference;
				lvSettings["Kp"].Value = (float)serializedInstrument.Kp;
				lvSettings["Ki"].Value = (float)serializedInstrument.Ki;
			}

		}

		public IEmsSerializable Serialize()
		{
			LVSvcModuleForm lvMainForm = (LVSvcModuleForm)(object)LVSvc.GetApp().MainForm;

			LVSvcSettings lvSettings = lvMainForm.SettingsSvc;

			return new LVSvcSerializable
			{
				SvcType = (int)lvSettings["SvcType"].Value,
				FiringAngleControl = (int)lvSettings["FiringAngleControl"].Value,
				FiringAngle = (float)lvSettings["FiringAngle"].Value,
				StartStop = (int)lvSettings["StartStop"].Value,
				CtrlModeSVC = (int)lvSettings["CtrlModeSVC"].Value,
				TscControl = (int)lvSettings["TscControl"].Value,
				Tsc1 = (int)lvSettings["Tsc1"].Value,
				Tsc2 = (int)lvSettings["Tsc2"].Value,
				SVCReference = (float)lvSettings["SVCReference"].Value,
				Kp = (float)lvSettings["Kp"].Value,
				Ki = (float)lvSettings["Ki"].Value,
				WindowLocation = lvMainForm.Position,
				WindowSize = lvMainForm.WindowSize,
				WindowState = lvMainForm.WindowState,
				DockRightPortion = lvMainForm.DockRightPortion,
				Splitter = lvMainForm.Splitter
			};
		}
		#endregion

		private delegate void DeserializeThreadSafe(LVSvcSerializable serializedInstrument, string daiVersion);
	}
}
