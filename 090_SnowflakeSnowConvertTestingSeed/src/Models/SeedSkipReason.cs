using System.Text.Json;

namespace Snowflake.SnowConvert.Testing.Seed.Models;

/// <summary>
/// Stable machine-readable classification of an unmatched code unit / non-executable file /
/// non-UTF-8 script (the <c>invariant_violations.md</c> Check 1 "why"). The Workbench is the
/// consumer — it captions each reason and gives its most actionable next step.
/// </summary>
public enum SeedSkipReason
{
    /// <summary>Not classified — the default for an older CUR carrying no sidecar.</summary>
    Unknown,

    /// <summary>The script itself could not be decoded as UTF-8.</summary>
    UnreadableScript,

    /// <summary>The CUR recorded no on-disk path (<c>ConvertedPathFile</c> was empty).</summary>
    NoArtifactsPath,

    /// <summary>A non-executable file under the conversion-compatibility rule (UDF/CTE/derived-table).</summary>
    NotExecutableFile,

    /// <summary>The procedure defines function-local routines only, reachable via their enclosing unit.</summary>
    FunctionLocalRoutine,

    /// <summary>The procedure contains unparsed tokens (parser recovery) and is not test-seeded.</summary>
    UnparsedTokens,

    /// <summary>A routine-less proc whose only statements are <c>CREATE TABLE</c> — default test presence.</summary>
    TableDefinitionOnly,

    // The ETL seed's reasons (held in SeedSkipReason.OtherVersion.cs, another version of this enum).
    NoEligibleParts,
    MixedFormat,
    PendingFormat,
    UnknownFormat,
    MissingDependency,
    NoWriteDependencies,
    MissingCanonicalName,
    UnsupportedPlatform,
    NoExecutableEntryPoint,
    UnresolvableDbtProject,
    UnmigratableUserEditsPreserved,
}

/// <summary>
/// Reason codes come from enum names, so renaming a member changes the emitted JSON code.
/// </summary>
internal static class SeedSkipReasonExtensions
{
    /// <summary>The JSON reason code for a reason (the snake_case enum name).</summary>
    internal static string ToReasonCode(this SeedSkipReason reason) =>
        JsonNamingPolicy.SnakeCaseLower.ConvertName(reason.ToString());

    /// <summary>Human text for reason codes that have no entry in the CUR's <c>Reason</c> domain.</summary>
    internal static string DescribeReasonCode(this string reasonCode) =>
        reasonCode == SeedSkipReason.NoArtifactsPath.ToReasonCode()
            ? "no artifacts path in the CUR" // CodeUnitReason has no value for this
            : reasonCode;

    /// <summary>
    /// Counts the classified skips by reason code, highest first with ties broken by the code
    /// name — the order the CLI stderr summary and the refusal detail share.
    /// </summary>
    internal static Dictionary<string, int> SummarizeByReason(
        this IEnumerable<(string FullName, string Origin, SeedSkipReason Reason)> skipped) =>
        skipped
            .GroupBy(skip => skip.Reason)
            .OrderByDescending(group => group.Count())
            .ThenBy(group => group.Key.ToReasonCode(), StringComparer.Ordinal)
            .ToDictionary(group => group.Key.ToReasonCode(), group => group.Count());
}
