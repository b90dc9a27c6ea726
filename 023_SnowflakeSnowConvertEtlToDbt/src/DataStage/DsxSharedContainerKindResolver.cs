using Snowflake.SnowConvert.Dsx.AST;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage;

/// <summary>
/// Resolves whether a shared container encodes a Parallel container, sharing
/// the policy ("ROOT.JobType == 3 means Parallel") across callers so the rule cannot drift.
/// </summary>
public static class DsxSharedContainerKindResolver
{
    /// <summary>Returns <see langword="true"/> when the container's ROOT record carries
    /// <c>JobType == 3</c> (Parallel container), <see langword="false"/> otherwise.</summary>
    public static bool IsParallel(DsxSharedContainer container)
    {
        // A container with no ROOT record is treated as not Parallel, since a null property never
        // equals "3".
        var rootRecord = DsxRootRecordFinder.Find(container);
        // The comparison is an exact string match; any JobType other than "3" counts as not
        // Parallel.
        return rootRecord?.Property("JobType") == "3";
    }
}
