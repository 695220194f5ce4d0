/*
 * Checks how SVG layer ids are built from language codes and AC networks, and how inline style
 * strings are parsed, edited and written back.
 */
using System.Collections.Generic;
using RaltaLia.GarmeTec.PrivoTia;
using RaltaLia.GarmeTec.SVG;
using Xunit;

namespace RaltaLia.Tests
{
    public class SvgTests
    {
        [Fact]
        public void LayersFollowTheLanguage()
        {
            Assert.Equal("TXT-FR", SVGLayer.GetTxtLayerId("fr"));
            // fr-ca gets the ANSI prefix and fr-fr the IEC one, while the TXT suffix uses only the
            // language.
            Assert.Equal("ANSI_x0020_TXT-FR", SVGLayer.GetRegionalTextLayerId("fr-ca"));
            Assert.Equal("IEC_x0020_TXT-FR", SVGLayer.GetRegionalTextLayerId("fr-fr"));
            Assert.Equal("ANSI_x0020_FIG", SVGLayer.GetRegionalFigLayerId("en-US"));
        }

        [Fact]
        public void FacadeLayersFollowTheNetwork()
        {
            Assert.Equal("FAC-220V", SVGLayer.GetFacadeVoltageLayerId(BraviBexGlobal.ACNetwork.Net220_60));
            Assert.Equal("FAC-TXT-DE-230V", SVGLayer.GetFacadePiece2LayerId("de", BraviBexGlobal.ACNetwork.Net230_50));
            // With no network, the voltage part of the id is 0V.
            Assert.Equal("FAC-0V", SVGLayer.GetFacadeVoltageLayerId(BraviBexGlobal.ACNetwork.Networkno));
        }

        [Fact]
        public void StyleStringRoundTrips()
        {
            Dictionary<string, string> style = StyleGenerator.ParseStyleString("VISIBILITY: hidden; fill:#ff0000;");
            // The lower-case key replaces the VISIBILITY value in place and keeps that key's
            // spelling, and the spaces after the colons are dropped.
            StyleGenerator.SetStyle(style, "visibility", "visible");
            Assert.Equal("VISIBILITY:visible;fill:#ff0000;", StyleGenerator.GetStyleString(style));
        }
    }
}
