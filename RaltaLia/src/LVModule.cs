/*
 * Base class for selectable modules: each instance keeps its components, the instrument types it
 * knows, an acquisition factory, common settings and the client and server ports used for
 * remoting. The constructor hooks every event of its instrument event sink to a handler method, so
 * derived classes react to instrument events by overriding the virtual handlers or implementing
 * the abstract OnInstrumentClosing and OnInstrumentLoaded. Derived classes also supply
 * StartInstrument, InitializeAcq and InitRemotingRelationship. Static helpers build the ModuleInfo
 * descriptor, with icon and translated name, that the selector dialog shows. Disposal follows the
 * Dispose and Dispose(bool) pattern, backed by a finalizer.
 */
#region using
using RaltaLia.AcqInterfaces;
using RaltaLia.Instruments;
using RaltaLia.Localization;
using RaltaLia.Net;
using RaltaLia.Windows.GuiComponents;
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Resources;
#endregion

namespace RaltaLia
{
    /// <summary>
    /// Summary description for Module.
    /// </summary>
    public abstract class LVModule : IDisposable
    {
        #region Classes definition
        /// <summary>
        /// Folder segment that GetModuleInfo inserts between namespace and type name when it builds
        /// the icon resource name.
        /// </summary>
        private const string RESOURCES_NAMESPACE = "Resources";
        /// <summary>
        /// Encapsulates module information such as name, type and icon
        /// </summary>
        public class ModuleInfo
        {
            /// <summary>
            /// Fixed at construction; LVModularApp passes it to Activator.CreateInstance, so it
            /// must be a concrete type with a public parameterless constructor.
            /// </summary>
            private System.Type mModuleType;
            private Bitmap mIcon;
            private string mName;
            /// <summary>
            /// Defaults to Connect and, unlike the other fields, stays settable; LVModularApp
            /// copies it onto the module it creates.
            /// </summary>
            private ModuleConnectionMode mConnectionMode = ModuleConnectionMode.Connect;

            /// <summary>
            /// Private, so every descriptor is built through the constructor that takes icon, type
            /// and name.
            /// </summary>
            private ModuleInfo()
            {
            }

            /// <summary>
            /// Stores the three values as given, without checks, so a null icon or name passes
            /// through.
            /// </summary>
            public ModuleInfo(Bitmap icon, System.Type t, string name)
            {
                mIcon = icon;
                mModuleType = t;
                mName = name;
            }

            public Bitmap Icon
            {
                get
                {
                    return mIcon;
                }
            }

            public System.Type Type
            {
                get
                {
                    return mModuleType;
                }
            }

            public string Name
            {
                get
                {
                    // The name GetModuleInfo found (or its fallback name).
                    return mName;
                }
            }

            /// <summary>
            /// Only this value can change after construction; the other three are read-only.
            /// </summary>
            public ModuleConnectionMode ConnectionMode
            {
                get
                {
                    return mConnectionMode;
                }
                set
                {
                    mConnectionMode = value;
                }
            }
        }
        /// <summary>
        /// Typed wrapper over CollectionBase for a module's components; every method forwards to
        /// the base List, so ordering, index checks and validation are those of CollectionBase, and
        /// the indexer casts each stored item back to Component.
        /// </summary>
        public class ControlsCollection : System.Collections.CollectionBase
    {
            public int Add(Component c)
            {
                return base.List.Add(c);
            }

            public void Insert(int index, Component c)
            {
                base.List.Insert(index, c);
            }

            public void Remove(Component c)
            {
                base.List.Remove(c);
            }

            public bool Contains(Component c)
            {
                return base.List.Contains(c);
            }

            public int IndexOf(Component c)
            {
                return base.List.IndexOf(c);
            }

            public void CopyTo(Component[] array, int index)
            {
                base.List.CopyTo(array, index);
            }

            public Component this[int index]
            {
                get
                {
                    return (Component)base.List[index];
                }
                set
                {
                    base.List[index] = value;
                }
            }

        }
        /// <summary>
        /// Pairs an instrument type with the remote objects created for it; the name is the type's
        /// short Name, so types with the same short name in different namespaces get equal names.
        /// </summary>
        protected class KnownInstrumentType
        {
            private System.Type mInstrumentType;
            /// <summary>
            /// Starts empty and is handed out as IList, so callers fill it directly.
            /// </summary>
            private ArrayList mRemoteObjects;
            private string mName = string.Empty;

            public KnownInstrumentType(System.Type instrumentType)
            {
                mInstrumentType = instrumentType;
                mRemoteObjects = new ArrayList();
                mName = instrumentType.Name;
            }

            public string Name
            {
                get
                {
                    return mName;
                }
            }

            public System.Type Type
            {
                get
                {
                    return mInstrumentType;
                }
            }

            public System.Collections.IList RemoteObjects
            {
                get
                {
                    return mRemoteObjects;
                }
            }
        }
        /// <summary>
        /// Known instrument types of a module, looked up either by position or by name.
        /// </summary>
        protected class KnownInstrumentTypes : CollectionBase
        {
            /// <summary>
            /// Add a known instrument
            /// </summary>
            /// <param name="remoteInstrumentType"></param>
            public int Add(KnownInstrumentType remoteInstrumentType)
            {
                return List.Add(remoteInstrumentType);
            }
            public KnownInstrumentType this[int index]
            {
                get
                {
                    return (KnownInstrumentType)List[index];
                }
            }
            /// <summary>
            /// Linear search that returns the first entry with an equal Name, or null when none
            /// matches; with entries A, B, A, this["A"] yields the one at index 0, so later
            /// duplicates are never found by name.
            /// </summary>
            public KnownInstrumentType this[string name]
            {
                get
                {
                    KnownInstrumentType lType = null;

                    foreach (KnownInstrumentType ki in List)
                    {
                        if (ki.Name == name)
                        {
                            lType = ki;
                            break;
                        }
                    }
                    return lType;
                }
            }
        }
        #endregion

        #region protected members
        /// <summary>
        /// Null until a derived class assigns it; exposed through AcqFactory.
        /// </summary>
        protected IFactory mAcqFactory;
        /// <summary>
        /// Object holding the module's real logic, exposed through Functionality; nothing in this
        /// class assigns it.
        /// </summary>
        protected object mFunctionality;
        protected LVCommonSettings mSettings;
        #region remoting members
        /// <summary>
        /// Starts false; this class neither reads nor changes it.
        /// </summary>
        protected bool mRemotingInitializationInProgress = false;
        /// <summary>
        /// The port of the client program
        /// </summary>
        protected int clientPort = -1;
        /// <summary>
        /// The port of the server program
        /// </summary>
        protected int serverPort = -1;
        #endregion

        #endregion
        #region event sinks
        /// <summary>
        /// Created during field initialization, which runs before the constructor body, so the
        /// subscriptions there always find an instance.
        /// </summary>
        protected LVInstrumentEventSink mInstrumentEventSink = new LVInstrumentEventSink();
        #endregion

        /// <summary>
        /// ModuleForm and LVModularApp.StartApp both search this collection for the module's form.
        /// </summary>
        protected ControlsCollection mControls = new ControlsCollection();
        /// <summary>
        /// Starts empty; entries are added through KnownInstrumentTypes.Add.
        /// </summary>
        protected KnownInstrumentTypes mKnownInstruments = new KnownInstrumentTypes();
        /// <summary>
        /// LVModularApp overwrites this with the mode from the chosen ModuleInfo right after
        /// construction.
        /// </summary>
        protected ModuleConnectionMode mConnectionMode = ModuleConnectionMode.Connect;

        #region Constructors
        /// <summary>
        /// Delegates built from virtual methods dispatch on the object's runtime type, so each
        /// event reaches the most derived override even though the binding happens in the base
        /// constructor.
        /// </summary>
        public LVModule()
        {
            mInstrumentEventSink.InstrumentClosing += new InstrumentClosingHandler(OnInstrumentClosing);
            mInstrumentEventSink.InstrumentLoaded += new InstrumentLoadedHandler(OnInstrumentLoaded);
            mInstrumentEventSink.DataTableAskingData += new InstrumentAskingHandler(OnDataTableAskingData);
            mInstrumentEventSink.DataTableModifyingSettings += new InstrumentModifyingSettingsHandler(OnDataTableModifyingSettings);
            mInstrumentEventSink.DataTableModifyingData += new InstrumentModifyingHandler(OnDataTableModifyingData);
            mInstrumentEventSink.DataTableOpeningGraph += new InstrumentOpeningGraphHandler(OnDataTableOpeningGraph);
            mInstrumentEventSink.SettingRFPower += new InstrumentSettingRFPowerHandler(OnSettingRFPower);
            mInstrumentEventSink.SettingsForDataTableChanged += new InstrumentSettingsForDataTableChangedHandler(OnSettingsForDataTableChanged);
            mInstrumentEventSink.OpModeChanged += new Instrument8960CtrlOpModeChangedHandler(On8960CtrlOpModeChanged);
            mInstrumentEventSink.AskMeVfChanged += new InstrumentPmsmAskMeVfChangedHandler(OnPmsmAskMeVfChanged);
            mInstrumentEventSink.ChangeUnits += new InstrumentModifyingHandler(OnChangeUnits);
            mInstrumentEventSink.AskingAI += new InstrumentAskingAI(OnAskingAI);
            mInstrumentEventSink.NotifyingOpcServer += new InstrumentNotifyingOpcServer(OnNotifyingOpcServer);
            
            mInstrumentEventSink.InstrumentSavingState += new InstrumentSavingStateHandler(OnInstrumentSavingState);
            mInstrumentEventSink.RangeUpdateNeeded += new InstrumentRangeUpdateNeededHandler(OnRangeUpdateNeeded);
            mInstrumentEventSink.UpdateSettingPanelVisibility += new UpdateSettingPanelVisibilityHandler(OnUpdateSettingPanelVisibility);
            
            // The client port is chosen once per instance; if FindAvailablePort returns a value
            // outside 1..65535, reading ClientPort throws.
            clientPort = LVTcpBase.FindAvailablePort();
        }
        #endregion

        #region Abstract methods
        /// <summary>
        /// Every concrete module must implement these; OnInstrumentClosing and OnInstrumentLoaded
        /// receive the sink's InstrumentClosing and InstrumentLoaded events.
        /// </summary>
        public abstract void StartInstrument(System.Type instrument);
        protected abstract void InitializeAcq();
        protected abstract void InitRemotingRelationship(System.Type[] types, string knownInstrumentName, string channelUri);
        protected abstract void OnInstrumentClosing(LVInstrumentEventArgs e);
        protected abstract void OnInstrumentLoaded(LVInstrumentEventArgs e);
        #endregion

        #region Get modules information

        /// <summary>
        /// Builds the descriptor the selector shows. Unlike the name, the icon has no fallback, so
        /// the resource must exist in the type's assembly; GetManifestResourceStream returns null
        /// when no resource has that name.
        /// </summary>
        public static ModuleInfo GetModuleInfo(System.Type t)
        {
            string lName = "Unnamed Module";
            Assembly lAssembly = t.Assembly;
            // The resource folder is inserted between namespace and type name: for type
            // RaltaLia.Apps.Scope this yields "RaltaLia.Apps.Resources.Scope.ico".
            string lIconName = t.FullName.Substring(0, t.FullName.Length - t.Name.Length) + RESOURCES_NAMESPACE + "." + t.Name + ".ico";
            Bitmap lIcon = (Bitmap)Bitmap.FromStream(lAssembly.GetManifestResourceStream(lIconName));
            try
            {
                // The key is the type's full name in the assembly's translation resources. Any
                // exception keeps "Unnamed Module", but a missing key makes
                // ResourceManager.GetString return null instead, so Name can be null.
                lName = LVLanguage.GetTranslateResManager(lAssembly).GetString(t.FullName);
            }
            catch (Exception e)
            {
            }
            return new ModuleInfo(lIcon, t, lName);
        }
        /// <summary>
        /// Same lookup as GetModuleInfo for an explicit culture, without loading the icon; an
        /// exception yields "Unnamed Module".
        /// </summary>
        public static string GetModuleName(System.Type t, System.Globalization.CultureInfo culture)
        {
            string lName = "Unnamed Module";
            Assembly lAssembly = t.Assembly;
            try
            {
                lName = LVLanguage.GetTranslateResManager(lAssembly).GetString(t.FullName, culture);
            }
            catch (Exception e)
            {
            }
            return lName;
        }
        #endregion

        #region Destructors
        /// <summary>
        /// Runs only when Dispose was never called, because Dispose(true) suppresses finalization.
        /// </summary>
        ~LVModule()
        {
            Dispose(false);
        }
        #endregion

        #region Event handlers
        /// <summary>
        /// These default handlers do nothing, so a derived module overrides only the events it
        /// needs.
        /// </summary>
        protected virtual void OnDataTableAskingData(LVInstrumentEventArgs e) { }
        protected virtual void OnDataTableModifyingSettings(LVInstrumentEventArgs e) { }
        protected virtual void OnDataTableModifyingData(LVInstrumentEventArgs e) { }
        protected virtual void OnDataTableOpeningGraph(LVInstrumentEventArgs e) { }
        protected virtual void OnSettingRFPower(LVInstrumentEventArgs e, bool rfPowerState) { }
        protected virtual void OnSettingsForDataTableChanged() { }
        protected virtual void On8960CtrlOpModeChanged() { }
        protected virtual void OnPmsmAskMeVfChanged() { }
        protected virtual void OnChangeUnits(LVInstrumentEventArgs e) { }
        protected virtual void OnAskingAI(LVInstrumentEventArgs e) { }
        protected virtual void OnNotifyingOpcServer(OpcServerEventArgs e) { }
        protected virtual void OnInstrumentSavingState(LVSavedStateEventArgs e) { }
        protected virtual void OnRangeUpdateNeeded(int value, int module9063Index) { }
        protected virtual void OnUpdateSettingPanelVisibility(string app, bool show){}
        #endregion
        #region Public properties
        /// <summary>
        /// Returns the first LVModuleForm in Controls by index, or null when the module has none.
        /// </summary>
        public LVModuleForm ModuleForm
        {
            get
            {
                for (Int32 lIndex = 0; (lIndex < Controls.Count); lIndex++)
                {
                    if (Controls[lIndex] is LVModuleForm)
                        return (LVModuleForm)Controls[lIndex];
                }
                return null;
            }
        }
        /// <summary>
        /// Gets the factory of the acquisition server
        /// </summary>
        public RaltaLia.AcqInterfaces.IFactory AcqFactory
        {
            get
            {
                return mAcqFactory;
            }
        }
        public LVCommonSettings Settings
        {
            get
            {
                return mSettings;
            }
        }
        /// <summary>
        /// Gets the collection of instances of Controls for the current instance of module
        /// </summary>
        public ControlsCollection Controls
        {
            get
            {
                return mControls;
            }
        }
        public ModuleConnectionMode ConnectionMode
        {
            get
            {
                return mConnectionMode;
            }
            set
            {
                mConnectionMode = value;
            }
        }

        /// <summary>
        /// The port of the client program
        /// </summary>
        public int ClientPort
        {
            // Valid ports are 1 to 65535: 8080 is returned, while 0, -1 or 65536 throw.
            get
            {
                if (clientPort > 0 && clientPort < 65536)
                    return clientPort;
                else
                    throw new Exception("Invalid port number: " + clientPort.ToString());
            }
            set
            {
                // The same range check guards the setter, so an invalid value leaves the stored
                // port unchanged.
                if (value > 0 && value < 65536)
                    clientPort = value;
                else
                    throw new Exception("Invalid port number: " + value.ToString());
            }
        }
        /// <summary>
        /// The port of the server program
        /// </summary>
        public int ServerPort
        {
            // Starts at -1 and nothing in this class assigns it, so reading throws until the
            // setter receives a value in 1..65535.
            get
            {
                if (serverPort > 0 && serverPort < 65536)
                    return serverPort;
                else
                    throw new Exception("Invalid port number: " + serverPort.ToString());
            }
            set
            {
                if (value > 0 && value < 65536)
                    serverPort = value;
                else
                    throw new Exception("Invalid port number: " + value.ToString());
            }
        }

        /// <summary>
        /// Gets an object that is the real module as seen from the instrument
        /// environment.
        /// This is the object that contains all the functionality logic like Start() or Stop() methods.
        /// </summary>
        public object Functionality
        {
            get
            {
                return mFunctionality;
            }
        }

        #endregion
        #region Public methods

        /// <summary>
        /// Disposing the module. 
        /// </summary>
        public virtual void Dispose()
        {
            // Routes to Dispose(true), the path that also turns off the finalizer.
            Dispose(true);
        }
        /// <summary>
        /// Resets instruments settings according to their settings file.
        /// </summary>
        public virtual void ResetInstrumentsSettings()
        {
        }
        #endregion
        #region Protected methods
        /// <summary>
        /// The disposed flag makes any later call a no-op; finalization is suppressed only on the
        /// explicit path. Nothing else is released here, so overrides add their own cleanup.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                disposed = true;
                if (disposing)
                {
                    GC.SuppressFinalize(this);
                }
            }
        }
        #endregion
        #region protected variables
        /// <summary>
        /// Set once by Dispose(bool) and never reset.
        /// </summary>
        private bool disposed = false;
        #endregion
    }
}
