namespace Snowflake.SnowConvert.EtlToDbt.Models;

/// <summary>
/// Per-column join configuration for a fuzzy-lookup: which input column matches
/// which reference-table column, with what similarity threshold, and the compare
/// semantics the SSIS TransformationType encodes.
/// </summary>
public class FuzzyJoinColumn
{
    /// <summary>
    /// Both column names default to empty text.
    /// </summary>
    public string InputColumnName { get; set; } = string.Empty;
    public string ReferenceColumnName { get; set; } = string.Empty;
    /// <summary>
    /// MinSimilarity defaults to 0.
    /// </summary>
    public double MinSimilarity { get; set; }
    /// <summary>
    /// The join type defaults to Fuzzy.
    /// </summary>
    public FuzzyJoinType JoinType { get; set; } = FuzzyJoinType.Fuzzy;
}
