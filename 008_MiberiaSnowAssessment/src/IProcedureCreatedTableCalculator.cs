using System.Collections.Generic;

namespace Miberia.Snow.Assessment
{
    /// <summary>
    /// Tracks tables created by procedures and returns "creations" for reporting.
    /// </summary>
    public interface IProcedureCreatedTableCalculator
    {
        /// <summary>
        /// Returns all recorded creations.
        /// </summary>
        IEnumerable<Reference> GetCreations();

        /// <summary>
        /// Records a creation reference.
        /// </summary>
        void AddCreation(Reference creation);
    }
}
