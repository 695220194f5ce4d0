/*
 * Converts a "style" attribute to a case-insensitive key/value dictionary and back. A change made
 * with SetStyle comes out in the next GetStyleString, and later duplicates overwrite earlier keys.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace RaltaLia.GarmeTec.SVG {
    /// <summary>
    /// Reads and writes the CSS declarations of a "style" attribute ("key:value;key:value;").
    /// Keys are matched without regard to case, as CSS does.
    /// </summary>
    public static class StyleGenerator {
        public static Dictionary<string, string> ParseStyleString(string style) {
            var result = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            if (string.IsNullOrEmpty(style)) {
                return result;
            }
            // "fill:red; stroke : blue;;x;:y" gives fill=red and stroke=blue. The empty part and
            // "x" have no colon, and ":y" has an empty key, so all three are dropped.
            foreach (string declaration in style.Split(';')) {
                int colon = declaration.IndexOf(':');
                if (colon > 0) {
                    // Only the first colon splits the declaration, so a value that contains a
                    // colon is kept whole.
                    result[declaration.Substring(0, colon).Trim()] = declaration.Substring(colon + 1).Trim();
                }
            }
            return result;
        }

        public static void SetStyle(Dictionary<string, string> style, string key, string value) {
            style[key] = value;
        }

        /// <summary>
        /// Pairs come out in the dictionary's enumeration order, each ending with ';', and an empty
        /// dictionary gives "".
        /// </summary>
        public static string GetStyleString(Dictionary<string, string> style) {
            var result = new StringBuilder();
            foreach (KeyValuePair<string, string> pair in style) {
                result.Append(pair.Key).Append(':').Append(pair.Value).Append(';');
            }
            return result.ToString();
        }
    }
}
