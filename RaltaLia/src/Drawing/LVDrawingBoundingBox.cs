/*
 * Computes the smallest rectangle enclosing every object in a layer, and for a whole drawing
 * merges the layers' boxes the same way.
 */
using System.Collections;
using System.Drawing;

namespace RaltaLia.Drawing
{
	//Given a model (ArrayList of DrawingLayer) we can compute the bounding box of the drawing.
	//also the bounding box of a layer.
	internal class LVDrawingBoundingBox
	{
		#region Class methods
		/// <summary>
		/// Seeds the extents from the first layer, then widens them with each layer's box; visiting
		/// the first layer again does not change the result. An empty list throws on aDrawing[0].
		/// For boxes (0,0,2,2) and (1,-1,3,1) the result is (0,-1,4,3).
		/// </summary>
		public static RectangleF GetDrawingBoundingBox(ArrayList aDrawing)
		{
			RectangleF vbBoundingBox;
			vbBoundingBox = 	GetLayerBoundingBox((LVGraphicLayer) aDrawing[0]);

			float miny=vbBoundingBox.Y ;
			float maxy= vbBoundingBox.Y + vbBoundingBox.Height;
			float maxx= vbBoundingBox.X + vbBoundingBox.Width;
			float minx=vbBoundingBox.X;
  

			for (int i=0; i<aDrawing.Count; i++)
			{
				vbBoundingBox = 	GetLayerBoundingBox((LVGraphicLayer) aDrawing[i]);
				if(vbBoundingBox.X < minx) minx =vbBoundingBox.X;
				if(vbBoundingBox.Y < miny) miny =vbBoundingBox.Y;
				if((vbBoundingBox.X+vbBoundingBox.Width) > maxx) maxx =vbBoundingBox.X+vbBoundingBox.Width;
				if((vbBoundingBox.Y+vbBoundingBox.Height) > maxy) maxy =vbBoundingBox.Y+vbBoundingBox.Height;
			}
			vbBoundingBox = new RectangleF(minx, miny, maxx - minx, maxy - miny);
			return vbBoundingBox;
		}


		//returns the bounding box of a layer
		public static RectangleF GetLayerBoundingBox(LVGraphicLayer aLayer) 
		{
			// Takes the same union over the objects' GetBoundingBox results, seeded from object 0.
			RectangleF vbBoundingBox;
			vbBoundingBox = aLayer[0].GetBoundingBox();
			float miny=vbBoundingBox.Y ;
			float maxy= vbBoundingBox.Y + vbBoundingBox.Height;
			float maxx= vbBoundingBox.X + vbBoundingBox.Width;
			float minx=vbBoundingBox.X;
			


			for (int i=0; i<aLayer.Count; i++)
			{
				vbBoundingBox = aLayer[i].GetBoundingBox();
				if(vbBoundingBox.X < minx) minx =vbBoundingBox.X;
				if(vbBoundingBox.Y < miny) miny =vbBoundingBox.Y;
				if((vbBoundingBox.X+vbBoundingBox.Width) > maxx) maxx =vbBoundingBox.X+vbBoundingBox.Width;
				if((vbBoundingBox.Y+vbBoundingBox.Height) > maxy) maxy =vbBoundingBox.Y+vbBoundingBox.Height;
			}
			vbBoundingBox = new RectangleF(minx, miny, maxx - minx, maxy - miny);
			return vbBoundingBox;
		}
		#endregion
	}
}
