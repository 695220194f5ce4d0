using System;
using System.Collections.Generic;
using System.Collections;

namespace RaltaLia.Drawing
{
	/// <summary>
	/// An ordered list of vector objects forming one layer. List order is paint order, so later
	/// objects draw over earlier ones.
	/// </summary>
	class LVGraphicLayer : System.Collections.CollectionBase
	{
		#region Private attributes
		/// <summary>
		/// Both zoom limits default to 1.0 and are only stored here; this class never compares them
		/// against the zoom.
		/// </summary>
		private float mMinVisibleZoom = 1.0f;
		private float mMaxVisibleZoom = 1.0f;
		private int mLayerId = -1;
		#endregion

		#region Public Properties
		public float MinVisibleZoom
		{
			get
			{
				return mMinVisibleZoom;
			}
			set
			{
				mMinVisibleZoom = value;
			}
		}

		public float MaxVisibleZoom
		{
			get
			{
				return mMaxVisibleZoom;
			}
			set
			{
				mMaxVisibleZoom = value;
			}
		}

		public int LayerId
		{
			get
			{
				return mLayerId;
			}
			set
			{
				mLayerId = value;
			}
		}

		/// <summary>
		/// Gives access to the LVVectorObject collection
		/// </summary>
		public LVVectorObject this[int paramIndex]    
		{
			get
			{ 
				return ((LVVectorObject)List[paramIndex]);
			}
			set
			{
				List[paramIndex] = value;
			}
		}
		#endregion

		#region Constructors
		public LVGraphicLayer()
		{
		}

		public LVGraphicLayer(float paramMinVisibleZoom, float paramMaxVisibleZoom, int paramLayerId)
		{
			mMinVisibleZoom = paramMinVisibleZoom;
			mMaxVisibleZoom = paramMaxVisibleZoom;
			mLayerId = paramLayerId;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="paramLVVectorObjects">LVVectorObjects ICollection</param>
		public LVGraphicLayer(ICollection paramLVVectorObjects)
		{
			// Every element must be a LVVectorObject, or the foreach cast throws.
			foreach(LVVectorObject myLVVectorObject in paramLVVectorObjects)
			{
				List.Add(myLVVectorObject);
			}
		}
		#endregion

		#region public methods
		/// <summary>
		/// Draws all the LVVectorObjects from the Layers
		/// </summary>
		/// <param name="paramDrawingEngine">Drawing engine</param>
		public void Draw(IDrawingEngine paramDrawingEngine)
		{
			for(int vectorObjectCounter = 0; vectorObjectCounter < List.Count; vectorObjectCounter++)
			{
				((LVVectorObject)List[vectorObjectCounter]).Draw(paramDrawingEngine);
			}
		}

		/// <summary>
		/// Adds an LVVectorObject.
		/// </summary>
		/// <param name="o">LVVectorObject to be added.</param>
		public void Add(LVVectorObject o)
		{
			List.Add(o);
		}

		/// <summary>
		/// Inserts an LVVectorObject at the given index.
		/// </summary>
		/// <param name="o">LVVectorObject to be added.</param>
		/// <param name="index">Position of the inserted object.</param>
		public void AddAt(LVVectorObject o, int index)
		{
			List.Insert(index, o);
		}

		/// <summary>
		/// Gives the insert position that keeps the list sorted by DrawingOrder, placing a new
		/// object after others with an equal order. Returns -1 when none is higher, meaning append.
		/// </summary>
		public int FindFirstIndexWithHigherDrawingOrder(float drawingOrder)
		{
			for(int i = 0; i < List.Count; i++)
			{
				if(((LVVectorObject)List[i]).DrawingOrder > drawingOrder)
					return i;
			}
			return -1;
		}

		
		/// <summary>
		/// Gets an object from an object collection.
		/// </summary>
		/// <param name="aType">Type of object to search for.</param>
		/// <param name="aId">Id of the object to search for.</param>
		public LVVectorObject GetObject(Type aType, int aId)
		{
			// Run thru list
			for (int count = 0; count < List.Count; count++)
			{
				// Check type
				if (aType.IsInstanceOfType(List[count]))
				{
					// Check id
					if (((LVVectorObject)List[count]).Id == aId)
					{
						// Return object
						return (LVVectorObject)List[count];
					}
				}
			}

			// Return null
			return null;
		}

		/// <summary>
		/// Gets an object from an object collection.
		/// </summary>
		/// <param name="aName">Name of object to search for.</param>
		public LVVectorObject GetObject(string aName)
		{
			// Convert name to upper case
			string name = aName.ToUpper();
			
			// Run thru list
			for (int count = 0; count < List.Count; count++)
			{
				// Check name
				if (((LVVectorObject)List[count]).Name == name)
				{
					// Return object
					return (LVVectorObject)List[count];
				}
			}

			// Return null
			return null;
		}

		/// <summary>
		/// Returns the position of an object within the list.
		/// </summary>
		public int GetObjectOrder(string aName)
		{
			// Convert name to upper case
			string name = aName.ToUpper();
			
			// Run thru list
			for (int count = 0; count < List.Count; count++)
			{
				// Check name
				if (((LVVectorObject)List[count]).Name == name)
				{
					// Return position
					return count;
				}
			}

			// Not found
			return -1;		
		}

		#endregion

	}
}
