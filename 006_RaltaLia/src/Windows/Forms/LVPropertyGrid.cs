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
  /// Unlike SetSplitterTo, this method has no catch. Mono names the grid view and its splitter
  /// otherwise; under Mono those are read.
  /// </summary>
  public int GetSplitterPos(){
   FieldInfo gridView = typeof(System.Windows.Forms.PropertyGrid).GetField("gridView", BindingFlags.Instance | BindingFlags.NonPublic);
   if (gridView == null){
    object view = typeof(System.Windows.Forms.PropertyGrid).GetField("property_grid_view", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(this);
    return (int)view.GetType().GetProperty("SplitterLocation", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(view, null);
   }
   object grid = gridView.GetValue(this);

   return (int)grid.GetType().GetProperty("InternalLabelWidth", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(grid, null);
  }
 }
}
