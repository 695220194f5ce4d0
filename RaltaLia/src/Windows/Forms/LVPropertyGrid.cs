namespace RaltaLia.Windows.Forms{
 using System.Reflection;
 using System.Windows.Forms;

 internal class LVPropertyGrid : PropertyGrid{
  /// <summary>
  /// Reaches PropertyGrid's non-public grid view by reflection. Any failure, such as a missing
  /// member, is swallowed, and the splitter stays where it was. Mono names the grid view
  /// otherwise and keeps its splitter as a share of the view's width; under Mono that is set.
  /// </summary>
  public void SetSplitterTo(int value)
  {
   try{
    FieldInfo gridView = typeof(System.Windows.Forms.PropertyGrid).GetField("gridView", BindingFlags.Instance | BindingFlags.NonPublic);
    if (gridView == null){
     Control view = (Control)typeof(System.Windows.Forms.PropertyGrid).GetField("property_grid_view", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(this);
     view.GetType().GetProperty("SplitterPercent", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(view, (double)value / view.Width, null);
     return;
    }
    object grid = gridView.GetValue(this);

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
