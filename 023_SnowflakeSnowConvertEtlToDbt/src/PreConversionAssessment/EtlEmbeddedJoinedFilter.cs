namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment;

/// <summary>
/// A filter of an embedded component over joined tables, with the qualifiers that name each table.
/// </summary>
public sealed record EtlEmbeddedJoinedFilter(IReadOnlyList<string> Tables, IReadOnlyDictionary<string, string> Qualifiers);
