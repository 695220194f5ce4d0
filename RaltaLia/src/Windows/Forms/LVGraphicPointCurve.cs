/*
 * Adds dots with optional text tags to a curve, and can also draw the base curve. Points live in
 * the base mData list, and tags and tag positions sit in two ArrayLists at the same indices. Each
 * list is locked on its own when it changes; Draw takes the locks in the order mData, mTags,
 * mTagsPosition. Draw maps each point to pixels through the horizontal and vertical axes, skips
 * points outside the window, then paints a filled dot and places the tag at the chosen corner.
 */
using System.Collections;
using System.Drawing;

namespace RaltaLia.Windows.Forms
{
	internal class LVGraphicPointCurve : LVGraphicCurve
	{
		/// <summary>
		/// Holds one string per point at the same index as mData; untagged points hold an empty
		/// string.
		/// </summary>
		protected ArrayList mTags;
		protected Pen mDotPen;
		protected Pen mTagPen;
		protected Font mFont;
		protected ArrayList mTagsPosition;
		/// <summary>
		/// The dot radius, in pixels.
		/// </summary>
		protected float mDotRadius = 4.0f;
		protected bool showCurves = true;
		protected bool showPoints = true;


		public LVGraphicPointCurve():base()
		{
			mTags = new ArrayList();
			mTagsPosition = new ArrayList();
			mDotPen = new Pen( Color.Red, 1.0f );
			mTagPen = new Pen( Color.Red, 1.0f );
			mFont = new Font( FontFamily.GenericSerif, 14.0f );
		}
		/// <summary>
		/// The finalizer disposes both pens.
		/// </summary>
		~LVGraphicPointCurve()
		{
			mDotPen.Dispose();
			mTagPen.Dispose();
		}
		/// <summary>
		/// Clears this curve first, then copies point by point. Tags and positions are copied only
		/// while the origin has entries at that index, so they stay aligned with the first points.
		/// </summary>
		public void CopyDataFrom( LVGraphicPointCurve origin )
		{
			ClearData();

			for( int i = 0; i < origin.Data.Count; i++ )
			{
				lock( mData )
				{
					mData.Add( new PointF( ((PointF)origin.Data[i]).X, ((PointF)origin.Data[i]).Y ) );
				}
				lock( mTags )
				{
					if( origin.mTags.Count > i )
					{
						mTags.Add( origin.mTags[i] );
					}
				}
				lock( mTagsPosition )
				{
					if( origin.mTagsPosition.Count > i )
					{
						mTagsPosition.Add( origin.mTagsPosition[i] );
					}
				}
			}
		}

		public void AddData( float x, float y, string aTag )
		{
			AddData( x, y, aTag, TextPosition.BottomRight );
		}
		public void AddData( float x, float y, string aTag, TextPosition aPosition )
		{
			lock( mData )
			{
				mData.Add( new PointF( x, y ) );
			}
			lock( mTags )
			{
				mTags.Add( aTag );
			}
			lock( mTagsPosition )
			{
				mTagsPosition.Add( aPosition );
			}
		}
		/// <summary>
		/// Untagged points still add an empty tag and a default position, which keeps the three
		/// lists the same length.
		/// </summary>
		override public void AddData( float x, float y )
		{
			AddData( x, y, "", TextPosition.BottomRight );
		}

		override public void Draw( Graphics g )
		{
			if(showCurves)
			{
				base.Draw ( g );
			}

			if(showPoints)
			{
				lock( mData )
				{
					Point lPt = new Point();
					for( int i = 0; i < mData.Count; i++ )
					{
						// Each axis turns the value into a pixel coordinate; the vertical axis's
						// own mapping decides which way Y runs.
						lPt.X = mHorizontalAxis.GetImgDataFromAxisData( ((PointF)mData[i]).X );
						lPt.Y = mVerticalAxis.GetImgDataFromAxisData( ((PointF)mData[i]).Y );
						// Points that map outside the window are skipped, both the dot and its
						// tag.
						if(
							lPt.X >= 0 &&
							lPt.X <= WindowSize.Width &&
							lPt.Y >= 0 &&
							lPt.Y <= WindowSize.Height )
						{
							lock( mDotPen )
							{
								g.DrawEllipse( mDotPen, lPt.X - mDotRadius, lPt.Y - mDotRadius, mDotRadius * 2.0f, mDotRadius * 2.0f );
								g.FillEllipse( mDotPen.Brush, lPt.X - mDotRadius, lPt.Y - mDotRadius, mDotRadius * 2.0f, mDotRadius * 2.0f );
							}
							lock( mTags )
							{
								lock( mTagsPosition )
								{
									// The count check guards points that have no tag or position
									// entry.
									if( mTags.Count > i && mTagsPosition.Count > i )
									{
										// The measured size is used to push the text left or up so
										// that its near corner touches the dot.
										SizeF mStringSize = g.MeasureString( (string)mTags[i], mFont );
										if( (TextPosition)mTagsPosition[i] == TextPosition.BottomLeft )
										{
											lock( mTagPen )
											{
												g.DrawString( (string)mTags[i], mFont, mTagPen.Brush, lPt.X - mDotRadius - mStringSize.Width, lPt.Y + mDotRadius );
											}
										}  
										else if( (TextPosition)mTagsPosition[i] == TextPosition.BottomRight )
											{
												lock( mTagPen )
												{
													g.DrawString( (string)mTags[i], mFont, mTagPen.Brush, lPt.X + mDotRadius, lPt.Y + mDotRadius );
												}
											}
											else if( (TextPosition)mTagsPosition[i] == TextPosition.TopLeft )
												{
													lock( mTagPen )
													{
														g.DrawString( (string)mTags[i], mFont, mTagPen.Brush, lPt.X - mDotRadius - mStringSize.Width, lPt.Y - mDotRadius - mStringSize.Height );
													}
												}
												else if( (TextPosition)mTagsPosition[i] == TextPosition.TopRight )
													{
														lock( mTagPen )
														{
															g.DrawString( (string)mTags[i], mFont, mTagPen.Brush, lPt.X + mDotRadius, lPt.Y - mDotRadius - mStringSize.Height );
														}
													}
									}
								}	
							}
						}
					}
				}
			}
		}
		public Color DotColor
		{
			set
			{
				lock( mDotPen )
				{
					mDotPen.Color = value;
				}
			}
			get
			{
				lock( mDotPen )
				{
					return mDotPen.Color;
				}
			}
		}
		public Color TagColor
		{
			set
			{
				lock( mTagPen )
				{
					mTagPen.Color = value;
				}
			}
			get
			{
				lock( mTagPen )
				{
					return mTagPen.Color;
				}
			}
		}
		/// <summary>
		/// Unlike the pen colours, the radius is read and written without a lock.
		/// </summary>
		public float DotRadius
		{
			set
			{
				mDotRadius = value;
			}
			get
			{
				return mDotRadius;
			}
		}
		/// <summary>
		/// All three lists are cleared, each under its own lock, so new data starts with aligned
		/// indices.
		/// </summary>
		override public void ClearData()
		{
			lock( mData )
			{
				mData.Clear();
			}
			lock( mTags )
			{
				mTags.Clear();
			}
			lock( mTagsPosition )
			{
				mTagsPosition.Clear();
			}
		}
		/// <summary>
		/// When false, Draw skips the base curve and paints only the dots.
		/// </summary>
		public bool ShowCurves
		{
			set{ showCurves = value; }
			get{ return showCurves; }
		}
		public bool ShowPoints
		{
			set{ showPoints = value; }
			get{ return showPoints; }
		}
	}

}
