using RaltaLia.GarmeTec.PrivoTia;
using RaltaLia.Localization;

namespace RaltaLia.GarmeTec.SVG {
    /// <summary>
    /// Ids of the switchable layers of a drawing: text per language ("TXT-EN"), the regional
    /// symbol set, ANSI for the American cultures and IEC elsewhere ("ANSI_x0020_TXT-EN",
    /// "IEC_x0020_FIG"), and the front-panel (facade) text, mains voltage and language/voltage
    /// layers ("FAC-TXT-FR", "FAC-230V", "FAC-TXT-FR-230V"; "FAC-0V" when there is no network).
    /// </summary>
    public static class SVGLayer {
        public static string GetTxtLayerId(string language) {
            return "TXT-" + Language(language);
        }

        public static string GetRegionalTextLayerId(string regional) {
            return SymbolSet(regional) + "_x0020_TXT-" + Language(regional);
        }

        public static string GetDefaultRegionalTextLayerId(string regional) {
            return SymbolSet(regional) + "_x0020_TXT-EN";
        }

        public static string GetRegionalFigLayerId(string regional) {
            return SymbolSet(regional) + "_x0020_FIG";
        }

        public static string GetFacadeTxtLayerId(string language) {
            return "FAC-TXT-" + Language(language);
        }

        public static string GetFacadeVoltageLayerId(BraviBexGlobal.ACNetwork network) {
            return "FAC-" + Voltage(network);
        }

        public static string GetFacadePiece2LayerId(string language, BraviBexGlobal.ACNetwork network) {
            return GetFacadeTxtLayerId(language) + "-" + Voltage(network);
        }

        private static string Language(string language) {
            return language.Substring(0, 2).ToUpper();
        }

        private static string SymbolSet(string regional) {
            string culture = regional.ToLower();
            return culture == LVLanguage.EN_AMERICA || culture == LVLanguage.ES_AMERICA || culture == LVLanguage.FR_AMERICA ? "ANSI" : "IEC";
        }

        private static string Voltage(BraviBexGlobal.ACNetwork network) {
            switch (network) {
                case BraviBexGlobal.ACNetwork.Net120_60:
                    return "120V";
                case BraviBexGlobal.ACNetwork.Net220_50:
                case BraviBexGlobal.ACNetwork.Net220_60:
                    return "220V";
                case BraviBexGlobal.ACNetwork.Net230_50:
                    return "230V";
                case BraviBexGlobal.ACNetwork.Net240_50:
                    return "240V";
                default:
                    return "0V";
            }
        }
    }
}
