/*
 * Defines the shapes that project status is reported in: a record pairing the Full flag with the
 * status for JSON output, and a class of init-only properties. That class holds project identity,
 * environments, code-unit counts and issue breakdowns, plus small records for SQL drift, issue
 * categories, object-type counts and environment details. Collections default to empty arrays and
 * nested summaries to new instances, so a consumer gets empty values rather than null when the
 * builder leaves them unset.
 */
namespace Snowflake.SnowConvert.Cli.Commands.Project;

public sealed record ProjectStatusJsonResult(
  bool Full,
  ProjectStatusData Status);

/// <summary>
/// Required properties must be set in the object initializer or the code does not compile, so every
/// status carries identity and source language.
/// </summary>
public class ProjectStatusData
{
  public required string ProjectRootPath { get; init; }
  public required string ProjectId { get; init; }
  public required string SchemaVersion { get; init; }
  public required string ProjectTypeDisplay { get; init; }
  public string? CreatedBy { get; init; }
  public string? Description { get; init; }
  public string? CloudProjectId { get; init; }
  public required string ProjectName { get; init; }
  public required string SourceLanguage { get; init; }
  public required DateTime CreatedAt { get; init; }
  public string? DefaultConnection { get; init; }
  public IReadOnlyList<string> EnvironmentNames { get; init; } = Array.Empty<string>();
  public IReadOnlyList<ProjectEnvironmentDetail> EnvironmentDetails { get; init; } = Array.Empty<ProjectEnvironmentDetail>();
  public int NotConvertedCount { get; init; }
  /// <summary>
  /// Nullable, unlike the other counts, so it can be left null rather than reported as zero.
  /// </summary>
  public int? ConvertedButNotDeployableCount { get; init; }
  public int TotalCodeUnits { get; init; }
  public int CodeUnitsMissingReferencesCount { get; init; }
  /// <summary>
  /// Clamped at zero: with 10 total units and 12 missing references it yields 0 rather than -2.
  /// </summary>
  public int CodeUnitsWithReferencesResolvedCount => Math.Max(0, TotalCodeUnits - CodeUnitsMissingReferencesCount);
  public int ConvertedCount { get; init; }
  public int DeployableCount { get; init; }
  /// <summary>
  /// Defaults to true, so only a builder that sets it explicitly marks the registry as
  /// uninitialized.
  /// </summary>
  public bool RegistryInitialized { get; init; } = true;

  public IReadOnlyList<SourceLocationCount> SourceLocationCounts { get; init; } = Array.Empty<SourceLocationCount>();
  public IReadOnlyList<ObjectTypeCount> ObjectTypeCounts { get; init; } = Array.Empty<ObjectTypeCount>();
  public SqlDriftSnapshot SqlDrift { get; init; } = new();
  public int CodeUnitsWithIssuesCount { get; init; }
  public IssueCategorySummary IssueCategories { get; init; } = new();
  public IReadOnlyList<IssueCodeCount> MostCommonIssues { get; init; } = Array.Empty<IssueCodeCount>();
  public IReadOnlyList<CodeUnitIssueLoadRow> ObjectsRankedByIssueLoad { get; init; } = Array.Empty<CodeUnitIssueLoadRow>();
}

public sealed record SqlDriftSnapshot
{
  /// <summary>
  /// Defaults to true, so a default snapshot reads as a successful query with no unsynced changes
  /// and a null QueryError.
  /// </summary>
  public bool QuerySucceeded { get; init; } = true;
  public string? QueryError { get; init; }
  public bool HasUnsyncedChanges { get; init; }
  public int ModifiedCodeUnitsCount { get; init; }
  public int NonModifiedCodeUnitsCount { get; init; }
  public int UntrackedPathCount { get; init; }
}

public sealed record IssueCategorySummary
{
  public int EwiCount { get; init; }
  public int NorvevexCount { get; init; }
  public int PrfCount { get; init; }
  public int OosCount { get; init; }
  public int EwiUniqueCount { get; init; }
  public int NorvevexUniqueCount { get; init; }
  public int PrfUniqueCount { get; init; }
  public int OosUniqueCount { get; init; }
  public int UniqueCodesCount { get; init; }
  /// <summary>
  /// Sums only the four per-category instance counts, for example 3 + 1 + 0 + 2 = 6. The unique
  /// counts are not included, and UniqueCodesCount is set on its own rather than derived.
  /// </summary>
  public int TotalInstances => EwiCount + NorvevexCount + PrfCount + OosCount;
}

public sealed record ObjectTypeCount(
  string ObjectTypeLabel,
  int Count);

public sealed record ProjectEnvironmentDetail(
  string Name,
  string SnowflakeDatabase,
  string SnowflakeSchema,
  string Description);
