using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.Etl;

/// <summary>
/// The first channel for ETL programs to enter a converted project: a thin extraction tree supplied to
/// `scai project add`. <see cref="ClassifyAndValidateEtl"/> classifies and gates against that tree;
/// <see cref="CopyValidEtlFilesAsync"/> copies the valid files in under the tree's own POSIX-relative
/// path with no translation.
/// </summary>
public interface IEtlCodeAddService
{
    /// <returns>
    /// The classifier's outcome, unchanged:
    /// <c>ClassifiedEtl</c> — valid buckets, gate satisfied;
    /// <c>NoEtlFound</c> — none of the run input's files are recognized ETL programs;
    /// <c>UnknownPlatform</c> — some files are recognized ETL programs whose platform is not configured;
    /// <c>ValidationFailed</c> — DTSX/DSX content failed a structural gate (SSIS/Informatica).
    /// </returns>
    EtlClassificationResult ClassifyAndValidateEtl(string runInputPath);

    /// <returns>
    /// Success: <c>ValidFiles</c> holds the files copied — thin extraction paths, relative to the
    /// destination root.
    /// Failure: <c>isProjectLayoutError</c> when the copy's layout precondition failed (e.g.
    /// code-unit-based ETL types present in the source type set), otherwise the copy failed; an error
    /// message carries the detail either way.
    /// </returns>
    Task<Result> CopyValidEtlFilesAsync(
        string runInputPath,
        IReadOnlyList<string> validEtlFiles,
        string sourceEtlPath,
        bool overwrite);
}
