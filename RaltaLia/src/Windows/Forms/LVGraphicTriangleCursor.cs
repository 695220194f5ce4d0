/////////////////////////////////////////////////////////////////////////////////

using RaltaLia.Localization;

///////////////////////////////////////////////////////////////////////////////


namespace RaltaLia.Windows.Forms
{
    ////////////////////////////////////////////////////////////////////////////
    //CLASS   LVGraphicTriangleCursor()
    ////////////////////////////////////////////////////////////////////////////
    //
    //Description
    //
    //This class defines a triangular cursor which can be displayed
    //on a GraphicWindow. The length of the triangular cursor is held
    //in cursorLength.
    //
    //Inheritance : LVGraphicDrawable
    //
    ////////////////////////////////////////////////////////////////////////////

	internal class LVGraphicTriangleCursor:LVGraphicDrawable
    {
		protected float cursorLength;
        protected float cursorSpan;
		protected bool canBeSelected = true;
		/// <summary>
		/// Create the triangular cursor.
		/// </summary>
		public LVGraphicTriangleCursor()
        {
		}
		
		/// <summary>
		/// Length of the triangular cursor.
		/// </summary>
		public float Length
        {
			get
			{
				return cursorLength;
			}
			set
			{
				cursorLength = value;
			}
		}
        /// <summary>
        /// Shows if the cursor can be selected with the mouse.
        /// </summary>

		public bool CanBeSelected
        {
			get
			{
				return canBeSelected;
			}
			set
			{
				canBeSelected = value;
			}
		}
        //METHODS

        protected bool SameSide(System.Drawing.Point pt1, System.Drawing.Point pt2, System.Drawing.Point  a, System.Drawing.Point b)
        {
            System.Drawing.Point AB = new System.Drawing.Point(b.X-a.X,b.Y-a.Y),
                                 AM = new System.Drawing.Point(pt1.X-a.X,pt1.Y-a.Y),
                                 AC = new System.Drawing.Point(pt2.X-a.X,pt2.Y-a.Y);
            int crossproduct1 = (AB.X * AM.Y) - (AB.Y * AM.X);
            int crossproduct2 = (AB.X * AC.Y) - (AB.Y * AC.X);

            if (crossproduct1 * crossproduct2 < 0)
                return false;
            else return true;
        }

	}
}
