namespace Snowflake.SnowConvert.Jobs.Services.Project;

/// <summary>
/// Timestamp primitives for the assessment report set's conversion-freshness check:
/// the set counts as current only if every artifact in it was written after the
/// conversion settings last changed.
/// </summary>
public static class ReportFreshness
{
    /// <summary>
    /// File system last-write time used by freshness checks. The provider can be replaced
    /// in tests; production calls use the OS-backed timestamp.
    /// </summary>
    public static DateTime LastWriteTimeUtc(
        string path,
        Func<string, DateTime>? getLastWriteTimeUtc = null)
    {
        // Any exception, including from an injected provider, yields DateTime.MinValue.
        try
        {
            // On Windows, File.GetLastWriteTimeUtc returns a fixed 1601 date for a missing file
            // instead of throwing. That date is still older than any real reference time.
            return getLastWriteTimeUtc is null
                ? File.GetLastWriteTimeUtc(path)
                : getLastWriteTimeUtc(path);
        }
        catch
        {
            // Missing or unreadable freshness evidence is treated as stale.
            return DateTime.MinValue;
        }
    }

    /// <summary>
    /// Paths whose last-write time is at/after <paramref name="notBeforeUtc"/> — the
    /// staleness reference ("written in or after the latest convert" meaning every path
    /// qualifies when no reference time is known).
    /// </summary>
    public static IEnumerable<string> WrittenSince(
        IEnumerable<string> paths,
        DateTime? notBeforeUtc,
        Func<string, DateTime>? getLastWriteTimeUtc = null)
    {
        // No reference time means nothing can be stale, so the input comes back unchanged.
        if (notBeforeUtc is not { } notBefore) return paths;

        // Lazy and inclusive: a file stamped exactly at notBefore counts as fresh, and timestamps
        // are read during enumeration, not at call time.
        return paths.Where(path =>
            LastWriteTimeUtc(path, getLastWriteTimeUtc) >= notBefore);
    }
}
