using System.Collections.Generic;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;

namespace Snowflake.SnowConvert.EtlToDbt.Models;

/// <summary>
/// Keeps NumberOfRanks rows per GroupByColumns partition, top or bottom by IsTop; with no group
/// columns the whole input is one partition.
/// </summary>
public class RankTransformation : Transformation
{
    /// <summary>
    /// Name of the rank output column.
    /// </summary>
    public string RankPortName { get; set; } = string.Empty;

    /// <summary>
    /// True if the topmost N records are selected.
    /// False if bottommost N records. Default: true
    /// </summary>
    public bool IsTop { get; set; } = true;

    /// <summary>
    /// Number of records to rank.
    /// </summary>
    public int NumberOfRanks { get; set; } = 1;

    /// <summary>
    /// Columns on which the records are partitioned.
    /// </summary>
    public List<Column> GroupByColumns { get; set; } = new();

    /// <summary>
    /// Name under which the position counter is emitted. Defaults
    /// to &quot;RANKINDEX&quot;.
    /// </summary>
    public string RankIndexColumnName { get; set; } = "RANKINDEX";
}
