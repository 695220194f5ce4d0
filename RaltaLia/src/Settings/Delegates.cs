using System;
using WeifenLuo.WinFormsUI.Docking;

namespace RaltaLia.Settings
{
    /// <summary>
    /// Represent the signature of the Compare method
    /// </summary>
    /// <param name="a">reference object to compare to</param>
    /// <param name="b">object to compare</param>
    /// <returns>-1 if the object to compare is lesser, 0 if the objects are identical, 1 if the object to compare is greater</returns>
    internal delegate int CompareOperation(object a, object b);
    /// <summary>
    /// Represent the signature of the Step method
    /// </summary>
    /// <param name="val">the value to change</param>
    /// <param name="step">the step</param>
    /// <param name="nbSteps">the number of steps (as int)</param>
    /// <returns>the changed value</returns>
    internal delegate object StepOperation(object val, object step, int nbSteps);
    /// <summary>
    /// Represent the signature of the Validate method
    /// </summary>
    /// <param name="obj">the value to verify</param>
    /// <param name="modifier">the modifier</param>
    /// <returns>the new value</returns>
    internal delegate object ValidateOperation(object obj, SettingModifier modifier);
    /// <summary>
    /// Represent a SettingsHandler delegate
    /// </summary>
    /// <param name="obj">the sender of this event</param>
    /// <param name="args">the event's parameters</param>
    public delegate void SettingsHandler(object obj, SettingEventArgs args);
    /// <summary>
    /// Represent the signature of the EventHandler which handle an element removal
    /// </summary>
    /// <param name="sender">The instance that triggered this event</param>
    /// <param name="e">the OnRemoveEventArgs containing deleted element</param>
    internal delegate void RemoveElementHandler(object sender, OnRemoveEventArgs e);
    /// <summary>
    /// Represent the signature of the event handler
    /// that will handle the insert complete
    /// </summary>
    /// <param name="sender">The object that send this message</param>
    /// <param name="e">The event arguments include the inserted objet and its position</param>
    internal delegate void InsertComplete(object sender, OnInsertEventArgs e);
}
