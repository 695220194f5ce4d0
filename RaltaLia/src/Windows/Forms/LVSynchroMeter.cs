/*
 * Draws a round dial whose indicator angle is mapped linearly from Value, with tick marks, degree
 * labels every 15°, two text labels and two arrowed arcs. Geometry is cached in fields. OnResize
 * sets Radius from the client size, which fixes middleRadius, then CalculMiddle recentres
 * knobMiddle. Both paths end in UpdateTick, which rebuilds tickPoints from the centre, radius and
 * angle range and repaints. OnPaint only reads these fields, so a setter that changes them has to
 * rerun UpdateTick or CalculMiddle. Pens and brushes are locked while OnPaint draws with them and
 * while the colour setters change them.
 */
namespace RaltaLia.Windows.Forms{
 using System;
 using System.Drawing;
 using System.ComponentModel;
 using System.Windows.Forms;
 using System.Drawing.Drawing2D;

 internal class LVSynchroMeter : System.Windows.Forms.UserControl{
  private System.ComponentModel.Container components = null;

  private float minValue;
  private float minAngle = -180;
  private float maxAngle = 180;
  private float maxValue = 360f;
  private bool tickMarkVisible = true;
  private float tickMarkDegre = 15f;
  private float radius = 150;
  private string slowText = "Slow";
  private string fastText = "Fast";
  private string genText = "Gen.";
  private string netText = "Net.";
  private Font textFont = new Font("Arial", 12);
  private Font angleFont = new Font("Arial", 8);

  /// <summary>
  /// These are set only in OnResize, so they stay zero until the first resize.
  /// </summary>
  private float frameWidth;
  private float frameHeight;
  private float circleD = 8f;

  private Pen blackPen;
  private Pen arrowPen;
  private SolidBrush middleBrush;
  private SolidBrush indicatorBrush;
  private Pen indicatorPen;

  private Point knobMiddle;
  private float currentPos;
  private float middleRadius;
  private float indicatorLength;
  private float graduationLenght;
  private float graduationDistance;
  private Point[] tickPoints;

  public LVSynchroMeter(){
   float x = 0;

   InitializeComponent();

   SetStyle(ControlStyles.ResizeRedraw, true);
   SetStyle(ControlStyles.UserPaint, true);
   SetStyle(ControlStyles.DoubleBuffer, true);
   SetStyle(ControlStyles.AllPaintingInWmPaint, true);

   this.blackPen = new Pen(Color.Black, 1F);
   this.graduationLenght = 6f;
   this.graduationDistance = 0;
   this.middleBrush = new SolidBrush(Color.FromArgb(230, 230, 230));

   // With the default radius of 150 and a 6-pixel tick ring, middleRadius is 144.
   this.middleRadius = this.radius - this.graduationLenght - this.graduationDistance;

   this.arrowPen = new Pen(Color.Black, 3);

   this.indicatorPen = new Pen(Color.Black, 3);
   this.indicatorBrush = new SolidBrush(Color.Black);

   this.indicatorLength = this.middleRadius/2;

   // x is still 0 here, so the centre starts at half the client height. CalculMiddle replaces it
   // on a resize or a font change.
   x = (ClientSize.Height - x)/2f;

   this.knobMiddle = new Point(ClientSize.Width/2, (int)x);
   // The indicator starts at the lowest angle, which reads back as a Value of MinValue.
   this.currentPos = this.minAngle;

   UpdateTick();
  }

  ~LVSynchroMeter(){
   this.blackPen.Dispose();
   this.middleBrush.Dispose();
   this.indicatorPen.Dispose();
   this.indicatorBrush.Dispose();
  }

  public Color MiddleColor{
   set{
    // Locks the same brush that OnPaint locks, so a colour change and a paint using this brush
    // don't overlap.
    lock(middleBrush){
     middleBrush.Color = value;
    }
    this.Refresh();
   }
  }

  public Color IndicatorColor{
   set{

    lock(indicatorPen){
     this.indicatorPen.Color = value;
    }
    lock(indicatorBrush){
     this.indicatorBrush.Color = value;
    }

    this.Refresh();
   }
  }

  #region Public properties
  public float MinAngle
  {
   get {return minAngle;}
   // Only currentPos is pulled up into range. A current position above a lowered MaxAngle is
   // handled by that property's setter.
   set {minAngle = value;
        if(currentPos < minAngle){currentPos = minAngle;}
        UpdateTick();}
  }

  public float MaxAngle
  {
   get {return maxAngle;}
   set {maxAngle = value;
        if(currentPos > maxAngle){currentPos = maxAngle;}
        UpdateTick();}
  }

  /// <summary>
  /// Changing MinValue or MaxValue neither moves the indicator nor repaints. It only changes how
  /// Value maps to and from the current angle.
  /// </summary>
  public float MinValue
  {
   get{return minValue;}
   set{minValue = value;}
  }

  public float MaxValue
  {
   get{return maxValue;}
   set{maxValue = value;}
  }

  /// <summary>
  /// Linear map between value and angle. With the defaults (values 0..360, angles -180..180), a
  /// Value of 90 gives angle -90, and the getter turns -90 back into 90. Values at or beyond either
  /// end clamp to that end's angle.
  /// </summary>
  public float Value
  {
   get{return (currentPos - minAngle)*(maxValue - minValue)/(maxAngle-minAngle) + minValue;}
   set{if(value <= minValue){CurrentPos = minAngle;}
    else if(value >= maxValue){CurrentPos = maxAngle;}
    else{
     CurrentPos = (value - minValue)*(maxAngle-minAngle)/(maxValue-minValue)+minAngle;
    }

    LVThreadSafe.Refresh(this);}
  }

  public bool TickMarkVisible
  {
   get{return tickMarkVisible;}
   set{tickMarkVisible = value; UpdateTick();}
  }

  public float TickMarkDegre
  {
   get{return tickMarkDegre;}
   set{tickMarkDegre = value; UpdateTick();}
  }

  /// <summary>
  /// Keeps middleRadius six pixels inside radius and rebuilds the ticks, but leaves knobMiddle
  /// where it is. OnResize calls CalculMiddle afterwards.
  /// </summary>
  public float Radius
  {
   get{return radius;}
   set{radius = value; this.middleRadius = radius - graduationLenght - graduationDistance;
       this.indicatorLength = middleRadius/2; UpdateTick();}
  }

  public System.Drawing.Font TextFont
  {
   get{return textFont;}
   set{textFont = value; this.CalculMiddle();}
  }

  public string MinText
  {
   get{return this.slowText;}
   set{this.slowText = value; this.Refresh();}
  }

  public string MaxText
  {
   get{return this.fastText;}
   set{this.fastText = value; this.Refresh();}
  }
  #endregion

  protected override void Dispose( bool disposing ){
   if(disposing && components != null){
    components.Dispose();
   }
   base.Dispose(disposing);
  }

  /// <summary>
  /// A span wider than 360° is capped to one turn. With the defaults, 360/15 gives 24 steps and 25
  /// ticks, so 50 points, and the ticks at -180° and 180° coincide. A partial last step is dropped
  /// by the int cast.
  /// </summary>
  private void UpdateTick(){
   int nbTick;
   if(maxAngle-minAngle > 360){
    nbTick = (int)(360/tickMarkDegre);
   }
   else{
    nbTick = (int)((maxAngle-minAngle)/tickMarkDegre);
   }

   // Each tick stores its outer point (at radius) followed by its inner point (at middleRadius).
   // OnPaint relies on this pairing by stepping through the array by two.
   tickPoints = new Point[(nbTick+1)*2];

   for(int x = 0;x < nbTick+1;x++){
    // The constant converts degrees to radians. Adding π/2 puts angle 0 straight below the centre,
    // since screen y grows downward, and ±180 straight above it.
    this.tickPoints[x*2] = new Point((int)(this.knobMiddle.X + (middleRadius+graduationLenght+
                                      graduationDistance)*Math.Cos(0.017453292519943295*
                                      (x*tickMarkDegre+minAngle)+Math.PI/2)),
                                     (int)(this.knobMiddle.Y + (middleRadius+graduationLenght+
                                      graduationDistance)*Math.Sin(0.017453292519943295*
                                      (x*tickMarkDegre+minAngle)+Math.PI/2)));
    this.tickPoints[x*2+1] = new Point((int)(this.knobMiddle.X + (middleRadius+graduationDistance)*
                                     Math.Cos(0.017453292519943295*(x*tickMarkDegre+minAngle)+Math.PI/2)),
                                     (int)(this.knobMiddle.Y + (middleRadius+graduationDistance)*
                                     Math.Sin(0.017453292519943295*(x*tickMarkDegre+minAngle)+Math.PI/2)));
   }

   LVThreadSafe.Refresh(this);
  }

  /// <summary>
  /// Clamps into [minAngle, maxAngle] only when the value changes.
  /// </summary>
  private float CurrentPos
  {
   get {return currentPos;}
   set {
    if(currentPos != value){
     currentPos = value;
     if(currentPos > maxAngle){currentPos = maxAngle;}
     if(currentPos < minAngle){currentPos = minAngle;}
    }
   }
  }

  /// <summary>
  /// The centre works out to half the client height: for a height of 300 and a middleRadius of 109,
  /// (300-109)/2 + 54.5 = 150.
  /// </summary>
  private void CalculMiddle(){
   float x = 0;
   x += middleRadius;
   x = (ClientSize.Height - x)/2f + middleRadius/2;
   this.knobMiddle = new Point(ClientSize.Width/2, (int)x);

   UpdateTick();
  }

  private void InitializeComponent()
  {
   //
   // SynchroMeter
   //
   this.Name = "LVSynchroMeter";
   this.Size = new System.Drawing.Size(112, 152);
   this.Resize += new System.EventHandler(this.OnResize);
   this.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaint);
  }

  /// <summary>
  /// The radius is the smaller of the height and the width less 80, halved, minus 35. A 400x300
  /// client gives 300/2-35 = 115 and a 280-pixel square frame. Radius has to be set before
  /// CalculMiddle, which reads middleRadius.
  /// </summary>
  private void OnResize(object sender, EventArgs e){
   if(ClientSize.Height < ClientSize.Width-80){
    this.Radius = ClientSize.Height/2f-35;
   }
   else{
    this.Radius = (ClientSize.Width-80)/2f-35;
   }

   this.frameHeight = this.radius*2 + 50;
   this.frameWidth = this.radius*2+50;
   this.CalculMiddle();
  }

  private void OnPaint( object sender, PaintEventArgs e ){
   // Any exception while drawing is swallowed, and the pieces not yet drawn in this paint are
   // skipped.
   try{
    lock(blackPen){
     e.Graphics.DrawRectangle(blackPen, this.knobMiddle.X-(int)frameWidth/2, this.knobMiddle.Y-(int)frameHeight/2,
                              (int)frameWidth, (int)frameHeight);
    }

    lock(middleBrush){
     e.Graphics.FillEllipse(middleBrush, (float) this.knobMiddle.X - (int) middleRadius, (float) this.knobMiddle.Y - (int) middleRadius,
                            middleRadius * 2, middleRadius * 2);
    }

    lock(blackPen){
     e.Graphics.DrawEllipse(blackPen, (float) this.knobMiddle.X - (int) middleRadius, (float) this.knobMiddle.Y - (int) middleRadius,
                            middleRadius * 2, middleRadius * 2);
    }

    lock(blackPen){
     SizeF size = e.Graphics.MeasureString(this.slowText, this.textFont);
     // The two texts sit above the centre by half of middleRadius, each centred on a point a
     // quarter of middleRadius to the left or right.
     Point position = new Point(this.knobMiddle.X-(int)(middleRadius/4), this.knobMiddle.Y-(int)(middleRadius/2));
     e.Graphics.DrawString(this.slowText, this.textFont, this.blackPen.Brush,
      position.X-size.Width/2,
      position.Y);

     size = e.Graphics.MeasureString(this.fastText, this.textFont);
     position = new Point(this.knobMiddle.X+(int)(middleRadius/4), this.knobMiddle.Y-(int)(middleRadius/2));
     e.Graphics.DrawString(this.fastText, this.textFont, this.blackPen.Brush,
      position.X-size.Width/2,
      position.Y);

     // Labels run from -180 to 165 in steps of 15°. Each shows the absolute value, so -90 and 90
     // both read 90. Their angle subtracts π/2, which puts 0 at the top and 180 at the bottom, and
     // each label is raised 5 pixels.
     for(int i = -180;i < 180;i+=15){
      string text = Math.Abs(i).ToString();
      size = e.Graphics.MeasureString(text + "°", this.angleFont);
      int x = (int)(this.knobMiddle.X + (middleRadius+20)*Math.Cos(0.017453292519943295*i - Math.PI/2));
      int y = (int)(this.knobMiddle.Y - 5 + (middleRadius+20)*Math.Sin(0.017453292519943295*i - Math.PI/2));
      position = new Point(x, y);
      e.Graphics.DrawString(text + "°", angleFont, this.blackPen.Brush,
       position.X-size.Width/2,
       position.Y);
     }
    }

    lock(arrowPen){
     // Both arcs lie on a circle of three quarters of middleRadius, measured clockwise in screen
     // degrees: 210–240° here and 300–330° below. The added 2π leaves cos and sin unchanged. This
     // arrowhead's tip is at 330°, with barbs at 320° at 0.8 and 0.7 of middleRadius.
     e.Graphics.DrawArc(arrowPen, (int)(this.knobMiddle.X - middleRadius*3/4), (int)(knobMiddle.Y - middleRadius*3/4),
                        middleRadius*1.5f, middleRadius*1.5f, 210, 30);

     int arrowPointX = (int)(knobMiddle.X + (middleRadius*3/4)*Math.Cos(-30*0.017453292519943295 + 2*Math.PI));
     int arrowPointY = (int)(knobMiddle.Y + (middleRadius*3/4)*Math.Sin(-30*0.017453292519943295 + 2*Math.PI));
     int arrowPoint2X = (int)(knobMiddle.X + (middleRadius*.8f)*Math.Cos(-40*0.017453292519943295 + 2*Math.PI));
     int arrowPoint2Y = (int)(knobMiddle.Y + (middleRadius*0.8f)*Math.Sin(-40*0.017453292519943295 + 2*Math.PI));
     int arrowPoint3X = (int)(knobMiddle.X + (middleRadius*0.7f)*Math.Cos(-40*0.017453292519943295 + 2*Math.PI));
     int arrowPoint3Y = (int)(knobMiddle.Y + (middleRadius*0.7f)*Math.Sin(-40*0.017453292519943295 + 2*Math.PI));

     e.Graphics.DrawLine(arrowPen, new Point(arrowPointX, arrowPointY), new Point(arrowPoint2X, arrowPoint2Y));
     e.Graphics.DrawLine(arrowPen, new Point(arrowPointX, arrowPointY), new Point(arrowPoint3X, arrowPoint3Y));

     e.Graphics.DrawArc(arrowPen, (int)(this.knobMiddle.X - middleRadius*3/4), (int)(knobMiddle.Y - middleRadius*3/4),
                        middleRadius*1.5f, middleRadius*1.5f, 300, 30);
     // Subtracting the offset mirrors the angle through the centre, which puts this tip at 210°
     // and its barbs at 220°.
     arrowPointX = (int)(knobMiddle.X - (middleRadius*3/4)*Math.Cos(30*0.017453292519943295 + 2*Math.PI));
     arrowPointY = (int)(knobMiddle.Y - (middleRadius*3/4)*Math.Sin(30*0.017453292519943295 + 2*Math.PI));
     arrowPoint2X = (int)(knobMiddle.X - (middleRadius*.8f)*Math.Cos(40*0.017453292519943295 + 2*Math.PI));
     arrowPoint2Y = (int)(knobMiddle.Y - (middleRadius*0.8f)*Math.Sin(40*0.017453292519943295 + 2*Math.PI));
     arrowPoint3X = (int)(knobMiddle.X - (middleRadius*0.7f)*Math.Cos(40*0.017453292519943295 + 2*Math.PI));
     arrowPoint3Y = (int)(knobMiddle.Y - (middleRadius*0.7f)*Math.Sin(40*0.017453292519943295 + 2*Math.PI));

     e.Graphics.DrawLine(arrowPen, new Point(arrowPointX, arrowPointY), new Point(arrowPoint2X, arrowPoint2Y));
     e.Graphics.DrawLine(arrowPen, new Point(arrowPointX, arrowPointY), new Point(arrowPoint3X, arrowPoint3Y));
    }

    // The indicator runs from the centre to 95% of middleRadius at currentPos, using the same +π/2
    // offset as the ticks.
    int indicatorX = knobMiddle.X + (int)(middleRadius*0.95*Math.Cos(0.017453292519943295 * currentPos + Math.PI/2));
    int indicatorY = knobMiddle.Y + (int)(middleRadius*0.95*Math.Sin(0.017453292519943295 * currentPos + Math.PI/2));
    int indicatorX2 = knobMiddle.X;
    int indicatorY2 = knobMiddle.Y;

    lock(indicatorPen){
     e.Graphics.DrawLine(indicatorPen, new Point(indicatorX, indicatorY), new Point(indicatorX2, indicatorY2));
    }

    lock(indicatorBrush){
     // The hub is a disc of radius middleRadius/15, drawn over the inner end of the indicator
     // line.
     e.Graphics.FillEllipse(indicatorBrush, (float) knobMiddle.X - middleRadius/15, (float) knobMiddle.Y - middleRadius/15,
                           middleRadius/15*2, middleRadius/15*2);
    }

    // Ticks are drawn last, so they sit on top of the disc edge.
    if(tickMarkVisible){
     for(int i = 0;i < tickPoints.Length;i+=2){
      lock(blackPen){
       e.Graphics.DrawLine(blackPen, tickPoints[i], tickPoints[i+1]);
      }
     }
    }
   }
   catch{}
  }
 }
}
