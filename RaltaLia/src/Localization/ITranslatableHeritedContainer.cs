using System.Resources;

namespace RaltaLia.Localization
{
        /// <summary>
    /// Interface inherited by the object which have a heritage parent providing a ressourcemanager
    /// </summary>
    internal interface ITranslatableHeritedContainer
    {
        /// <summary>
        /// Get the ressource manager containing the ressource table from an heritage parent
        /// </summary>
        /// <returns>Return the ressource manager containing the ressource table from an heritage parent</returns>
        ResourceManager GetHeritedRessMgr();
    }
}
