using Snowflake.SnowConvert.CodeUnitRegistry;

namespace Snowflake.SnowConvert.Jobs.Services.CodeRegistry;

/// <summary>
/// Result of the coverage preparation step: the analyses, the gaps, and any coverage
/// warnings. A failed preparation carries a single warning.
/// </summary>
public sealed record CoveragePreparation(
    IReadOnlyDictionary<string, string> Analyses,
    IReadOnlyDictionary<string, string> Gaps,
    IReadOnlyList<string> Warnings,
    bool Failed = false)
{
    /// <summary>
    /// Both dictionaries are empty and the warning list holds exactly the given warning, so callers
    /// can tell a failure from an empty success only by Failed.
    /// </summary>
    public static CoveragePreparation Failure(string warning) =>
        new(
            new Dictionary<string, string>(),
            new Dictionary<string, string>(),
            [warning],
            Failed: true);
}
