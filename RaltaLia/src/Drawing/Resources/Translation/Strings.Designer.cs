namespace RaltaLia.Drawing.Resources.Translation {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("RaltaLia.Drawing.Resources.Translation.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Spectre dual affichage.
        /// </summary>
        internal static string DualDisplaySpectrum {
            get {
                return ResourceManager.GetString("DualDisplaySpectrum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit.
        /// </summary>
        internal static string LKEY_1 {
            get {
                return ResourceManager.GetString("LKEY_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Grid.
        /// </summary>
        internal static string LKEY_2 {
            get {
                return ResourceManager.GetString("LKEY_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to More Zoom.
        /// </summary>
        internal static string LKEY_3 {
            get {
                return ResourceManager.GetString("LKEY_3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 100%.
        /// </summary>
        internal static string LKEY_4 {
            get {
                return ResourceManager.GetString("LKEY_4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Less Zoom.
        /// </summary>
        internal static string LKEY_5 {
            get {
                return ResourceManager.GetString("LKEY_5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Print.
        /// </summary>
        internal static string LKEY_6 {
            get {
                return ResourceManager.GetString("LKEY_6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Properties.
        /// </summary>
        internal static string LKEY_7 {
            get {
                return ResourceManager.GetString("LKEY_7", resourceCulture);
            }
        }
    }
}
