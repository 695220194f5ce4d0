/*
 * Reads one object's XML node into a few lookup fields: its layer, its composite number and a text
 * container key. The constructor keeps the node and its parent's child list, then scans the node's
 * children once, in document order. A TEXT child records the id of its first TextContainer. A
 * later RECTANGLE, CIRCLE or BANANA child searches every sibling for a TextContainer with that id
 * and, on a match, replaces the key with its own name and id. The properties expose these results
 * and let callers overwrite them.
 */
using System;
using System.Xml;

namespace RaltaLia.Drawing
{
	class LVGraphicObjectInfo
	{
		private XmlNodeList objectNodeList;
		private XmlNode objectNode;
		private int compositeId = -1;
		private string textContainerId = "";
		private string layer = "0";

		public LVGraphicObjectInfo(XmlNode node)
		{
			objectNode = node;
			// Sibling list, including this node itself, that the shape cases scan; a node with no
			// parent throws here.
			objectNodeList = node.ParentNode.ChildNodes;
			InitializeObjectInfo();
	}

		private void InitializeObjectInfo()
		{
			// Later children overwrite earlier results, so the order of the children decides the
			// final key.
			for(int count = 0; count < objectNode.ChildNodes.Count; count++)
			{
				XmlNode tempNode = objectNode.ChildNodes[count];
				switch(tempNode.Name)
				{
					case "Layer":
						layer = objectNode.ChildNodes[count].Attributes["value"].Value.Trim();
						break;
					case "Composite":
						// int.Parse throws FormatException when the n attribute is not an integer.
						compositeId = int.Parse(tempNode.Attributes["n"].Value);
						break;
					case "RECTANGLE":
						for(int index = 0; index < objectNodeList.Count;index ++)
						{
							for(int inner = 0; inner < objectNodeList[index].ChildNodes.Count; inner++)
							{
								if(objectNodeList[index].ChildNodes[inner].Name == "TextContainer" && objectNodeList[index].ChildNodes[inner].Attributes["id"].Value == textContainerId)
								{
									// For example, a CIRCLE child with id 7 whose key matches
									// yields CIRCLE7.
									textContainerId = tempNode.Name;
									textContainerId += tempNode.Attributes["id"].Value;
									// This leaves only the inner loop; the scan of later siblings
									// goes on, comparing against the new key.
									break;
								}
							}
						}
						break;
					case "CIRCLE":
						for(int index = 0; index < objectNodeList.Count;index ++)
						{
							for(int inner = 0; inner < objectNodeList[index].ChildNodes.Count; inner++)
							{
								if(objectNodeList[index].ChildNodes[inner].Name == "TextContainer" && objectNodeList[index].ChildNodes[inner].Attributes["id"].Value == textContainerId)
								{
									textContainerId = tempNode.Name;
									textContainerId += tempNode.Attributes["id"].Value;
									break;
								}
							}
						}
						break;
					case "BANANA":
						for(int index = 0; index < objectNodeList.Count;index ++)
						{
							for(int inner = 0; inner < objectNodeList[index].ChildNodes.Count; inner++)
							{
								if(objectNodeList[index].ChildNodes[inner].Name == "TextContainer" && objectNodeList[index].ChildNodes[inner].Attributes["id"].Value == textContainerId)
								{
									textContainerId = tempNode.Name;
									textContainerId += tempNode.Attributes["id"].Value;
									break;
								}
							}
						}
						break;
					case "TEXT":
						for(int innerCount = 0; innerCount < tempNode.ChildNodes.Count;innerCount ++)
						{
							if(tempNode.ChildNodes[innerCount].Name == "TextContainer")
							{
								textContainerId = tempNode.ChildNodes[innerCount].Attributes["id"].Value;
								break;
							}
						}
						break;
				}
			}
		}

		public int CompositeId
		{
			get
			{
				return compositeId;
			}
			set
			{
				compositeId = value;
			}
		}

		public string TextContainerId
		{
			get
			{
				return textContainerId;
			}
			set
			{
				textContainerId = value;
			}
		}

		public string Layer
		{
			get
			{
				return layer;
			}
			set
			{
				layer = value;
			}
		}

		public XmlNodeList ObjectNodeList
		{
			get
			{
				return objectNodeList;
			}
			set
			{
				objectNodeList = value;
			}
		}

		public XmlNode ObjectNode
		{
			get
			{
				return objectNode;
			}
			set
			{
				objectNode = value;
			}
		}
	}
}
