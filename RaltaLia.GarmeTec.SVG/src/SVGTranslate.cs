/*
 * Switches which layers of a Visio-exported SVG in an SVGWebBrowser are visible, to match a
 * language and an AC network. Translate first hides every text, regional and facade layer, then
 * shows the matching ones. If the file is on the exception reader's list, it shows only the layers
 * that reader names. Layers are found in two ways: through v:layer elements, whose v:index is
 * matched against the v:layerMember attribute of g elements by text search in OuterHtml, or, when
 * no v:layer tag exists, by element Id prefix. A layer that is missing falls back to an English or
 * default id. PrepareVisioSVG is a separate pass that strips the svg size and flips tspan dy
 * signs.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using RaltaLia.GarmeTec.PrivoTia;

namespace RaltaLia.GarmeTec.SVG {
    /// <summary>
    /// Stateless apart from the shared exceptionReader; every method works directly on the live DOM
    /// of the browser passed in.
    /// </summary>
    public static class SvgTranslate {
        /// <summary>
        /// Hiding runs before showing, so layers left visible by an earlier call with another
        /// language or network do not stay on screen. The language is lowercased before use, so it
        /// must not be null.
        /// </summary>
        public static void Translate(SVGWebBrowser webBrowser, string language = "en", BraviBexGlobal.ACNetwork network = BraviBexGlobal.ACNetwork.Networkno) {
            HideAllLayers(webBrowser);
            ShowAllLayers(webBrowser, language.ToLower(), network);
        }

        // adjust text to look the same on Visio and other browsers
        public static void PrepareVisioSVG(SVGWebBrowser webBrowser) {
            // Only svg elements whose markup contains "width=" lose their width and height
            // attributes; others are left as they are.
            var svgElements = webBrowser.Document.GetElementsByTagName("svg");
            foreach (HtmlElement element in svgElements) {
                // forces the svg resolution to be equal to the canvas' resolution
                // the canvas will adjust automatically to the parent's dimensions
                if (element.OuterHtml.Contains("width=")) {
                    // remove svg dimensions
                    element.InvokeMember("removeAttribute", "width");
                    element.InvokeMember("removeAttribute", "height");
                }
            }
            // Despite the variable name, this collects v:layer elements, and each one's g members
            // are processed in turn.
            var allTspanElements = webBrowser.Document.GetElementsByTagName("v:layer");
            foreach (HtmlElement element in allTspanElements) {
                string layerMemberId = "";
                // prepare
                string indexPattern = "v:index=";
                // Skips past v:index= and its opening quote, then cuts at the next quote; for
                // markup containing v:index="3" this yields "3".
                string mainIndexElement = element.OuterHtml.Substring(element.OuterHtml.IndexOf(indexPattern) + indexPattern.Length + 1);
                layerMemberId = mainIndexElement.Substring(0, mainIndexElement.IndexOf("\""));
                // invert the vertical text offsets of the g elements of this layer
                var groups = webBrowser.Document.GetElementsByTagName("g");
                foreach (HtmlElement g in groups) {
                    // Because the closing quote is part of the pattern, only a g whose
                    // v:layerMember is exactly the index matches, so index 3 does not match "13".
                    // Groups with v:groupContext="group" are skipped.
                    string pattern = "v:layerMember=\"" + layerMemberId + "\"";
                    if (g.OuterHtml.Contains(pattern) && !g.OuterHtml.Contains("v:groupContext=\"group\"")) {
                        var tSpanElements = g.GetElementsByTagName("tspan");
                        // Reset for each g, so a sign flip never carries from one group into the
                        // next.
                        bool inverse = false;
                        foreach (HtmlElement tSpan in tSpanElements) {
                            if (tSpan.OuterHtml.Contains("dy=")) {
                                string value = (string)tSpan.InvokeMember("getAttribute", "dy");
                                if (value != null) {
                                    // A negative dy loses its first '-' and arms the flag; the
                                    // next positive dy gets a '-' and clears it. For example,
                                    // "-1.2em" then "1.2em" become "1.2em" then "-1.2em". A
                                    // positive dy with no negative before it is written back
                                    // unchanged.
                                    if (value.ToString().Contains("-")) {
                                        inverse = true;
                                        value = value.Remove(value.IndexOf("-"), 1);
                                    } else if (inverse) {
                                        inverse = false;
                                        value = value.Insert(0, "-");
                                    }
                                    tSpan.InvokeMember("setAttribute", "dy", value);
                                }
                            }
                        }
                    }
                }
            }
        }

        // if language = "en", this method will return "en", otherwise will return everything until 2 indices (e.g. "pt-br" will return "pt")
        private static string GetTwoLetterISOLanguageName(string languageName) { // official name according to Microsoft, defined as an extension of ISO-639-2
            // Takes the first two characters in lowercase, so "pt-br" gives "pt" and "en" gives
            // "en". Input shorter than two characters makes Substring throw.
            return languageName.Substring(0, 2).ToLower();
        }

        private static void ShowAllLayers(SVGWebBrowser webBrowser, string language, BraviBexGlobal.ACNetwork network) {
            // For exception files the normal text, regional and facade choice is skipped entirely;
            // since Translate has already hidden those layers, only the reader's listed layers end
            // up shown.
            if (exceptionReader.IsExceptionSVGFile(webBrowser.SVGFileName)) {
                ShowExceptionLayers(webBrowser, exceptionReader.GetSVGLayerToDisplay(webBrowser.SVGFileName));
                return;
            }

            // Starts as the full lowercased language, for example "pt-br". It becomes "en" when no
            // text layer exists for it, so the regional and facade layers then follow English too.
            var piece2Language = language;
            // show txt layer
            if (!ShowTxtLayers(webBrowser, GetTwoLetterISOLanguageName(language))) {
                piece2Language = "en";
                ShowTxtLayers(webBrowser, GetTwoLetterISOLanguageName(piece2Language));
            }

            // show regional
            ShowRegionalLayers(webBrowser, piece2Language);

            // show the facade
            ShowFacadeLayers(webBrowser, GetTwoLetterISOLanguageName(piece2Language), network);
        }

        /// <summary>
        /// Hides the text, regional and facade layers.
        /// </summary>
        private static void HideAllLayers(SVGWebBrowser webBrowser) {
            // hide the txt layer
            HideTxtLayers(webBrowser);

            // hide the regional layer
            HideRegionalLayers(webBrowser);

            // hide the facade layer
            HideFacadeLayers(webBrowser);
        }

        private static void HideTxtLayers(SVGWebBrowser webBrowser) {
            string hiddenLayerId = "";
            // Snapshot of the elements whose tag name contains "v:layer"; its count also decides
            // whether the Id-based fallback below runs.
            var allLayerElements =
                (from HtmlElement x in webBrowser.Document.All
                    where x.TagName != null && x.TagName.Contains("v:layer")
                    select x).ToList();
            foreach (HtmlElement element in allLayerElements) {
                // Any layer whose markup contains "TXT" is hidden, whatever its language.
                if (element.OuterHtml.Contains("TXT")) {
                    // prepare
                    string indexPattern = "v:index=";
                    string mainIndexElement = element.OuterHtml.Substring(element.OuterHtml.IndexOf(indexPattern) + indexPattern.Length + 1);
                    hiddenLayerId = mainIndexElement.Substring(0, mainIndexElement.IndexOf("\""));

                    // hide
                    element.InvokeMember("setAttribute", "visibility", "hidden");
                    // hide the g elements of this layer
                    foreach (HtmlElement g in new List<HtmlElement>(webBrowser.Document.GetElementsByTagName("g").Cast<HtmlElement>())) {
                        string pattern = "v:layerMember=\"" + hiddenLayerId + "\"";
                        // Only g elements not already marked display="none" are changed, which
                        // keeps repeated calls from rewriting the same style.
                        if (g.OuterHtml.Contains(pattern) && !g.OuterHtml.Contains("v:groupContext=\"group\"")  && !g.OuterHtml.Contains("display=\"none\"")) {
                            SetElementDisplay(g, false);
                        }
                    }
                }
            }
            // second attempt: hide all 'TXT' layers
            if (allLayerElements.Count == 0) {
                foreach (var x in (from HtmlElement x in webBrowser.Document.All
                    where x.Id != null && IsTxtLayerId(x.Id)
                    select x).ToList()) {
                    SetElementVisibility(x, visible: false);
                }
            }
        }

        private static void HideRegionalLayers(SVGWebBrowser webBrowser) {
            string hiddenLayerId = "";
            var allLayerElements =
                (from HtmlElement x in webBrowser.Document.All
                    where x.TagName != null && x.TagName.Contains("v:layer")
                    select x).ToList();
            foreach (HtmlElement element in allLayerElements) {
                // Matches any layer whose markup contains "IEC" or "ANSI".
                if (element.OuterHtml.Contains("IEC") || element.OuterHtml.Contains("ANSI")) {
                    // prepare
                    string indexPattern = "v:index=";
                    string mainIndexElement = element.OuterHtml.Substring(element.OuterHtml.IndexOf(indexPattern) + indexPattern.Length + 1);
                    hiddenLayerId = mainIndexElement.Substring(0, mainIndexElement.IndexOf("\""));
                    // hide
                    element.InvokeMember("setAttribute", "visibility", "hidden");
                    // hide the g elements of this layer
                    foreach (HtmlElement g in new List<HtmlElement>(webBrowser.Document.GetElementsByTagName("g").Cast<HtmlElement>())) {
                        string pattern = "v:layerMember=\"" + hiddenLayerId + "\"";
                        if (g.OuterHtml.Contains(pattern) && !g.OuterHtml.Contains("v:groupContext=\"group\"")  && !g.OuterHtml.Contains("display=\"none\"")) {
                            SetElementDisplay(g, false);
                        }
                    }
                }
            }
            // second attempt: hide all 'IEC and ANSI' layers
            if (allLayerElements.Count == 0) {
                foreach (var x in (from HtmlElement x in webBrowser.Document.All
                    where x.Id != null && IsRegionalLayerId(x.Id)
                    select x).ToList()) {
                    SetElementVisibility(x, visible: false);
                }
            }
        }

        /// <summary>
        /// Facade layers are only found by Id; there is no v:layer pass for them.
        /// </summary>
        private static void HideFacadeLayers(SVGWebBrowser webBrowser) {
            foreach (var x in (from HtmlElement x in webBrowser.Document.All
                where x.Id != null && IsFacadeLayerId(x.Id)
                select x).ToList()) {
                SetElementVisibility(x, visible: false);
            }
        }

        private static void ShowExceptionLayers(SVGWebBrowser webBrowser, List<string> exceptionLayers) {
            // The Document.All elements are copied into a list, and every element whose Id equals
            // one of the names is made visible.
            foreach (var element in new List<HtmlElement>(from HtmlElement x in webBrowser.Document.All select x)
                .Where(element => exceptionLayers.Exists(layerName => layerName == element.Id))) {
                SetElementVisibility(element, visible: true);
            }
        }

        /// <summary>
        /// Returns true if at least one text layer for the language was shown by either pass;
        /// ShowAllLayers uses false to retry with English.
        /// </summary>
        private static bool ShowTxtLayers(SVGWebBrowser webBrowser, string language) {
            var result = false;
            var visibleLayerId = "";
            // The id for the requested language, searched for as a substring of each v:layer
            // element's markup.
            var txtLayerId = SVGLayer.GetTxtLayerId(language);
            var allLayerElements =
                (from HtmlElement x in webBrowser.Document.All
                    where x.TagName != null && x.TagName.Contains("v:layer")
                    select x).ToList();
            foreach (var element in allLayerElements) {
                if (element.OuterHtml.Contains(txtLayerId)) {
                    // prepare
                    var indexPattern = "v:index=";
                    var mainIndexElement = element.OuterHtml.Substring(element.OuterHtml.IndexOf(indexPattern) + indexPattern.Length + 1);
                    visibleLayerId = mainIndexElement.Substring(0, mainIndexElement.IndexOf("\""));

                    // show
                    if (element.OuterHtml.Contains("visibility") && element.OuterHtml.Contains("hidden")) {
                        string pattern = "hidden";
                        string str = element.OuterHtml.Substring(0, element.OuterHtml.IndexOf(pattern)) + "visible" +
                                     element.OuterHtml.Substring(element.OuterHtml.IndexOf(pattern) + pattern.Length);
                        element.OuterHtml = str;
                    }

                    // show the hidden g elements of this layer
                    foreach (HtmlElement g in new List<HtmlElement>(webBrowser.Document.GetElementsByTagName("g").Cast<HtmlElement>())) {
                        string pattern = "v:layerMember=\"" + visibleLayerId + "\"";
                        // Only members currently marked display="none" are switched back to
                        // display block.
                        if (g.OuterHtml.Contains(pattern) && !g.OuterHtml.Contains("v:groupContext=\"group\"")  && g.OuterHtml.Contains("display=\"none\"")) {
                            SetElementDisplay(g, true);
                        }
                    }

                    // The loop goes on after a match, so every v:layer element containing the id
                    // is shown.
                    result = true;
                }
            }

            // second attempt: convert to SVGLayer and show all 'TXT' layers
            if (allLayerElements.Count == 0) {
                var layerItems =
                    (from HtmlElement x in webBrowser.Document.All
                        where x.Id != null && IsTxtLayerId(x.Id)
                        select x).ToList();
                var validLanguage = GetTextLayerId(layerItems, language);
                foreach (var x in layerItems) {
                    if (x.Id == validLanguage) {
                        SetElementVisibility(x, visible: true);
                        result = true;
                    }
                }
            }
            return result;
        }

        private static void ShowRegionalLayers(SVGWebBrowser webBrowser, string regional) {
            var visibleLayerId = "";
            // Receives the full language, not the two-letter form. Only the part of the regional
            // id before its first '_' is searched for in v:layer markup, so every layer containing
            // that prefix is shown.
            var regionalSplit = SVGLayer.GetRegionalTextLayerId(regional).Split('_');
            var allLayerElements =
                (from HtmlElement x in webBrowser.Document.All
                    where x.TagName != null && x.TagName.Contains("v:layer")
                    select x).ToList();
            foreach (var element in allLayerElements) {
                if (element.OuterHtml.Contains(regionalSplit[0])) {
                    // prepare
                    string indexPattern = "v:index=";
                    string mainIndexElement = element.OuterHtml.Substring(element.OuterHtml.IndexOf(indexPattern) + indexPattern.Length + 1);
                    visibleLayerId = mainIndexElement.Substring(0, mainIndexElement.IndexOf("\""));

                    // show
                    if (element.OuterHtml.Contains("visibility") && element.OuterHtml.Contains("hidden")) {
                        string pattern = "hidden";
                        string str = element.OuterHtml.Substring(0, element.OuterHtml.IndexOf(pattern)) + "visible" + element.OuterHtml.Substring(element.OuterHtml.IndexOf(pattern) + pattern.Length);
                        element.OuterHtml = str;
                    }

                    // show the hidden g elements of this layer
                    foreach (HtmlElement g in new List<HtmlElement>(webBrowser.Document.GetElementsByTagName("g").Cast<HtmlElement>())) {
                        string pattern = "v:layerMember=\"" + visibleLayerId + "\"";
                        if (g.OuterHtml.Contains(pattern) && !g.OuterHtml.Contains("v:groupContext=\"group\"")  && g.OuterHtml.Contains("display=\"none\"")) {
                            SetElementDisplay(g, true);
                        }
                    }
                }
            }

            // second attempt: convert to SVGLayer and show IEC or ANSI layer
            if (allLayerElements.Count == 0) {
                var layerItems =
                    (from HtmlElement x in webBrowser.Document.All
                        where x.Id != null && IsRegionalLayerId(x.Id)
                        select x).ToList();
                var validLayerId = GetRegionalLayerId(layerItems, regional);
                foreach (var x in layerItems) {
                    if (x.Id == validLayerId) {
                        SetElementVisibility(x, visible: true);
                    }
                }

                var validFigLayerId = GetRegionalFigLayerId(layerItems, regional);
                foreach (var x in layerItems) {
                    if (x.Id == validFigLayerId) {
                        SetElementVisibility(x, visible: true);
                    }
                }
            }
        }

        /// <summary>
        /// Shows up to three facade layers: text by language, voltage by network, and piece2 by
        /// both. Each id is resolved with its own fallback before the single pass over the
        /// elements.
        /// </summary>
        private static void ShowFacadeLayers(SVGWebBrowser webBrowser, string language, BraviBexGlobal.ACNetwork network) {
            var layerItems =
                (from HtmlElement x in webBrowser.Document.All
                    where x.Id != null && IsFacadeLayerId(x.Id)
                    select x).ToList();

            var validTxtLayerId = GetFacadeTextLayerId(layerItems, language);
            var validVoltageLayerId = GetFacadeVoltageLayerId(layerItems, network);
            var validPiece2LayerId = GetFacadePiece2LayerId(layerItems, language, network);
            foreach (var x in layerItems) {
                if (x.Id == validTxtLayerId || x.Id == validVoltageLayerId || x.Id == validPiece2LayerId) {
                    SetElementVisibility(x, visible: true);
                }
            }
        }

        /// <summary>
        /// Returns the requested language's id only if some item carries it; otherwise it returns
        /// the English id without checking that English is present.
        /// </summary>
        private static string GetTextLayerId(List<HtmlElement> layerItems, string language) {
            var validLayerId = SVGLayer.GetTxtLayerId(language);
            foreach (HtmlElement x in layerItems) {
                if (x.Id == validLayerId) {
                    return validLayerId;
                }
            }
            return SVGLayer.GetTxtLayerId("en");
        }

        /// <summary>
        /// Same lookup as GetTextLayerId, but the fallback is GetDefaultRegionalTextLayerId for the
        /// same language, not a fixed one.
        /// </summary>
        private static string GetRegionalLayerId(List<HtmlElement> layerItems, string regional) {
            var validLayerId = SVGLayer.GetRegionalTextLayerId(regional);
            foreach (HtmlElement x in layerItems) {
                if (x.Id == validLayerId) {
                    return validLayerId;
                }
            }
            return SVGLayer.GetDefaultRegionalTextLayerId(regional);
        }

        /// <summary>
        /// The fallback is the "en-us" figure layer id, whatever language was asked for.
        /// </summary>
        private static string GetRegionalFigLayerId(List<HtmlElement> layerItems, string regional) {
            var validLayerId = SVGLayer.GetRegionalFigLayerId(regional);
            foreach (HtmlElement x in layerItems) {
                if (x.Id == validLayerId) {
                    return validLayerId;
                }
            }
            return SVGLayer.GetRegionalFigLayerId("en-us");
        }

        private static string GetFacadeTextLayerId(List<HtmlElement> layerItems, string language) {
            var validLayerId = SVGLayer.GetFacadeTxtLayerId(language);
            foreach (HtmlElement x in layerItems) {
                if (x.Id == validLayerId) {
                    return validLayerId;
                }
            }
            return SVGLayer.GetFacadeTxtLayerId("en");
        }

        /// <summary>
        /// Falls back to the Networkno voltage id when the given network has no layer in the file.
        /// </summary>
        private static string GetFacadeVoltageLayerId(List<HtmlElement> layerItems, BraviBexGlobal.ACNetwork network) {
            var validLayerId = SVGLayer.GetFacadeVoltageLayerId(network);
            foreach (HtmlElement x in layerItems) {
                if (x.Id == validLayerId) {
                    return validLayerId;
                }
            }
            return SVGLayer.GetFacadeVoltageLayerId(BraviBexGlobal.ACNetwork.Networkno);
        }

        private static string GetFacadePiece2LayerId(List<HtmlElement> layerItems, string language, BraviBexGlobal.ACNetwork network) {
            var validLayerId = SVGLayer.GetFacadePiece2LayerId(language, network);
            // Returns on the first element whose Id matches; otherwise the id for English with
            // Networkno is used.
            foreach (var x in from HtmlElement x in layerItems where x.Id == validLayerId select x) {
                return validLayerId;
            }
            return SVGLayer.GetFacadePiece2LayerId("en", BraviBexGlobal.ACNetwork.Networkno);
        }

        /// <summary>
        /// Sets both the visibility attribute and the inline style entry. The style string is
        /// parsed into a dictionary, the one key is replaced, and the string is rebuilt, so other
        /// style entries are kept.
        /// </summary>
        private static void SetElementVisibility(HtmlElement element, bool visible) {
            element.InvokeMember("setAttribute", "visibility", visible ? "visible" : "hidden");
            Dictionary<string, string> style = StyleGenerator.ParseStyleString(element.Style);
            StyleGenerator.SetStyle(style, "visibility", visible ? "visible" : "hidden");
            element.Style = StyleGenerator.GetStyleString(style);
        }

        /// <summary>
        /// Same two-way update as SetElementVisibility, but for display with "block" or "none".
        /// </summary>
        private static void SetElementDisplay(HtmlElement element, bool visible) {
            element.InvokeMember("setAttribute", "display", visible ? "block" : "none");
            Dictionary<string, string> style = StyleGenerator.ParseStyleString(element.Style);
            StyleGenerator.SetStyle(style, "display", visible ? "block" : "none");
            element.Style = StyleGenerator.GetStyleString(style);
        }

        private static bool IsFacadeLayerId(string id) {
            // exception 1 (VS-602)
            if (id.EndsWith("JACK")) {
                return false;
            }
            // Accepts any id starting with "FAC-0" or "FAC-TXT", or exactly one of the four
            // voltage ids listed.
            return id.StartsWith("FAC-0") || id.StartsWith("FAC-TXT") || id == "FAC-120V" || id == "FAC-220V" || id == "FAC-230V" || id == "FAC-240V";
        }

        private static bool IsTxtLayerId(string id) {
            // Any id with the "TXT" prefix counts, whatever language follows.
            return id.StartsWith("TXT");
        }

        private static bool IsRegionalLayerId(string id) {
            // Only the IEC and ANSI prefixes are recognised as regional layers; other ids are
            // never touched by the regional passes.
            return id.StartsWith("IEC_x0020_") || id.StartsWith("ANSI_x0020_");
        }

        /// <summary>
        /// One reader is created with the class and shared by every call; it is asked by
        /// SVGFileName whether a file is an exception and which layers to show.
        /// </summary>
        private static ExceptionReader exceptionReader = new ExceptionReader();
    }
}
