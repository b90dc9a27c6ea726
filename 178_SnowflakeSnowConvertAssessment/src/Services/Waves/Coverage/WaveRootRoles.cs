using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Snowflake.SnowConvert.Assessment.Models.Waves.Coverage;
using Snowflake.SnowConvert.Assessment.Services.Waves.Graph;
using Snowflake.SnowConvert.CodeUnitRegistry;

namespace Snowflake.SnowConvert.Assessment.Services.Waves.Coverage;

/// <summary>
/// What a root is in the business: one of <see cref="WaveRootRoleNames"/>, and the process that
/// anchors it — its own source for a process root, the source of the process writing it for a
/// fed root, none otherwise.
/// </summary>
/// <param name="Role">The role name.</param>
/// <param name="Anchor">The anchoring process's source path (its id when it has no path), or null.</param>
internal sealed record WaveRootRole(string Role, string? Anchor);

/// <summary>
/// Gives every root a role: a <b>process</b> runs work (ETL package or job, script, stored
/// procedure, macro); a data root some process writes is <b>fed</b> by it; a BI report is a
/// <b>consumer</b>; any other root is <b>data only</b> — estate nothing in the project loads or
/// uses.
/// </summary>
internal static class WaveRootRoles
{
    public static IReadOnlyDictionary<string, WaveRootRole> Classify(CurGraph graph, IEnumerable<WaveRoot> roots)
    {
        ArgumentNullException.ThrowIfNull(graph);
        ArgumentNullException.ThrowIfNull(roots);

        var roles = new Dictionary<string, WaveRootRole>(StringComparer.Ordinal);
        foreach (var root in roots)
        {
            var unit = graph.Units[root.Id];
            if (IsProcess(unit))
            {
                roles[root.Id] = new WaveRootRole(WaveRootRoleNames.Process, AnchorOf(unit));
                continue;
            }

            if (WaveUnitFacts.IsBi(unit))
            {
                roles[root.Id] = new WaveRootRole(WaveRootRoleNames.Consumer, null);
                continue;
            }

            // The first writing process in ordinal id order anchors a fed root, so the anchor is
            // the same on every run.
            var writer = graph.WritersOf(root.Id)
                .Order(StringComparer.Ordinal)
                .Select(id => graph.TryGetUnit(id, out var writerUnit) ? writerUnit : null)
                .FirstOrDefault(writerUnit => writerUnit is not null && IsProcess(writerUnit));
            roles[root.Id] = writer is not null
                ? new WaveRootRole(WaveRootRoleNames.Fed, AnchorOf(writer))
                : new WaveRootRole(WaveRootRoleNames.DataOnly, null);
        }

        return roles;
    }

    /// <summary>Whether the unit runs work rather than holds data. BI reports never do.</summary>
    public static bool IsProcess(CodeUnit unit)
    {
        ArgumentNullException.ThrowIfNull(unit);
        if (WaveUnitFacts.IsBi(unit) || WaveUnitFacts.IsMissing(unit))
        {
            return false;
        }

        return unit.Kind is CodeUnitKind.Etl or CodeUnitKind.Script or CodeUnitKind.Package or CodeUnitKind.Process
                   or CodeUnitKind.Procedure or CodeUnitKind.Workflow
               || WaveUnitFacts.ObjectTypeOf(unit) is ObjectType.Procedure or ObjectType.StoredProcedure
                   or ObjectType.Macro or ObjectType.Job or ObjectType.Task;
    }

    /// <summary>
    /// The folder of the process an anchor names: the anchor path's direct parent folder, unless
    /// that folder is generic (source, etl, ssis, packages…) or the anchor has no folder.
    /// </summary>
    public static string? Folder(string anchor)
    {
        if (string.IsNullOrWhiteSpace(anchor))
        {
            return null;
        }

        var folder = Path.GetFileName(Path.GetDirectoryName(anchor.Replace('\\', '/').TrimEnd('/')) ?? string.Empty);
        return string.IsNullOrWhiteSpace(folder) || WaveSubjects.GenericFolders.Contains(folder) ? null : folder;
    }

    private static string AnchorOf(CodeUnit unit)
    {
        var path = unit.Files?.Source?.Path;
        return string.IsNullOrWhiteSpace(path) ? unit.Id : path.Replace('\\', '/');
    }
}
