/*
 * Draws a chart cursor as a filled triangle or pentagon with a text label, and tests whether a
 * mouse point lies inside that shape. Its place is given as one value on a movable axis and one on
 * a locked axis. GetPoints turns these, with cursorSpan and cursorLength, into five screen
 * vertices. Draw and IsTargeted both call GetPoints on every use, so they always follow the
 * current properties and axis scaling. Both axes must be assigned before either method runs,
 * because GetPoints reads their Orientation and calls their conversion method directly.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;

namespace RaltaLia.Windows.Forms
{
    /// <summary>
    /// Effectue le dessin du curseur dans une graphique de type lin
    /// </summary>
    internal class LVGraphicLinTriangleCursor : LVGraphicTriangleCursor
	{
        /// <summary>
        /// Enum regroupant les designs possibles
        /// </summary>
        public enum form
        {
            Triangle,
            Pentagone
        }

        /// <summary>
        /// Created as a SolidBrush in the constructor, and TextColor casts it back to SolidBrush,
        /// so it must stay of that type.
        /// </summary>
        protected Brush textBrush;

        /// <summary>
        /// Chooses which vertex set Draw fills and IsTargeted tests; the triangle uses only p0, p1
        /// and p2.
        /// </summary>
        protected form design = form.Pentagone;
        protected LVGraphicLinAxis moveabledAxis;
        protected LVGraphicLinAxis lockedAxis;
        /// <summary>
        /// Both positions are in axis data units, not pixels; GetPoints converts them through the
        /// axes.
        /// </summary>
        protected float moveabledPos;
        protected float lockedPos;
        /// <summary>
        /// When true, the body of the shape extends from the tip toward the other side along the
        /// locked axis.
        /// </summary>
        protected bool inverted;
        /// <summary>
        /// Added in pixels to the label's X coordinate only.
        /// </summary>
        protected int textOffset;
        protected string text = "";
        /// <summary>
        /// True means span and length are in axis data units and pass through the axis conversion;
        /// false means they are pixel offsets around the converted tip.
        /// </summary>
        protected bool axisRef=true;

        public LVGraphicLinTriangleCursor(float aLength, float aSpan)
		{
            cursorLength = aLength;
            cursorSpan = aSpan;
            inverted = false;
            textBrush = new SolidBrush(Color.Black);
        }

        /// <summary>
        /// Releases the GDI brush created in the constructor.
        /// </summary>
        ~LVGraphicLinTriangleCursor()
        {
            textBrush.Dispose();
        }

        /// <summary>
        /// Axe a utiliser pour positionner le triangle sur l'écran(par ex YAxis)
        /// </summary>
        public LVGraphicLinAxis MoveabledAxis
        {
            get { return moveabledAxis; }
            set { moveabledAxis = value; }
        }

        /// <summary>
        /// Axe fixe
        /// </summary>
        public LVGraphicLinAxis LockedAxis
        {
            get { return lockedAxis; }
            set { lockedAxis = value; }
        }

        /// <summary>
        /// Position du triangle sur l'axe a utiliser
        /// </summary>
        public float MoveabledPos
        {
            get { return moveabledPos; }
            set { moveabledPos=value; }
        }

        /// <summary>
        /// Position du triangle sur l'axe fixe
        /// </summary>
        public float LockedPos
        {
            get { return lockedPos; }
            set { lockedPos=value; }
        }

        /// <summary>
        /// Propriété pour modifier la hauteur du triangle.
        /// </summary>
        public float Span
        {
            // cursorSpan holds the half-height measured from the centre, so setting Span to 10
            // stores 5, and GetPoints places the base corners at pos - 5 and pos + 5.
            get { return cursorSpan * 2f; }
            set { cursorSpan = value / 2f; }
        }
        public bool Inverted
        { 
            set { inverted=value; }
        }
        public string Text
        {
            set { text = value; }
        }
        public int TextOffset
        {
            set { textOffset=value; }
        }
        public Color TextColor
        {
            set
            {
                // The same lock is taken in Draw around DrawString, so a colour change cannot
                // interleave with a label being drawn.
                lock (textBrush)
                {
                    ((SolidBrush)textBrush).Color = value;
                }
            }
        }
        public bool AxisRef
        {
            set { axisRef = value; }
        }

        public form Design
        {
            set { design = value; }
        }

        /// <summary>
        /// Invoquée chaque fois que la souris bouge.
        /// On détermine les coordonnées graphiques des sommets du triangle.
        /// Si la souris est à l'intérieur, c'est qu'il a été sélectionné.
        /// </summary>
        /// <param name="x">Position X de la souris</param>
        /// <param name="y">Position Y de la souris</param>
        public bool IsTargeted(int x, int y)
        {
            // Starts true and is ANDed with each edge test, so the point counts as inside only if
            // every SameSide call returns true.
            bool Test = true;
            Point p = new Point(x, y);
            Point p0 = new Point(0, 0);
            Point p1 = new Point(0, 0);
            Point p2 = new Point(0, 0);
            Point p3 = new Point(0, 0);
            Point p4 = new Point(0, 0);

            GetPoints(ref p0, ref p1, ref p2, ref p3, ref p4);
            if (design == form.Pentagone)
            {
                // Each call pairs one pentagon edge (p0-p3, p3-p1, p1-p2, p2-p4, p4-p0) with a
                // vertex off that edge, in the same order Draw uses to outline the shape.
                Test &= SameSide(p, p2, p0, p3);
                Test &= SameSide(p, p4, p3, p1);
                Test &= SameSide(p, p0, p1, p2);
                Test &= SameSide(p, p3, p2, p4);
                Test &= SameSide(p, p1, p4, p0);
            }
            else
            {
                // Checks each triangle edge (p1-p2, p0-p2, p0-p1) against the vertex opposite it.
                Test &= SameSide(p, p0, p1, p2);
                Test &= SameSide(p, p1, p0, p2);
                Test &= SameSide(p, p2, p0, p1);
            }

           return Test;


        }

        public override void Draw(Graphics g)
        {
            Point p0 = new Point(0,0);
            Point p1 = new Point(0,0);
            Point p2 = new Point(0,0);
            Point p3 = new Point(0,0);
            Point p4 = new Point(0, 0);

            GetPoints(ref p0, ref p1, ref p2, ref p3, ref p4);

            if (design == form.Pentagone)
            {
                lock (mPen)
                {
                    // The order tip, near shoulder, near base corner, far base corner, far
                    // shoulder traces the outline without edges crossing.
                    g.FillPolygon(mPen.Brush, new Point[] { p0, p3, p1, p2, p4 });
                }
            }
            else
	        {
                lock (mPen)
                {
                    g.FillPolygon(mPen.Brush, new Point[] {p0, p1, p2});
                }
            }
            Font f=new Font(FontFamily.GenericSansSerif,8);
            // The tip p0 is left out, so the label centres on the wide part of the shape. For
            // example, with p1=(10,100), p2=(10,120), p3=(3,100), p4=(3,120), integer division
            // gives X = 26/4 = 6, so 6 - 6 = 0, and Y = 440/4 - 6 = 104.
            int textX = (p1.X +p2.X+p3.X+p4.X)/4-6;
            int textY = (p1.Y +p2.Y+p3.Y+p4.Y)/4-6;

            lock (textBrush)
            {
                g.DrawString(text, f, textBrush, textX + textOffset, textY);
            }
            base.Draw(g);
        }

        /// <summary>
        /// Fills the five vertices: p0 is the tip at (moveabledPos, lockedPos); p3 and p4 are
        /// shoulders at 0.3 of the length; p1 and p2 are base corners at the full length. p1 and p3
        /// sit at the low side of the span and p2 and p4 at the high side. The callers' initial
        /// values are all overwritten.
        /// </summary>
        private void GetPoints(ref Point p0, ref Point p1, ref Point p2, ref Point p3, ref Point p4)
        {
            if (axisRef)
            {
                // An East or West movable axis supplies the Y coordinates and the locked axis the
                // X coordinates; any other orientation swaps the two.
                if (moveabledAxis.Orientation == Orientation.East || moveabledAxis.Orientation == Orientation.West)
                {
                    p0.Y = moveabledAxis.GetImgDataFromAxisData((float)moveabledPos);
                    p3.Y = moveabledAxis.GetImgDataFromAxisData((float)(moveabledPos - cursorSpan));
                    p1.Y = moveabledAxis.GetImgDataFromAxisData((float)(moveabledPos - cursorSpan));
                    p2.Y = moveabledAxis.GetImgDataFromAxisData((float)(moveabledPos + cursorSpan));
                    p4.Y = moveabledAxis.GetImgDataFromAxisData((float)(moveabledPos + cursorSpan));

                    p0.X = lockedAxis.GetImgDataFromAxisData(lockedPos);
                    if (inverted)
                    {
                        // Example in data units: lockedPos 0 and cursorLength 10, inverted, put
                        // the shoulders at -3 and the base at -10; not inverted, they go to +3 and
                        // +10.
                        p3.X = lockedAxis.GetImgDataFromAxisData(lockedPos - 0.3f*cursorLength);
                        p1.X = lockedAxis.GetImgDataFromAxisData(lockedPos - cursorLength);
                        p2.X = lockedAxis.GetImgDataFromAxisData(lockedPos - cursorLength);
                        p4.X = lockedAxis.GetImgDataFromAxisData(lockedPos - 0.3f*cursorLength);
                    }
                    else
                    {
                        p3.X = lockedAxis.GetImgDataFromAxisData(lockedPos + 0.3f*cursorLength);
                        p1.X = lockedAxis.GetImgDataFromAxisData(lockedPos + cursorLength);
                        p2.X = lockedAxis.GetImgDataFromAxisData(lockedPos + cursorLength);
                        p4.X = lockedAxis.GetImgDataFromAxisData(lockedPos + 0.3f*cursorLength);
                    }
                }
                else
                {
                    p0.X = moveabledAxis.GetImgDataFromAxisData(moveabledPos);
                    p3.X = moveabledAxis.GetImgDataFromAxisData(moveabledPos - cursorSpan);
                    p1.X = moveabledAxis.GetImgDataFromAxisData(moveabledPos - cursorSpan);
                    p2.X = moveabledAxis.GetImgDataFromAxisData(moveabledPos + cursorSpan);
                    p4.X = moveabledAxis.GetImgDataFromAxisData(moveabledPos + cursorSpan);

                    p0.Y = lockedAxis.GetImgDataFromAxisData(lockedPos);
                    if (inverted)
                    {
                        p3.Y = lockedAxis.GetImgDataFromAxisData(lockedPos - 0.3f*cursorLength);
                        p1.Y = lockedAxis.GetImgDataFromAxisData(lockedPos - cursorLength);
                        p2.Y = lockedAxis.GetImgDataFromAxisData(lockedPos - cursorLength);
                        p4.Y = lockedAxis.GetImgDataFromAxisData(lockedPos - 0.3f*cursorLength);

                    }
                    else
                    {
                        p3.Y = lockedAxis.GetImgDataFromAxisData(lockedPos + 0.3f*cursorLength);
                        p1.Y = lockedAxis.GetImgDataFromAxisData(lockedPos + cursorLength);
                        p2.Y = lockedAxis.GetImgDataFromAxisData(lockedPos + cursorLength);
                        p4.Y = lockedAxis.GetImgDataFromAxisData(lockedPos + 0.3f*cursorLength);
                    }
                }
            }
            else
            {
                if (moveabledAxis.Orientation == Orientation.East || moveabledAxis.Orientation == Orientation.West)
                {
                    p0.Y =moveabledAxis.GetImgDataFromAxisData((float)moveabledPos);
                    // Pixel mode converts only the tip and then offsets it. The int cast drops the
                    // fraction, so with p0.Y = 200 and cursorSpan 4.5, p3.Y becomes 195 and p2.Y
                    // becomes 204.
                    p3.Y = (int)(p0.Y - cursorSpan);
                    p1.Y = (int)(p0.Y - cursorSpan);
                    p2.Y = (int)(p0.Y + cursorSpan);
                    p4.Y = (int)(p0.Y + cursorSpan);

                    p0.X = lockedAxis.GetImgDataFromAxisData(lockedPos);
                    if (inverted)
                    {
                        p3.X = (int)(p0.X - 0.3f*cursorLength);
                        p1.X = (int)(p0.X - cursorLength);
                        p2.X = (int)(p0.X - cursorLength);
                        p4.X = (int)(p0.X - 0.3f*cursorLength);
                    }
                    else
                    {
                        p3.X = (int)(p0.X + 0.3f*cursorLength);
                        p1.X = (int)(p0.X + cursorLength);
                        p2.X = (int)(p0.X + cursorLength);
                        p4.X = (int)(p0.X + 0.3f*cursorLength);
                    }
                }
                else
                {
                    p0.X = moveabledAxis.GetImgDataFromAxisData(moveabledPos);
                    p3.X = (int)(p0.X - cursorSpan);
                    p1.X = (int)(p0.X - cursorSpan);
                    p2.X = (int)(p0.X + cursorSpan);
                    p4.X = (int)(p0.X + cursorSpan);

                    // In this pixel branch the signs are reversed compared with the others: when
                    // not inverted, the body moves toward smaller Y, which is upward on a GDI
                    // surface.
                    p0.Y = lockedAxis.GetImgDataFromAxisData(lockedPos);
                    if (inverted)
                    {
                        p3.Y = (int)(p0.Y + 0.3f*cursorLength);
                        p1.Y = (int)(p0.Y + cursorLength);
                        p2.Y = (int)(p0.Y + cursorLength);
                        p4.Y = (int)(p0.Y + 0.3f*cursorLength);
                    }
                    else
                    {
                        p3.Y = (int)(p0.Y - 0.3f*cursorLength);
                        p1.Y = (int)(p0.Y - cursorLength);
                        p2.Y = (int)(p0.Y - cursorLength);
                        p4.Y = (int)(p0.Y - 0.3f*cursorLength);
                    }
                }
            }
        }
	}
}
