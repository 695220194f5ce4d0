using System.IO;
using System.Reflection;
using System.Xml;

namespace RaltaLia.GarmeTec.SVG {
    /// <summary>
    /// An SVG drawing embedded as the resource "resourceNamespace.fileName" in one of the loaded
    /// assemblies (the instrument that shows it).
    /// </summary>
    public class SVGDocument {
        public SVGDocument(string resourceNamespace, string fileName) {
            FileName = fileName;
            string name = resourceNamespace + "." + fileName;
            Document = new XmlDocument();
            // The external DTD that drawings exported from Visio name is not fetched.
            Document.XmlResolver = null;
            using (Stream stream = FindResource(name)) {
                if (stream == null) {
                    throw new FileNotFoundException("No embedded SVG resource " + name, name);
                }
                Document.Load(stream);
            }
        }

        public XmlDocument Document { get; }

        public string FileName { get; }

        private static Stream FindResource(string name) {
            foreach (Assembly assembly in System.AppDomain.CurrentDomain.GetAssemblies()) {
                if (!assembly.IsDynamic && System.Array.IndexOf(assembly.GetManifestResourceNames(), name) >= 0) {
                    return assembly.GetManifestResourceStream(name);
                }
            }
            return null;
        }
    }
}
