/*
 * Draws a shape with a caption: element 0 of the composite array is the shape and every later
 * element is an LVVectorText. Draw paints the shape, joins all the texts into one line and draws
 * that line inside the shape's box, while hit testing goes to the shape alone. The XML constructor
 * builds the children from RECTANGLE, CIRCLE, BANANA and TEXT nodes and keeps their order.
 */
using System.Drawing;
using System.Xml;

namespace RaltaLia.Drawing
{
	internal class LVTextContainer : LVComposite
	{
		/// <summary>
		/// Needs at least two elements, since element 1 supplies the display info for the joined
		/// text. Texts are joined with single spaces, so A, B and C become "A B C"; for a
		/// rectangle, ellipse or banana the text box is the shape's box with its height grown by
		/// 0.02.
		/// </summary>
		public override void Draw(IDrawingEngine paramDrawingEngine)
		{
			if (mIsVisible)
			{
				System.Drawing.Graphics aGraphics = paramDrawingEngine.GetGraphics();


				((LVVectorObject)mLVVectorObjectArray.GetValue(0)).Draw(paramDrawingEngine);
				string t = "";
				
				for (int i=1; i<mLVVectorObjectArray.Length; i++)
				{				
					t += ((LVVectorText)mLVVectorObjectArray.GetValue(i)).Text;
					if (i+1 < mLVVectorObjectArray.Length)
					{
						t+= " ";
					}
				}
				float offset = 0.02f;

				LVVectorText text = new LVVectorText(((LVVectorObject)mLVVectorObjectArray.GetValue(0)).Points, t, ((LVVectorText)mLVVectorObjectArray.GetValue(1)).DisplayInfo);
				text.Text = t;
				string s = ((LVVectorObject)mLVVectorObjectArray.GetValue(0)).GetType().Name;
				if (s == "LVRectangle")
				{
					text.RectangleF = new RectangleF((System.Drawing.PointF)((LVRectangle)mLVVectorObjectArray.GetValue(0)).Points.GetValue(0), new SizeF(((LVRectangle)mLVVectorObjectArray.GetValue(0)).Width, ((LVRectangle)mLVVectorObjectArray.GetValue(0)).Height + offset));			
					text.IsRectangleF = true;
				}
				else if (s == "LVEllipse")
				{
					text.RectangleF = new RectangleF((System.Drawing.PointF)((LVEllipse)mLVVectorObjectArray.GetValue(0)).Points.GetValue(0), new SizeF(((LVEllipse)mLVVectorObjectArray.GetValue(0)).Width, ((LVEllipse)mLVVectorObjectArray.GetValue(0)).Height + offset));			
					text.IsRectangleF = true;

				}
				else if (s == "LVBanana")
				{
					text.RectangleF = new RectangleF((System.Drawing.PointF)((LVBanana)mLVVectorObjectArray.GetValue(0)).Points.GetValue(0), new SizeF(((LVBanana)mLVVectorObjectArray.GetValue(0)).Width, ((LVBanana)mLVVectorObjectArray.GetValue(0)).Height + offset));			
					text.IsRectangleF = true;

				}
				text.Draw(paramDrawingEngine);

			}
		}

		public LVTextContainer(LVVectorObject[] paramLVVectorObject):base()
		{
			mIsVisible = true;
			mLVVectorObjectArray = paramLVVectorObject;
            mIsEnabled = true;
        }



		/// <summary>
		/// Node i becomes element i, and a node with any other name leaves that slot null; Draw
		/// expects the first node to be the shape and the rest to be TEXT.
		/// </summary>
		public LVTextContainer(XmlNode[] paramXmlNode):base()
		{
			mIsVisible = true;
			LVVectorObject[] lvVectorObject = new LVVectorObject[paramXmlNode.Length];
			for (int i=0; i<paramXmlNode.Length; i++)
			{
				if (((XmlNode)paramXmlNode.GetValue(i)).Name == "RECTANGLE")
				{
					lvVectorObject.SetValue(new LVRectangle((XmlNode)paramXmlNode.GetValue(i)), i);
				}
					
				else if (((XmlNode)paramXmlNode.GetValue(i)).Name == "CIRCLE")
				{
					lvVectorObject.SetValue(new LVEllipse((XmlNode)paramXmlNode.GetValue(i)), i);
				}
				else if (((XmlNode)paramXmlNode.GetValue(i)).Name == "BANANA")
				{
					lvVectorObject.SetValue(new LVBanana((XmlNode)paramXmlNode.GetValue(i)), i);
				}
				else if (((XmlNode)paramXmlNode.GetValue(i)).Name == "TEXT")
				{
					lvVectorObject.SetValue(new LVVectorText((XmlNode)paramXmlNode.GetValue(i)), i);
				}
			}
			mLVVectorObjectArray = lvVectorObject;
            mIsEnabled = true;
        }

		/// <summary>
		/// Delegates to the shape at index 0; an empty array gives false.
		/// </summary>
		public override bool IsPointOver(int x, int y, System.Drawing.Rectangle rect, float zoomFactor, float currentX, float currentY, System.Drawing.Graphics g)
		{
			if (mLVVectorObjectArray.Length!=0)
            {
                return ((LVVectorObject) mLVVectorObjectArray.GetValue(0)).IsPointOver(x, y, rect, zoomFactor, currentX,
                    currentY, g);
            }
            return false;
        }

		public override XmlNode Export2Xml(System.Xml.XmlDocument aXmlDoc)
		{
			return null;
		}
		
	}
}
