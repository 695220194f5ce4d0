/*
 * Base for vector objects made of child objects, keeping them in one shared array that both
 * enabling and bounding-box calculation walk over.
 */
namespace RaltaLia.Drawing
{
	#region Imports
	using System.Drawing;
	#endregion

	internal abstract class LVComposite : LVVectorObject
	{
		protected LVVectorObject[] mLVVectorObjectArray;

		public LVVectorObject[] VectorObjectArray
		{
			get
			{
				return mLVVectorObjectArray;
			}
			set
			{
				mLVVectorObjectArray = value;
			}
		}

		public override bool IsEnabled
		{			
			get
			{
				return mIsEnabled;
			}
			set
			{				
				// Enabling or disabling the composite pushes the same value to every child before
				// storing it; the array must be set, or this throws.
				for(int i=0; i<mLVVectorObjectArray.Length; i++)
				{
					mLVVectorObjectArray[i].IsEnabled = value;
				}
				mIsEnabled = value;
			}
		}

		/// <summary>
		/// gets the bounding box for a composite object
		/// </summary>
		/// <returns></returns>
		public override RectangleF GetBoundingBox()
		{
			// Seeds the extremes from the first child, so the array needs at least one element;
			// the loop then widens them to cover each child.
			RectangleF rect = this.mLVVectorObjectArray[0].GetBoundingBox();
			float minY = rect.Y;
			float maxY = rect.Y + rect.Height;
			float maxX = rect.X + rect.Width;
			float minX = rect.X;
			for (int i=0; i<mLVVectorObjectArray.Length; i++)
			{
				rect = mLVVectorObjectArray[i].GetBoundingBox();
				if (rect.X < minX)
				{
					minX = rect.X;
				}
				if (rect.Y < minY)
				{
					minY = rect.Y;
				}
				if (rect.X + rect.Width > maxX)
				{
					maxX = rect.X + rect.Width;
				}
				if (rect.Y + rect.Height > maxY)
				{
					maxY = rect.Y + rect.Height;
				}
			}
			// Example: children at (0,0,2,2) and (1,3,4,1) give (0,0,5,4).
			rect = new RectangleF( minX, minY, maxX - minX, maxY - minY );
			return rect;
		}

	}
}
