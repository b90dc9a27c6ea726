/*
 * Defines a coded coverage warning and the fixed codes for each coverage-saving step that can
 * fail.
 */
namespace Snowflake.SnowConvert.Jobs.Services.CodeRegistry;

/// <summary>
/// A warning raised when saving a run's coverage evidence.
/// </summary>
public sealed record CoverageWarning(string Code, string Message)
{
    /// <summary>
    /// Record equality compares both Code and Message, so two warnings sharing a code but differing
    /// in text are unequal.
    /// </summary>
    public const string BaselineNotSaved = "COVERAGE_BASELINE_NOT_SAVED";
    public const string PreparationIncomplete = "COVERAGE_PREPARATION_INCOMPLETE";
    public const string EvidenceNotSaved = "COVERAGE_EVIDENCE_NOT_SAVED";
    public const string IdentityDumpNotSaved = "COVERAGE_IDENTITY_DUMP_NOT_SAVED";
    public const string LatestPointerNotUpdated = "COVERAGE_LATEST_NOT_UPDATED";
    public const string OldRunsNotPruned = "COVERAGE_OLD_RUNS_NOT_PRUNED";
}
