namespace NormeTo.Core
{
    /// <summary>
    /// Provides a means to check if a value has changed since the object has been created or reset based on a certain criteria
    /// </summary>
    /// <remarks>
    /// Used and introduced to detect changes in input data across application sessions. HasValueChanged can be used to determine changes in the data
    /// even across sessions since the corresponding object implementing IResettable can be saved e.g. as JSON. The reset operation establishes a per se
    /// arbitrary criteria for change detection. The criteria used can be application-specific.
    /// </remarks>
    public interface IResettable
    {
        /// <summary>
        /// Gets a value indicating whether the monitored value has changed since the object has been created or reset 
        /// </summary>
        bool HasValueChanged { get; }

        /// <summary>
        /// Resets the object, i.e. clears any state set, eventually to be used again 
        /// </summary>
        void Reset();
    }
}
