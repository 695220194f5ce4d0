using System.Windows.Forms;
using RaltaLia.GarmeTec.SVG;

namespace RaltaLia.GarmeTec.SVG {
    /// <summary>
    /// Browser control that remembers which SVG file it is showing, so that layer rules can be
    /// picked per file.
    /// </summary>
    public class SVGWebBrowser : WebBrowser {
        public string SVGFileName { get; set; }

        /// <summary>
        /// Mono's WebBrowser throws NotSupportedException when Enabled is set (it has no engine
        /// that takes input there), so under Mono the setting is left out; .NET sets it.
        /// </summary>
        public new bool Enabled {
            get { return base.Enabled; }
            set {
                if (System.Type.GetType("Mono.Runtime") == null) {
                    base.Enabled = value;
                }
            }
        }

        public void SetDocument(SVGDocument svg) {
            // Assigning DocumentText loads the page asynchronously, so the DOM is not ready for
            // layer changes until the document has finished loading.
            DocumentText = svg.Document.OuterXml;
            SVGFileName = svg.FileName;
        }
    }
}
