using Snowflake.SnowConvert.Dsx.AST;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage;

/// <summary>
/// Builds the <c>Project.Job.Stage</c> full-name string for a DSX stage.
/// </summary>
public static class DsxFullNameResolver
{
    /// <summary>
    /// Builds the <c>Project.Job.Stage</c> full name for a DSX stage. The last
    /// dot-separated segment of <paramref name="internalId"/> is matched against
    /// each content record's <c>Identifier</c>. The <c>Job</c> segment is the
    /// <c>ROOT</c> record's <c>Name</c>; the <c>Stage</c> segment is the matched
    /// record's <c>Name</c>, or the identifier itself when no record matches.
    /// </summary>
    public static string Resolve(DsxJob job, string projectId, string internalId)
    {
        // LastIndexOf returns -1 when there is no dot, so the whole id is kept; "P.J.V0S1" yields
        // "V0S1", and a trailing dot yields an empty identifier.
        var identifier = internalId.Substring(internalId.LastIndexOf('.') + 1);

        // Only the segment after the last dot is matched, so two ids ending in the same segment
        // resolve to the same stage name.
        return $"{projectId}.{GetJobName(job)}.{GetStageName(job, identifier)}";
    }

    private static string GetJobName(DsxJob job)
    {
        // Takes the first ROOT record; later ones are ignored.
        var root = job.Content.OfType<DsxRecord>()
            .FirstOrDefault(r => r.Property("Identifier")?.Equals("ROOT") == true);

        // Falls back to the job's own Identifier, then to "NO_NAME", so the result is never null.
        return root?.Property("Name") ?? job.Property("Identifier") ?? "NO_NAME";
    }

    private static string GetStageName(DsxJob job, string internalId)
    {
        // The first record whose Identifier matches wins, with case-sensitive string equality.
        var record = job.Content.OfType<DsxRecord>()
            .FirstOrDefault(record => record.Property("Identifier")?.Equals(internalId) == true);

        return record?.Property("Name") ?? internalId;
    }
}
