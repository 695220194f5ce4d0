/*
 * Defines the payload for out-of-bound point events and an abstract axis base that stores range,
 * fonts, number formats, units and orientation. Draw centres the title text along the side named
 * by mOrientation, then passes on to the base drawable's Draw. Subclasses convert between axis
 * values and image pixels, and they report off-range points through OutOfBoundEvent, which raises
 * OutOfBoundPoint. The text colour lives in mTextPen, whose brush paints the title, and both
 * TextColor and Draw lock on that pen.
 */
using System;
using System.Drawing;
namespace RaltaLia.Windows.Forms {
	/// <summary>
	/// One instance of this payload goes to every OutOfBoundPoint subscriber, and its properties
	/// are settable, so a change made by one handler is seen by the handlers after it.
	/// </summary>
	class OutOfBoundAxisEventArgs : EventArgs {
		protected int mPoint;
		protected int mBound;
		protected OutOfBoundOrientation mOrientation;
		public OutOfBoundAxisEventArgs(int aPoint, int aBound, OutOfBoundOrientation aOrientation) {
			mPoint = aPoint;
			mBound = aBound;
			mOrientation = aOrientation;
		}
		public int Point {
			get { return mPoint; }
			set { mPoint = value; }
		}
		public int Bound {
			get { return mBound; }
			set { mBound = value; }
		}
		public OutOfBoundOrientation Orientation {
			get { return mOrientation; }
			set { mOrientation = value; }
		}
	}
	internal abstract class LVGraphicAxis : LVGraphicDrawable {

		protected string mName;
		protected float mMax;
		protected float mMin;
		protected string mHeader;
		protected bool mUseHeader;
		protected Orientation mOrientation;
		protected float mSpacing;
		protected Font mFont;
		protected Font mTitleFont;
		protected int mLineLength;
		protected Point mLocation;
		protected Pen mTextPen;
		protected bool mShowLastNumber;
		protected bool mUnitsEnabled;
		protected bool invert;
		protected int textOffset;

		public LVGraphicAxis() {
			mFont = new Font("Arial", 9f);
			mTitleFont = new Font("Arial", 14f);
			mLocation = new Point(0, 0);
			mTextPen = new Pen(Color.Black, 1f);
		}
		~LVGraphicAxis() {
			mTextPen.Dispose();
		}
		public Color TextColor {
			get {
				lock (mTextPen)
					return mTextPen.Color;
			}
			set {
				lock (mTextPen)
					mTextPen.Color = value;
			}
		}
		public bool ShowLastNumber {
			get { return mShowLastNumber; }
			set { mShowLastNumber = value; }
		}
		protected bool mShowFirstNumber = true;
		
		public bool ShowFirstNumber {
			get { return mShowFirstNumber; }
			set { mShowFirstNumber = value; }
		}
		/// <summary>
		/// Setting a size builds a new generic serif font, which replaces the Arial default or any
		/// family given through TitleFont; ScaleFontSize does the same for mFont.
		/// </summary>
		public float TitleFontSize {
			get { return mTitleFont.Size; }
			set { mTitleFont = new Font(FontFamily.GenericSerif, value); }
		}
		public Font TitleFont {
			set { mTitleFont = value; }
		}
		public Font ScaleFont {
			set { mFont = value; }
		}
		public float ScaleFontSize {
			get { return mFont.Size; }
			set { mFont = new Font(FontFamily.GenericSerif, value); }
		}
		public Point Location {
			get { return mLocation; }
			set { mLocation = value; }
		}
		public float Max {
			get { return mMax; }
			set { mMax = value; }
		}
		public float Min {
			get { return mMin; }
			set { mMin = value; }
		}
		public string Header {
			get { return mHeader; }
			set { mHeader = value; }
		}
		public bool UseHeader {
			get { return mUseHeader; }
			set { mUseHeader = value; }
		}
		public float Spacing {
			get { return mSpacing; }
			set { mSpacing = value; }
		}
		public string Name {
			get { return mName; }
			set { mName = value; }
		}
		public Orientation Orientation {
			get { return mOrientation; }
			set { mOrientation = value; }
		}
		protected string mText = "";
		public string Text {
			get { return mText; }
			set { mText = value; }
		}
		protected string mFormat = "0";
		public string ScaleFormat {
			get { return mFormat; }
			set { mFormat = value; }
		}
		protected string mUnits = "";
		public string Units {
			get { return mUnits; }
			set { mUnits = value; }
		}
		public bool ShowUnits {
			get { return mUnitsEnabled; }
			set { mUnitsEnabled = value; }
		}
		protected bool mShowNumbers = true;
		public bool ShowNumbers {
			get { return mShowNumbers; }
			set { mShowNumbers = value; }
		}
		public bool Invert {
			get { return invert; }
			set { invert = value; }
		}
		private string mFirstNumberFormat = "";
		protected string FirstNumberFormat {
			get { return mFirstNumberFormat; }
			set { mFirstNumberFormat = value; }
		}

		private bool mFirstNumberUsingStandardFormat = true;
		protected bool FirstNumberUsingStandardFormat {
			get { return mFirstNumberUsingStandardFormat; }
			set { mFirstNumberUsingStandardFormat = value; }
		}

		public int TextOffset {
			get {
				return textOffset;
			}
			set {
				textOffset = value;
			}
		}
		public override void Draw(Graphics g) {
			// The size is measured first because every case centres the string by subtracting half
			// its width from half the window extent; a 400-pixel-wide window and a 100-pixel title
			// give x = 200 - 50 = 150, plus VisibleWindowLocation.X.
			SizeF textSize = g.MeasureString(mText, mTitleFont);
			if (mText != "") {
				switch (mOrientation) {
					case Orientation.North:
						lock (mTextPen)
							g.DrawString(mText, mTitleFont, mTextPen.Brush, (WindowSize.Width / 2) - (textSize.Width / 2f) + (float)VisibleWindowLocation.X, (float)textOffset);
						break;
					case Orientation.South:
						lock (mTextPen)
							g.DrawString(mText, mTitleFont, mTextPen.Brush, (WindowSize.Width / 2) - (textSize.Width / 2f) + (float)VisibleWindowLocation.X, ((float)WindowSize.Height - (float)textSize.Height) + (float)VisibleWindowLocation.Y + textOffset);
						break;
					case Orientation.West:
						// After a 270-degree rotation the text runs upward, textOffset pixels in
						// from the left; with window height 300 and title width 80 the shift is
						// -190, so the text spans y 190 up to 110 around the midpoint 150.
						g.RotateTransform(270);
						g.TranslateTransform(-1 * ((WindowSize.Height / 2) + (textSize.Width / 2f)), textOffset);
						lock (mTextPen)
							g.DrawString(mText, mTitleFont, mTextPen.Brush, 0f, 0f);
						// Undoing the translation and then the rotation, in reverse order,
						// restores the transform exactly, so base.Draw is not rotated.
						g.TranslateTransform((WindowSize.Height / 2) + (textSize.Width / 2f), -textOffset);
						g.RotateTransform(-270);
						break;
					case Orientation.East:
						// After a 90-degree rotation the text runs downward from y = height/2 -
						// width/2 near the right edge, and a larger textOffset moves it further
						// left.
						g.RotateTransform(90);
						g.TranslateTransform((WindowSize.Height / 2) - (textSize.Width / 2f), (textSize.Height) - (float)WindowSize.Width + textOffset);
						lock (mTextPen)
							g.DrawString(mText, mTitleFont, mTextPen.Brush, 0f, 0f);
						g.TranslateTransform(-(WindowSize.Height / 2) + (textSize.Width / 2f), -textSize.Height + (float)WindowSize.Width - textOffset);
						g.RotateTransform(-90);
						break;
				}
			}
			base.Draw(g);
		}
		protected void DrawInverted(Graphics g) {
			throw new NotImplementedException("DrawInvered is not implemented in LVGraphicAnchorAxis");
		}
		/// <summary>
		/// Clears the standard-format flag when a custom string is stored; ResetFirstNumberFormat
		/// only sets the flag back and leaves the stored string in place.
		/// </summary>
		public void SetFirstNumberFormat(string format) {
			mFirstNumberFormat = format;
			mFirstNumberUsingStandardFormat = false;
		}
		public void ResetFirstNumberFormat(string format) {
			mFirstNumberUsingStandardFormat = true;
		}
		/// <summary>
		/// The two-argument overload takes an extra flag for out-of-bound checking, and
		/// OutOfBoundEvent is there to report such points.
		/// </summary>
		public abstract float GetAxisDataFromImgData(int aImgData);
		public abstract int GetImgDataFromAxisData(float mAxisData);
		public abstract int GetImgDataFromAxisData(float mAxisData, bool aOutOfBoundCheck);
		public event EventHandler OutOfBoundPoint;
		protected void OutOfBoundEvent(int aPoint, int aBound, OutOfBoundOrientation aOrientation) {
			if (OutOfBoundPoint != null)
				OutOfBoundPoint(this, new OutOfBoundAxisEventArgs(aPoint, aBound, aOrientation));
		}
	}
}
