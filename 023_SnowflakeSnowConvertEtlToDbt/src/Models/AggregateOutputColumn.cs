using Snowflake.SnowConvert.EtlToDbt.Models.Columns;

namespace Snowflake.SnowConvert.EtlToDbt.Models;

/// <summary>
/// Represents a single output column produced by an SSIS Aggregate transformation,
/// pairing the SSIS aggregation semantics (function type, distinct scale, source
/// column name) with the column's identity inside the transformation that owns it.
/// </summary>
public class AggregateOutputColumn
{
    /// <summary>
    /// The SSIS aggregation function for this output.
    /// </summary>
    public SsisAggregationType AggregationType { get; set; }
    /// <summary>
    /// Scale applies to distinct-count outputs.
    /// </summary>
    public int Scale { get; set; }

    /// <summary>
    /// Name and SourceColumnName default to empty, never null. EffectiveSourceColumnName relies on
    /// this when it falls back to Name.
    /// </summary>
    public string Name { get; set; } = string.Empty;

    public string SourceColumnName { get; set; } = string.Empty;

    /// <summary>
    /// Returns the upstream column name for this aggregate output. For aggregate functions
    /// this resolves to <see cref="SourceColumnName"/>; for GROUP BY / pass-through outputs
    /// the SSIS dataflow records both names as the same value, but the fallback to
    /// <see cref="Name"/> keeps this safe when <see cref="SourceColumnName"/> is empty.
    /// </summary>
    public string EffectiveSourceColumnName =>
        string.IsNullOrEmpty(SourceColumnName) ? Name : SourceColumnName;

    /// <summary>
    /// Defaults to empty, never null.
    /// </summary>
    public string DataType { get; set; } = string.Empty;
}
