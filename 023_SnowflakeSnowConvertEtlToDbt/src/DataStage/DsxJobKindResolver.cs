using Snowflake.SnowConvert.Dsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Services;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage;

/// <summary>
/// Resolves the <see cref="DataStageJobKind"/> declared by a DataStage job's
/// inner <c>ROOT</c> <c>Record</c>'s <c>JobType</c> <c>Property</c>: "2" for a
/// Sequence job, "3" for a Parallel job. Any other or missing code returns
/// <c>null</c>.
/// </summary>
public static class DsxJobKindResolver
{
    private const string SequenceJobTypeCode = "2";

    private const string ParallelJobTypeCode = "3";

    public static DataStageJobKind? Resolve(DsxJob job)
    {
        // A missing ROOT record or JobType property gives a null code, which falls to the default
        // arm.
        var typeCode = DsxRootRecordFinder.Find(job)?.Property("JobType");

        // Codes are compared as exact strings, so " 3" or "03" resolve to null rather than
        // Parallel.
        return typeCode switch
        {
            SequenceJobTypeCode => DataStageJobKind.Sequence,
            ParallelJobTypeCode => DataStageJobKind.Parallel,
            _ => null,
        };
    }
}
