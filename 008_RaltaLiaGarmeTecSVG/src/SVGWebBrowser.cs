using System.Windows.Forms;
using RaltaLia.GarmeTec.SVG;

namespace RaltaLia.GarmeTec.SVG {
    /// <summary>
    /// Browser control that remembers which SVG file it is showing, so that layer rules can be
    /// picked per file.
    /// </summary>
    public class SVGWebBrowser : WebBrowser {
        public string SVGFileName { get; set; }

        public void SetDocument(SVGDocument svg) {
            // Assigning DocumentText loads the page asynchronously, so the DOM is not ready for
            // layer changes until the document has finished loading.
            DocumentText = svg.Document.OuterXml;
            SVGFileName = svg.FileName;
        }
    }
}
