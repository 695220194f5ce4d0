/*
 * Lets the user pick one module from the ModuleInfo entries in mModules, creates it, and makes the
 * first LVModuleForm among its controls the application's main form. StartApp drives the sequence:
 * DoFunctSelection shows the selector dialog through ShowFunctSelector, disposes any module
 * already loaded, then instantiates and initializes the chosen type. mCurrentModule, together with
 * the inherited mMainForm and ApplicationContext, carries the result between these calls. Two
 * helpers find module types in DLLs under the startup folder, one searching subfolders as well and
 * one not.
 */
#region
using RaltaLia.Windows.GuiComponents;
using System;
using System.Collections;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

#endregion

namespace RaltaLia
{
    abstract class LVModularApp : LVApp
    {
        #region Protected members
        /// <summary>
        /// Every element must be a LVModule.ModuleInfo: ShowFunctSelector copies the list into a
        /// ModuleInfo array, and ArrayList.ToArray throws InvalidCastException for any other
        /// element.
        /// </summary>
        protected ArrayList mModules = new ArrayList();
        /// <summary>
        /// Null until a selection succeeds; every use casts it to LVModule, so it must hold an
        /// LVModule or a subclass.
        /// </summary>
        protected object mCurrentModule;
        /// <summary>
        /// These help settings and the icon below are copied onto each new selector dialog; a null
        /// icon leaves the dialog's own icon in place.
        /// </summary>
        protected string helpNamespace = "";
        protected HelpNavigator helpNavigator = HelpNavigator.AssociateIndex;
        protected string helpKeyword = "";
        protected string helpFileName = "";
        protected Icon icon = null;
        #endregion

        #region Constructors
        protected LVModularApp()
        {

        }
        #endregion
        #region Public properties
        /// <summary>
        /// Get the currently loaded module
        /// </summary>
        public object CurrentModule //Module
        {
            get
            {
                return mCurrentModule;
            }
        }
        #endregion
        #region Public overriden methods
        public override void Dispose()
        {
            // Only a loaded module is disposed; with none selected, only the base cleanup runs.
            if (mCurrentModule != null)
            {
                ((LVModule)mCurrentModule).Dispose();

            }
            base.Dispose();
        }
        #endregion
        #region Public methods
        public virtual bool DoFunctSelection()
        {
            LVModule.ModuleInfo lModuleInfo = ShowFunctSelector();
            if (lModuleInfo != null)
            {
                // A cancelled selection returns before this point, so the current module survives;
                // only a new choice replaces it.
                if (mCurrentModule != null)
                {
                    ((LVModule)mCurrentModule).Dispose();
                    // Collecting and waiting for finalizers right after disposal lets the old
                    // module's finalizable objects finish before the new instance is built.
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                }
                // The chosen type needs a public parameterless constructor.
                mCurrentModule = Activator.CreateInstance(lModuleInfo.Type);
                ((LVModule)mCurrentModule).ConnectionMode = lModuleInfo.ConnectionMode;
                if (mCurrentModule is IInitializable)
                {
                    ((IInitializable)mCurrentModule).Initialize();
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// Starts the application
        /// </summary>
        public virtual Form StartApp()
        {
            if (DoFunctSelection() == true)
            {
                // Only the first LVModuleForm counts; if the module has none, mMainForm keeps its
                // previous value and that value is returned.
                foreach (Control lControl in ((LVModule)CurrentModule).Controls)
                {
                    LVModuleForm lForm = lControl as LVModuleForm;
                    if (lForm != null)
                    {
                        mMainForm = lForm;
                        // On a later call the existing context is reused by swapping its main form
                        // and showing it; the first call creates the context around the form.
                        if (ApplicationContext != null)
                        {
                            ApplicationContext.MainForm = mMainForm;
                            ApplicationContext.MainForm.Show();
                        }
                        else
                            ApplicationContext = new ApplicationContext(mMainForm);
                        break;
                    }
                }
                return mMainForm;
            }
            else
                return null;
        }
        #endregion
        #region Protected methods
        protected LVModule.ModuleInfo ShowFunctSelector()
        {
            // ToArray makes a new array, so changes to mModules after this point do not reach the
            // open dialog.
            LVFunctSelector lFunctSelect = new LVFunctSelector((LVModule.ModuleInfo[])mModules.ToArray(typeof(LVModule.ModuleInfo)));
            lFunctSelect.HelpNamespace = helpNamespace;
            lFunctSelect.HelpFileName = helpFileName;
            lFunctSelect.HelpKeyword = helpKeyword;
            lFunctSelect.HelpNavigator = helpNavigator;
            if (icon != null)
                lFunctSelect.Icon = icon;

            // Reading Handle creates the window handle, so the dialog can be brought to the front
            // before ShowDialog blocks.
            Win32.SetForegroundWindow((UInt32)lFunctSelect.Handle);

            lFunctSelect.ShowDialog();
            // Read before Dispose; DoFunctSelection treats a null result as a cancelled selection.
            LVModule.ModuleInfo lModuleInfo = lFunctSelect.SelectedFunctionality;
            lFunctSelect.Dispose();
            return lModuleInfo;
        }
        protected Type[] GetExternalModuleTypes(Type moduleType)
        {
            // Plug-in DLLs are loaded inside a temporary domain so that Unload can release them.
            // The finder is created there from the assembly that holds it (GuiComponents is part
            // of RaltaLia).
            AppDomain ad = AppDomain.CreateDomain("ApplicationLoader");
            ApplicationFinder f = (ApplicationFinder)ad.CreateInstanceFromAndUnwrap(typeof(ApplicationFinder).Assembly.Location, "RaltaLia.Windows.GuiComponents.ApplicationFinder");
            // Searches the startup folder and all of its subfolders.
            Type[] types = (Type[])f.SearchForModules(Application.StartupPath, moduleType);
            // Each call uses a fresh domain, which is unloaded once the Type array has come back.
            AppDomain.Unload(ad);
            return types;
        }
        protected Type[] GetExternalModuleTypesFromCurrentDirectory(Type moduleType)
        {
            AppDomain ad = AppDomain.CreateDomain("ApplicationLoader");
            ApplicationFinder f = (ApplicationFinder)ad.CreateInstanceFromAndUnwrap(typeof(ApplicationFinder).Assembly.Location, "RaltaLia.Windows.GuiComponents.ApplicationFinder");
            // Only DLLs directly inside the startup folder are searched.
            Type[] types = (Type[])f.SearchForModulesInCurrentDirectory(Application.StartupPath, moduleType);
            AppDomain.Unload(ad);
            return types;
        }
        #endregion
    }
}
