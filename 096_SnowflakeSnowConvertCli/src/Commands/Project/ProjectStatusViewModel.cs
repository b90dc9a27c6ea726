using Snowflake.SnowConvert.Cli.Commands.Project.Doctor;

namespace Snowflake.SnowConvert.Cli.Commands.Project;

/// <summary>
/// Counts by source location.
/// </summary>
/// <param name="LocationLabel">Label of the source location.</param>
/// <param name="Count">How many registered code units are in this location.</param>
public sealed record SourceLocationCount(string LocationLabel, int Count);

/// <summary>
/// Issue load of one code unit for row display.
/// </summary>
/// <param name="Id">Unit id.</param>
/// <param name="DisplayName">Friendly object name.</param>
/// <param name="ObjectType">Human-readable object type.</param>
/// <param name="TotalIssueInstances">Total number of issue instances.</param>
/// <param name="UniqueIssueCodesCount">Number of distinct issue codes.</param>
public sealed record CodeUnitIssueLoadRow(
    string Id,
    string DisplayName,
    string ObjectType,
    int TotalIssueInstances,
    int UniqueIssueCodesCount);

/// <summary>
/// Aggregated occurrences for one issue code.
/// </summary>
/// <param name="Code">Issue code identifier.</param>
/// <param name="IssueType">Human-readable issue type label.</param>
/// <param name="Instances">Occurrence count.</param>
public sealed record IssueCodeCount(string Code, string IssueType, int Instances);
