namespace Miberia.Snow.Assessment;

/// <summary>
/// Decides whether an input file participates in a <c>--where</c> filter.
/// </summary>
public static class WhereFilterSelection
{
    /// <summary>
    /// When <paramref name="filteredPaths"/> is <c>null</c> the registry is building its
    /// changes-delta from a full scan and every file is a candidate. This method is the
    /// single source of truth for that decision so the build path and the activation
    /// log line cannot diverge.
    /// </summary>
    public static bool IsSelected(
        HashSet<string>? filteredPaths,
        string inputPath,
        string relativeFilePath)
    {
        if (filteredPaths is null)
        {
            return true;
        }

        // Both parts are normalized to an absolute path, so entries in filteredPaths must also be
        // absolute full paths to match. The set's own comparer decides case sensitivity.
        var fullPath = Path.GetFullPath(Path.Combine(inputPath, relativeFilePath));
        return filteredPaths.Contains(fullPath);
    }
}
