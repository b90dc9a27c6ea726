/*
 * Confines a path to a project root after following filesystem links. TryResolve first checks the
 * lexical full path against both the lexical root and the link-resolved root. It then resolves
 * links along the path itself and requires the result to lie under the resolved root. Each
 * rejection, including the caught exception types, becomes a PRJ0014 failure that carries a
 * reason.
 */
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.Project;

/// <summary>
/// Resolves filesystem links in paths under a project root and rejects paths
/// whose resolved target falls outside that root.
/// </summary>
internal sealed class EtlProjectPathResolver
{
    private readonly IFileSystemService _fileSystem;

    public EtlProjectPathResolver(IFileSystemService fileSystem)
    {
        _fileSystem = fileSystem;
    }

    public Result<string> TryResolve(string projectRoot, string path)
    {
        try
        {
            var lexicalRoot = Path.GetFullPath(projectRoot);
            var physicalRoot = ResolveLinks(lexicalRoot);
            var fullPath = Path.GetFullPath(path, lexicalRoot);
            // Accepting either root form lets a path written through the root's physical location
            // pass this first, link-unaware check.
            if (!IsUnderRoot(fullPath, lexicalRoot) && !IsUnderRoot(fullPath, physicalRoot))
            {
                return OutsideRoot(projectRoot, path, "path is outside project root");
            }

            var resolvedPath = ResolveLinks(fullPath);
            // The resolved path has all links expanded, so only the physical root is a valid
            // comparison here.
            return IsUnderRoot(resolvedPath, physicalRoot)
                ? Result<string>.Success(resolvedPath)
                : OutsideRoot(projectRoot, path, "filesystem link resolves outside project root");
        }
        catch (Exception ex) when (ex is ArgumentException or IOException or UnauthorizedAccessException or NotSupportedException)
        {
            return OutsideRoot(projectRoot, path, "path resolution failed: " + ex.Message);
        }
    }

    private string ResolveLinks(string fullPath, int linkDepth = 0)
    {
        // Resolve each segment in turn so links anywhere along the path are
        // followed; nesting is bounded to stop link cycles.
        if (linkDepth > 40)
        {
            throw new IOException("Filesystem link nesting exceeds the resolution limit");
        }
        var root = Path.GetPathRoot(fullPath)
            ?? throw new ArgumentException("Path must have a filesystem root", nameof(fullPath));
        var current = root;
        foreach (var segment in fullPath[root.Length..].Split(
            [Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar],
            StringSplitOptions.RemoveEmptyEntries))
        {
            current = Path.Combine(current, segment);
            var target = _fileSystem.ResolveLinkTarget(current);
            if (target != null)
            {
                // A link replaces everything resolved so far with its fully resolved target, and
                // the remaining segments are appended onto that target.
                current = ResolveLinks(Path.GetFullPath(target), linkDepth + 1);
            }
        }
        return Path.GetFullPath(current);
    }

    private static bool IsUnderRoot(string path, string root)
    {
        var trimmedRoot = Path.TrimEndingDirectorySeparator(root);
        // Appending a separator before the prefix test stops a root such as `/proj` from matching
        // `/project2/file`, while the equality test still accepts the root itself.
        return path.Equals(trimmedRoot, StringComparison.Ordinal)
               || path.StartsWith(
                   Path.EndsInDirectorySeparator(root)
                       ? root
                       : root + Path.DirectorySeparatorChar,
                   StringComparison.Ordinal);
    }

    private static Result<string> OutsideRoot(string projectRoot, string path, string reason)
    {
        return Result<string>.Failure("PRJ0014", ("ProjectRoot", projectRoot), ("Path", path), ("Reason", reason));
    }
}
