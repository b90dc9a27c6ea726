/*
 * Collects object references and returns the object references, the missing ones or all of them.
 * Each getter takes sortedByLine, which defaults to true.
 */
using System.Collections.Generic;

namespace Miberia.Snow.Assessment;
public interface IObjectReferenceCalculator
{
    int UniqueMissingObjectCallers { get; }
    IEnumerable<Reference> GetObjectReferences(bool sortedByLine = true);
    IEnumerable<Reference> GetMissingReferences(bool sortedByLine = true);
    IEnumerable<Reference> GetAllReferences(bool sortedByLine = true);
    void AddDirect(Reference reference);
}
