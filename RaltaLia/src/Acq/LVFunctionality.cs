namespace RaltaLia.Acq
{
    /// <summary>
    /// Fournit les outils généralement nécessaires aux fontionnalités utilisées sur EMS et les modules.
    /// </summary>
    abstract class LVFunctionality
    {
        protected IHardwareParameterInfoProvider mInfoProvider;
        protected IController mController;

        public abstract void Start ();
		public abstract void Stop ();		
   
        /// <summary>
        /// Protected, so only subclasses construct it. It leaves mInfoProvider and mController null
        /// for subclasses to assign.
        /// </summary>
        protected LVFunctionality ()
        {
        }
    }    
}
