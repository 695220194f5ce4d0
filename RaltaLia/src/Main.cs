/*
 * Shared delegates and small contracts: file and property-spec event handlers, an initializer, a
 * persistor with open, read, write and close, a mouse-wheel receiver and a validator.
 */
using System;

namespace RaltaLia
{
	/// <summary>
	/// Common to Venus_EI, Venus_MTH
	/// </summary>
	internal delegate void UpdateSettingPanelVisibilityThreadSafe(string app, bool show);

    /// <summary>
    /// Common for Acq and 8847
    /// </summary>
    internal delegate void RemoteInstrumentObjectGrabber(System.Type[] types, string knownInstrumentName, string channelUri);

    internal delegate void FileEventHandler(object sender, FileEventArgs e);

    internal delegate void PropertySpecEventHandler(object sender, PropertySpecEventArgs e);

    internal interface IInitializable
    {
        int Initialize();
    }

    internal interface IPersistor
    {
        object Open();

        void Close();

        object Read(object key);

        void Write(object val);
    }

    internal interface IPropertyEventReceiver
    {
        /// <summary>
        /// Gets the wheel delta, the pointer position, the property descriptor and spec under it,
        /// and whether Ctrl is held.
        /// </summary>
        void MouseWheel(int delta, int x, int y, System.ComponentModel.PropertyDescriptor descriptor, PropertySpec spec, bool ctrl);
    }

    internal interface IValidater
    {
        /// <summary>
        /// Returns whether the given value is accepted.
        /// </summary>
        bool Validate(object val);
    }
}
