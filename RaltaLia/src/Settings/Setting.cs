/*
 * Exposes a settings object to property-grid style consumers. At construction it reflects over
 * every property of the runtime type and wraps each one in a SettingModifier kept in settingTable.
 * That table then serves as the object's property descriptors, indexer, default and reset source,
 * translation target and snapshot source. Nested Setting and SettingCollection<> properties get
 * this object as their parent, and their refresh events are re-raised upward, so a listener on the
 * root hears changes from below. Translate fills labels from .resx resources found along the type
 * hierarchy through a static per-assembly, per-culture ResourceSet cache, and XML loading
 * translates and re-links parents before returning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Reflection;
using System.Resources;
using System.Globalization;
using System.Threading;
using System.Xml.Serialization;

namespace RaltaLia.Settings
{
    //--
    public class SettingEventArgs : EventArgs
    {
        /// <summary>
        /// The modifier of the setting that the event concerns; it is fixed at construction and
        /// exposed read-only.
        /// </summary>
        private SettingModifier setting;
        public SettingEventArgs(SettingModifier s)
        {
            setting = s;
        }
        public SettingModifier Setting { get { return setting; } }
    }
    //--
    public class Setting : ICustomTypeDescriptor, ISetting
    {
        /// <summary>
        /// Cache of ResourceSets keyed by assembly full name, then resource base name, then UI
        /// culture name. A null set is stored too, so a failed lookup is not retried for that
        /// culture.
        /// </summary>
        public static Dictionary<string, Dictionary<string, Dictionary<string, ResourceSet>>> resDictionary = new Dictionary<string, Dictionary<string, Dictionary<string, ResourceSet>>>();

        /// <summary>
        /// settingTable is already created by its field initializer when this body runs. Property
        /// values read here are whatever a derived type has assigned before its own constructor
        /// body, such as through field initializers. Dictionary.Add throws if two reflected
        /// properties share a name.
        /// </summary>
        public Setting()
        {
            // analyse the properties of the class
            PropertyInfo[] myProperties = this.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            // initializes the hashtable
            for (int i = 0; i < myProperties.Length; i++)
            {
                // add the properties to the hashtable
                settingTable.Add(myProperties[i].Name, new SettingModifier(this, myProperties[i].Name)); ;
                // intitializes sub class
                object o = null;
                // Sub-settings are wired only when non-null: their refresh events are forwarded
                // through this object and this object becomes their parent.
                if (typeof(Setting).IsAssignableFrom(myProperties[i].PropertyType) ||
                    myProperties[i].PropertyType == typeof(Setting))
                {
                    // initilaizes the object
                    o = myProperties[i].GetValue(this, null);
                    if (o != null)
                    {
                        ((Setting)o).RefreshNotification += new EventHandler(SubSetting_RefreshNotification);
                        ((Setting)o).DeepRefreshNotification += new EventHandler(SubSetting_DeepRefreshNotification);
                        ((ISetting)o).SetMySettingParent(this);
                    }
                } else if (myProperties[i].PropertyType.IsGenericType)
                {
                    // A closed type such as SettingCollection<Foo> is matched through its generic
                    // type definition.
                    if (typeof(SettingCollection<>).IsAssignableFrom(myProperties[i].PropertyType) ||
                        myProperties[i].PropertyType.GetGenericTypeDefinition() == typeof(SettingCollection<>))
                    {
                        // initilaizes the object
                        o = myProperties[i].GetValue(this, null);
                        if (o != null)
                        {
                            ((ISetting)o).RefreshNotification += new EventHandler(SubSetting_RefreshNotification);
                            ((ISetting)o).DeepRefreshNotification += new EventHandler(SubSetting_DeepRefreshNotification);
                            ((ISetting)o).SetMySettingParent(this);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Delegates to every modifier; what counts as a default is decided by SettingModifier.
        /// </summary>
        public void ApplyDefaultValues()
        {
            foreach (SettingModifier sm in settingTable.Values)
            {
                sm.ApplyDefaultValue();
            }
        }

        /// <summary>
        /// Set by the owning setting in its constructor or in PropagateSettingParent; it stays null
        /// for a root setting.
        /// </summary>
        private ISetting mySettingParent = null;
        public ISetting GetMySettingParent()
        {
            return mySettingParent;
        }
        public void SetMySettingParent(ISetting parent)
        {
            mySettingParent = parent;
        }

        /// <summary>
        /// Re-raises with the original sender, so a handler on the root receives the nested object
        /// that sent the event rather than this one.
        /// </summary>
        private void SubSetting_RefreshNotification(object sender, EventArgs e)
        {
            if (RefreshNotification != null)
            {
                RefreshNotification(sender, e);
            }            
        }

        private void SubSetting_DeepRefreshNotification(object sender, EventArgs e)
        {
            if (DeepRefreshNotification != null)
            {
                DeepRefreshNotification(sender, e);
            }            
        }

        #region Indexer
        [Browsable(false)]
        public SettingModifier this[string name]
        {
            // Returns null instead of throwing for an unknown name.
            get
            {
                if (settingTable.ContainsKey(name))
                {
                    return (SettingModifier)settingTable[name];
                }
                return null;
            }
        }
        #endregion

        #region ICustomTypeDescriptor Members

        /// <summary>
        /// A SettingModifier is returned as a PropertyDescriptor, which the array passed to
        /// PropertyDescriptorCollection in GetProperties also requires. Unknown ids give null.
        /// </summary>
        public System.ComponentModel.PropertyDescriptor GetModifier(string id)
        {
            return this[id];
        }

        public static SettingModifier Modify(Setting setting, Object property)
        {
            // The key is the runtime type name of the object passed in, not a property name. For
            // example, Modify(s, 5) looks up "Int32" and returns null unless a property has that
            // name.
            string key = property.GetType().Name;
            if (setting.settingTable.ContainsKey(key))
            {
                return (SettingModifier)(setting.settingTable[key]);
            }
            return null;
        }

        #endregion

        #region Events
        // handle the refresh when there has been at least one change
        public event System.EventHandler RefreshNotification;
        /// <summary>
        /// Unlike RefreshNotification, this event has no sender of its own other than
        /// SendDeepRefreshNotification; what "deep" means is up to the handlers.
        /// </summary>
        public event System.EventHandler DeepRefreshNotification;

        // send the refresh notification
        public void SendRefreshNotification()
        {
            // Sends a fresh, empty EventArgs with this object as sender, and nothing happens when
            // no handler is attached.
            if (RefreshNotification != null)
                RefreshNotification(this, new EventArgs());
        }
        
        // send the refresh notification
        public void SendDeepRefreshNotification()
        {
            if (DeepRefreshNotification != null)
                DeepRefreshNotification(this, new EventArgs());
        }
        #endregion

        #region IDisposable
        /// <summary>
        /// The disposed flag makes a second call a no-op. When disposing is false, only the flag is
        /// set and the tables are left alone.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    // free managed resources
                    foreach (SettingModifier sm in settingTable.Values)
                    {
                        // Each modifier is disposed before the table is cleared, because nothing
                        // else holds these modifiers once the table is emptied.
                        sm.Dispose();
                    }
                    settingTable.Clear();
                    savedSettings.Clear();
                }
                this.disposed = true;
            }
        }

        // should be called if the user has finish to use the object
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        /// <summary>
        /// Throws KeyNotFoundException if settingName is not a reflected property name.
        /// </summary>
        protected void GenerateValueChangedEvent(string settingName)
        {
            settingTable[settingName].GenerateValueChangedEvent();
        }

        /// <summary>
        /// Both write methods do nothing here. A derived type overrides them to persist values, and
        /// modifiers reach WriteSetting through ShouldWriteSetting.
        /// </summary>
        public virtual void WriteAllSettings() { }
        public virtual void WriteSetting(string name) { }
        /// <summary>
        /// Each modifier receives this object as the component whose value it resets.
        /// </summary>
        public void ResetAllSettings()
        {
            foreach (SettingModifier sm in settingTable.Values)
            {
                sm.ResetValue(this);
            }
        }
        // instructs the setting to permanently save the value of the corresponding field to the Settings file
        internal void ShouldWriteSetting(string name)
        {
            this.WriteSetting(name);
        }
        /// <summary>
        /// Compares against the category as Translate sets it, including its leading "\r" sort
        /// characters. Returns the first match, or "" when no modifier matches.
        /// </summary>
        public string GetCategoryKeyFromDisplayName(string displayName)
        {
            foreach (SettingModifier sm in settingTable.Values)
            {
                if (sm.Category == displayName)
                { 
                    return (string)sm.CategoryKey; 
                }
            }
            return "";
        }
        /// <summary>
        /// Sub-settings and collections are translated first, and then this object's own modifiers
        /// that name a StringsClass. Display names are made unique only among the modifiers of this
        /// one object, since the list is local to the call.
        /// </summary>
        public void Translate()
        {
            List<string> displayNames = new List<string>();
            string displayName="";
            foreach (SettingModifier p in settingTable.Values)
            {
                if (p.Value != null)
                {
                    Type t = p.Value.GetType();
                    if (typeof(Setting).IsAssignableFrom(t) || p.Value is Setting)
                    {
                        // recursive call for sub class setting
                        ((Setting)p.Value).Translate();
                    }
                    else if (p.PropertyType.IsGenericType)
                    {
                        if (typeof(SettingCollection<>).IsAssignableFrom(p.PropertyType) ||
                            p.PropertyType.GetGenericTypeDefinition() == typeof(SettingCollection<>))
                        {
                            ((ISetting)p.Value).Translate();
                        }
                    }
                }
                if (p.StringsClass != "")
                {
                    if (p.CategoryKey != "")
                    {
                        string sortMark = "";
                        // Prefixes Order carriage returns, for example "\r\r" for Order 2. They do
                        // not show in the text but change how category names compare when sorted.
                        for (int i = 0; i < p.Order; i++)
                            sortMark += "\r";

                        p.SetCategory(sortMark + GetText(p.StringsClass,p.CategoryKey));
                    }
                    if (p.NameKey != "")
                    {
                        displayName = GetText(p.StringsClass,p.NameKey);
                        // Two properties that translate to the same text would otherwise show
                        // identical names, so later ones receive trailing spaces.
                        displayName = GetUniqueString(displayNames, displayName);
                        displayNames.Add(displayName);

                        p.SetDisplayName(displayName);
                    }
                    if (p.DescriptionKey != "")
                    {
                        p.SetDescription(GetText(p.StringsClass,p.DescriptionKey));
                    }
                }
            }
        }
        /// <summary>
        /// Appends one space for each list entry equal to the current text and repeats until a pass
        /// finds no match, at most 25 passes. For the list ["Size", "Size "] and "Size", the first
        /// pass gives "Size " and then "Size  ", and the second pass finds nothing. After 25 passes
        /// the text is returned even if it is still a duplicate.
        /// </summary>
        protected string GetUniqueString(List<string> list, string txt)
        {
            bool unique = false;
            int maxTry = 25;
            for (int i = 0; !unique && i < maxTry; i++)
            {
                unique = true;
                foreach (string s in list)
                {
                    if (s == txt)
                    {
                        txt += " ";
                        unique = false;
                    }
                }
            }
            return txt;
        }

        /// <summary>
        /// Snapshots only Reloadable modifiers under id and replaces any earlier snapshot with the
        /// same id.
        /// </summary>
        public void SaveSettings(int id)
        {
            Dictionary<string, SettingCopy> mySavedSetting = new Dictionary<string, SettingCopy>();
            foreach (SettingModifier p in settingTable.Values)
            {
                if (p.Reloadable)
                {
                    mySavedSetting.Add(p.Name, p.Copy());
                }
            }
            if (savedSettings.ContainsKey(id))
            {
                savedSettings.Remove(id);
            }
            savedSettings.Add(id, mySavedSetting);
        }
        /// <summary>
        /// An unknown id leaves every value unchanged. Otherwise only names that are present in the
        /// snapshot are pasted, so properties that were not reloadable keep their current values.
        /// </summary>
        public void LoadSettings(int id)
        {
            if (!savedSettings.ContainsKey(id))
                return;

            foreach (string settingName in settingTable.Keys.ToArray())
            {
                if (savedSettings[id].ContainsKey(settingName))
                {
                    settingTable[settingName].Paste(savedSettings[id][settingName]);
                }
            }
        }

        /// <summary>
        /// Any failure, including a missing file or malformed XML, returns null after the reader is
        /// closed. The deserializer may assign new sub-objects after the constructor has run, so
        /// Translate and PropagateSettingParent are applied to the finished object.
        /// </summary>
        public static Setting LoadXml(string path, Type type)
        {
            System.IO.TextReader textReader = null;

            try
            {
                textReader = new System.IO.StreamReader(path);
                XmlSerializer mySerializer = new XmlSerializer(type);
                // Read the xml into the XML Serailized object
                Setting pattern = (Setting)mySerializer.Deserialize(textReader);
                pattern.Translate();
                pattern.PropagateSettingParent();
                textReader.Close();
                return pattern;
            }
            catch (Exception) 
            {
                if (textReader != null)
                {
                    textReader.Close();
                }
                return null;
            }
        }
        /// <summary>
        /// Sets this object as the parent of each Setting-typed property and asks each
        /// SettingCollection&lt;&gt; property to pass parents down. Unlike the constructor, there
        /// is no null check, so a null sub-setting or collection value makes this throw.
        /// </summary>
        public void PropagateSettingParent()
        {
            PropertyInfo[] myProperties = this.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            for (int i = 0; i < myProperties.Length; i++)
            {
                if (myProperties[i].PropertyType.IsGenericType)
                {
                    if (typeof(SettingCollection<>).IsAssignableFrom(myProperties[i].PropertyType) ||
                        myProperties[i].PropertyType.GetGenericTypeDefinition() == typeof(SettingCollection<>))
                    {
                        ((ISettingCollection)myProperties[i].GetValue(this, null)).PropagateSettingParent();
                    }
                }
                else if (typeof(Setting).IsAssignableFrom(myProperties[i].PropertyType) || myProperties[i].PropertyType == typeof(Setting))
                {
                    ((ISetting)myProperties[i].GetValue(this, null)).SetMySettingParent(this);
                }

            }
        }
        /// <summary>
        /// Any failure is rethrown wrapped as "File not saved", with the original exception as its
        /// inner exception.
        /// </summary>
        public static void SaveXml(string path, Setting setting)
        {
            System.IO.TextWriter textWriter;

            // this merely gets rid of the namespace attributes
            XmlSerializerNamespaces noNamespaces = new XmlSerializerNamespaces();
            // Mapping the empty prefix to the empty namespace stops the serializer from adding its
            // default xmlns declarations.
            noNamespaces.Add("", "");

            try
            {
                textWriter = new System.IO.StreamWriter(path);
                XmlSerializer mySerializer = new XmlSerializer(setting.GetType());
                mySerializer.Serialize(textWriter, setting, noNamespaces);
                textWriter.Close();
            }
            catch (Exception e)
            {
                throw new Exception("File not saved", e);
            }
        }
        /// <summary>
        /// Unlike SaveXml, it passes no namespace mapping, so the serializer's default namespace
        /// declarations appear in the document. Failures during serialization or parsing are
        /// wrapped, but the serializer is built outside the try block.
        /// </summary>
        public static System.Xml.XmlDocument ConvertSettingsToXml(Setting settings)
        {
            XmlSerializer mySerializer = new XmlSerializer(settings.GetType());
            System.IO.StringWriter sw = new System.IO.StringWriter();
            System.Xml.XmlDocument newXml = new System.Xml.XmlDocument();
            
            try
            {
                mySerializer.Serialize(sw, settings);
                newXml.LoadXml(sw.ToString());
            }
            catch(Exception e)
            {
                throw new Exception("Unable to convert data to xml object.", e);
            }
            finally
            {
                sw.Close();
            }

            return newXml;
        
        }
        /// <summary>
        /// The in-memory counterpart of LoadXml: it reads OuterXml, returns null on any failure,
        /// and translates and re-links parents on success.
        /// </summary>
        public static Setting ConvertXmlToSettings(System.Xml.XmlDocument xml, Type type)
        {
            System.IO.StringReader textReader;

            try
            {
                textReader = new System.IO.StringReader(xml.OuterXml);
                XmlSerializer mySerializer = new XmlSerializer(type);
                // Read the xml into the XML Serailized object
                Setting pattern = (Setting)mySerializer.Deserialize(textReader);
                pattern.Translate();
                pattern.PropagateSettingParent();
                textReader.Close();
                return pattern;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// On a cache miss it asks for the current UI culture with parent-culture fallback. If that
        /// throws or returns null, it falls back to the invariant culture, which GetCultureInfo("")
        /// gives, without parent lookup. Whatever results, including null, is cached under the
        /// culture name.
        /// </summary>
        private static ResourceSet GetResourceSet(Assembly a, string resources)
        {
            string currentCulture = Thread.CurrentThread.CurrentUICulture.ToString();

            if (!resDictionary.ContainsKey(a.FullName))
            {
                resDictionary.Add(a.FullName, new Dictionary<string, Dictionary<string, ResourceSet>>());
            }
            if (!resDictionary[a.FullName].ContainsKey(resources))
            {
                resDictionary[a.FullName].Add(resources, new Dictionary<string, ResourceSet>());
            }
            if (resDictionary[a.FullName][resources].ContainsKey(currentCulture))
            {
                return resDictionary[a.FullName][resources][currentCulture];
            }

            ResourceManager rm = null;
            ResourceSet rs = null;
            try
            {
                rm = new ResourceManager(resources, a);
                rs = rm.GetResourceSet(Thread.CurrentThread.CurrentUICulture, true, true);
            }
            catch
            {
                rs = null;
            }
            if (rs == null)
            {
                rs = rm.GetResourceSet(CultureInfo.GetCultureInfo(""), true, false);
            }
            resDictionary[a.FullName][resources][currentCulture] = rs;
            return rs;
        }
        /// <summary>
        /// A null cached set triggers one more, uncached invariant-culture lookup.
        /// ResourceSet.GetString returns null for a missing key, so the result can be "" or null.
        /// </summary>
        public static string GetText(Assembly assembly, string resources, string key)
        {

            string result = "";
            ResourceManager rm = new ResourceManager(resources, assembly);
            ResourceSet rs = GetResourceSet(assembly, resources);
            if (rs != null)
            {
                result = rs.GetString(key);
            }
            else
            {
                rs = rm.GetResourceSet(CultureInfo.GetCultureInfo(""), true, false);
                if (rs != null)
                {
                    result = rs.GetString(key);
                }
            }
            return result;
        }
        /// <summary>
        /// Searches the assembly of the runtime type first, then the assembly of each base type,
        /// stopping at the first non-empty text. For a derived type in another assembly, its own
        /// resources win and Setting's assembly is tried last. The loop stops before object, and a
        /// miss returns "" or null.
        /// </summary>
        protected string GetText(string resources, string key)
        {
            Type type=this.GetType();
            string result="";
            while (string.IsNullOrEmpty(result))
            {
                result = GetText(type.Assembly, resources, key);
                type = type.BaseType;
                if (type == typeof(object))
                    break;
            }
            return result;
        }

        #region ICustomTypeDescriptor
        /// <summary>
        /// Each TypeDescriptor call passes noCustomTypeDesc = true so it does not call back into
        /// this implementation and recurse.
        /// </summary>
        AttributeCollection System.ComponentModel.ICustomTypeDescriptor.GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        string System.ComponentModel.ICustomTypeDescriptor.GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }

        string System.ComponentModel.ICustomTypeDescriptor.GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        TypeConverter System.ComponentModel.ICustomTypeDescriptor.GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        EventDescriptor System.ComponentModel.ICustomTypeDescriptor.GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        /// <summary>
        /// Returns the first modifier the table enumerates, or null when the table is empty.
        /// </summary>
        PropertyDescriptor System.ComponentModel.ICustomTypeDescriptor.GetDefaultProperty()
        {
            foreach (SettingModifier sm in settingTable.Values)
                return sm;
            return null;
        }

        object System.ComponentModel.ICustomTypeDescriptor.GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        EventDescriptorCollection System.ComponentModel.ICustomTypeDescriptor.GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        EventDescriptorCollection System.ComponentModel.ICustomTypeDescriptor.GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        PropertyDescriptorCollection System.ComponentModel.ICustomTypeDescriptor.GetProperties()
        {
            return ((ICustomTypeDescriptor)this).GetProperties(new Attribute[] { });
        }

        /// <summary>
        /// The attribute filter is ignored: every modifier is returned, so both overloads give the
        /// same set.
        /// </summary>
        PropertyDescriptorCollection System.ComponentModel.ICustomTypeDescriptor.GetProperties(Attribute[] attributes)
        {
            List<SettingModifier> collection = new List<SettingModifier>();
            foreach (SettingModifier sm in settingTable.Values) collection.Add(sm);
            return new PropertyDescriptorCollection(collection.ToArray());
        }

        /// <summary>
        /// Each modifier is always handed this object as its component.
        /// </summary>
        object System.ComponentModel.ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }

        #endregion
        /// <summary>
        /// Snapshots keyed by the id given to SaveSettings, each mapping a property name to its
        /// SettingCopy.
        /// </summary>
        protected Dictionary<int, Dictionary<string, SettingCopy>> savedSettings = new Dictionary<int, Dictionary<string, SettingCopy>>();
        #region attributes
        /// <summary>
        /// Maps each reflected property name to its modifier. It is filled once in the constructor
        /// and emptied by Dispose.
        /// </summary>
        protected Dictionary<string, SettingModifier> settingTable = new Dictionary<string, SettingModifier>();
        protected bool disposed;
        #endregion
    }
}
