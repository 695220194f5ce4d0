namespace RaltaLia.GarmeTec.PrivoTia.Resources.Translation {
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", typeof(Strings).Assembly);
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string ModuleName8960 {
            get {
                return ResourceManager.GetString("ModuleName8960", resourceCulture);
            }
        }
        
        internal static string ModuleShortName8960 {
            get {
                return ResourceManager.GetString("ModuleShortName8960", resourceCulture);
            }
        }
        
        internal static string AOCmdNameVoltage {
            get {
                return ResourceManager.GetString("AOCmdNameVoltage", resourceCulture);
            }
        }
        
        internal static string AOCmdNameCurrent {
            get {
                return ResourceManager.GetString("AOCmdNameCurrent", resourceCulture);
            }
        }
        
        internal static string AOCmdNameSpeed {
            get {
                return ResourceManager.GetString("AOCmdNameSpeed", resourceCulture);
            }
        }
        
        internal static string AOCmdNameTorque {
            get {
                return ResourceManager.GetString("AOCmdNameTorque", resourceCulture);
            }
        }
        
        internal static string AOCmdNameTorqueImp {
            get {
                return ResourceManager.GetString("AOCmdNameTorqueImp", resourceCulture);
            }
        }
        
        internal static string AOCmdNameFrequency {
            get {
                return ResourceManager.GetString("AOCmdNameFrequency", resourceCulture);
            }
        }
        
        internal static string AOCmdNameRatio {
            get {
                return ResourceManager.GetString("AOCmdNameRatio", resourceCulture);
            }
        }
        
        internal static string AOCmdNameAngle {
            get {
                return ResourceManager.GetString("AOCmdNameAngle", resourceCulture);
            }
        }
        
        internal static string AOCmdNameWindSpeed {
            get {
                return ResourceManager.GetString("AOCmdNameWindSpeed", resourceCulture);
            }
        }
        
        internal static string AOCmdNameWindSpeedImp {
            get {
                return ResourceManager.GetString("AOCmdNameWindSpeedImp", resourceCulture);
            }
        }
    }
}
