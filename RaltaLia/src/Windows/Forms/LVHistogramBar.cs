namespace RaltaLia.Windows.Forms
{
	/// <summary>
	/// Histogram or equalizer bar. This is a data definition
	/// without any graphical gui
	/// </summary>
	internal class LVHistogramBar
	{
		/// <summary>
		/// X start
		/// </summary>
		protected float mStart;

		/// <summary>
		/// X end
		/// </summary>
		protected float mEnd = 1;

		/// <summary>
		/// Y value
		/// </summary>
		protected float mValue;

		/// <summary>
		/// True if it is selected
		/// </summary>
		protected bool mIsSelected;

		/// <summary>
		/// Constructor
		/// </summary>
		public LVHistogramBar()
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="aStart">Start horizontal parameter</param>
		/// <param name="aEnd">End horizontal parameter</param>
		/// <param name="aValue">Y data</param>
		public LVHistogramBar(float aStart, float aEnd, float aValue)
		{
			// No order is enforced between start and end; an end below the start gives a negative
			// pixel width when drawn.
			mStart = aStart;
			mEnd = aEnd;
			mValue = aValue;
		}

		/// <summary>
		/// Gets or sets the start
		/// </summary>
		public float Start
		{
			get
			{
				return mStart;
			}
			set
			{
				mStart = value;
			}
		}


		/// <summary>
		/// Gets or sets the end
		/// </summary>
		public float End
		{
			get
			{
				return mEnd;
			}
			set
			{
				mEnd = value;
			}
		}

		/// <summary>
		/// Gets or sets the value
		/// </summary>
		public float Value
		{
			get
			{
				return mValue;
			}
			set
			{
				mValue = value;
			}
		}

		/// <summary>
		/// True if it is selected
		/// </summary>
		public bool IsSelected
		{
			get
			{
				return mIsSelected;
			}
			set
			{
				mIsSelected = value;
			}
		}
	}
}
