/*
 * Keeps an ordered list of LVFunction entries and a selected index into it, so callers can find an
 * entry by list position or by its FunctionID, add, replace and remove entries, and read their
 * names and labels as parallel arrays. The selection is stored only as an index, so
 * CurrentFunctionID, CurrentFunction and GetCurrentFunction each resolve it against the list at
 * the time of the call. Subclasses supply the calculation, required inputs, cloning and label
 * translation through the virtual members, whose base versions return zero, an empty list or the
 * same instance.
 */
namespace RaltaLia.Windows.Forms{
 using System;
 using System.Collections;
 using System.Drawing.Drawing2D;
 using System.Windows.Forms;
 using System.Runtime;


 public abstract class LVMeterFunction{
  /// <summary>
  /// -1 means nothing is selected. Nothing keeps the index in range, so every reader checks bounds
  /// and yields null, "" or -1.
  /// </summary>
  protected int currentFunctionIndex = -1;
  private ArrayList functions = new ArrayList();

  #region Public properties
  public string[] Functions{
   get {
    string[] functions = new string[this.functions.Count];
    for(int i = 0;i < functions.Length;i++){
     functions[i] = ((LVFunction)this.functions[i]).Name;
    }
    return functions;
   }
  }

  public string[] Labels
  {
   get {
    string[] labels = new string[functions.Count];

    for(int i = 0;i < labels.Length;i++){
     labels[i] = ((LVFunction)this.functions[i]).Label;
    }

    return labels;
   }
   // An array shorter than the list is ignored entirely. Entries past the list's count are never
   // read.
   set {
    if(value.Length < functions.Count){
     return;
    }
    for(int i = 0;i < functions.Count;i++){
     ((LVFunction)functions[i]).Label = value[i];
    }
   }
  }

  /// <summary>
  /// Returns the first entry with that ID, or null if none matches.
  /// </summary>
  public LVFunction GetFunctionFromID(int functionID)
  {
   for(int i = 0;i < functions.Count;i++){
    if(((LVFunction)functions[i]).FunctionID == functionID){
     return (LVFunction)functions[i];
    }
   }

   return null;
  }

  public LVFunction GetFunctionFromIndex(int functionIndex)
  {
   if(functionIndex < 0 || functionIndex >= functions.Count){
    return null;
   }

   return (LVFunction)this.functions[functionIndex];
  }

  public virtual LVFunction GetCurrentFunction(){
   return GetFunctionFromIndex(this.currentFunctionIndex);
  }

  /// <summary>
  /// Replaces the first entry with that ID in place, so it keeps its position. With no match
  /// nothing is added.
  /// </summary>
  public void SetFunction(LVFunction function, int functionID){
   for(int i = 0;i < functions.Count;i++){
    if(((LVFunction)functions[i]).FunctionID == functionID){
     functions[i] = function;
     return;
    }
   }
  }

  public string CurrentFunction
  {
   get {
    LVFunction current = GetFunctionFromIndex(this.currentFunctionIndex);
    LVFunction f = current != null ? GetFunctionFromID(current.FunctionID) : null;
    if(f != null){
     return f.Name;
    }
    else{
     return "";
    }
   }
  }

  public int CurrentFunctionIndex
  {
   get { return this.currentFunctionIndex; }
   set { this.currentFunctionIndex = value; }
  }

  public int CurrentFunctionID
  {
   get {
    if(currentFunctionIndex >= 0 && currentFunctionIndex < functions.Count){
     return ((LVFunction)functions[this.currentFunctionIndex]).FunctionID;
    }
    return -1;
   }
   // Every entry is scanned, so with duplicate IDs the last match becomes current. An unknown ID
   // leaves the index unchanged.
   set {
    for(int i = 0;i < functions.Count;i++){
     if(((LVFunction)functions[i]).FunctionID == value){
      currentFunctionIndex = i;
     }
    }
   }
  }
  #endregion

  public void AddFunction(string n, int i, MeterMode m)
  {
   this.functions.Add(new LVFunction(n, i, m));
  }

  /// <summary>
  /// The ID is the count before adding, so a list of two entries gives the new one ID 2.
  /// </summary>
  public void AddFunction(string n, MeterMode m)
  {
   int i = this.functions.Count;
   this.functions.Add(new LVFunction(n, i, m));
  }

  public void AddFunction(LVFunction function)
  {
   this.functions.Add(function);
  }


  public void RemoveFunction(int functionID)
  {
   LVFunction function = GetFunctionFromID(functionID);
   if(function != null){
    this.functions.Remove(function);
   }
  }

  public virtual ArrayList GetRequiredInputs(){
   return new ArrayList();
  }

  /// <summary>
  /// The base returns this same instance, not a copy.
  /// </summary>
  public virtual LVMeterFunction Clone()
  {
   return this;
  }

  public virtual LVMeterFunction Clone(int units)
  {
   return this;
  }

  public virtual void Translate()
  {
   for(int i = 0; i < this.functions.Count; i++){
    ((LVFunction)this.functions[i]).Translate();
   }
   this.TranslateLabel();
  }

  public virtual double CalculateCurrentFunction(int meterIndex, object inputData){
   return 0;
  }

  public virtual void TranslateLabel(){}
 }
}
