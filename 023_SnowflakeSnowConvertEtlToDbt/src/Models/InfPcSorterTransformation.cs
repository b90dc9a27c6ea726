/*
 * Holds sorter settings: the sort keys, flags for distinct output, case-insensitive comparison,
 * treating nulls as low values and transaction scope. SortKeys starts as an empty array, not null.
 */
using System;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.EtlToDbt.Models;

public class InfPcSorterTransformation : Transformation
{
    public bool Distinct { get; set; }

    public bool CaseInsensitive { get; set; }

    public bool NullTreatedLow { get; set; }

    public bool HasTransactionScope { get; set; }

    public IReadOnlyList<SorterKeySpecifier> SortKeys { get; set; } = Array.Empty<SorterKeySpecifier>();
}
