using System.IO;
using Miberia.Snow.Common.Lineage;
using Miberia.T12Data.Script.Ast;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Snow.T12ToSnow.Lineage;

/// <summary>
/// Static, stateless classifier for a <see cref="TdsRun"/> AST node.
///
/// Resolution order, first match wins:
/// <list type="number">
///   <item>Skip option present → <see cref="TdsRunResolutionKind.SkipClause"/></item>
///   <item>No Filename, empty path or empty basename → <see cref="TdsRunResolutionKind.Empty"/></item>
///   <item>LOGIN-related path → <see cref="TdsRunResolutionKind.LogonNotRequired"/></item>
///   <item>Basename holds a variable token → <see cref="TdsRunResolutionKind.UnresolvableVariable"/></item>
///   <item>Basename not in index: logon file name → <see cref="TdsRunResolutionKind.LogonNotRequired"/>, otherwise <see cref="TdsRunResolutionKind.MissingFile"/></item>
///   <item>Otherwise → <see cref="TdsRunResolutionKind.Resolved"/></item>
/// </list>
/// </summary>
public static class TdsRunResolver
{
    // Target file extensions that are renamed to the converted .sql output.
    private const string BteqExtension = ".bteq";
    private const string BtqExtension  = ".btq";
    private const string ConvertedSuffix = "_BTEQ.sql";

    /// <summary>
    /// The order of the checks is significant: a LOGIN-related path wins over a variable token, and
    /// a skip option wins over everything else.
    /// </summary>
    public static TdsRunResolution Classify(
        TdsRun run,
        IInputTreeFileIndex fileIndex)
    {
        if (run.Skip.HasValue)
        {
            return new TdsRunResolution(TdsRunResolutionKind.SkipClause, null);
        }

        if (!run.Filename.HasValue)
        {
            return new TdsRunResolution(TdsRunResolutionKind.Empty, null);
        }

        // Backslashes are turned into slashes first, so Path.GetFileName splits on '/' on every
        // platform.
        string path = StripQuotes(run.Filename.Value.FullOriginalPath.Replace('\\', '/'));
        if (string.IsNullOrEmpty(path))
        {
            return new TdsRunResolution(TdsRunResolutionKind.Empty, null);
        }

        // This check uses the full path, before the basename is taken.
        if (TdsPathTranslator.IsLoginRelatedPath(path))
        {
            return new TdsRunResolution(TdsRunResolutionKind.LogonNotRequired, null);
        }

        string basename = Path.GetFileName(path);
        if (string.IsNullOrEmpty(basename))
        {
            return new TdsRunResolution(TdsRunResolutionKind.Empty, null);
        }

        // Names holding '}' or "%>" are also treated as unresolvable variables, on top of the
        // translator's own check.
        if (!IsLiteralBasename(basename))
        {
            return new TdsRunResolution(TdsRunResolutionKind.UnresolvableVariable, null);
        }

        string? relativePath = fileIndex.GetRelativePath(basename);
        if (relativePath is null)
        {
            // A logon file name counts only when it is absent from the index; one present in the
            // index resolves normally.
            if (TdsPathTranslator.IsLogonFileName(basename))
            {
                return new TdsRunResolution(TdsRunResolutionKind.LogonNotRequired, null);
            }
            return new TdsRunResolution(TdsRunResolutionKind.MissingFile, Basename: basename);
        }

        return new TdsRunResolution(
            TdsRunResolutionKind.Resolved,
            Basename: basename,
            OutputBasename: ToOutputBasename(basename),
            OutputPutPath: ToOutputPath(relativePath));
    }

    private static bool IsLiteralBasename(string basename)
        => !TdsPathTranslator.ContainsUnresolvableVariable(basename) &&
           !basename.Contains('}') &&
           !basename.Contains("%>");

    /// <summary>
    /// Returns the converted form of a basename: <c>.bteq</c>/<c>.btq</c>
    /// files become <c>&lt;name&gt;_BTEQ.sql</c>; other names are unchanged.
    /// </summary>
    private static string ToOutputBasename(string basename)
    {
        string extension = Path.GetExtension(basename);
        if (string.Equals(extension, BteqExtension, StringComparison.OrdinalIgnoreCase) ||
            string.Equals(extension, BtqExtension,  StringComparison.OrdinalIgnoreCase))
        {
            // The match ignores case; for example "Load.BTQ" becomes "Load_BTEQ.sql".
            return Path.GetFileNameWithoutExtension(basename) + ConvertedSuffix;
        }
        return basename;
    }

    /// <summary>
    /// For example "jobs\\a.bteq" becomes "jobs/a_BTEQ.sql", and a path with no directory gives
    /// just the basename.
    /// </summary>
    private static string ToOutputPath(string relativeSourcePath)
    {
        string outputBasename = ToOutputBasename(Path.GetFileName(relativeSourcePath));
        string? directory = Path.GetDirectoryName(relativeSourcePath)?.Replace('\\', '/');

        return !string.IsNullOrEmpty(directory)
            ? $"{directory}/{outputBasename}"
            : outputBasename;
    }

    /// <summary>
    /// Strip simple start/end quote wrappers (single or double quotes).
    /// </summary>
    private static string StripQuotes(string path)
    {
        // Quotes are removed only when both ends carry the same kind of quote; a single quote
        // character on its own is left unchanged.
        if (path.Length >= 2 &&
            ((path[0] == '\'' && path[^1] == '\'') ||
             (path[0] == '"' && path[^1] == '"')))
        {
            return path[1..^1];
        }
        return path;
    }

    /// <summary>
    /// Returns the <see cref="TdsRun"/> statements wrapped in
    /// <see cref="TdsStatementSColon"/> nodes of the given statement list.
    /// </summary>
    public static List<TdsRun> ExtractRunNodes(IEnumerable<IScriptStat> stats)
        => stats.OfType<TdsStatementSColon>()
                .Select(static s => s.Statement)
                .OfType<TdsRun>()
                .ToList();
}
