using System;
using System.ComponentModel;

namespace RaltaLia.Settings
{
    /// <summary>
    /// Provide the essential methods to manage a PropertyDescriptor
    /// </summary>
    public interface ISetting
    {
        /// <summary>
        /// Handle with the setting changes, every UI variable which depend
        ///     on this Setting's value should be refreshed     
        /// </summary>
        event EventHandler RefreshNotification;

        /// <summary>
        /// Handle with the setting changes, every UI variable which depend
        ///     on ALL the Setting's value should be refreshed
        /// </summary>
        event EventHandler DeepRefreshNotification;

        /// <summary>
        /// Translate the display_name and description
        /// </summary>
        void Translate();
        /// <summary>
        /// Launch the event when a refresh is asked
        /// </summary>
        void SendRefreshNotification();
        /// <summary>
        /// Launch the event when a deep refresh is asked
        /// </summary>
        void SendDeepRefreshNotification();
        /// <summary>
        /// Get the modifier with the tag (it's the tag parameter)
        /// </summary>
        /// <param name="id">the tag of the modifier to search</param>
        /// <returns>The modifier</returns>
        PropertyDescriptor GetModifier(string id);
        /// <summary>
        /// Set the father of this object
        /// </summary>
        /// <param name="parent">The ISetting father of me</param>
        void SetMySettingParent(ISetting parent);
        /// <summary>
        /// Get the father of this object
        /// </summary>
        /// <returns>The ISetting father of me</returns>
        ISetting GetMySettingParent();
    }
}
