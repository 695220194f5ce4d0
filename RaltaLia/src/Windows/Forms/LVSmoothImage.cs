namespace RaltaLia.Windows.Forms{
 using System.Drawing;
 using System.Drawing.Drawing2D;
 using System.Windows.Forms;

 // A new PictureBox class with an override to
 // smooth the thumbnail on the picture box
 class LVSmoothImage : PictureBox{
  /// <summary>
  /// The quality settings must be set before base.OnPaint, because the base class draws the image
  /// with this Graphics object.
  /// </summary>
  protected override void OnPaint(PaintEventArgs pe) {
   pe.Graphics.CompositingQuality = CompositingQuality.HighQuality;
   pe.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
   pe.Graphics.SmoothingMode=SmoothingMode.HighQuality;
   base.OnPaint (pe);
  }
 }
}
