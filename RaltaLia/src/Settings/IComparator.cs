namespace RaltaLia.Settings
{
    /// <summary>
    /// Provide the methods from PROPERTYDESCRIPTOR comparisons
    /// </summary>
    internal interface IComparator
    {
        /// <summary>
        /// Compare a to b
        /// </summary>
        /// <param name="a">reference object to compare to</param>
        /// <param name="b">object to compare</param>
        /// <returns>-1 if the object to compare is lesser, 0 if the objects are identical, 1 if the object to compare is greater</returns>
        int Compare(object a, object b);
    }
}
