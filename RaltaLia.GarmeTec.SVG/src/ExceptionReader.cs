using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace RaltaLia.GarmeTec.SVG {
    /// <summary>
    /// Reads the list of drawings that SvgTranslate does not translate by language, network and
    /// symbol set, with the layers to show for each instead (embedded SVGExceptions.xml).
    /// </summary>
    public class ExceptionReader {
        private readonly Dictionary<string, List<string>> layersByFile = new Dictionary<string, List<string>>();

        public ExceptionReader() {
            using (Stream stream = typeof(ExceptionReader).Assembly.GetManifestResourceStream("RaltaLia.GarmeTec.SVG.SVGExceptions.xml")) {
                var document = new XmlDocument();
                document.Load(stream);
                foreach (XmlElement file in document.SelectNodes("/SVGExceptions/File")) {
                    var layers = new List<string>();
                    foreach (XmlElement layer in file.SelectNodes("Layer")) {
                        layers.Add(layer.InnerText.Trim());
                    }
                    layersByFile[file.GetAttribute("name")] = layers;
                }
            }
        }

        public bool IsExceptionSVGFile(string fileName) {
            return fileName != null && layersByFile.ContainsKey(fileName);
        }

        public List<string> GetSVGLayerToDisplay(string fileName) {
            return IsExceptionSVGFile(fileName) ? layersByFile[fileName] : new List<string>();
        }
    }
}
