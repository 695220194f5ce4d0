using System.Windows.Forms;
using RaltaLia.Windows.Forms;

namespace RaltaLia.GarmeTec.SVG {
    /// <summary>
    /// A window filled by an SVG browser. Derived forms set the drawing with
    /// WebBrowser.SetDocument and change its layers once the document has loaded.
    /// </summary>
    public class SVGForm : LVForm {
        private readonly SVGWebBrowser webBrowser;

        public SVGForm() {
            webBrowser = new SVGWebBrowser();
            webBrowser.Dock = DockStyle.Fill;
            webBrowser.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(OnWebBrowserDocumentCompleted);
            Controls.Add(webBrowser);
        }

        public SVGWebBrowser WebBrowser {
            get { return webBrowser; }
        }

        protected virtual void OnWebBrowserDocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e) {
        }
    }
}
