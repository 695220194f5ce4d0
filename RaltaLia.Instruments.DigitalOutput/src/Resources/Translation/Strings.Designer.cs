namespace RaltaLia.Instruments.DigitalOutputModule.Resources.Translation {
    /// <summary>
    ///   Une classe de ressource fortement typée destinée, entre autres, à la consultation des chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings() {
        }
        
        /// <summary>
        ///   Retourne l'instance ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("RaltaLia.Instruments.DigitalOutputModule.Resources.Translation.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Remplace la propriété CurrentUICulture du thread actuel pour toutes
        ///   les recherches de ressources à l'aide de cette classe de ressource fortement typée.
        /// </summary>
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
        ///   Recherche une chaîne localisée semblable à Digital Control Module.
        /// </summary>
        internal static string BoardName {
            get {
                return ResourceManager.GetString("BoardName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Digital Control Outputs.
        /// </summary>
        internal static string DigitalControlOutputs {
            get {
                return ResourceManager.GetString("DigitalControlOutputs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Function:.
        /// </summary>
        internal static string Function {
            get {
                return ResourceManager.GetString("Function", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Function Selection.
        /// </summary>
        internal static string FunctionSelection {
            get {
                return ResourceManager.GetString("FunctionSelection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Function Settings.
        /// </summary>
        internal static string FunctionSettings {
            get {
                return ResourceManager.GetString("FunctionSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Help.
        /// </summary>
        internal static string Help {
            get {
                return ResourceManager.GetString("Help", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à ON / OFF.
        /// </summary>
        internal static string LKEY_102 {
            get {
                return ResourceManager.GetString("LKEY_102", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Logic State.
        /// </summary>
        internal static string LKEY_110 {
            get {
                return ResourceManager.GetString("LKEY_110", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Output 1.
        /// </summary>
        internal static string LKEY_111 {
            get {
                return ResourceManager.GetString("LKEY_111", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Output 10 Logic State.
        /// </summary>
        internal static string LKEY_112 {
            get {
                return ResourceManager.GetString("LKEY_112", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Output 11 Logic State.
        /// </summary>
        internal static string LKEY_113 {
            get {
                return ResourceManager.GetString("LKEY_113", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Output 12 Logic State.
        /// </summary>
        internal static string LKEY_114 {
            get {
                return ResourceManager.GetString("LKEY_114", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Output 13 Logic State.
        /// </summary>
        internal static string LKEY_115 {
            get {
                return ResourceManager.GetString("LKEY_115", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Output 14 Logic State.
        /// </summary>
        internal static string LKEY_121 {
            get {
                return ResourceManager.GetString("LKEY_121", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Output 15 Logic State.
        /// </summary>
        internal static string LKEY_123 {
            get {
                return ResourceManager.GetString("LKEY_123", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Output 16 Logic State.
        /// </summary>
        internal static string LKEY_126 {
            get {
                return ResourceManager.GetString("LKEY_126", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Logic State.
        /// </summary>
        internal static string LogicState {
            get {
                return ResourceManager.GetString("LogicState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à The Digital Output Board module has the availability to
        ///manage sixteen digital control outputs each capable of operating as ON/OFF switch, pulse input and
        ///rotary encoder input. Each digital output is depicted on this panel as three (3) possible logic
        ///states: ON/OFF (Green/Red Ball), PULSES (Yellow Arrow)and ENCODER INPUT (Output count). When in
        ///normal ON/OFF mode each Output can be directly activated by clicking the appropriate graphic
        ///in Individual Outputs Menu to toggle from ON to OFF.  To enable the PULSES or the ENCODER Function for
        ///a specific output, use the dedicated drop down list or push button in the Function Settings section.
        ///Refer to Help & user m [le reste du texte a été tronqué]&quot;;.
        /// </summary>
        internal static string MsgHelp {
            get {
                return ResourceManager.GetString("MsgHelp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Output 1:.
        /// </summary>
        internal static string Output1 {
            get {
                return ResourceManager.GetString("Output1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Output 10 Logic State.
        /// </summary>
        internal static string Output10LogicState {
            get {
                return ResourceManager.GetString("Output10LogicState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Output 11 Logic State.
        /// </summary>
        internal static string Output11LogicState {
            get {
                return ResourceManager.GetString("Output11LogicState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Output 12 Logic State.
        /// </summary>
        internal static string Output12LogicState {
            get {
                return ResourceManager.GetString("Output12LogicState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Output 13 Logic State.
        /// </summary>
        internal static string Output13LogicState {
            get {
                return ResourceManager.GetString("Output13LogicState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Output 14 Logic State.
        /// </summary>
        internal static string Output14LogicState {
            get {
                return ResourceManager.GetString("Output14LogicState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Output 15 Logic State.
        /// </summary>
        internal static string Output15LogicState {
            get {
                return ResourceManager.GetString("Output15LogicState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Output 16 Logic State.
        /// </summary>
        internal static string Output16LogicState {
            get {
                return ResourceManager.GetString("Output16LogicState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Output 1 Logic State.
        /// </summary>
        internal static string Output17LogicState {
            get {
                return ResourceManager.GetString("Output17LogicState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Output 2 Logic State.
        /// </summary>
        internal static string Output18LogicState {
            get {
                return ResourceManager.GetString("Output18LogicState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Output 3 Logic State.
        /// </summary>
        internal static string Output19LogicState {
            get {
                return ResourceManager.GetString("Output19LogicState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Output 1 Logic State.
        /// </summary>
        internal static string Output1LogicState {
            get {
                return ResourceManager.GetString("Output1LogicState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Output 2:.
        /// </summary>
        internal static string Output2 {
            get {
                return ResourceManager.GetString("Output2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Output 4 Logic State.
        /// </summary>
        internal static string Output20LogicState {
            get {
                return ResourceManager.GetString("Output20LogicState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Output 5 Logic State.
        /// </summary>
        internal static string Output21LogicState {
            get {
                return ResourceManager.GetString("Output21LogicState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Output 6 Logic State.
        /// </summary>
        internal static string Output22LogicState {
            get {
                return ResourceManager.GetString("Output22LogicState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Output 7 Logic State.
        /// </summary>
        internal static string Output23LogicState {
            get {
                return ResourceManager.GetString("Output23LogicState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Output 8 Logic State.
        /// </summary>
        internal static string Output24LogicState {
            get {
                return ResourceManager.GetString("Output24LogicState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Output 2 Logic State.
        /// </summary>
        internal static string Output2LogicState {
            get {
                return ResourceManager.GetString("Output2LogicState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Output 3 Logic State.
        /// </summary>
        internal static string Output3LogicState {
            get {
                return ResourceManager.GetString("Output3LogicState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Output 4 Logic State.
        /// </summary>
        internal static string Output4LogicState {
            get {
                return ResourceManager.GetString("Output4LogicState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Output 5 Logic State.
        /// </summary>
        internal static string Output5LogicState {
            get {
                return ResourceManager.GetString("Output5LogicState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Output 6 Logic State.
        /// </summary>
        internal static string Output6LogicState {
            get {
                return ResourceManager.GetString("Output6LogicState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Output 7 Logic State.
        /// </summary>
        internal static string Output7LogicState {
            get {
                return ResourceManager.GetString("Output7LogicState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Output 8 Logic State.
        /// </summary>
        internal static string Output8LogicState {
            get {
                return ResourceManager.GetString("Output8LogicState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Output 9 Logic State.
        /// </summary>
        internal static string Output9LogicState {
            get {
                return ResourceManager.GetString("Output9LogicState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à S/N:.
        /// </summary>
        internal static string SerialNumberPrefix {
            get {
                return ResourceManager.GetString("SerialNumberPrefix", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Connected.
        /// </summary>
        internal static string StateConnected {
            get {
                return ResourceManager.GetString("StateConnected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Unconnected.
        /// </summary>
        internal static string StateUnconnected {
            get {
                return ResourceManager.GetString("StateUnconnected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à ON/OFF.
        /// </summary>
        internal static string TitleOnOff {
            get {
                return ResourceManager.GetString("TitleOnOff", resourceCulture);
            }
        }
    }
}
