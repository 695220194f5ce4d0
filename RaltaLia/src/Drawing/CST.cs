using System;

namespace RaltaLia.Drawing
{
    /// <summary>
    /// Table of constants
    /// </summary>
    class CST
    {
        /// <summary>
        /// "CultureInfo" used for language independent conversions and comparison
        /// </summary>
        public const string CULTURE_INFO = "en-US";

        /// <summary>
        /// Decimal separator used for language independent conversions
        /// </summary>
        public const string DECIMAL_SEPARATOR = ".";

        /// <summary>
        /// ID of the XML section defining the value of the XmlSignal used when reading a LVDataPoint
        /// </summary>
        public const string XML_READING_VALUE = "value";
        /// <summary>
        /// ID of the XML section defining the Id of an object
        /// </summary>
        public const string XML_READING_ID = "id";
        /// <summary>
        /// ID of the XML section defining the Coordinate of an object
        /// </summary>
        public const string XML_READING_COORDINATE = "Coordinate";
        /// <summary>
        /// ID of the XML section defining the x coordinate of an object
        /// </summary>
        public const string XML_READING_COORDINATE_X = "x";
        /// <summary>
        /// ID of the XML section defining the y coordinate of an object
        /// </summary>
        public const string XML_READING_COORDINATE_Y = "y";
        /// <summary>
        /// ID of the XML section defining the n coordinate of an object
        /// </summary>
        public const string XML_READING_COORDINATE_N = "n";
        /// <summary>
        /// ID of the XML section defining the LineStyle of a LVObject
        /// </summary>
        public const string XML_READING_LINESTYLE = "LineStyle";
        /// <summary>
        /// Value of the LineStyle corresponding to no line
        /// </summary>
        public const string XML_READING_LINESTYLE_NONE = "NONE";
        /// <summary>
        /// Value of the LineStyle corresponding to a solid line
        /// </summary>
        public const string XML_READING_LINESTYLE_SOLID = "SOLID";
        /// <summary>
        /// Value of the LineStyle corresponding to a dotted line
        /// </summary>
        public const string XML_READING_LINESTYLE_DOTTED = "DOTTED";
        /// <summary>
        /// Value of the LineStyle corresponding to a variable width line
        /// </summary>
        public const string XML_READING_LINESTYLE_JUNCTION = "JUNCTION";
        /// <summary>
        /// Width of a dotted line
        /// </summary>
        public const float XML_READING_LINESTYLE_DOTTED_WIDTH = 0.01f;
        /// <summary>
        /// ID of the XML section defining the ObjectStyle of a LVObject
        /// </summary>
        public const string XML_READING_OBJECTSTYLE = "ObjectStyle";
        /// <summary>
        /// Value of the ObjectStyle corresponding to a FULL drawing
        /// </summary>
        public const string XML_READING_OBJECTSTYLE_FULL = "FULL";
        /// <summary>
        /// Value of the ObjectStyle corresponding to a fill style EMPTY
        /// </summary>
        public const string XML_READING_OBJECTSTYLE_EMPTY = "EMPTY";
        /// <summary>
        /// ID of the XML section defining the Pen of a LVObject
        /// </summary>
        public const string XML_READING_PEN = "Pen";
        /// <summary>
        /// ID of the XML section defining the Color of a Pen or Brush
        /// </summary>
        public const string XML_READING_COLOR = "color";
        /// <summary>
        /// ID of the XML section defining the width of a Pen
        /// </summary>
        public const string XML_READING_PEN_WIDTH = "width";
        /// <summary>
        /// ID of the XML section defining the Brush of a LVObject
        /// </summary>
        public const string XML_READING_BRUSH = "Brush";
        /// <summary>
        /// ID of the XML section defining the Type of a Brush
        /// </summary>
        public const string XML_READING_BRUSHTYPE = "brushType";
        /// <summary>
        /// ID of the XML section defining if a Brush is shadowed
        /// </summary>
        public const string XML_READING_ISSHADOWED = "IsShadowed";
        /// <summary>
        /// Value of the boolean true string
        /// </summary>
        public const string XML_READING_TRUE = "TRUE";
        /// <summary>
        /// Value of the boolean false string
        /// </summary>
        public const string XML_READING_FALSE = "FALSE";


        /// <summary>
        /// ID of an ellipse
        /// </summary>
        public const string LVELLIPSE = "LVEllipse";
        /// <summary>
        /// ID of a rectangle  
        /// </summary>
        public const string LVRECTANGLE = "LVRectangle";
        /// <summary>
        /// ID of a LVDataPoint
        /// </summary>
        public const string LVDATAPOINT = "LVDataPoint";
        /// <summary>
        /// ID of a LVBanana
        /// </summary>
        public const string LVBANANA = "LVBanana";        
        /// <summary>
        /// ID of a LVTestPoint
        /// </summary>
        public const string LVTESTPOINT = "LVTestPoint";
        /// <summary>
        /// ID of a LVPolyline
        /// </summary>
        public const string LVPOLYLINE = "LVPolyline";
        /// <summary>
        /// ID of a LVPolygon
        /// </summary>
        public const string LVPOLYGON = "LVPolygon";
        /// <summary>
        /// ID of a LVImage
        /// </summary>
        public const string LVIMAGE = "LVImage";

        /// <summary>
        /// ID of a LVComposite
        /// </summary>
        public const string LVCOMPOSITE = "LVComposite";

        /// <summary>
        ///  ID of a LVCommonComposite, which is implemented in firmware
        /// </summary>
        public const string LVCOMMONCOMPOSITE = "LVCommonComposite";

        /// <summary>
        /// The ID of the vector text, which is used for reading and writing xml files
        /// </summary>
        public const string LVVECTORTEXT = "LVVectorText";

        /// <summary>
        /// The ID of the curve.
        /// </summary>
        public const string LVCURVE = "LVCurve";

        /// <summary>
        /// ID of a text object in the XML file
        /// </summary>
        public const string TEXT = "TEXT";

        /// <summary>
        /// ID of a multitext object in the XML file
        /// </summary>
        public const string MULTITEXT = "MULTITEXT";

        /// <summary>
        /// ID of a circle in the XML file
        /// </summary>
        public const string CIRCLE = "CIRCLE";
        /// <summary>
        /// ID of a curve in the XML file
        /// </summary>
        public const string CURVE = "CURVE";
        /// <summary>
        /// ID of a rectangle in the XML file
        /// </summary>
        public const string RECTANGLE = "RECTANGLE";
        /// <summary>
        /// ID of a data point in the XML file
        /// </summary>
        public const string DATAPOINT = "DATAPOINT";
        /// <summary>
        /// ID of a segment in the XML file
        /// </summary>
        public const string SEGMENT = "SEGMENT";
        /// <summary>
        /// ID of a testpoint in the XML file
        /// </summary>
        public const string TESTPOINT = "TESTPOINT";
        /// <summary>
        /// ID of a triangle in the XML file
        /// </summary>
        public const string TRIANGLE = "TRIANGLE";
        /// <summary>
        /// ID of a banana in the XML file
        /// </summary>
        public const string BANANA = "BANANA";
        
        /// <summary>
        /// ID of an image in the XML file
        /// </summary>
        public const string IMAGE = "IMAGE";
        /// <summary>
        /// ID of a bitmap image in the XML file
        /// </summary>
        public const string BMPIMAGE = "BMPIMAGE";
        /// <summary>
        /// ID of a panel node in XML text files
        /// </summary>
        public const string PANEL_NODE = "PANEL";

        /// <summary>
        /// Id of the ZoomFactorTag in the XML file
        /// </summary>
        public const string ZOOM_FACTOR = "ZoomFactor";
        /// <summary>
        /// Id of the ZoomStepFactorTag in the XML file
        /// </summary>
        public const string ZOOM_STEP_FACTOR = "ZoomStepFactor";
        /// <summary>
        /// Id of the FadingFactorTag in the XML file
        /// </summary>
        public const string FADING_FACTOR = "FadingFactor";
        /// <summary>
        /// Id of the MinZoomFactorTag in the XML file
        /// </summary>
        public const string MIN_ZOOM_FACTOR = "MinZoomFactor";
        /// <summary>
        /// Id of the MaxZoomFactorTag in the XML file
        /// </summary>
        public const string MAX_ZOOM_FACTOR = "MaxZoomFactor";
        /// <summary>
        /// Id of the XModifierTag in the XML file
        /// </summary>
        public const string X_MODIFIER = "XModifier";
        /// <summary>
        /// Id of the YModifierTag in the XML file
        /// </summary>
        public const string Y_MODIFIER = "YModifier";
        /// <summary>
        /// Id of the MinVisibleZoomTag in the XML file
        /// </summary>
        public const string MIN_VISIBLE_ZOOM = "MinVisibleZoom";
        /// <summary>
        /// Id of the MaxVisibleZoomTag in the XML file
        /// </summary>
        public const string MAX_VISIBLE_ZOOM = "MaxVisibleZoom";
        /// <summary>
        /// Id of the DrawingOrderTag in the XML file
        /// </summary>
        public const string DRAWING_ORDER = "DrawingOrder";
        /// <summary>
        /// Id of the LayerTag in the XML file
        /// </summary>
        public const string LAYER_TAG = "Layer";

        /// <summary>
        /// Id of the LayerNode in the XML file
        /// </summary>
        public const string LAYER_NODE = "LAYER";
        /// <summary>
        /// Id of the TextContainerTag in the XML file
        /// </summary>
        public const string TEXT_CONTAINER_TAG = "TextContainer";
        /// <summary>
        /// Id of the OrderAttribute the XML file (In older all file formats)
        /// </summary>
        public const string ORDER_ATTRIBUTE = "order";
        /// <summary>
        /// Id of the NumberAttribute in the XML file
        /// </summary>
        public const string NUMBER_ATTRIBUTE = "n";
        /// <summary>
        /// Id of the xml "DRAWING_NODE" as a string.
        /// </summary>
        public const string DRAWING_NODE = "drawing";
        /// <summary>
        /// Id of the composite tag in the XML file.
        /// </summary>
        public const string COMPOSITE_TAG = "Composite";
        /// <summary>
        /// ID of a text XML section in a LVText object
        /// </summary>
        public const string XML_READING_TEXT = "Text";
        /// <summary>
        /// ID of a multi XML section in a LVMultiText object
        /// </summary>
        public const string XML_READING_MULTITEXT = "MultiText";
        /// <summary>
        /// ID of a font XML section in a LVText object
        /// </summary>
        public const string XML_READING_FONT = "Font";
        /// <summary>
        /// ID of a name XML section in a Font
        /// </summary>
        public const string XML_READING_FONT_NAME = "name";
        /// <summary>
        /// ID of a size XML section in a Font
        /// </summary>
        public const string XML_READING_FONT_SIZE = "size";
        /// <summary>
        /// ID of a style XML section in a Font
        /// </summary>
        public const string XML_READING_FONT_STYLE = "style";
        /// <summary>
        /// Value of a REGULAR style for a font
        /// </summary>
        public const string XML_READING_FONT_STYLE_REGULAR = "REGULAR";
        /// <summary>
        /// Value of a BOLD style for a font
        /// </summary>
        public const string XML_READING_FONT_STYLE_BOLD = "BOLD";
        /// <summary>
        /// Value of a ITALIC style for a font
        /// </summary>
        public const string XML_READING_FONT_STYLE_ITALIC = "ITALIC";
        /// <summary>
        /// Value of a UNDERLINE style for a font
        /// </summary>
        public const string XML_READING_FONT_STYLE_UNDERLINE = "UNDERLINE";
        /// <summary>
        /// Value of a STRIKEOUT style for a font
        /// </summary>
        public const string XML_READING_FONT_STYLE_STRIKEOUT = "STRIKEOUT";
        /// <summary>
        /// ID of a Justification chain in a Text file
        /// </summary>
        public const string XML_READING_JUSTIFICATION = "Justification";
        /// <summary>
        /// Value of a TOPLEFT justification
        /// </summary>
        public const string XML_READING_JUSTIFICATION_TOPLEFT = "TOPLEFT";
        /// <summary>
        /// Value of a TOPCENTER justification
        /// </summary>
        public const string XML_READING_JUSTIFICATION_TOPCENTER = "TOPCENTER";
        /// <summary>
        /// Value of a TOPRIGHT justification
        /// </summary>
        public const string XML_READING_JUSTIFICATION_TOPRIGHT = "TOPRIGHT";
        /// <summary>
        /// Value of a MIDDLELEFT justification
        /// </summary>
        public const string XML_READING_JUSTIFICATION_MIDDLELEFT = "MIDDLELEFT";
        /// <summary>
        /// Value of a MIDDLECENTER justification
        /// </summary>
        public const string XML_READING_JUSTIFICATION_MIDDLECENTER = "MIDDLECENTER";
        /// <summary>
        /// Value of a MIDDLERIGHT justification
        /// </summary>
        public const string XML_READING_JUSTIFICATION_MIDDLERIGHT = "MIDDLERIGHT";
        /// <summary>
        /// Value of a BOTTOMLEFT justification
        /// </summary>
        public const string XML_READING_JUSTIFICATION_BOTTOMLEFT = "BOTTOMLEFT";
        /// <summary>
        /// Value of a BOTTOMCENTER justification
        /// </summary>
        public const string XML_READING_JUSTIFICATION_BOTTOMCENTER = "BOTTOMCENTER";
        /// <summary>
        /// Value of a BOTTOMRIGHT justification
        /// </summary>
        public const string XML_READING_JUSTIFICATION_BOTTOMRIGHT = "BOTTOMRIGHT";

        /// <summary>
        /// The id for the tension in working schematic curves.
        /// </summary>
        public const string XML_READING_TENSION = "TENSION";

        /// <summary>
        /// Wrong decimal separator used in french culture, not understood by union.
        /// </summary>
        public const string WRONG_DECIMAL_SEPARATOR = ",";
        /// <summary>
        /// ID of the LineWidth property
        /// </summary>
        public const string TXT_READING_LINEWIDTH = "LineWidth";

        /// <summary>
        /// ID of the TextHeight property
        /// </summary>
        public const string TXT_READING_TEXTHEIGHT = "TextHeight";

        /// <summary>
        /// format used to convert numbers into strings without exponential notation up until 10^10
        /// </summary>
        public const string FORMAT_NUMBER = "####0.######";

        /// <summary>
        /// format used to convert numbers into strings without exponential notation up until 10^10
        /// </summary>
        public const string FORMAT_NUMBER_WITH_ZEROS = "####0.000000";

        /// <summary>
        /// Start Arrow for expression
        /// </summary>
        public const string START_ARROW = "StartArrow";

        /// <summary>
        /// EndArrow for expression
        /// </summary>
        public const string END_ARROW = "EndArrow";


        /// <summary>
        /// The traduction Key
        /// </summary>
        public const string XML_READING_TRADUCTIONKEY = "TraductionKey";

        /// <summary>
        /// Path id used in xml reading and writing
        /// </summary>
        public const string PATH = "Path";

        /// <summary>
        /// Radius id used in xml reading and writing
        /// </summary>
        public const string RADIUS = "Radius";
    }
}
