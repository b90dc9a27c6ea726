/*
 * Stores type mapping report items, enumerates them and clears them.
 */
using System.Collections.Generic;

namespace Miberia.Snow.Assessment;

public interface ITypeMappingRepository
{
    void Add(TypeMappingReportItem item);
    IEnumerable<TypeMappingReportItem> Enumerate();
    void Clear();
}
