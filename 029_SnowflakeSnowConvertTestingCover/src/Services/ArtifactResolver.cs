using System.IO.Abstractions;

namespace Snowflake.SnowConvert.Testing.Coverage.Services;

/// <summary>
/// Resolves paired SnowConvert runtime artifacts from an instrumentation output directory.
///
/// Layout:
///   - Files : {root}/deterministic/{timestamp}/*.sql
///   - Files : {root}/mapping/{timestamp}/*.mapping.json
///   - The newest directory is picked by its name under ordinal ordering.
/// </summary>
internal sealed class ArtifactResolver(IFileSystem fs)
{
    public string? FindDeterministicFile(string artifactsPath) =>
        FindLatestFile(artifactsPath, "deterministic", "*.sql");

    public string? FindMappingFile(string artifactsPath) =>
        FindLatestFile(artifactsPath, "mapping", "*.mapping.json");

    private string? FindLatestFile(string artifactsPath, string subdir, string pattern)
    {
        var subdirPath = Path.Combine(artifactsPath, subdir);
        if (!fs.Directory.Exists(subdirPath))
        {
            return null;
        }

        // Ordinal descending order picks the newest folder only if the timestamp names sort in
        // time order, e.g. with fixed-width digits.
        var latestDir = fs.Directory.EnumerateDirectories(subdirPath)
            .OrderByDescending(d => Path.GetFileName(d), StringComparer.Ordinal)
            .FirstOrDefault();

        // Returns the first match in the newest folder, in whatever order enumeration gives, or
        // null when that folder has none.
        return latestDir is null ? null : fs.Directory.EnumerateFiles(latestDir, pattern).FirstOrDefault();
    }
}
