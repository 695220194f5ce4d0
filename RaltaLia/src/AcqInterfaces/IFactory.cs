namespace RaltaLia.AcqInterfaces
{
    /// <summary>
    /// Interface that gives access to objects from ACQ module (class authentify)
    /// </summary>
    public interface IFactory
    {
        /// <summary>
        /// Create an instance of the object corresponding to the interfaceType
        /// </summary>
        /// <param name="interfaceType">interface type</param>
        /// <param name="args">arguments to be passed to constructor</param>
        /// <returns>an instance of the object</returns>
        object CreateInstance(System.Type interfaceType, object[] args);

        /// <summary>
        /// Retreive the instance of the object corresponding to the type
        /// </summary>
        /// <param name="type">type of the object to retreive</param>
        /// <returns>an instance of the object</returns>
        object GetInstanceOf(System.Type type);

        /// <summary>
        /// Create an instance of the multiple-instance object corresponding to the interfaceType
        /// </summary>
        /// <param name="interfaceType">interface type</param>
        /// <param name="index">index of the instance to create</param>
        /// <param name="args">arguments to be passed to constructor</param>
        /// <returns>an instance of the object</returns>
        object CreateMultiInstance(System.Type interfaceType, int index, object[] args);

        /// <summary>
        /// Retreive the instance of the multiple-instance object corresponding to the type
        /// </summary>
        /// <param name="index">index of the instance to retrieve</param>
        /// <returns>an instance of the object</returns>
        object GetMultiInstanceOf(System.Type type, int index);

        /// <summary>
        /// Get the number of instance for a given type
        /// </summary>
        /// <param name="type">the type wether it is single or multiple</param>
        int GetNbInstance(System.Type type);

        /// <summary>
        /// Remove the instance of the type
        /// </summary>
        /// <param name="type">type to remove</param>
        /// <param name="index">index to remove of the multi-instance</param>
        void RemoveInstance(System.Type type, int index);
    }
}
