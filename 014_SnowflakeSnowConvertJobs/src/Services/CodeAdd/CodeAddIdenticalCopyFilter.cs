using Snowflake.SnowConvert.Jobs.Services.FileManagement;

namespace Snowflake.SnowConvert.Jobs.Services.CodeAdd;

/// <summary>One duplicate copy Add will stage once instead of twice.</summary>
/// <param name="AbsolutePath">Where this copy lives in the input repository.</param>
/// <param name="RelativePath">The staged location it would have used.</param>
/// <param name="SameAsRelativePath">The staged location of the byte-identical copy that is kept.</param>
public sealed record CodeAddSkippedCopy(string AbsolutePath, string RelativePath, string SameAsRelativePath);

/// <summary>
/// Collapses byte-identical duplicate copies of one file before Add stages the repository.
/// </summary>
public static class CodeAddIdenticalCopyFilter
{
    /// <summary>
    /// Project-owned support files, which are exempt from skipping when their own folder
    /// would otherwise keep no other file.
    /// </summary>
    private static readonly IReadOnlySet<string> ProjectSupportExtensions =
        new HashSet<string>(StringComparer.OrdinalIgnoreCase) { ".params", ".conmgr" };

    /// <summary>
    /// Finds files (other than .sqlproj files) with the same extension, length, owning project
    /// folder, content hash and source database. In each such group the copy with the fewest path
    /// segments, then the shortest relative path, then the first in ordinal order is kept; the
    /// others are reported as skipped. A project-support copy (.params/.conmgr) is skipped only
    /// when its folder still holds another file that is staged.
    /// </summary>
    public static IReadOnlyList<CodeAddSkippedCopy> FindIdenticalCopies(
        IReadOnlyList<StagedFile> staged,
        IFileSystemService fileSystem,
        Func<StagedFile, string>? databaseOf = null)
    {
        // Without a database selector every file falls into the same database bucket, so only hash
        // and location decide duplicates.
        databaseOf ??= _ => string.Empty;
        var skipped = new List<CodeAddSkippedCopy>();
        var projectFolders = staged
            .Where(f => f.RelativePath.EndsWith(".sqlproj", StringComparison.OrdinalIgnoreCase))
            .Select(f => Path.GetDirectoryName(f.AbsolutePath) + Path.DirectorySeparatorChar)
            .ToList();

        // Length and extension are checked before hashing so that only files that might match are
        // read in full.
        foreach (var byExtensionAndLength in staged
                     .Where(f => !CodeAddEngineIsolation.IsSqlProjectFile(f.RelativePath))
                     .GroupBy(f => (Extension: Path.GetExtension(f.RelativePath).ToLowerInvariant(),
                                    Length: fileSystem.GetFileLength(f.AbsolutePath),
                                    OwningProject: OwningProjectFolder(projectFolders, f.AbsolutePath))))
        {
            // A file that is alone in its bucket cannot have a duplicate, so its content is never
            // hashed.
            if (byExtensionAndLength.Count() < 2)
            {
                continue;
            }

            // Identical content from different source databases is not a duplicate, so copies
            // are grouped by source database as well as by content hash.
            foreach (var byDatabase in byExtensionAndLength.GroupBy(f => (
                         Hash: CodeAddContentHash.OfFile(fileSystem, f.AbsolutePath),
                         Database: databaseOf(f))))
            {
                var ordered = byDatabase
                    .OrderBy(f => SegmentCount(f.RelativePath))
                    .ThenBy(f => f.RelativePath.Length)
                    .ThenBy(f => f.RelativePath, StringComparer.Ordinal)
                    .ToList();
                // Example: for "a/x.sql" and "b/c/x.sql", the first is kept because it has fewer
                // separators.
                var kept = ordered[0].RelativePath;
                skipped.AddRange(ordered.Skip(1).Select(f => new CodeAddSkippedCopy(f.AbsolutePath, f.RelativePath, kept)));
            }
        }

        // Return early so staged files are not scanned again when nothing was skipped.
        if (skipped.Count == 0)
        {
            return skipped;
        }

        // Folders are computed from files that stay staged after skipping, so a support file is
        // kept when its folder would otherwise lose every kept package.
        var skippedPaths = skipped.Select(c => c.AbsolutePath).ToHashSet(StringComparer.Ordinal);
        var foldersWithKeptPackages = staged
            .Where(f => !IsProjectSupportFile(f.RelativePath) && !skippedPaths.Contains(f.AbsolutePath))
            .Select(f => Path.GetDirectoryName(f.AbsolutePath) ?? string.Empty)
            .ToHashSet(StringComparer.Ordinal);

        // A project-support copy stays staged when no other kept file remains in its folder.
        return skipped
            .Where(c => !IsProjectSupportFile(c.RelativePath)
                        || !foldersWithKeptPackages.Contains(Path.GetDirectoryName(c.AbsolutePath) ?? string.Empty))
            .OrderBy(c => c.RelativePath, StringComparer.Ordinal)
            .ToList();
    }

    private static bool IsProjectSupportFile(string path)
        => ProjectSupportExtensions.Contains(Path.GetExtension(path));

    /// <summary>The deepest staged .sqlproj folder containing <paramref name="path"/>.</summary>
    private static string OwningProjectFolder(IReadOnlyList<string> projectFolders, string path)
        => projectFolders.Where(folder => path.StartsWith(folder, StringComparison.Ordinal))
            .MaxBy(folder => folder.Length) ?? string.Empty;

    /// <summary>
    /// Only separators are counted, so this is segments minus one; the ordering is the same either
    /// way.
    /// </summary>
    private static int SegmentCount(string relativePath)
        => relativePath.Count(c => c is '/' or '\\');
}
