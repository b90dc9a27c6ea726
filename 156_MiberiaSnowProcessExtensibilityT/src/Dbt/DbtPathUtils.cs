namespace Miberia.Snow.ProcessExtensibilityTasks.Dbt;

/// <summary>
/// Path helpers shared by the dbt staging, scanning, and postprocess stages.
/// </summary>
internal static class DbtPathUtils
{
    /// <summary>
    /// Whether a model-root-relative path contains a segment named
    /// <paramref name="segmentName"/> (case-insensitive). Avoids false matches on
    /// partial-name substrings such as a model called <c>tests_results.sql</c>
    /// or a <c>snapshots_legacy</c> directory.
    /// </summary>
    internal static bool ContainsPathSegment(string relativePath, string segmentName)
    {
        // Splits on both the platform separator and '/', so "models/tests/a.sql" matches "tests"
        // on Windows too; on Unix the two separators are the same.
        var segments = relativePath.Split(Path.DirectorySeparatorChar, '/');
        foreach (var segment in segments)
        {
            if (segment.Equals(segmentName, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
        }
        return false;
    }
}
