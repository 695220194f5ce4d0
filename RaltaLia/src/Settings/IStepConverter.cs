namespace RaltaLia.Settings
{
    /// <summary>
    /// Provide methods to step a value
    /// </summary>
    internal interface IStepConverter
    {
        /// <summary>
        /// Step the val parameter by the step parameter and return the result these are arbitrary values
        /// </summary>
        /// <param name="val">the value to change</param>
        /// <param name="step">the step</param>
        /// <param name="nbSteps">the number of steps (as int)</param>
        /// <returns>the changed value</returns>
        object Step(object val, object step, int nbSteps);
        /// <summary>
        /// Step the value from the value received by the mousewheel event
        /// </summary>
        /// <param name="delta">The delta of displacement on the mousewheel</param>
        /// <param name="x">the X position of the mouse on the start of the event</param>
        /// <param name="y">the Y position of the mouse on the start of the event</param>
        /// <param name="ctrl">true if the control key is on</param>
        /// <param name="modifier">a reference on the modifier</param>
        void MouseWheel(int delta, int x, int y, bool ctrl, SettingModifier modifier);
    }
}
