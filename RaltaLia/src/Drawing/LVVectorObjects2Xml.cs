/*
 * Turns layers of drawing objects into an XML document and can reorder that document's objects by
 * their drawing order. Export2Xml walks every layer and object and asks each one for its own XML
 * node. Text containers are opened up so that their inner vector objects are exported one by one.
 * The public Create*ObjectNode helpers are what those objects can use to build their nodes: each
 * one writes the same pattern of an element with an id attribute, numbered Coordinate children
 * with the Y axis negated, and child elements that hold a single value attribute. SortNodes runs
 * afterwards, on a document shaped like this, to reorder the objects under "drawing" by the float
 * in their DrawingOrder child.
 */
using System;
using System.Xml;
using System.Drawing;
using System.Collections;
using System.Globalization;

namespace RaltaLia.Drawing
{
	/// <summary>
	/// This class allows to export the LVVectorObjects contained in an ArrayList to XML format
	/// </summary>
	internal class LVVectorObjects2Xml
	{
		/// <summary>
		/// Output order follows the layer list, then each layer's object order, so a later
		/// SortNodes call is what imposes the drawing order. Every entry of layerArrayList must be
		/// an LVGraphicLayer, or the cast throws.
		/// </summary>
		public static XmlDocument Export2Xml(ArrayList layerArrayList)
		{
			XmlDocument xmlDocument = new XmlDocument();
		
			XmlDeclaration xmlDclr = xmlDocument.CreateXmlDeclaration("1.0", "ISO-8859-1", String.Empty);
			// The document is still empty here, so root is null, and InsertBefore with a null
			// reference node appends the declaration, making it the first child ahead of
			// "drawing".
			XmlElement root = xmlDocument.DocumentElement;
			xmlDocument.InsertBefore(xmlDclr, root);

			// create elements drawing
			XmlElement drawingNode = xmlDocument.CreateElement("drawing");
			xmlDocument.AppendChild(drawingNode);

			// Object
			XmlNode objectNode = null;
			for (int layerIndex = 0; layerIndex < layerArrayList.Count; layerIndex++)
			{
				for (int objectIndex = 0; objectIndex < ((LVGraphicLayer)layerArrayList[layerIndex]).Count; objectIndex++)
				{
					// The match is on the exact simple type name, so only objects whose runtime
					// type is named LVTextContainer are expanded; any other type, including a
					// subclass, takes the else branch and exports itself as a single node.
					if (((LVGraphicLayer)layerArrayList[layerIndex])[objectIndex].GetType().Name == "LVTextContainer")
					{
						// Each element of the container's VectorObjectArray becomes its own
						// sibling under "drawing"; the container itself writes no node, and an
						// empty array contributes nothing.
						for (int vectorObjectIndex = 0; vectorObjectIndex < ((LVTextContainer)(object)(((LVGraphicLayer)layerArrayList[layerIndex])[objectIndex])).VectorObjectArray.Length; vectorObjectIndex++)
						{
							objectNode = ((LVVectorObject)((LVTextContainer)(object)(((LVGraphicLayer)layerArrayList[layerIndex])[objectIndex])).VectorObjectArray.GetValue(vectorObjectIndex)).Export2Xml(xmlDocument);
							drawingNode.AppendChild(objectNode);
						}
					}
					else
					{
						objectNode = ((LVGraphicLayer)layerArrayList[layerIndex])[objectIndex].Export2Xml(xmlDocument);
						drawingNode.AppendChild(objectNode);
					}
				}
			}

			return xmlDocument;
		}
		
		/// <summary>
		/// Child order is Coordinate nodes, Text, Justification, TextHeight, Font, IsShadowed,
		/// Layer, DrawingOrder, then the optional TraductionKey and TextContainer nodes. The font
		/// size appears twice: once as TextHeight and once as the Font size attribute.
		/// </summary>
		public static XmlNode CreateTextObjectNode(XmlDocument paramDoc, String paramObjectIdentity, String paramId, PointF[] paramCoordArray, String paramText, String paramJustification, String paramFontName, float paramFontSize, String paramFontColor, String paramFontStyle, bool paramIsShadowed, String paramLayer, String paramDrawingOrder, String paramTraductionkey, String paramTextContainerId, String paramOrder)
		{
			// create object Node
			XmlNode objectNode = CreateObjectNode(paramDoc, paramObjectIdentity);

			// add attributes
			objectNode.Attributes.Append(CreateAttribute(paramDoc, "id", paramId));

			// add coordinates nodes
			for (int i = 0; i < paramCoordArray.Length; i++)
			{
				// X is written as is and Y is negated, so the point (3, 4.25) becomes x="3"
				// y="-4.25" with n equal to the array index. The format uses the current culture
				// and keeps up to six decimals, rounding 0.1234567 to "0.123457"; CreateCoordNode
				// then turns any decimal comma into a point.
				objectNode.AppendChild(CreateCoordNode(paramDoc, ((PointF)paramCoordArray.GetValue(i)).X.ToString("####0.######"), (-((PointF)paramCoordArray.GetValue(i)).Y).ToString("####0.######"), i.ToString()));
			}

			// add node Text
			objectNode.AppendChild(CreateNodeWithAttribute(paramDoc, "Text", paramText));
			// add node Justification
			objectNode.AppendChild(CreateNodeWithAttribute(paramDoc, "Justification", paramJustification));
			// add node TextHeigth
			objectNode.AppendChild(CreateNodeWithAttribute(paramDoc, "TextHeight", paramFontSize.ToString("####0.000000", CultureInfo.InvariantCulture)));
			// add node Font
			String[] nameArray = {"name", "size", "color", "style"};
			// The invariant culture with fixed decimals turns a size of 12 into "12.000000". A
			// null name, color or style makes CreateNodeWithXAttributes throw when it calls
			// ToString on that value.
			String[] valueArray = {paramFontName, paramFontSize.ToString("####0.000000", CultureInfo.InvariantCulture), paramFontColor, paramFontStyle}; 
			objectNode.AppendChild(CreateNodeWithXAttributes(paramDoc, "Font", nameArray, valueArray));
			// add node IsShadowed
			objectNode.AppendChild(CreateNodeWithAttribute(paramDoc, "IsShadowed", paramIsShadowed.ToString()));
			// add node Layer
			objectNode.AppendChild(CreateNodeWithAttribute(paramDoc, "Layer", paramLayer));
			// add node DrawingOrder
			objectNode.AppendChild(CreateNodeWithAttribute(paramDoc, "DrawingOrder", paramDrawingOrder));

			// add node TraductionKey
			if (paramTraductionkey != null)
			{
				// A null key leaves the node out entirely; an empty string still writes it.
				objectNode.AppendChild(CreateNodeWithAttribute(paramDoc, "TraductionKey", paramTraductionkey));
			}

			// add node TextContainer
			if (paramTextContainerId != null)
			{
				// The TextContainer node is written only when a container id is given; paramOrder
				// must then be non-null as well.
				nameArray = new String[]{"id", "order"};
				valueArray = new String[]{paramTextContainerId, paramOrder}; 
				objectNode.AppendChild(CreateNodeWithXAttributes(paramDoc, "TextContainer", nameArray, valueArray));
			}

			return objectNode;
		}
	
		/// <summary>
		/// This one builder serves several shapes, told apart by paramObjectIdentity. The Pen width
		/// reuses the line width, so both carry the same formatted value.
		/// </summary>
		public static XmlNode CreateVariousObjectNode(XmlDocument paramDoc, String paramObjectIdentity, String paramId, PointF[] paramCoordArray, String paramLineStyle, float paramLineWidth, String paramObjectStyle, String paramPenColor, String paramBrushColor, String paramBrushType, bool paramIsShadowed, String paramLayer, String paramDrawingOrder)
		{
			// create object Node
			XmlNode objectNode = CreateObjectNode(paramDoc, paramObjectIdentity);

			// add attributes
			objectNode.Attributes.Append(CreateAttribute(paramDoc, "id", paramId));

			// add coordinates nodes
			for (int i = 0; i < paramCoordArray.Length; i++)
			{
				objectNode.AppendChild(CreateCoordNode(paramDoc, ((PointF)paramCoordArray.GetValue(i)).X.ToString("####0.######"), (-((PointF)paramCoordArray.GetValue(i)).Y).ToString("####0.######"), i.ToString()));
			}

			// add node Line Style
			objectNode.AppendChild(CreateNodeWithAttribute(paramDoc, "LineStyle", paramLineStyle));
			// add node Line Width
			objectNode.AppendChild(CreateNodeWithAttribute(paramDoc, "LineWidth", (paramLineWidth).ToString("####0.000000", CultureInfo.InvariantCulture)));

			// if it's a segment
			if (paramObjectIdentity == "SEGMENT")
			{
				// add default start arraow flag node to false.
				objectNode.AppendChild(CreateNodeWithAttribute(paramDoc, "StartArrow", "FALSE"));
				// add default end arraow flag node to false.
				objectNode.AppendChild(CreateNodeWithAttribute(paramDoc, "EndArrow", "FALSE"));
			}

			// add node Pen
			String[] nameArray = {"color", "width"};
			String[] valueArray = {paramPenColor, paramLineWidth.ToString("####0.000000", CultureInfo.InvariantCulture)}; 
			objectNode.AppendChild(CreateNodeWithXAttributes(paramDoc, "Pen", nameArray, valueArray));
			// add node Brush
			nameArray = new String[]{"color", "brushType"};
			valueArray = new String[]{paramBrushColor, paramBrushType}; 
			objectNode.AppendChild(CreateNodeWithXAttributes(paramDoc, "Brush", nameArray, valueArray));
			// add node Object Style
			objectNode.AppendChild(CreateNodeWithAttribute(paramDoc, "ObjectStyle", paramObjectStyle));	
			// add node IsShadowed
			objectNode.AppendChild(CreateNodeWithAttribute(paramDoc, "IsShadowed", paramIsShadowed.ToString()));
			// add node Layer
			objectNode.AppendChild(CreateNodeWithAttribute(paramDoc, "Layer", paramLayer));
			// add node DrawingOrder
			objectNode.AppendChild(CreateNodeWithAttribute(paramDoc, "DrawingOrder", paramDrawingOrder));
				
			return objectNode;
		}

		/// <summary>
		/// Unlike CreateVariousObjectNode, the arrow flags come from the caller unchanged, and no
		/// Brush or ObjectStyle node is written.
		/// </summary>
		public static XmlNode CreateSegmentObjectNode(XmlDocument paramDoc, String paramObjectIdentity, String paramId, PointF[] paramCoordArray, String paramLineStyle, float paramLineWidth, String paramHasStartArrow, String paramHasEndArrow, String paramPenColor, bool paramIsShadowed, String paramLayer, String paramDrawingOrder)
		{
			// create object Node
			XmlNode objectNode = CreateObjectNode(paramDoc, paramObjectIdentity);

			// add attributes
			objectNode.Attributes.Append(CreateAttribute(paramDoc, "id", paramId));

			// add coordinates nodes
			for (int i = 0; i < paramCoordArray.Length; i++)
			{
				objectNode.AppendChild(CreateCoordNode(paramDoc, ((PointF)paramCoordArray.GetValue(i)).X.ToString("####0.######"), (-((PointF)paramCoordArray.GetValue(i)).Y).ToString("####0.######"), i.ToString()));
			}

			// add node Line Style
			objectNode.AppendChild(CreateNodeWithAttribute(paramDoc, "LineStyle", paramLineStyle));
			// add node Line Width
			objectNode.AppendChild(CreateNodeWithAttribute(paramDoc, "LineWidth", paramLineWidth.ToString("####0.000000", CultureInfo.InvariantCulture)));
			// add start arrow flag node
			objectNode.AppendChild(CreateNodeWithAttribute(paramDoc, "StartArrow", paramHasStartArrow));
			// add end arrow flag node
			objectNode.AppendChild(CreateNodeWithAttribute(paramDoc, "EndArrow", paramHasEndArrow));

			// add node Pen
			String[] nameArray = {"color", "width"};
			String[] valueArray = {paramPenColor, paramLineWidth.ToString("####0.000000", CultureInfo.InvariantCulture)}; 
			objectNode.AppendChild(CreateNodeWithXAttributes(paramDoc, "Pen", nameArray, valueArray));
			// add node IsShadowed
			objectNode.AppendChild(CreateNodeWithAttribute(paramDoc, "IsShadowed", paramIsShadowed.ToString()));
			// add node Layer
			objectNode.AppendChild(CreateNodeWithAttribute(paramDoc, "Layer", paramLayer));
			// add node DrawingOrder
			objectNode.AppendChild(CreateNodeWithAttribute(paramDoc, "DrawingOrder", paramDrawingOrder));
				
			return objectNode;
		}

		public static XmlNode CreateCurveObjectNode(XmlDocument paramDoc, String paramObjectIdentity, String paramId, PointF[] paramCoordArray, String paramLineStyle, float paramLineWidth, float paramTension, String paramPenColor, bool paramIsShadowed, String paramLayer, String paramDrawingOrder)
		{
			// create object Node
			XmlNode objectNode = CreateObjectNode(paramDoc, paramObjectIdentity);

			// add attributes
			objectNode.Attributes.Append(CreateAttribute(paramDoc, "id", paramId));

			// add coordinates nodes
			for (int i = 0; i < paramCoordArray.Length; i++)
			{
				objectNode.AppendChild(CreateCoordNode(paramDoc, ((PointF)paramCoordArray.GetValue(i)).X.ToString("####0.######"), (-((PointF)paramCoordArray.GetValue(i)).Y).ToString("####0.######"), i.ToString()));
			}

			// add node Line Style
			objectNode.AppendChild(CreateNodeWithAttribute(paramDoc, "LineStyle", paramLineStyle));
			// add node Line Width
			objectNode.AppendChild(CreateNodeWithAttribute(paramDoc, "LineWidth", paramLineWidth.ToString("####0.000000", CultureInfo.InvariantCulture)));
			// add node TENSION
			objectNode.AppendChild(CreateNodeWithAttribute(paramDoc, "TENSION", paramTension.ToString(CultureInfo.InvariantCulture)));

			// add node Pen
			String[] nameArray = {"color", "width"};
			String[] valueArray = {paramPenColor, paramLineWidth.ToString("####0.000000", CultureInfo.InvariantCulture)}; 
			objectNode.AppendChild(CreateNodeWithXAttributes(paramDoc, "Pen", nameArray, valueArray));
			// add node IsShadowed
			objectNode.AppendChild(CreateNodeWithAttribute(paramDoc, "IsShadowed", paramIsShadowed.ToString()));
			// add node Layer
			objectNode.AppendChild(CreateNodeWithAttribute(paramDoc, "Layer", paramLayer));
			// add node DrawingOrder
			objectNode.AppendChild(CreateNodeWithAttribute(paramDoc, "DrawingOrder", paramDrawingOrder));
				
			return objectNode;
		}

		public static XmlNode CreateCircleObjectNode(XmlDocument paramDoc, String paramObjectIdentity, String paramId, PointF paramCoord, String paramLineStyle, float paramLineWidth, String paramObjectStyle, float paramRadius, String paramPenColor, float paramPenWidth, String paramBrushColor, String paramBrushType, bool paramIsShadowed, String paramLayer, String paramDrawingOrder)
		{
			// create object Node
			XmlNode objectNode = CreateObjectNode(paramDoc, paramObjectIdentity);

			// add attributes
			objectNode.Attributes.Append(CreateAttribute(paramDoc, "id", paramId));

			// add coordinates nodes
			objectNode.AppendChild(CreateCoordNode(paramDoc, paramCoord.X.ToString(), (-paramCoord.Y).ToString(), "0"));

			// add node Line Style
			objectNode.AppendChild(CreateNodeWithAttribute(paramDoc, "LineStyle", paramLineStyle));
			// add node Line Width
			objectNode.AppendChild(CreateNodeWithAttribute(paramDoc, "LineWidth", paramLineWidth.ToString("####0.000000", CultureInfo.InvariantCulture)));
			// add node Object Style
			objectNode.AppendChild(CreateNodeWithAttribute(paramDoc, "ObjectStyle", paramObjectStyle));	
			// add node Radius
			objectNode.AppendChild(CreateNodeWithAttribute(paramDoc, "Radius", paramRadius.ToString("####0.######", CultureInfo.InvariantCulture)));

			// add node Pen
			String[] nameArray = {"color", "width"};
			// Unlike the other shapes, the circle's pen width is its own parameter, separate from
			// the line width.
			String[] valueArray = {paramPenColor, paramPenWidth.ToString("####0.######", CultureInfo.InvariantCulture)}; 
			objectNode.AppendChild(CreateNodeWithXAttributes(paramDoc, "Pen", nameArray, valueArray));
			// add node Brush
			nameArray = new String[]{"color", "brushType"};
			valueArray = new String[]{paramBrushColor, paramBrushType}; 
			objectNode.AppendChild(CreateNodeWithXAttributes(paramDoc, "Brush", nameArray, valueArray));
			// add node IsShadowed
			objectNode.AppendChild(CreateNodeWithAttribute(paramDoc, "IsShadowed", paramIsShadowed.ToString()));
			// add node Layer
			objectNode.AppendChild(CreateNodeWithAttribute(paramDoc, "Layer", paramLayer));
			// add node DrawingOrder
			objectNode.AppendChild(CreateNodeWithAttribute(paramDoc, "DrawingOrder", paramDrawingOrder));
				
			return objectNode;
		}

		public static XmlNode CreateImageObjectNode(XmlDocument paramDoc, String paramObjectIdentity, String paramId, PointF[] paramCoordArray, String paramPath, String paramLayer, String paramDrawingOrder)
		{
			// create object Node
			XmlNode objectNode = CreateObjectNode(paramDoc, paramObjectIdentity);

			// add attributes
			objectNode.Attributes.Append(CreateAttribute(paramDoc, "id", paramId));

			// add coordinates nodes
			for (int i = 0; i < paramCoordArray.Length; i++)
			{
				// Image coordinates are unformatted, like the circle's, so they carry full float
				// precision.
				objectNode.AppendChild(CreateCoordNode(paramDoc, ((PointF)paramCoordArray.GetValue(i)).X.ToString(), (-((PointF)paramCoordArray.GetValue(i)).Y).ToString(), i.ToString()));
			}

			// add node Path
			objectNode.AppendChild(CreateNodeWithAttribute(paramDoc, "Path", paramPath));
			// add node Layer
			objectNode.AppendChild(CreateNodeWithAttribute(paramDoc, "Layer", paramLayer));
			// add node DrawingOrder
			objectNode.AppendChild(CreateNodeWithAttribute(paramDoc, "DrawingOrder", paramDrawingOrder));
				
			return objectNode;
		}

		public static XmlNode CreateObjectNode(XmlDocument paramDoc, String paramObjectIdentity)
		{
			// The identity string becomes the element name, with an empty namespace, so it must be
			// a valid XML name or the document throws.
			return paramDoc.CreateNode(XmlNodeType.Element, paramObjectIdentity, "");
		}

		public static XmlAttribute CreateAttribute(XmlDocument paramDoc, String paramId, String paramValue)
		{
			// The attribute is created detached; it only becomes part of the tree once a caller
			// appends it to a node.
			XmlAttribute attribute = paramDoc.CreateAttribute(paramId);
			attribute.Value = paramValue;

			return attribute;
		}

		public static XmlNode CreateNodeWithAttribute(XmlDocument paramDoc, String paramNode, String paramValue)
		{
			// create node
			XmlNode node = paramDoc.CreateNode(XmlNodeType.Element, paramNode, "");
			// add an attribute
			node.Attributes.Append(CreateAttribute(paramDoc, "value", paramValue));
			
			return node;
		}

		private static XmlNode CreateNodeWithXAttributes(XmlDocument paramDoc, String paramNode, String[] paramNameArray, String[] paramValueArray)
		{
			// create node
			XmlNode node = paramDoc.CreateNode(XmlNodeType.Element, paramNode, "");

			// add attributes
			for (int i = 0; i < paramNameArray.Length; i++)
			{
				// Names and values are paired by index, so the value array must be at least as
				// long as the name array. A null entry in either array throws on ToString.
				node.Attributes.Append(CreateAttribute(paramDoc, paramNameArray.GetValue(i).ToString(), paramValueArray.GetValue(i).ToString()));
			}
			
			return node;
		}

		private static XmlNode CreateCoordNode(XmlDocument paramDoc, String paramX, String paramY, String paramIndex)
		{
			XmlNode coordNode = paramDoc.CreateNode(XmlNodeType.Element, "Coordinate", "");

			// Coordinates formatted with a comma-decimal culture, such as "12,5", become "12.5",
			// which keeps the XML independent of the machine's culture.
			paramX = paramX.Replace(",", ".");
			paramY = paramY.Replace(",", ".");

			// adding attributes to coordinate node
			coordNode.Attributes.Append(CreateAttribute(paramDoc, "n", paramIndex));
			coordNode.Attributes.Append(CreateAttribute(paramDoc, "x", paramX));
			coordNode.Attributes.Append(CreateAttribute(paramDoc, "y", paramY));

			return coordNode;
		}

		/// <summary>
		/// This method return an XmlDocument after sorting xmlnodes
		/// </summary>
		/// <param name="paramXmlDocument">The xmlDocument to sort</param>
		/// <returns>an XmlDocument</returns>
		public static XmlDocument SortNodes(XmlDocument paramXmlDocument)
		{
			// A private en-US copy with a point separator makes parsing independent of the current
			// culture. The false flag ignores user overrides of that culture.
			NumberFormatInfo numberProviderInfo = new CultureInfo("en-US", false).NumberFormat;
			numberProviderInfo.NumberDecimalSeparator = ".";

			// initialize arrays' size
			XmlNode[] nodeArray = new XmlNode[paramXmlDocument["drawing"].ChildNodes.Count];
			// Keys default to 0, so an object without a DrawingOrder child sorts as if its order
			// were 0.
			float[] floatArray = new float[paramXmlDocument["drawing"].ChildNodes.Count];

			// adding nodes to arrays
			for (int i = 0; i < paramXmlDocument["drawing"].ChildNodes.Count; i++)
			{
				nodeArray[i] = paramXmlDocument["drawing"].ChildNodes[i];

				// If an object had more than one DrawingOrder child, the last one would decide its
				// key.
				for (int j = 0; j < paramXmlDocument["drawing"].ChildNodes[i].ChildNodes.Count; j++)
				{
					if (paramXmlDocument["drawing"].ChildNodes[i].ChildNodes[j].Name == "DrawingOrder")
					{
						//convert comma to point
						String attr = paramXmlDocument["drawing"].ChildNodes[i].ChildNodes[j].Attributes["value"].Value.Trim();
						if (attr.IndexOf(",") != -1)
						{
							attr = attr.Replace(",", ".");
						}
						// The normalized value is written back into the document, so "1,5" stays
						// as "1.5" in the result, and not just in the key used for sorting.
						paramXmlDocument["drawing"].ChildNodes[i].ChildNodes[j].Attributes["value"].Value = attr;

						// A value that is not a number makes float.Parse throw a FormatException,
						// and the document is left partly normalized.
						floatArray[i] = float.Parse(paramXmlDocument["drawing"].ChildNodes[i].ChildNodes[j].Attributes["value"].Value.Trim(), numberProviderInfo);
					}
				}
			} // end for

			// sort node array
			Array.Sort(floatArray, nodeArray);

			// move node to respectful index
			for (int i = 0; i < nodeArray.Length; i++)
			{
				// Each slot gets a deep copy of the node that belongs there. The originals are
				// still attached elsewhere in the list, and inserting one directly would move it
				// and shift the indexes still to be visited. A node that has already been replaced
				// can still be copied, because it keeps its content after being detached.
				paramXmlDocument["drawing"].ReplaceChild(paramXmlDocument.ImportNode(nodeArray[i], true), paramXmlDocument["drawing"].ChildNodes[i]);
			}

			// The same instance that was passed in is returned, changed in place.
			return paramXmlDocument;
		}
	} // end class LVVectorObjects2Xml
}
