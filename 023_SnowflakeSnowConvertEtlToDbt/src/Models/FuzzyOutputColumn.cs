namespace Snowflake.SnowConvert.EtlToDbt.Models;

/// <summary>
/// One output column of a fuzzy lookup or fuzzy grouping.
/// </summary>
public class FuzzyOutputColumn
{
    /// <summary>
    /// Defaults to empty. A ColumnType of Unknown means no role was recorded for the column.
    /// </summary>
    public string Name { get; set; } = string.Empty;

    /// <summary>
    /// Role this column plays in the fuzzy match output. Drives both SELECT
    /// generation for fuzzy-lookup passthroughs (<see cref="FuzzyColumnType.Passthrough"/>)
    /// and the well-known <c>_Score</c>/<c>_NumMatches</c> computed in the match CTE.
    /// </summary>
    public FuzzyColumnType ColumnType { get; set; } = FuzzyColumnType.Unknown;

    /// <summary>
    /// For <see cref="FuzzyColumnType.CarryColumn"/> (fuzzy-lookup): the name of the
    /// reference-table column to copy from. Null means the column name equals the
    /// reference column name (passthrough).
    /// </summary>
    public string CopyFromReferenceColumn { get; set; }

    /// <summary>
    /// For <see cref="FuzzyColumnType.CarryColumn"/> (fuzzy-grouping): the name of the
    /// input column to copy from. Null means the column name equals the input column
    /// name (passthrough).
    /// </summary>
    public string SourceInputColumnName { get; set; }
}
