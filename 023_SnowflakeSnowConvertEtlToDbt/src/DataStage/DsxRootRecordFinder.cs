using System.Linq;
using Snowflake.SnowConvert.Dsx.AST;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage;

/// <summary>
/// Locates the <c>ROOT</c> record inside a job or a shared container.
/// Both encode the root as a record whose <c>Identifier</c> property equals
/// <c>"ROOT"</c>; centralising the locator avoids spreading the magic literal across the
/// job/container parsers.
/// </summary>
public static class DsxRootRecordFinder
{
    /// <summary>Returns the first ROOT record found inside <see cref="DsxJob"/>, or <see langword="null"/>.</summary>
    public static DsxRecord? Find(DsxJob job)
    {
        // Only direct children of the job content are searched; a ROOT record nested deeper is not
        // found. With several ROOT records the first in content order wins.
        return job.Content.OfType<DsxRecord>().FirstOrDefault(IsRoot);
    }

    /// <summary>Returns the first ROOT record found inside <see cref="DsxSharedContainer"/>, or
    /// <see langword="null"/>.</summary>
    public static DsxRecord? Find(DsxSharedContainer container)
    {
        // Unlike the job overload, container records are already typed, so no filtering by type is
        // needed.
        return container.Records.FirstOrDefault(IsRoot);
    }

    /// <summary>True when the record carries the ROOT identifier.</summary>
    public static bool IsRoot(DsxRecord record)
    {
        // A missing Identifier yields false rather than an exception; the comparison is exact and
        // case-sensitive, so "root" does not match.
        return record.Property("Identifier")?.Equals("ROOT") ?? false;
    }
}
