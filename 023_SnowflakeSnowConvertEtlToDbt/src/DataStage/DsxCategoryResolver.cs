using System.Linq;
using Snowflake.SnowConvert.Dsx.AST;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage;

/// <summary>
/// Resolves the DataStage job category (family) from a parsed DSX job by inspecting the
/// DataStage-specific JobType property on the Job-ROOT record.
/// </summary>
/// <remarks>
/// Category values are plain words (SequenceJob, ServerJob, ParallelJob, UnrecognizedJob).
/// The on-disk JobType codes live in named constants.
/// </remarks>
public static class DsxCategoryResolver
{
    // Code 2 is a Sequence job: a control job assembled from activity stages and link conditions.
    private const string SequenceJobTypeCode = "2";

    // Code 1 is a Server job.
    private const string ServerJobTypeCode = "1";

    // Code 3 is a Parallel job.
    private const string ParallelJobTypeCode = "3";

    /// <summary>
    /// Resolves the job category for a parsed DSX job from its JobType property and emits one of
    /// four words: SequenceJob, ServerJob, ParallelJob, or UnrecognizedJob.
    /// </summary>
    /// <param name="job">The parsed DSX job whose JobType is inspected.</param>
    /// <returns>The category word; never null or empty.</returns>
    public static string Resolve(DsxJob job)
    {
        var jobType = GetRootJobType(job);

        // JobType is compared as exact text, so a value with surrounding spaces or other
        // formatting falls to UnrecognizedJob.
        switch (jobType)
        {
            case SequenceJobTypeCode:
                return "SequenceJob";
            case ServerJobTypeCode:
                return "ServerJob";
            case ParallelJobTypeCode:
                return "ParallelJob";
            // A null jobType from GetRootJobType also lands here, so callers always get one of the
            // four words.
            default:
                // No reachable JobType (missing ROOT record, missing property, or unrecognized code).
                return "UnrecognizedJob";
        }
    }

    /// <summary>
    /// Reads the DataStage JobType property from the ROOT record of a job based on the 'Identifier'.
    /// </summary>
    /// <param name="job">The parsed DSX job to inspect.</param>
    /// <returns>The JobType property value, or null if the ROOT record or JobType property is missing.</returns>
    private static string? GetRootJobType(DsxJob job)
    {
        // The ROOT record carries a JobType property; find it at the job level by
        // matching the Identifier field to 'ROOT'.
        var rootRecord = job.Content
            .OfType<DsxRecord>()
            .FirstOrDefault(r => r.Property("Identifier")?.Equals("ROOT") ?? false);

        // Only the first record whose Identifier is ROOT is consulted; the Equals match is
        // case-sensitive, and a record lacking Identifier is skipped.
        if (rootRecord is not null)
        {
            return rootRecord.Property("JobType");
        }

        return null;
    }
}
