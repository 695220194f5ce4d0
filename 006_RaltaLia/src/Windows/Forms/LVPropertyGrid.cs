namespace RaltaLia.Windows.Forms{
 using System.Reflection;
 using System.Windows.Forms;

 internal class LVPropertyGrid : PropertyGrid{
  /// <summary>
  /// Reaches PropertyGrid's non-public grid view by reflection. Any failure, such as a missing
  /// member, is swallowed, and the splitter stays where it was.
  /// </summary>
  public void SetSplitterTo(int value)
  {
   try{
    object grid = typeof(System.Windows.Forms.PropertyGrid).GetField("gridView", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(this);

    grid.GetType().GetMethod("MoveSplitterTo", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid, new object[]{value});
   }
   catch{}
  }

  /// <summary>
  /// Unlike SetSplitterTo, this method has no catch. A missing member here throws.
  /// </summary>
  public int GetSplitterPos(){
   object grid = typeof(System.Windows.Forms.PropertyGrid).GetField("gridView", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(this);

   return (int)grid.GetType().GetProperty("InternalLabelWidth", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(grid, null);
  }
 }
}
