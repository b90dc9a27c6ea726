/*
 * Lists the kinds of database element a reference can name, and declares a repository of
 * references, each added with a missing flag, that can be queried by that flag and optionally
 * sorted by line.
 */
using System.Collections.Generic;
using Miberia.Snow.Assessment;

namespace Miberia.Snow.Common;

public enum ElementEnum
{
    Table,
    View,
    Procedure,
    Synonym,
    Database,
    Column,
    Action,
    Dataflow,
    Script,
    Trigger,
    Function,
    Package,
    PackageBody,
    DB_Link,
    Type,
    Sequence
}

public interface IObjectReferenceRepository
{
    void Add(Reference reference, bool isMissing);
    bool TryAddIfAbsent(Reference reference);
    IEnumerable<Reference> Query(bool? isMissing, bool sortedByLine);
    void Clear();
}
