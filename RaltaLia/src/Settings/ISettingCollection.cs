/*
 * Contract to add ExpandableSetting items, remove them by instance or by id (each returning bool),
 * and PropagateSettingParent.
 */
namespace RaltaLia.Settings
{
    internal interface ISettingCollection
    {
        void Add(ExpandableSetting setting);
        
        bool RemoveWithID(string id);
        
        bool Remove(ExpandableSetting setting);

        void PropagateSettingParent();
    }
}
