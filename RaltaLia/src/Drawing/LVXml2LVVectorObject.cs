/*
 * Builds a list of graphic layers from an XML document whose root element is named "drawing".
 * XmlExport makes three passes over that root's direct children. It first creates one
 * LVGraphicLayer for each LAYER element. It then sorts every other element into the object list of
 * the layer it names. Finally it walks each layer's list and adds shapes to it: composites and
 * text containers are emitted once as a group of ordered nodes, and every other node becomes a
 * single shape chosen by its element name.
 */
using System.Collections.Generic;
using System.Xml;
using System.Collections;
using System.Globalization;

namespace RaltaLia.Drawing
{
    #region Class LVXml2LVVectorObject
    /// <summary>
    /// Class to convert xmlDocument into a Graphic layer.
    /// </summary>
    class LVXml2LVVectorObject
    {
        #region Methods
        #region XmlExport
        /// <summary>
        /// Returns LVGraphicLayer objects in the order their LAYER elements appear. paramZoomFactor
        /// is passed only to LVCommonComposite; other shapes get just their node.
        /// </summary>
        public static ArrayList XmlExport(XmlDocument paramXmlDoc, float paramZoomFactor)
        {
            ArrayList layerList = new ArrayList();
            // These two sets are shared by all layers. A composite number or text container id
            // handled in one layer is skipped if it turns up again in a later layer.
            HashSet<int> compositeId = new HashSet<int>();
            HashSet<string> textContainerId = new HashSet<string>();
            // Only direct children of the drawing element are visited, so nested elements are
            // never treated as layers or shapes.
            XmlNodeList allNodes = paramXmlDoc["drawing"].ChildNodes;
            // Keyed by the layer object, but every lookup goes through GetGraphicObjectsInLayer,
            // which scans the entries and matches on LayerId text.
            Dictionary<LVGraphicLayer, ArrayList> dictionnary = new Dictionary<LVGraphicLayer, ArrayList>();

            // All layers are created before any object is placed, so a shape element may appear in
            // the document before the LAYER element it belongs to.
            for (int i = 0; i < allNodes.Count; i++)
            {
                if (allNodes[i].Name == "LAYER")
                {
                    int layerId = int.Parse(allNodes[i].Attributes["id"].Value);
                    // Width and height are read by position from the "value" attribute of the
                    // first and second child, so those two children must come first. They are
                    // parsed with the invariant culture, whatever LVLanguage.SetLanguage sets.
                    float layerWidth = float.Parse(allNodes[i].ChildNodes[0].Attributes["value"].Value, CultureInfo.InvariantCulture);
                    float layerHeigth = float.Parse(allNodes[i].ChildNodes[1].Attributes["value"].Value, CultureInfo.InvariantCulture);
                    LVGraphicLayer graphicLayer = new LVGraphicLayer(layerWidth, layerHeigth, layerId);
                    ArrayList graphicObjectList = new ArrayList();
                    dictionnary.Add(graphicLayer, graphicObjectList);
                    layerList.Add(graphicLayer);
                }
            }

            // Each non-LAYER child is wrapped in LVGraphicObjectInfo and appended to its layer's
            // list. If its Layer value matches no created layer, GetGraphicObjectsInLayer throws
            // and the whole export fails.
            for (int i = 0; i < allNodes.Count; i++)
            {
                if (allNodes[i].Name != "LAYER")
                { 
                    LVGraphicObjectInfo graphicObject = new LVGraphicObjectInfo(allNodes[i]);
                    AddGraphicObjectsToLayerDictionnary(dictionnary, graphicObject);
                }
            }

            // Within a layer, objects are visited in document order, so a group is placed where
            // its first member appears.
            foreach(LVGraphicLayer graphicLayer in layerList)
            {
                ArrayList graphicObjectsInLayer = GetGraphicObjectsInLayer(dictionnary, graphicLayer.LayerId.ToString());
                for (int i = 0; i < graphicObjectsInLayer.Count; i++) 
                {
                    LVGraphicObjectInfo graphicObject = (LVGraphicObjectInfo)graphicObjectsInLayer[i];
                    // A composite membership (anything but -1) wins over a text container, so a
                    // node in both is emitted only as part of its composite.
                    if (graphicObject.CompositeId != -1)
                    {
                        if (!compositeId.Contains(graphicObject.CompositeId))
                        { 
                            // GetComposite scans the object's ObjectNodeList from position i
                            // onward and returns the nodes that carry this composite number,
                            // sorted by their order attribute. The group is added once, and later
                            // members find the number already in compositeId.
                            XmlNode[] composite = GetComposite(graphicObject.ObjectNodeList, i, graphicObject.CompositeId);
                            graphicLayer.Add(new LVCommonComposite(composite, paramZoomFactor));
                            compositeId.Add(graphicObject.CompositeId);
                        }
                    }
                    else if (graphicObject.TextContainerId != "")
                    {
                        if (!textContainerId.Contains(graphicObject.TextContainerId))
                        { 
                            // The content is searched across the whole drawing, not only this
                            // layer. It is returned sorted by the order attribute of each node's
                            // TextContainer child.
                            XmlNode[] textContainer = GetTextContainerContent(allNodes, graphicObject.TextContainerId);
                            XmlNode textObject = GetTextContainer(allNodes, graphicObject.TextContainerId);
                            // The group array puts the owning shape at index 0, followed by the
                            // sorted content nodes; e.g. a rectangle and two texts give a
                            // 3-element array.
                            XmlNode[] textObjects = new XmlNode[textContainer.Length + 1];
                            textObjects.SetValue(textObject, 0);
                            for (int j = 0; j < textContainer.Length; j++)
                            {
                                textObjects.SetValue(textContainer.GetValue(j), j + 1);
                            }
                            graphicLayer.Add(new LVTextContainer(textObjects));
                            textContainerId.Add(graphicObject.TextContainerId);
                        }
                    }
                    else
                    {
                        // Neither a composite member nor a text container member: one shape is
                        // created from the node's element name.
                        AddNodeToGraphicLayer(graphicLayer, graphicObject.ObjectNode);
                    }
                }
            }

            return layerList;
        }
        #endregion
        #region Private Methods
        /// <summary>
        /// Method that verify if a shape is text container or not.
        /// </summary>
        /// <param name="paramNodeList">XmlNodeList</param>
        /// <param name="paramIndice">numero element</param>
        /// <returns>Text container identifier, or an empty string.</returns>
        private static string VerifyTextContainer(XmlNodeList paramNodeList, int paramIndice)
        {
            // An empty result means "no text container". For a RECTANGLE, CIRCLE or BANANA node,
            // the id is its element name joined to its id attribute. That id is kept only if some
            // node anywhere has a TextContainer child carrying it.
            string shapeTextContainerId = "";
            if (paramNodeList[paramIndice].Name == "RECTANGLE" || paramNodeList[paramIndice].Name == "CIRCLE" || paramNodeList[paramIndice].Name == "BANANA")
            {

                bool objectHaveTextContainer = false;
                shapeTextContainerId = paramNodeList[paramIndice].Name;
                // For example, a RECTANGLE with id "5" gives "RECTANGLE5", the form
                // GetTextContainer later splits apart.
                shapeTextContainerId = shapeTextContainerId + paramNodeList[paramIndice].Attributes["id"].Value;
                // The outer loop stops after the node where a match was found, but the inner loop
                // still checks that node's remaining children.
                for (int i = 0; i < paramNodeList.Count && !objectHaveTextContainer; i++)
                {
                    for (int j = 0; j < paramNodeList[i].ChildNodes.Count; j++)
                    {
                        if (paramNodeList[i].ChildNodes[j].Name == "TextContainer" && paramNodeList[i].ChildNodes[j].Attributes["id"].Value == shapeTextContainerId)
                        {
                            objectHaveTextContainer = true;
                        }
                    }
                }
                if (!objectHaveTextContainer)
                {
                    shapeTextContainerId = "";
                }
            }
            else
            {
                // A TEXT node reports the id of its first TextContainer child; any other element
                // name yields an empty string.
                if (paramNodeList[paramIndice].Name == "TEXT")
                {
                    for (int i = 0; i < paramNodeList[paramIndice].ChildNodes.Count && shapeTextContainerId == ""; i++)
                    {
                        if (paramNodeList[paramIndice].ChildNodes[i].Name == "TextContainer")
                        {
                            shapeTextContainerId = paramNodeList[paramIndice].ChildNodes[i].Attributes["id"].Value;
                        }
                    }
                }
            }
            return shapeTextContainerId;
        }

        /// <summary>
        /// Method that find all elements of a shape text container.
        /// </summary>
        /// <param name="paramNodeList">XmlNodeList</param>
        /// <param name="paramTextContainerId">Text Container Identifier</param>
        /// <returns>An ordered XmlNode list of text container elements.</returns>
        private static XmlNode[] GetTextContainerContent(XmlNodeList paramNodeList, string paramTextContainerId)
        {
            ArrayList textNodes = new ArrayList();
            ArrayList orderTextNode = new ArrayList();
            // A node belongs to the container if any of its children is a TextContainer with this
            // id. If several children match, the order of the last one is used.
            for (int i = 0; i < paramNodeList.Count; i++)
            {
                float tempOrder = -1;
                bool textNodeFound = false;
                for (int j = 0; j < paramNodeList[i].ChildNodes.Count; j++)
                {
                    if (paramNodeList[i].ChildNodes[j].Name == "TextContainer" && paramNodeList[i].ChildNodes[j].Attributes["id"].Value == paramTextContainerId)
                    {
                        textNodeFound = true;
                        tempOrder = float.Parse(paramNodeList[i].ChildNodes[j].Attributes["order"].Value, CultureInfo.InvariantCulture);
                    }
                }
                if (textNodeFound)
                {
                    textNodes.Add(paramNodeList[i]);
                    orderTextNode.Add(tempOrder);
                }
            }
            // convert to array
            XmlNode[] textNodesarray = new XmlNode[textNodes.Count];
            float[] orderTextNodearray = new float[orderTextNode.Count];
            for (int i = 0; i < textNodes.Count; i++)
            {
                textNodesarray.SetValue(textNodes[i], i);
                orderTextNodearray.SetValue(orderTextNode[i], i);
            }
            // order the XmlNode array with the text container order element
            System.Array.Sort(orderTextNodearray, textNodesarray);

            return (textNodesarray);
        }

        /// <summary>
        /// Method that search for the text container element needed.
        /// </summary>
        /// <param name="paramNodeList">XmlNodeList</param>
        /// <param name="paramTextContainerId">Text Container Identifier</param>
        /// <returns>An XmlNode.</returns>
        private static XmlNode GetTextContainer(XmlNodeList paramNodeList, string paramTextContainerId)
        {
            string shape = "";
            ArrayList panels = new ArrayList();
            int i = 0;
            bool foundShape = false;
            // Only the first four letters are tested, then the full name's length is removed. For
            // example, "RECTANGLE5" matches "RECT", drops 9 characters and leaves "5"; "CIRCLE12"
            // leaves "12".
            if (paramTextContainerId.StartsWith("RECTANGLE".Substring(0, 4)))
            {
                shape = "RECTANGLE";
            }
            else if (paramTextContainerId.StartsWith("CIRCLE".Substring(0, 4)))
            {
                shape = "CIRCLE";
            }
            else if (paramTextContainerId.StartsWith("BANANA".Substring(0, 4)))
            {
                shape = "BANANA";
            }
            
            paramTextContainerId = paramTextContainerId.Remove(0,shape.Length);

            // Returns the first node whose element name and id attribute match the decoded shape
            // and id.
            while (i < paramNodeList.Count && !foundShape)
            {
                if (paramNodeList[i].Name == shape && paramNodeList[i].Attributes["id"].Value == paramTextContainerId)
                {
                    foundShape = true;
                }
                if (!foundShape)
                {
                    i++;
                }
            }
            return paramNodeList[i];
        }

        /// <summary>
        /// Method that verify if a XmlNode is a composite or not.
        /// </summary>
        /// <param name="paramNodeList">XmlNode List</param>
        /// <returns>integer that represents the composite ID</returns>
        private static int VerifyComposite(XmlNodeList paramNodeList)
        {
            // Returns the n attribute of the first Composite child as an int, or -1 when there is
            // none.
            int idComposite = -1;
            for (int i = 0; i < paramNodeList.Count && idComposite == -1; i++)
            {
                if (paramNodeList[i].Name == "Composite")
                {
                    idComposite = int.Parse(paramNodeList[i].Attributes["n"].Value);
                }
            }
            return idComposite;
        }

        /// <summary>
        /// Method that find all elements of a composite.
        /// </summary>
        /// <param name="paramNodeList">Node List</param>
        /// <param name="paramIndice">numero element</param>
        /// <param name="paramCompositeId">Composite Identifier</param>
        /// <returns>Ordered element List of a composite.</returns>
        private static XmlNode[] GetComposite(XmlNodeList paramNodeList, int paramIndice, int paramCompositeId)
        {
            ArrayList compNodes = new ArrayList();
            ArrayList orderCompNode = new ArrayList();
            // The scan starts at paramIndice, so nodes before that position are never collected
            // even if they carry the same composite number.
            for (int i = paramIndice; i < paramNodeList.Count; i++)
            {
                float tempOrder = -1;
                bool compNodeFound = false;
                for (int j = 0; j < paramNodeList[i].ChildNodes.Count; j++)
                {
                    // n is parsed as an int for comparison and order as a float with the invariant
                    // culture. With several matching Composite children, the last one's order is
                    // kept.
                    if (paramNodeList[i].ChildNodes[j].Name == "Composite" && int.Parse(paramNodeList[i].ChildNodes[j].Attributes["n"].Value) == paramCompositeId)
                    {
                        compNodeFound = true;
                        tempOrder = float.Parse(paramNodeList[i].ChildNodes[j].Attributes["order"].Value, CultureInfo.InvariantCulture);
                    }
                }
                if (compNodeFound)
                {
                    compNodes.Add(paramNodeList[i]);
                    orderCompNode.Add(tempOrder);
                }
            }
            // convert to array
            XmlNode[] compNodesarray = new XmlNode[compNodes.Count];
            float[] orderCompNodearray = new float[orderCompNode.Count];
            for (int i = 0; i < compNodes.Count; i++)
            {
                compNodesarray.SetValue(compNodes[i], i);
                orderCompNodearray.SetValue(orderCompNode[i], i);
            }
            // order the XmlNode array with the composite order element
            System.Array.Sort(orderCompNodearray, compNodesarray);

            return (compNodesarray);
        }

        /// <summary>
        /// Method that Add shape to graphic layer.
        /// </summary>
        /// <param name="graphicLayer">Graphic layer of the shape.</param>
        /// <param name="node">Xml node of the shape.</param>
        private static void AddNodeToGraphicLayer(LVGraphicLayer graphicLayer, XmlNode node)
        {
            // An element name not listed here adds nothing to the layer.
            switch (node.Name)
            {
                case "TEXT":
                    graphicLayer.Add(new LVVectorText(node));
                    break;
                case "MULTITEXT":
                    graphicLayer.Add(new LVMultiText(node));
                    break;
                case "RECTANGLE":
                    graphicLayer.Add(new LVRectangle(node));
                    break;
                case "DATAPOINT":
                    graphicLayer.Add(new LVDataPoint(node));
                    break;
                case "BANANA":
                    graphicLayer.Add(new LVBanana(node));
                    break;
                case "CURVE":
                    graphicLayer.Add(new LVCurve(node));
                    break;
                case "SEGMENT": 
                    // SEGMENT chooses its shape from its children. A TENSION child anywhere makes
                    // a curve; otherwise an ObjectStyle child makes a polygon; otherwise it is a
                    // polyline.
                    bool hasObjectStyle = false;
                    bool hasTension = false;
                    for (int i = 0; i < node.ChildNodes.Count && !hasTension; i++)
                    {
                        if (node.ChildNodes[i].Name == "TENSION")
                        {
                            hasTension = true;
                            break;
                        }
                        else if (node.ChildNodes[i].Name == "ObjectStyle")
                        {
                            hasObjectStyle = true;
                        }
                    }
                    if (hasTension)
                    {
                        graphicLayer.Add(new LVCurve(node));
                    }
                    else if (hasObjectStyle)
                    {
                        graphicLayer.Add(new LVPolygon(node));
                    }
                    else
                    {
                        graphicLayer.Add(new LVPolyline(node));
                    }

                    break;
                case "TRIANGLE":
                    graphicLayer.Add(new LVPolygon(node));
                    break;
                case "CIRCLE":
                    graphicLayer.Add(new LVEllipse(node));
                    break;
                case "IMAGE":
                    graphicLayer.Add(new LVImage(node));
                    break;
                case "BMPIMAGE":
                    graphicLayer.Add(new LVBmpImage(node));
                    break;
                case "TESTPOINT":
                    graphicLayer.Add(new LVTestPoint(node));
                    break;
            }
        }


        #endregion
        #region Dictionnary methods
        /// <summary>
        /// The layer id is compared as text, so an object whose layer is written "07" does not
        /// match layer 7. The first matching entry's list is returned itself, not a copy. An
        /// unknown layer throws.
        /// </summary>
        private static ArrayList GetGraphicObjectsInLayer(Dictionary<LVGraphicLayer, ArrayList> dictionnary, string layer)
        {
            ArrayList graphicObjectsList = new ArrayList();
            bool found = false;
            foreach (KeyValuePair<LVGraphicLayer, ArrayList> entry in dictionnary)
            {
                if (entry.Key.LayerId.ToString() == layer)
                {
                    graphicObjectsList = entry.Value;
                    found = true;
                    break;
                }
            }
            if (found)
            {
                return graphicObjectsList;
            }
            else
            {
                throw new System.Exception("Layer doesn't exist in dictionnary.");
            }
        }
        private static void AddGraphicObjectsToLayerDictionnary(Dictionary<LVGraphicLayer, ArrayList> dictionnary, LVGraphicObjectInfo graphicObject)
        {
            // Appending to the returned list changes the list stored in the dictionary, since both
            // refer to the same ArrayList.
            ArrayList objectsList = GetGraphicObjectsInLayer(dictionnary, graphicObject.Layer);
            objectsList.Add(graphicObject);
        }
        #endregion
        #endregion
    }
    #endregion
}
