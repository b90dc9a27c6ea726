namespace Snowflake.SnowConvert.Testbed.Generation;

using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.Testbed.Emit;
using Snowflake.SnowConvert.Testbed.State;

/// <summary>
/// TestbedState-backed MERGE branch provenance: one instance per generation.
/// The constructor scans the state's branch sources for MERGE branches and, for
/// each, resolves the TARGET table (the workspace table the MERGE's columns name)
/// and its key columns, then collects — in statement order — every following
/// WHEN MATCHED, WHEN NOT MATCHED and WHEN NOT MATCHED BY SOURCE branch id per
/// target.
/// </summary>
internal sealed class MergeArmProvenanceSource
{
    /// <summary>
    /// Construct kinds are compared case-insensitively through IsKind, so these tags match in any
    /// case.
    /// </summary>
    private const string MergeConstruct = "MERGE";
    private const string WhenMatched = "MERGE_WHEN_MATCHED";
    private const string WhenNotMatched = "MERGE_WHEN_NOT_MATCHED";
    /// <summary>
    /// NOT MATCHED BY TARGET is credited to the same list as NOT MATCHED.
    /// </summary>
    private const string WhenNotMatchedByTarget = "MERGE_WHEN_NOT_MATCHED_BY_TARGET";
    private const string WhenNotMatchedBySource = "MERGE_WHEN_NOT_MATCHED_BY_SOURCE";

    // Normalised names of the workspace tables.
    private readonly HashSet<string> _workspaceTables;

    // "<normalised parent-table>|<normalised key columns sorted ascending, joined ','>"
    // → arms; built once; target names that do not resolve to a workspace table are
    // never keyed.
    private readonly Dictionary<string, MergeArmProvenance> _byTargetKey = new(StringComparer.Ordinal);

    public MergeArmProvenanceSource(TestbedState state)
    {
        // Workspace table names are normalised the same way as MERGE column references, so the two
        // sets can be compared directly.
        _workspaceTables = new HashSet<string>(
            state.Tables.Select(t => Normalize(t.Object)));

        var matched = new Dictionary<string, List<string>>(StringComparer.Ordinal);
        var notMatched = new Dictionary<string, List<string>>(StringComparer.Ordinal);
        var notMatchedBySource = new Dictionary<string, List<string>>(StringComparer.Ordinal);
        var predicates = new Dictionary<string, string>(StringComparer.Ordinal);
        foreach (var container in state.GetObjects().OfType<ITestbedBranchSource>())
        {
            var branches = container.Branches;
            for (int i = 0; i < branches.Count; i++)
            {
                // Only a MERGE header starts an arm scan; stray WHEN branches outside a scanned
                // run are never attributed.
                if (!IsKind(branches[i], MergeConstruct))
                {
                    continue;
                }

                var target = ResolveTarget(branches[i]);
                // A MERGE whose target cannot be resolved to exactly one workspace table
                // contributes nothing, not even a predicate.
                if (target is not (string parentTable, IReadOnlyList<string> keyColumns))
                {
                    continue;
                }

                var key = Key(parentTable, keyColumns);
                // The first MERGE seen for a key supplies the predicate prefix.
                predicates.TryAdd(key, "MERGE " + LastSegment(parentTable));

                // Arms are taken from the branches right after the MERGE until the first non-arm
                // branch; a later MERGE starts its own scan from its own index.
                for (int j = i + 1; j < branches.Count; j++)
                {
                    // Branch ids are namespaced by the owning container's identity.
                    string id = container.BranchGlobalId(branches[j].BranchId);
                    // BY SOURCE is tested before plain NOT MATCHED so that each arm lands in
                    // exactly one list.
                    if (IsKind(branches[j], WhenMatched))
                    {
                        Add(matched, key, id);
                    }
                    else if (IsKind(branches[j], WhenNotMatchedBySource))
                    {
                        Add(notMatchedBySource, key, id);
                    }
                    else if (IsKind(branches[j], WhenNotMatched)
                        || IsKind(branches[j], WhenNotMatchedByTarget))
                    {
                        Add(notMatched, key, id);
                    }
                    else
                    {
                        // Any other construct ends this MERGE's arm run.
                        break;
                    }
                }
            }
        }

        // A key with no arm at all gets no provenance.
        foreach (var (key, predicate) in predicates)
        {
            // Missing lists become empty so a target with only some arm kinds still gets
            // provenance for the kinds it has.
            var m = matched.TryGetValue(key, out var ml) ? ml : [];
            var nm = notMatched.TryGetValue(key, out var nml) ? nml : [];
            var nmBySource = notMatchedBySource.TryGetValue(key, out var nmbsl) ? nmbsl : [];
            if (m.Count == 0 && nm.Count == 0 && nmBySource.Count == 0)
            {
                continue;
            }

            // Several MERGEs on the same key pool their arms under the first MERGE's predicate.
            _byTargetKey[key] = new MergeArmProvenance(
                m,
                nm,
                nmBySource,
                predicate + " WHEN MATCHED",
                predicate + " WHEN NOT MATCHED",
                predicate + " WHEN NOT MATCHED BY SOURCE");
        }
    }

    /// <summary>
    /// The ARM provenance of the MERGE target <paramref name="parentTable"/> keyed on
    /// <paramref name="canonicalColumns"/> (order-insensitive), or
    /// <see langword="null"/> when no MERGE with at least one arm targets that key.
    /// </summary>
    public MergeArmProvenance ForTarget(string parentTable, IReadOnlyList<string> canonicalColumns)
    {
        // Key sorts the normalised columns, so callers may pass the key columns in any order.
        return _byTargetKey.TryGetValue(Key(parentTable, canonicalColumns), out var provenance)
            ? provenance
            : null;
    }

    // The target is the UNIQUE table among the MERGE's qualified column references
    // whose normalised name is a workspace table; its key columns are that table's
    // distinct referenced columns, in first-seen order. Zero or several candidate
    // tables decline.
    private (string ParentTable, IReadOnlyList<string> KeyColumns)? ResolveTarget(ProcedureBranchState merge)
    {
        var distinctColumns = new Dictionary<string, List<string>>(StringComparer.Ordinal);
        var seenColumnsByTable = new Dictionary<string, HashSet<string>>(StringComparer.Ordinal);
        var tableNameByNormalised = new Dictionary<string, string>(StringComparer.Ordinal);
        foreach (var reference in merge.Columns)
        {
            // Unqualified references or references without a column name cannot name a target and
            // are skipped.
            if (string.IsNullOrEmpty(reference.Table) || string.IsNullOrEmpty(reference.Column))
            {
                continue;
            }

            var normalisedTable = Normalize(reference.Table);
            // The first spelling seen for a table is the one returned as the parent table name.
            tableNameByNormalised.TryAdd(normalisedTable, reference.Table);
            if (!distinctColumns.TryGetValue(normalisedTable, out var columnList))
            {
                columnList = [];
                distinctColumns[normalisedTable] = columnList;
            }

            if (!seenColumnsByTable.TryGetValue(normalisedTable, out var seenColumns))
            {
                seenColumns = new HashSet<string>(StringComparer.Ordinal);
                seenColumnsByTable[normalisedTable] = seenColumns;
            }

            // Duplicates are removed on the normalised column name, and the first spelling seen is
            // kept.
            if (seenColumns.Add(Normalize(reference.Column)))
            {
                columnList.Add(reference.Column);
            }
        }

        // Columns from source tables that are not workspace tables drop out here; two workspace
        // tables referenced in one MERGE make the target ambiguous.
        var candidates = distinctColumns.Keys.Where(_workspaceTables.Contains).ToList();
        if (candidates.Count != 1)
        {
            return null;
        }

        var columns = distinctColumns[candidates[0]];
        return columns.Count == 0 ? null : (tableNameByNormalised[candidates[0]], columns);
    }

    private static void Add(
        Dictionary<string, List<string>> map,
        string key,
        string id)
    {
        if (!map.TryGetValue(key, out var ids))
        {
            ids = [];
            map[key] = ids;
        }

        // Each id is kept once, in first-seen order.
        if (!ids.Contains(id, StringComparer.Ordinal))
        {
            ids.Add(id);
        }
    }

    private static string Key(string target, IReadOnlyList<string> columns)
    {
        // Example: table T with columns b and a, after normalisation, give "t|a,b", assuming
        // normalisation lowercases the names.
        return Normalize(target) + "|" + string.Join(
            ",", columns.Select(Normalize).OrderBy(c => c, StringComparer.Ordinal));
    }

    /// <summary>Case-insensitive kind-tag match on <see cref="ProcedureBranchState.ConstructKind"/>.</summary>
    private static bool IsKind(ProcedureBranchState branch, string kind)
        => string.Equals(branch.ConstructKind, kind, StringComparison.OrdinalIgnoreCase);

    private static string LastSegment(string qualifiedName)
    {
        var parts = IdentifierNormalizer.SplitQualifiedName(qualifiedName.Trim());
        // The predicate names only the unqualified table: "db.s.T" gives "T".
        return parts[^1];
    }

    private static string Normalize(string raw) => IdentifierNormalizer.NormalizeForComparison(raw);
}
