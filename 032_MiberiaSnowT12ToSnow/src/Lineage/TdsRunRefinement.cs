using Zenletia.Common.AST;
using Miberia.T12Data.Script.Ast;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Snow.T12ToSnow.Lineage;

/// <summary>
/// Whole-unit pass over the stamped <c>TdsRun</c> resolutions. Promotes a
/// resolution to <c>Checkpoint</c> when the run target matches an
/// <c>.EXPORT FILE</c> path in the same unit, and marks <c>Resolved</c>
/// runs as chained when the run-chain index knows the target as a caller.
/// </summary>
public static class TdsRunRefinement
{
    /// <summary>
    /// This must run after the collector has stamped every run in the unit and recorded every
    /// caller; unstamped runs are skipped.
    /// </summary>
    public static void Refine(
        TdsUnit unit,
        IDecorable instance,
        IBteqRunChainIndex chainIndex)
    {
        if (unit is null) return;

        var runNodes = TdsRunResolver.ExtractRunNodes(unit.Stats);
        if (runNodes.Count == 0) return;

        var exportPaths = CollectExportPaths(unit);

        foreach (var run in runNodes)
        {
            var current = run.GetTdsRunResolution(instance);
            if (current is not { } c) continue;

            // Checkpoint is applied before chain, and ApplyChain acts only on Resolved, so a run
            // promoted to Checkpoint is never marked as chained.
            var promoted = ApplyCheckpoint(run, c, exportPaths);
            promoted = ApplyChain(promoted, chainIndex);
            // The record struct compares by value, so the decoration is written again only when a
            // field actually changed.
            if (!promoted.Equals(c))
            {
                run.SetTdsRunResolution(instance, promoted);
            }
        }
    }

    private static TdsRunResolution ApplyCheckpoint(
        T12Data.Script.Ast.TdsRun run,
        TdsRunResolution current,
        IReadOnlySet<string> exportPaths)
    {
        if (exportPaths.Count == 0) return current;
        if (!run.Filename.HasValue) return current;

        // Export paths are normalised the same way and compared without regard to case, so
        // "A\\b.txt" matches "a/b.txt". Unlike Classify, quotes are not stripped here.
        var key = NormalisePath(run.Filename.Value.FullOriginalPath);
        if (string.IsNullOrEmpty(key)) return current;

        if (!exportPaths.Contains(key)) return current;

        return current with { Kind = TdsRunResolutionKind.Checkpoint };
    }

    /// <summary>
    /// Tags a Resolved run as chained when the chain index has recorded the
    /// target file as a caller of another RUN.
    /// </summary>
    private static TdsRunResolution ApplyChain(
        TdsRunResolution current,
        IBteqRunChainIndex chainIndex)
    {
        if (current.Kind != TdsRunResolutionKind.Resolved) return current;
        // Basename is non-null for Resolved, because Classify always sets it for that kind.
        if (chainIndex.ContainsRunCaller(current.Basename)) {
            return current with { IsChained = true };
        }
        return current;
    }

    private static IReadOnlySet<string> CollectExportPaths(TdsUnit unit)
    {
        var paths = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        // Only exports wrapped in TdsStatementSColon, at the top level of the unit, are collected.
        foreach (var stat in unit.Stats.OfType<T12Data.Script.Ast.TdsStatementSColon>())
        {
            if (stat.Statement is T12Data.Script.Ast.TdsExportFile { File: not null } exportStat)
            {
                var normalised = NormalisePath(exportStat.File.Filename.FullOriginalPath);
                if (!string.IsNullOrEmpty(normalised)) paths.Add(normalised);
            }
        }
        return paths;
    }

    /// <summary>
    /// Backslashes become forward slashes and surrounding whitespace is trimmed; null or empty
    /// input gives an empty string.
    /// </summary>
    private static string NormalisePath(string path)
        => string.IsNullOrEmpty(path)
            ? string.Empty
            : path.Replace('\\', '/').Trim();
}
