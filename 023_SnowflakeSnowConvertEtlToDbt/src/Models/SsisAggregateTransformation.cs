/*
 * An aggregate node with its aggregate output columns, an output count defaulting to one, and a
 * non-default comparison flag.
 */
using System;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.EtlToDbt.Models;

public class SsisAggregateTransformation : Transformation
{
    public IReadOnlyList<AggregateOutputColumn> AggregateColumns { get; set; } = Array.Empty<AggregateOutputColumn>();
    public int OutputCount { get; set; } = 1;
    public bool HasNonDefaultComparisonFlags { get; set; }
}
