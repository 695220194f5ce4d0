namespace RaltaLia.Drawing
{
	#region Imports
	using System;
	using System.Xml;
	using System.Drawing;
	#endregion

	/// <summary>
	/// Composite that holds an unordered set of vector objects, drawn in array order, built from
	/// XML elements chosen by their name.
	/// </summary>
	internal class LVCommonComposite : LVComposite
	{
		/// <summary>
		/// Default Constructor
		/// </summary>
		/// <param name="paramLVVectorObject"></param>
		public LVCommonComposite(LVVectorObject[] paramLVVectorObject)
		{
			this.mIsVisible = true;
			this.mLVVectorObjectArray = paramLVVectorObject;
			this.mIsEnabled = true;
		}

		/// <summary>
		/// Creates a common composite (an array of vector objects) from an Xml Node array
		/// </summary>
		/// <param name="paramXmlNode">Xml Nodes array to create composite with</param>
		/// <param name="paramZoomFactor">zoom factor value</param>
		public LVCommonComposite (XmlNode[] paramXmlNode, float paramZoomFactor)
		{
			this.mIsVisible = true;
			LVVectorObject[] lvVectorObjectArray = new LVVectorObject[paramXmlNode.Length];
			// Element names not listed below leave a null slot in the array, and those slots
			// are removed once the loop ends.
			for (int i=0; i<paramXmlNode.Length; i++)
			{
				if(paramXmlNode[i].Name=="TEXT")
				{
					lvVectorObjectArray.SetValue(new LVVectorText((XmlNode)paramXmlNode.GetValue(i)),i);
				}
                else if (paramXmlNode[i].Name == "MULTITEXT")
                {
                    lvVectorObjectArray.SetValue(new LVMultiText((XmlNode)paramXmlNode.GetValue(i)), i);
                }
				else if (paramXmlNode[i].Name=="RECTANGLE")
				{
					lvVectorObjectArray.SetValue(new LVRectangle((XmlNode)paramXmlNode.GetValue(i)),i);
				}
				else if (paramXmlNode[i].Name=="CIRCLE")
				{
					lvVectorObjectArray.SetValue(new LVEllipse((XmlNode)paramXmlNode.GetValue(i)),i);
				}
				else if (paramXmlNode[i].Name=="SEGMENT")
				{
					bool isFull = false;
					for(int j=0; j<paramXmlNode[i].ChildNodes.Count; j++)
					{
						// A SEGMENT whose ObjectStyle is FULL, in any letter case, becomes a
						// filled polygon; any other segment becomes an open polyline.
						if(paramXmlNode[i].ChildNodes[j].Name == "ObjectStyle" && paramXmlNode[i].ChildNodes[j].Attributes["value"].Value.ToUpper() == "FULL")
						{
							isFull = true;
						}
					}
					if(isFull)
					{
						lvVectorObjectArray.SetValue(new LVPolygon((XmlNode)paramXmlNode.GetValue(i)),i);
					}
					else
					{
						lvVectorObjectArray.SetValue(new LVPolyline((XmlNode)paramXmlNode.GetValue(i)), i);
					}
				}
                else if (paramXmlNode[i].Name == "BANANA")
                {
                    lvVectorObjectArray.SetValue(new LVBanana((XmlNode)paramXmlNode.GetValue(i)), i);
                }
				else if (paramXmlNode[i].Name=="IMAGE")
				{
					lvVectorObjectArray.SetValue(new LVImage((XmlNode)paramXmlNode.GetValue(i)),i);
				}
				//pour afficher des images en bitmap
				else if(paramXmlNode[i].Name=="BMPIMAGE")
				{
					lvVectorObjectArray.SetValue(new LVBmpImage((XmlNode)paramXmlNode.GetValue(i)),i);
				}
				else if (paramXmlNode[i].Name=="TESTPOINT")
				{
					lvVectorObjectArray.SetValue(new LVTestPoint((XmlNode)paramXmlNode.GetValue(i)),i);
				}
                else if (paramXmlNode[i].Name == "TRIANGLE")
                {
                    // A TRIANGLE is read by the same polygon class as a full segment.
                    lvVectorObjectArray.SetValue(new LVPolygon((XmlNode)paramXmlNode.GetValue(i)), i);
                }
            }
			this.mLVVectorObjectArray=Array.FindAll(lvVectorObjectArray, delegate(LVVectorObject o) { return o != null; });
			this.mIsEnabled = true;
		}

		/// <summary>
		/// Draw all objects using the specified drawingEngine
		/// </summary>
		/// <param name="paramDrawingEngine"></param>
		public override void Draw(IDrawingEngine paramDrawingEngine)
		{
			if(this.mIsVisible)
			{
				Graphics g = paramDrawingEngine.GetGraphics();	
				// Objects later in the array are drawn over earlier ones.
				for (int i =0; i<this.mLVVectorObjectArray.Length; i++)
				{					
					((LVVectorObject)this.mLVVectorObjectArray.GetValue(i)).Draw(paramDrawingEngine);					
				}
			}
		}

		/// <summary>
		/// Checks if the mouse position is inside the composite
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <param name="rect"></param>
		/// <param name="zoomFactor"></param>
		/// <param name="currentX"></param>
		/// <param name="currentY"></param>
		/// <returns></returns>
		public override bool IsPointOver(int x, int y, Rectangle rect, float zoomFactor, float currentX, float currentY, Graphics g)
		{
			bool isPointOver=false;
			// Every child is tested even after a hit, so the result is true if the point is over
			// any child.
			for(int i=0;i<this.mLVVectorObjectArray.Length;i++)
			{
				if(((LVVectorObject)this.mLVVectorObjectArray.GetValue(i)).IsPointOver(x,y,rect,zoomFactor,currentX,currentY, g))
				{
					isPointOver = true;
				}
			}
			return isPointOver;
		}

		/// <summary>
		/// Exports the object to an Xml Node structure
		/// </summary>
		/// <param name="aXmlDoc"></param>
		/// <returns></returns>
		public override XmlNode Export2Xml(XmlDocument aXmlDoc)
		{
			// Callers of Export2Xml must handle a null return for this composite.
			return null;//Not able to export such an object yet.
		}
	}
}
