using System;

namespace Miberia.Snow.Common;

/// <summary>
/// Marked as flags, but CorrelatedNonScalar = 3 equals CorrelatedScalar|UncorrelatedScalar, so
/// compare values with equality, not bitwise tests.
/// </summary>
[Flags]
public enum SubQueryTypes
{
    None = 0,
    CorrelatedScalar = 1,
    UncorrelatedScalar = 2,
    CorrelatedNonScalar = 3,
    UncorrelatedNonScalar = 4,
    JsonShredObject = 5,
    JsonShredArray = 6,
    // The select-body kinds 032's TdSingleNameAliasReferenceReplacer reads (a subquery whose select list may
    // name an alias of its own); no preprocess records them, so such a subquery is told by its FROM clause.
    SqlSelectBody = 7,
    QuerySpecification = 8,
}
