using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis.Variables;

/// <summary>
/// Moves Windows file system paths held by a SSIS package's variables onto a
/// Snowflake named stage (<c>@&lt;STAGE_PLACEHOLDER&gt;</c>).
///
/// A Windows path that matches the root under which the package's files are staged
/// becomes the stage itself; any other becomes a scoped stage path carrying its
/// segments below that root.
///
/// The stage is a single placeholder that a developer fills in with the target
/// Snowflake stage.
/// </summary>
public static class WindowsPathStageBinder
{
    /// <summary>
    /// Matches a drive-letter root with either separator, such as C:\ or d:/; UNC paths starting
    /// with two backslashes are accepted separately in TryGetWindowsPath.
    /// </summary>
    private static readonly Regex DrivePath = new Regex(@"^[A-Za-z]:[\\/]", RegexOptions.Compiled | RegexOptions.CultureInvariant);

    /// <summary>
    /// Given a package's variable definitions, return the value for every variable,
    /// keyed by the original definition. Variables that reference a Windows path get
    /// the rewritten value and the original path; all others keep their value.
    /// </summary>
    public static IReadOnlyDictionary<EtlVariableDefinition, (object Value, string OriginalPath)> Rewrite(
        IReadOnlyList<EtlVariableDefinition> variables)
    {
        var windowsVariables = variables
            .Where(v => TryGetWindowsPath(v.Value, out _))
            .ToList();

        // The root is chosen once from all variables, so every rewritten path in the package is
        // made relative to the same stage root.
        var root = ChooseRoot(variables, windowsVariables);

        var result = new Dictionary<EtlVariableDefinition, (object, string)>();
        foreach (var variable in variables)
        {
            if (!TryGetWindowsPath(variable.Value, out var path))
            {
                // Non-path values pass through unchanged with a null original path; every input
                // variable always gets an entry.
                result[variable] = (variable.Value, null);
                continue;
            }

            result[variable] = (Bind(path, root), path);
        }

        return result;
    }

    /// <summary>
    /// True when a Windows path names a folder rather than a file. A path that ends in
    /// a separator, or whose final segment carries no file extension, is taken as a
    /// folder.
    /// </summary>
    public static bool NamesFolder(string path)
    {
        if (string.IsNullOrWhiteSpace(path))
        {
            return false;
        }

        // Only the normalized form is tested for an extension; the trailing-separator checks use
        // the raw path because Normalize strips those separators.
        var normalized = Normalize(path.Replace('/', '\\'));
        return path.EndsWith('\\') || path.EndsWith('/') || !LooksLikeFile(normalized);
    }

    private static string ChooseRoot(
        IReadOnlyList<EtlVariableDefinition> variables,
        IEnumerable<EtlVariableDefinition> windows)
    {
        // A value named by one of the package's '*RootPath' variables is the directory
        // under which the package's files are staged; the deepest one is preferred.
        var fromVariables = variables
            .Where(v => v.Name.EndsWith("RootPath", System.StringComparison.OrdinalIgnoreCase))
            .Select(NormalizedWindowsPathOrNull)
            .Where(path => !string.IsNullOrEmpty(path));

        // Longest text wins, so with C:\Data and C:\Data\In both named by RootPath variables,
        // C:\Data\In becomes the root.
        var deepestRootVariable = fromVariables
            .OrderByDescending(path => path.Length)
            .FirstOrDefault();

        if (!string.IsNullOrEmpty(deepestRootVariable))
        {
            return deepestRootVariable;
        }

        var paths = windows
            .Select(NormalizedWindowsPathOrNull)
            .Where(path => path != null)
            .Cast<string>()
            .ToList();

        if (paths.Count == 0)
        {
            return null;
        }

        // For C:\Data\In\a.csv and C:\Data\Out\b.csv the prefix is C:\Data; for paths on different
        // drives it is empty, so null is returned below.
        var commonPrefix = CommonDirectoryPrefix(paths);

        // A file path shared by every variable can be its own common prefix. Step up to its directory
        // so that a lone file path becomes a scoped stage path rather than the stage
        // root itself.
        if (paths.All(path => path.Equals(commonPrefix, System.StringComparison.OrdinalIgnoreCase)) &&
            LooksLikeFile(commonPrefix) && commonPrefix.Contains('\\'))
        {
            var parentDirectory = commonPrefix.Substring(0, commonPrefix.LastIndexOf('\\'));
            if (!string.IsNullOrEmpty(parentDirectory))
            {
                return parentDirectory;
            }
        }

        // A null root makes each path fall back to its own directory in ResolveEffectiveRoot.
        return string.IsNullOrEmpty(commonPrefix) ? null : commonPrefix;
    }

    private static string NormalizedWindowsPathOrNull(EtlVariableDefinition variable)
    {
        return TryGetWindowsPath(variable.Value, out var path) ? Normalize(path) : null;
    }

    private static string Bind(string original, string root)
    {
        var normalized = Normalize(original);
        var effectiveRoot = ResolveEffectiveRoot(normalized, root);

        if (normalized.Equals(effectiveRoot, System.StringComparison.OrdinalIgnoreCase))
        {
            return "@<STAGE_PLACEHOLDER>";
        }

        // The extra character skips the separator after the root; C:\Data\In\a.csv under root
        // C:\Data gives @<STAGE_PLACEHOLDER>/In/a.csv.
        var relative = normalized.Substring(effectiveRoot.Length + 1).Replace('\\', '/');
        return $"@<STAGE_PLACEHOLDER>/{relative}";
    }

    private static string ResolveEffectiveRoot(string normalized, string root)
    {
        // The trailing backslash keeps C:\Database from counting as under root C:\Data.
        if (!string.IsNullOrEmpty(root) &&
            (normalized.Equals(root, System.StringComparison.OrdinalIgnoreCase) ||
             normalized.StartsWith($@"{root}\", System.StringComparison.OrdinalIgnoreCase)))
        {
            return root;
        }

        // The package does not share a root with this path. Use the file's own
        // directory rather than an unrelated parent.
        if (LooksLikeFile(normalized) && normalized.Contains('\\'))
        {
            return normalized.Substring(0, normalized.LastIndexOf('\\'));
        }

        // A folder outside the root is its own root, so it binds to the bare stage.
        return normalized;
    }

    private static string CommonDirectoryPrefix(IReadOnlyList<string> paths)
    {
        var split = paths.Select(path => path.Split('\\')).ToList();
        // Comparison stops at the shortest path so indexing parts[i] never runs past any path.
        var shortest = split.Min(parts => parts.Length);

        var segments = new List<string>();
        for (var i = 0; i < shortest; i++)
        {
            var segment = split[0][i];
            // Segments compare case-insensitively, matching how Windows treats paths.
            if (split.Any(parts => !parts[i].Equals(segment, System.StringComparison.OrdinalIgnoreCase)))
            {
                break;
            }

            segments.Add(segment);
        }

        return string.Join('\\', segments);
    }

    private static bool TryGetWindowsPath(object value, out string path)
    {
        // Non-string values, including null, become empty and are rejected as paths.
        path = value as string ?? string.Empty;
        if (string.IsNullOrWhiteSpace(path))
        {
            return false;
        }

        return DrivePath.IsMatch(path) || path.StartsWith(@"\\", System.StringComparison.Ordinal);
    }

    private static string Normalize(string path)
    {
        return path.Replace('/', '\\').TrimEnd('\\');
    }

    private static bool LooksLikeFile(string normalizedPath)
    {
        var fileName = normalizedPath.Contains('\\')
            ? normalizedPath.Substring(normalizedPath.LastIndexOf('\\') + 1)
            : normalizedPath;

        // Any dot in the last segment counts, so a folder like v1.2 is treated as a file.
        return fileName.Contains('.');
    }
}
