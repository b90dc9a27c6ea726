using Snowflake.SnowConvert.Dsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Models;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage;

/// <summary>
/// Settings for one DataStage Aggregator reduction: the output column, the aggregate
/// function and the source column it reduces.
/// </summary>
public sealed record DsxAggregatorReduction(
    string OutputColumnName,
    DsxAggregateFunction Function,
    string SourceColumnName,
    string? DecimalType = null,
    bool PreserveType = false,
    string? MissingValue = null,
    bool SourceIsNumeric = true);

/// <summary>
/// DataStage Aggregator stage: grouping keys, reductions, dropped input columns and
/// runtime column propagation.
/// </summary>
public class DsxAggregatorTransformation : Transformation
{
    /// <summary>
    /// Grouping keys, reductions and dropped columns default to empty lists, never null.
    /// </summary>
    public bool AllowNullOutput { get; set; }
    /// <summary>Optional DataStage count field that replaces the named input column.</summary>
    public string? CountFieldReplacingInputColumn { get; set; }
    /// <summary>
    /// Settings read by the model generator; this class holds data only and computes nothing.
    /// </summary>
    public bool RuntimeColumnPropagation { get; set; }
    public IReadOnlyList<string> GroupingKeys { get; set; } = Array.Empty<string>();
    public IReadOnlyList<DsxAggregatorReduction> Reductions { get; set; } = Array.Empty<DsxAggregatorReduction>();
    public IReadOnlyList<string> DroppedInputColumns { get; set; } = Array.Empty<string>();
}
