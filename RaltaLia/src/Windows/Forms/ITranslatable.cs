using System;


namespace RaltaLia.Windows.Forms
{
    /// <summary>
    /// Provide the methods required by the Language 
    /// </summary>
    internal interface ITranslatable
    {
        /// <summary>
        /// The signature matches EventHandler, so the method can subscribe to a language-change
        /// event directly.
        /// </summary>
        void OnTranslate(object paramSender, EventArgs paramEvent);
    }
}
