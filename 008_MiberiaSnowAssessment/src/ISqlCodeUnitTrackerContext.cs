namespace Miberia.Snow.Assessment
{
    /// <summary>
    /// Provides access to code unit information hierarchy.
    /// </summary>
    public interface ISqlCodeUnitTrackerContext
    {
        /// <summary>
        /// Gets the hierarchy of code unit information.
        /// </summary>
        CodeUnitInformationHierarchy CodeUnitInformationHierarchy { get; }
    }
}
