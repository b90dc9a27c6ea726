using Miberia.Snow.Common;
using System.IO;

namespace Snowflake.SnowConvert.EtlToDbt.FileSystem;

/// <summary>
/// Decides whether two on-disk paths are safe to treat as containing one another.
///
/// <para>
/// Lexical prefix checks on full paths cannot tell a genuine nesting relationship from an
/// alias of the same directory. Resolving symbolic links to their physical destination
/// collapses such aliases before the overlap check.
/// </para>
/// </summary>
public static class PathContainmentGuard
{
    /// <summary>
    /// Throws <see cref="ArgumentException"/> when the two paths overlap — that is, when
    /// either one is <see cref="ScriptFileNaming.IsUnderDirectory">under</see> the other after
    /// link resolution. An output written inside its own input (or covering it) would have
    /// the converter's writes feed back into the next run as inputs.
    /// </summary>
    /// <param name="inputPath">The input directory.</param>
    /// <param name="outputPath">The output directory to validate.</param>
    /// <param name="context">Subject noun naming the guarded flow, for the exception message.</param>
    public static void EnsureNoOverlap(string inputPath, string outputPath, string context)
    {
        // Both sides are resolved through links so that an alias of the same directory is caught
        // as overlap.
        var physicalInput = Canonicalize(inputPath);
        var physicalOutput = Canonicalize(outputPath);
        // Tested both ways: output inside input, or input inside output.
        if (ScriptFileNaming.IsUnderDirectory(physicalInput, physicalOutput)
            || ScriptFileNaming.IsUnderDirectory(physicalOutput, physicalInput))
        {
            throw new ArgumentException(
                $"{context}: output directory '{outputPath}' overlaps input directory '{inputPath}'. " +
                "The output directory must be a fully distinct location.",
                nameof(outputPath));
        }
    }

    /// <summary>
    /// Reports whether <paramref name="candidatePath"/> lies under <paramref name="root"/>,
    /// comparing full paths without resolving links.
    /// </summary>
    public static bool IsContained(string root, string candidatePath)
    {
        // Unlike EnsureNoOverlap, links are not resolved here, so a link pointing outside the root
        // still counts as contained.
        var physicalRoot = Path.TrimEndingDirectorySeparator(Path.GetFullPath(root));
        var physicalCandidate = Path.GetFullPath(candidatePath);
        return ScriptFileNaming.IsUnderDirectory(physicalRoot, physicalCandidate);
    }

    /// <summary>
    /// The physical destination if <paramref name="path"/> names a link, otherwise the path
    /// itself, normalised.
    /// </summary>
    private static string Canonicalize(string path)
    {
        // The trailing separator is trimmed so "C:\\out\\" and "C:\\out" compare equal.
        var physicalPath = Path.TrimEndingDirectorySeparator(Path.GetFullPath(path));
        // Parent folders are resolved first, so links anywhere along the path (or above a
        // directory not yet created) are followed as well.
        var parent = Path.GetDirectoryName(physicalPath);
        if (parent != null)
            physicalPath = Path.Combine(Canonicalize(parent), Path.GetFileName(physicalPath));
        if (Directory.Exists(physicalPath))
        {
            // returnFinalTarget follows a chain of links to its end; a path that is not a link
            // gives null and is kept as is.
            if (Directory.ResolveLinkTarget(physicalPath, returnFinalTarget: true) is { } resolved)
                physicalPath = Path.TrimEndingDirectorySeparator(resolved.FullName);
        }
        else if (File.Exists(physicalPath))
        {
            if (File.ResolveLinkTarget(physicalPath, returnFinalTarget: true) is { } resolved)
                physicalPath = Path.TrimEndingDirectorySeparator(resolved.FullName);
        }

        return physicalPath;
    }
}
