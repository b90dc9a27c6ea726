/*
 * Turns registry code-unit rows, project metadata and an unsynced-SQL query result into one
 * ProjectStatusData for a status report. SummarizeUnsyncedChanges first reduces the drift result
 * to a SqlDriftSummary, or to a failure summary that carries a one-line error. BuildStatusData
 * then makes three passes: it counts per-unit metrics and classified issue codes, ranks issue
 * codes and objects, and resolves display strings from metadata. BuildFinalStatusData copies those
 * snapshots into the result. BuildEmptyRegistryStatusData reuses the same path with no code units.
 * The counting dictionaries are case-insensitive, so keys that differ only in case share one
 * count.
 */
using System.Text.RegularExpressions;
using Snowflake.SnowConvert.Cli.Infrastructure.Issues;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Extensions;
using Snowflake.SnowConvert.Jobs.Services.Project.Models;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Cli.Commands.Project;

/// <summary>
/// Maps <see cref="CodeUnit"/> rows from the registry into <see cref="ProjectStatusData"/>.
/// </summary>
public static class ProjectStatusAggregator
{
    /// <summary>
    /// Describes the unsynced SQL changes summary.
    /// </summary>
    public sealed record SqlDriftSummary(
        bool QuerySucceeded,
        string? QueryError,
        bool HasDrift,
        int ModifiedCodeUnitsCount,
        int NonModifiedCodeUnitsCount,
        int UntrackedSqlPaths);

    /// <summary>
    /// Summarizes the unsynced SQL changes result.
    /// </summary>
    public static SqlDriftSummary SummarizeUnsyncedChanges(
        Result<SourceCodeChanges> unsyncedResult)
    {
        // A non-Ok result and an Ok result with null data both count as failure. Counts are zeroed
        // and HasDrift is false, so callers must check QuerySucceeded to tell "could not read"
        // from "no drift".
        if (!unsyncedResult.Ok || unsyncedResult.Data == null)
        {
            var err = FormatDriftQueryFailure(unsyncedResult.Error);
            // When the error is null, or its message and details are both blank, a fixed fallback
            // text keeps QueryError non-empty on failure.
            if (string.IsNullOrWhiteSpace(err))
            {
                err = "SQL drift could not be read from the registry.";
            }

            return new SqlDriftSummary(
                QuerySucceeded: false,
                QueryError: err,
                HasDrift: false,
                ModifiedCodeUnitsCount: 0,
                NonModifiedCodeUnitsCount: 0,
                UntrackedSqlPaths: 0);
        }

        // This is the only path that reports QuerySucceeded as true.
        return SummarizeSqlDriftCore(unsyncedResult.Data);
    }

    /// <summary>
    /// Trims the text, then collapses every run of whitespace, including newlines, into one space
    /// so a multi-line error fits on one line; for example "  timeout\n   retry " becomes "timeout
    /// retry". Blank input returns null.
    /// </summary>
    private static string? SanitizeDriftQueryError(string? message)
    {
        if (string.IsNullOrWhiteSpace(message))
        {
            return null;
        }

        return Regex.Replace(message.Trim(), @"\s+", " ");
    }

    /// <summary>
    /// Sanitizes message and details separately, drops whichever is blank and joins both with a
    /// dash when both exist, e.g. "Query failed — table missing". A null error, or one with both
    /// parts blank, yields null.
    /// </summary>
    private static string? FormatDriftQueryFailure(Error? error)
    {
        if (error is null)
        {
            return null;
        }

        var fromMessage = SanitizeDriftQueryError(error.Message);
        var fromDetails = SanitizeDriftQueryError(error.Details);

        if (string.IsNullOrWhiteSpace(fromMessage))
        {
            return fromDetails;
        }

        if (string.IsNullOrWhiteSpace(fromDetails))
        {
            return fromMessage;
        }

        return $"{fromMessage} — {fromDetails}";
    }

    /// <summary>
    /// Counts code units that have at least one recorded change. A unit is modified when any of its
    /// changes has ChangeType "modified", compared case-insensitively; otherwise it is
    /// non-modified. Units with a null or empty change list count in neither. Example: {A:[added,
    /// Modified], B:[added], C:[]} gives modified 1 and nonModified 1.
    /// </summary>
    internal static SqlDriftSummary SummarizeSqlDriftCore(SourceCodeChanges d)
    {
        var modified = 0;
        var nonModified = 0;
        foreach (var kv in d.CodeUnitChanges)
        {
            var list = kv.Value;
            if (list == null || list.Count == 0)
            {
                continue;
            }

            if (kv.Value.Any(fc => string.Equals(fc.ChangeType, "modified", StringComparison.OrdinalIgnoreCase)))
            {
                modified++;
            }
            else
            {
                nonModified++;
            }
        }

        var untracked = d.UntrackedFiles.Count;
        // Untracked files alone are enough for drift; for example, 0 counted units and 2 untracked
        // files still gives HasDrift true.
        var hasDrift = modified + nonModified > 0 || untracked > 0;
        return new SqlDriftSummary(
            QuerySucceeded: true,
            QueryError: null,
            HasDrift: hasDrift,
            ModifiedCodeUnitsCount: modified,
            NonModifiedCodeUnitsCount: nonModified,
            UntrackedSqlPaths: untracked);
    }

    /// <summary>
    /// Status for a registry that holds no rows. No code units and a successful zero drift summary
    /// make every count zero and ConvertedButNotDeployable null, and registryInitialized is
    /// reported false.
    /// </summary>
    public static ProjectStatusData BuildEmptyRegistryStatusData(ProjectMetadata metadata, string projectRoot)
    {
        return BuildStatusData(
            metadata,
            projectRoot,
            Array.Empty<CodeUnit>(),
            new SqlDriftSummary(
                QuerySucceeded: true,
                QueryError: null,
                HasDrift: false,
                ModifiedCodeUnitsCount: 0,
                NonModifiedCodeUnitsCount: 0,
                UntrackedSqlPaths: 0),
            registryInitialized: false);
    }

    /// <summary>
    /// ProcessCodeUnits must run first because both later steps read its snapshot.
    /// ClassifyAndAggregateIssues also re-reads the raw codeUnits to rank individual objects.
    /// registryInitialized defaults to true; only the empty-registry path passes false.
    /// </summary>
    public static ProjectStatusData BuildStatusData(
        ProjectMetadata metadata,
        string projectRoot,
        IReadOnlyList<CodeUnit> codeUnits,
        SqlDriftSummary sqlDrift,
        bool registryInitialized = true)
    {
        var cu = ProcessCodeUnits(codeUnits);
        var issues = ClassifyAndAggregateIssues(codeUnits, cu);
        var env = BuildEnvironmentAndMetadata(metadata, projectRoot, cu);
        return BuildFinalStatusData(registryInitialized, metadata, sqlDrift, cu, issues, env);
    }

    /// <summary>
    /// The four code dictionaries map each issue code to the summed occurrence counts of that code
    /// across all units.
    /// </summary>
    private sealed record CodeUnitProcessingSnapshot(
        int Total,
        int Converted,
        int Deployable,
        int CodeUnitsMissingReferences,
        int CodeUnitsWithIssues,
        Dictionary<string, int> ObjectTypeCounts,
        Dictionary<string, int> SourceLocationCounts,
        Dictionary<string, int> EwiCodes,
        Dictionary<string, int> NorvevexCodes,
        Dictionary<string, int> PrfCodes,
        Dictionary<string, int> OosCodes);

    private sealed record IssueAggregationSnapshot(
        Dictionary<string, int> MergedByCode,
        IReadOnlyList<IssueCodeCount> MostCommon,
        IReadOnlyList<CodeUnitIssueLoadRow> ObjectsRankedByIssueLoad);

    private sealed record EnvironmentMetadataSnapshot(
        string SourceLanguage,
        IReadOnlyList<ObjectTypeCount> ObjectTypeCounts,
        IReadOnlyList<SourceLocationCount> SourceLocationCounts,
        int NotConverted,
        int? ConvertedButNotDeployable,
        IReadOnlyList<string> EnvironmentNames,
        IReadOnlyList<ProjectEnvironmentDetail> EnvironmentDetails,
        string ProjectTypeDisplay,
        string SchemaVersion,
        string RootDisplay);

    /// <summary>
    /// Walks the list twice, once for metrics and once for issue codes, and merges both results
    /// into one snapshot.
    /// </summary>
    private static CodeUnitProcessingSnapshot ProcessCodeUnits(IReadOnlyList<CodeUnit> codeUnits)
    {
        var metrics = CountCodeUnitMetrics(codeUnits);
        var issues = ClassifyCodeUnitIssues(codeUnits);

        return new CodeUnitProcessingSnapshot(
            metrics.Total,
            metrics.Converted,
            metrics.Deployable,
            metrics.MissingReferences,
            issues.CodeUnitsWithIssues,
            metrics.ObjectTypeCounts,
            metrics.SourceLocationCounts,
            issues.EwiCodes,
            issues.NorvevexCodes,
            issues.PrfCodes,
            issues.OosCodes);
    }

    private sealed record CodeUnitMetrics(
        int Total,
        int Converted,
        int Deployable,
        int MissingReferences,
        Dictionary<string, int> ObjectTypeCounts,
        Dictionary<string, int> SourceLocationCounts);

    private sealed record IssueClassificationResult(
        int CodeUnitsWithIssues,
        Dictionary<string, int> EwiCodes,
        Dictionary<string, int> NorvevexCodes,
        Dictionary<string, int> PrfCodes,
        Dictionary<string, int> OosCodes);

    private static CodeUnitMetrics CountCodeUnitMetrics(IReadOnlyList<CodeUnit> codeUnits)
    {
        var converted = 0;
        var deployable = 0;
        var missingReferences = 0;
        var objectTypeCounts = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        var locationCounts = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);

        foreach (var codeUnit in codeUnits)
        {
            // A null Target or ObjectType, or a blank string form of ObjectType, is counted under
            // "unknown".
            var objectType = codeUnit.Target?.ObjectType?.ToString() ?? "unknown";
            if (string.IsNullOrWhiteSpace(objectType))
            {
                objectType = "unknown";
            }

            // GetValueOrDefault yields 0 for a key not yet seen, so a first sighting stores 1.
            objectTypeCounts[objectType] = objectTypeCounts.GetValueOrDefault(objectType) + 1;

            var sourceLocation = BuildSourceLocationLabel(codeUnit);
            locationCounts[sourceLocation] = locationCounts.GetValueOrDefault(sourceLocation) + 1;

            // The missing-references, converted and deployable checks are independent. A unit can
            // count in any combination of them, so deployable may exceed converted.
            if (codeUnit.HasMissingReferences())
            {
                missingReferences++;
            }

            // A unit counts as converted only by having a non-empty converted file path.
            if (!string.IsNullOrEmpty(codeUnit.Files?.Converted?.Path))
            {
                converted++;
            }

            if (codeUnit.IsDeployable())
            {
                deployable++;
            }
        }

        return new CodeUnitMetrics(
            codeUnits.Count,
            converted,
            deployable,
            missingReferences,
            objectTypeCounts,
            locationCounts);
    }

    /// <summary>
    /// A unit adds to CodeUnitsWithIssues once, on its first issue with a non-empty code. Issues
    /// without a code are ignored entirely, so a unit whose issues all lack codes is not counted.
    /// </summary>
    private static IssueClassificationResult ClassifyCodeUnitIssues(IReadOnlyList<CodeUnit> codeUnits)
    {
        var codeUnitsWithIssues = 0;
        var ewiCodes = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        var norvevexCodes = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        var prfCodes = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        var oosCodes = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);

        foreach (var codeUnit in codeUnits)
        {
            if (codeUnit.Issues == null)
            {
                continue;
            }

            var hasIssue = false;
            foreach (var issue in codeUnit.Issues)
            {
                if (string.IsNullOrEmpty(issue.Code))
                {
                    continue;
                }

                if (!hasIssue)
                {
                    codeUnitsWithIssues++;
                    hasIssue = true;
                }

                // A null Count contributes 0, but the code is still recorded. Such a code can
                // therefore show a total of 0 while still raising the unique-code count.
                var amount = issue.Count ?? 0;
                var dict = ClassifyIssue(issue.Code, ewiCodes, norvevexCodes, prfCodes, oosCodes);
                // The entry is added to the dictionary that ClassifyIssue picked for this code,
                // either starting it or adding to its running total.
                dict[issue.Code] = dict.TryGetValue(issue.Code, out var existing) ? existing + amount : amount;
            }
        }

        return new IssueClassificationResult(codeUnitsWithIssues, ewiCodes, norvevexCodes, prfCodes, oosCodes);
    }

    private static IssueAggregationSnapshot ClassifyAndAggregateIssues(
        IReadOnlyList<CodeUnit> codeUnits,
        CodeUnitProcessingSnapshot cu)
    {
        // The merged dictionary sums a code's counts if it appears in more than one category
        // dictionary. Its key count becomes UniqueCodesCount.
        var merged = MergeIssueCodeCounts(cu.EwiCodes, cu.NorvevexCodes, cu.PrfCodes, cu.OosCodes);

        // Takes the top ten codes by total count. Ties are broken by code, alphabetically and
        // ignoring case; for example {B:5, a:5, C:9} ranks C, a, B. Each row carries the label
        // from ProjectStatusText.
        var mostCommon = merged
            .OrderByDescending(kv => kv.Value)
            .ThenBy(kv => kv.Key, StringComparer.OrdinalIgnoreCase)
            .Take(10)
            .Select(kv => new IssueCodeCount(
                kv.Key,
                ProjectStatusText.ClassifyIssueTypeLabel(kv.Key),
                kv.Value))
            .ToList();

        var objectsRankedByIssueLoad = BuildObjectsRankedByIssueLoad(codeUnits);

        return new IssueAggregationSnapshot(merged, mostCommon, objectsRankedByIssueLoad);
    }

    private static EnvironmentMetadataSnapshot BuildEnvironmentAndMetadata(
        ProjectMetadata metadata,
        string projectRoot,
        CodeUnitProcessingSnapshot cu)
    {
        var sourceLanguage = ResolveSourceLanguageDisplay(metadata);

        // Object types and source locations are both listed by descending count, with ties ordered
        // by name ignoring case.
        var objectTypeCounts = ToSortedCountList(
            cu.ObjectTypeCounts,
            (k, v) => new ObjectTypeCount(k, v));

        var sourceLocationCounts = ToSortedCountList(
            cu.SourceLocationCounts,
            (k, v) => new SourceLocationCount(k, v));

        var (notConverted, convertedButNotDeployable) = ComputeConversionGaps(cu);

        var environmentNames = BuildEnvironmentNames(metadata);
        var environmentDetails = BuildEnvironmentDetails(metadata);
        var projectTypeDisplay = ResolveProjectTypeDisplay(metadata);
        var schemaVersion = ResolveSchemaVersion(metadata);
        var rootDisplay = ResolveProjectRootDisplay(projectRoot);

        return new EnvironmentMetadataSnapshot(
            sourceLanguage,
            objectTypeCounts,
            sourceLocationCounts,
            notConverted,
            convertedButNotDeployable,
            environmentNames,
            environmentDetails,
            projectTypeDisplay,
            schemaVersion,
            rootDisplay);
    }

    private static string ResolveSourceLanguageDisplay(ProjectMetadata metadata)
    {
        // An Unknown dialect is shown as "Not specified"; any other dialect shows its enum name.
        return metadata.SourceDialect != SourceDialect.Unknown
            ? metadata.SourceDialect.ToString()
            : "Not specified";
    }

    private static string ResolveProjectTypeDisplay(ProjectMetadata metadata)
    {
        // Every project type other than Full is displayed as "Code conversion only".
        return metadata.EffectiveProjectType != ProjectType.Full
            ? "Code conversion only"
            : "Full";
    }

    private static string ResolveSchemaVersion(ProjectMetadata metadata)
    {
        // A blank schema version is reported as "1.0".
        return string.IsNullOrWhiteSpace(metadata.SchemaVersion) ? "1.0" : metadata.SchemaVersion;
    }

    private static string ResolveProjectRootDisplay(string projectRoot)
    {
        try
        {
            // GetFullPath can throw on a malformed path. The catch returns the raw string so the
            // status still renders.
            return Path.GetFullPath(projectRoot);
        }
        catch
        {
            return projectRoot;
        }
    }

    private static IReadOnlyList<string> BuildEnvironmentNames(ProjectMetadata metadata)
    {
        // A null or empty environment map gives an empty list; otherwise names are sorted ignoring
        // case.
        return metadata.Environments is { Count: > 0 }
            ? metadata.Environments.Keys.OrderBy(k => k, StringComparer.OrdinalIgnoreCase).ToList()
            : new List<string>();
    }

    /// <summary>
    /// NotConverted is clamped at zero. ConvertedButNotDeployable is null when nothing is
    /// converted, which separates "not applicable" from zero. Example: total 10, converted 6,
    /// deployable 4 gives (4, 2); converted 0 gives (10, null). The clamp matters because
    /// deployable is counted independently and can exceed converted.
    /// </summary>
    private static (int NotConverted, int? ConvertedButNotDeployable) ComputeConversionGaps(
        CodeUnitProcessingSnapshot cu)
    {
        var notConverted = Math.Max(0, cu.Total - cu.Converted);
        var convertedButNotDeployable = cu.Converted > 0
            ? Math.Max(0, cu.Converted - cu.Deployable)
            : (int?)null;
        return (notConverted, convertedButNotDeployable);
    }

    private static IReadOnlyList<T> ToSortedCountList<T>(
        Dictionary<string, int> counts,
        Func<string, int, T> selector)
    {
        return counts
            .OrderByDescending(kv => kv.Value)
            .ThenBy(kv => kv.Key, StringComparer.OrdinalIgnoreCase)
            .Select(kv => selector(kv.Key, kv.Value))
            .ToList();
    }

    private static ProjectStatusData BuildFinalStatusData(
        bool registryInitialized,
        ProjectMetadata metadata,
        SqlDriftSummary sqlDrift,
        CodeUnitProcessingSnapshot cu,
        IssueAggregationSnapshot issues,
        EnvironmentMetadataSnapshot env)
    {
        // Blank CreatedBy, Description and CloudProjectId become null. HasUnsyncedChanges requires
        // both a successful query and drift. For each issue category, the Count field is the sum
        // of occurrence counts and the UniqueCount field is the number of distinct codes.
        return new ProjectStatusData
        {
            RegistryInitialized = registryInitialized,
            ProjectRootPath = env.RootDisplay,
            ProjectId = metadata.ProjectId,
            SchemaVersion = env.SchemaVersion,
            ProjectTypeDisplay = env.ProjectTypeDisplay,
            CreatedBy = string.IsNullOrWhiteSpace(metadata.CreatedBy) ? null : metadata.CreatedBy,
            Description = string.IsNullOrWhiteSpace(metadata.Description) ? null : metadata.Description,
            CloudProjectId = string.IsNullOrWhiteSpace(metadata.CloudProjectId) ? null : metadata.CloudProjectId,
            EnvironmentNames = env.EnvironmentNames,
            EnvironmentDetails = env.EnvironmentDetails,
            SourceLocationCounts = env.SourceLocationCounts,
            ProjectName = metadata.Name,
            SourceLanguage = env.SourceLanguage,
            CreatedAt = metadata.CreatedAt,
            DefaultConnection = metadata.SnowflakeConnection,
            NotConvertedCount = env.NotConverted,
            ConvertedButNotDeployableCount = env.ConvertedButNotDeployable,
            ObjectTypeCounts = env.ObjectTypeCounts,
            SqlDrift = new SqlDriftSnapshot
            {
                QuerySucceeded = sqlDrift.QuerySucceeded,
                QueryError = sqlDrift.QueryError,
                HasUnsyncedChanges = sqlDrift.QuerySucceeded && sqlDrift.HasDrift,
                ModifiedCodeUnitsCount = sqlDrift.ModifiedCodeUnitsCount,
                NonModifiedCodeUnitsCount = sqlDrift.NonModifiedCodeUnitsCount,
                UntrackedPathCount = sqlDrift.UntrackedSqlPaths,
            },
            TotalCodeUnits = cu.Total,
            CodeUnitsMissingReferencesCount = cu.CodeUnitsMissingReferences,
            ConvertedCount = cu.Converted,
            DeployableCount = cu.Deployable,
            CodeUnitsWithIssuesCount = cu.CodeUnitsWithIssues,
            IssueCategories = new IssueCategorySummary
            {
                EwiCount = cu.EwiCodes.Values.Sum(),
                EwiUniqueCount = cu.EwiCodes.Count,
                NorvevexCount = cu.NorvevexCodes.Values.Sum(),
                NorvevexUniqueCount = cu.NorvevexCodes.Count,
                PrfCount = cu.PrfCodes.Values.Sum(),
                PrfUniqueCount = cu.PrfCodes.Count,
                OosCount = cu.OosCodes.Values.Sum(),
                OosUniqueCount = cu.OosCodes.Count,
                UniqueCodesCount = issues.MergedByCode.Count,
            },
            MostCommonIssues = issues.MostCommon,
            ObjectsRankedByIssueLoad = issues.ObjectsRankedByIssueLoad,
        };
    }

    private static IReadOnlyList<ProjectEnvironmentDetail> BuildEnvironmentDetails(ProjectMetadata metadata)
    {
        // Null or empty environments give an empty array. Each detail trims its database, schema
        // and description, and maps a blank value to null. Details are ordered by environment
        // name, ignoring case.
        if (metadata.Environments is not { Count: > 0 } environments)
        {
            return Array.Empty<ProjectEnvironmentDetail>();
        }

        return environments
            .OrderBy(kvp => kvp.Key, StringComparer.OrdinalIgnoreCase)
            .Select(kvp =>
            {
                var cfg = kvp.Value;
                return new ProjectEnvironmentDetail(
                    kvp.Key,
                    string.IsNullOrWhiteSpace(cfg.SnowflakeDatabase) ? null : cfg.SnowflakeDatabase.Trim(),
                    string.IsNullOrWhiteSpace(cfg.SnowflakeSchema) ? null : cfg.SnowflakeSchema.Trim(),
                    string.IsNullOrWhiteSpace(cfg.Description) ? null : cfg.Description.Trim());
            })
            .ToList();
    }

    /// <summary>
    /// Builds a human-readable label for one or both naming parts (database / schema).
    /// When only one part is available, that part is used by itself (no trailing/leading pipe).
    /// </summary>
    private static string BuildSourceLocationLabel(CodeUnit codeUnit)
    {
        // A part counts as missing when it is null, empty, or contains "N/A" anywhere, ignoring
        // case. Examples: database "Sales" with schema "dbo" gives "Sales|dbo"; database "n/a"
        // with schema "dbo" gives "dbo"; both missing gives "unknown".
        var d = codeUnit.Source?.Database?.Trim();
        var s = codeUnit.Source?.Schema?.Trim();

        var hasD = !string.IsNullOrEmpty(d) && !d.Contains("N/A", StringComparison.OrdinalIgnoreCase);
        var hasS = !string.IsNullOrEmpty(s) && !s.Contains("N/A", StringComparison.OrdinalIgnoreCase);

        if (!hasD && !hasS)
        {
            return "unknown";
        }

        if (!hasD)
        {
            return s!;
        }

        if (!hasS)
        {
            return d!;
        }

        return d! + "|" + s!;
    }

    /// <summary>
    /// Builds a case-insensitive dictionary that sums counts for any key found in several inputs.
    /// Addition is commutative, so the input order does not change the totals.
    /// </summary>
    internal static Dictionary<string, int> MergeIssueCodeCounts(
        Dictionary<string, int> ewi,
        Dictionary<string, int> norvevex,
        Dictionary<string, int> prf,
        Dictionary<string, int> oos)
    {
        var merged = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        foreach (var source in new[] { ewi, norvevex, prf, oos })
        {
            foreach (var kv in source)
            {
                merged[kv.Key] = merged.GetValueOrDefault(kv.Key) + kv.Value;
            }
        }

        return merged;
    }

    private static Dictionary<string, int> ClassifyIssue(
        string code,
        Dictionary<string, int> ewi,
        Dictionary<string, int> norvevex,
        Dictionary<string, int> prf,
        Dictionary<string, int> oos)
    {
        // Every kind not matched by the switch, including any code the classifier does not place
        // in the three named kinds, falls back to the ewi dictionary.
        var kind = IssueCodeClassification.Classify(code);
        return kind switch
        {
            IssueCodeKind.FunctionalDifference => norvevex,
            IssueCodeKind.PerformanceRemark => prf,
            IssueCodeKind.OutOfScope => oos,
            _ => ewi,
        };
    }

    private static IReadOnlyList<CodeUnitIssueLoadRow> BuildObjectsRankedByIssueLoad(
        IReadOnlyList<CodeUnit> codeUnits)
    {
        // Each row holds a unit, the sum of its issue counts and its number of distinct codes. A
        // code repeated across issues adds to the total but is counted once as unique.
        var rows = new List<(CodeUnit Unit, int TotalWarnings, int UniqueCodeCount)>();
        foreach (var u in codeUnits)
        {
            if (u.Issues == null)
            {
                continue;
            }

            var total = 0;
            var codes = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (var issue in u.Issues)
            {
                if (string.IsNullOrEmpty(issue.Code))
                {
                    continue;
                }

                total += issue.Count ?? 0;
                codes.Add(issue.Code);
            }

            // Units whose issues all lack codes are left out of the ranking.
            if (codes.Count == 0)
            {
                continue;
            }

            rows.Add((u, total, codes.Count));
        }

        // Rows are ordered by total descending, then by distinct codes descending, then by display
        // name ignoring case. For example, A(total 5, unique 2) and B(total 5, unique 3) rank B
        // first. A null Id becomes an empty string, and a blank object type becomes null.
        return rows
            .OrderByDescending(c => c.TotalWarnings)
            .ThenByDescending(c => c.UniqueCodeCount)
            .ThenBy(c => GetCodeUnitStatusDisplayName(c.Unit), StringComparer.OrdinalIgnoreCase)
            .Select(c => new CodeUnitIssueLoadRow(
                c.Unit.Id ?? string.Empty,
                GetCodeUnitStatusDisplayName(c.Unit),
                string.IsNullOrWhiteSpace(c.Unit.Target?.ObjectType?.ToString())
                    ? null
                    : c.Unit.Target!.ObjectType?.ToString(),
                c.TotalWarnings,
                c.UniqueCodeCount))
            .ToList();
    }

    /// <summary>
    /// The display name falls back in order: the fully qualified target name, then the unit Id,
    /// then the source-part key. The result is trimmed.
    /// </summary>
    private static string GetCodeUnitStatusDisplayName(CodeUnit u)
    {
        var fully = u.GetFullyQualifiedTargetName();
        if (string.IsNullOrWhiteSpace(fully))
        {
            fully = u.Id ?? KeyFromUnit(u);
        }

        return fully.Trim();
    }

    private static string KeyFromUnit(CodeUnit u)
    {
        // Joins the non-blank source database, schema and name with "|". If all three are blank
        // the result is an empty string.
        return string.Join(
            "|",
            new[] { u.Source?.Database, u.Source?.Schema, u.Source?.Name }.Where(s => !string.IsNullOrWhiteSpace(s)));
    }
}
