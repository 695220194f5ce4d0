using System.Resources;

namespace RaltaLia.Localization
{
    /// <summary>
    /// Interface inherited by the object which have a ressource manager
    /// </summary>
    internal interface ITranslatableContainer
    {
        /// <summary>
        /// Get the ressource manager containing the ressource table
        /// </summary>
        /// <returns>The ressource manager containing the ressource table</returns>
        ResourceManager GetRessMgr();
    }

}
