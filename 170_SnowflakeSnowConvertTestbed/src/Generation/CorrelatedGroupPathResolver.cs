/*
 * Turns a declared correlated group into a GroupBindingPlan, or into a diagnostic that explains
 * why the group was dropped. Resolve collects the group's in-workspace tables and builds FK edges
 * among them. It then rejects duplicate links, cycles, several roots and disconnected tables. For
 * each non-root table it picks a chain edge to its deepest parent and treats any other in-group
 * links as closing links. It checks key sets, closing links and contributed columns, and tests
 * every sample tuple value against the column's enum and CHECK hint. Every rejection returns a
 * Resolution with a null plan and a message; success returns the plan with no message.
 */
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// Resolves a declared PK/FK path group into a <see cref="GroupBindingPlan"/> through the same per-column and FK registries the seeder
/// uses.
/// </summary>
internal static class CorrelatedGroupPathResolver
{
    /// <summary>
    /// Resolves <paramref name="group"/> in the function's <paramref name="tablesByName"/> index. Sample tuple values are checked against
    /// each contributed column's enum and CHECK; unsupported shapes drop the group with a diagnostic.
    /// </summary>
    internal static Resolution Resolve(CorrelatedGroupState group, IReadOnlyDictionary<string, TestbedTableState> tablesByName, int runSeed)
    {
        // The placeholder is used only inside diagnostics; the plan is built from group.GroupId as
        // given.
        var groupId = string.IsNullOrWhiteSpace(group.GroupId) ? "<missing group_id>" : group.GroupId;
        // Keyed by resolved object name, case-insensitively, so two spellings that resolve to one
        // object count as a duplicate.
        var members = new Dictionary<string, TestbedTableState>(StringComparer.OrdinalIgnoreCase);
        foreach (var groupTable in group.Tables)
        {
            // Empty names, names missing from the index and non-TABLE objects are skipped
            // silently; only the member count check below notices them.
            if (string.IsNullOrEmpty(groupTable.Table) || !tablesByName.TryGetValue(groupTable.Table, out var candidate) ||
                !string.Equals(candidate.ObjectType, "TABLE", StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }

            // A repeated table drops the whole group instead of being merged.
            if (members.ContainsKey(candidate.Object))
            {
                return new Resolution(null, $"correlated_groups: group '{groupId}' lists table '{candidate.Object}' more than once (duplicate table entry); dropped.");
            }

            members[candidate.Object] = candidate;
        }

        // Three listed tables of which one is a view leave two members and still pass.
        if (members.Count < 2)
        {
            return new Resolution(null, $"correlated_groups: group '{groupId}' resolves to fewer than 2 in-workspace tables; dropped.");
        }

        var edges = new List<Edge>();
        foreach (var table in members.Values)
        {
            // Child columns already carried by a composite FK; single-column FKs on those columns
            // are skipped below, so one link is not recorded twice.
            var coveredByComposite = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (var compositeFk in table.ForeignKeyGroups)
            {
                // Composite FKs with no columns, mismatched arity, a parent outside the group or a
                // self-reference create no edge.
                if (compositeFk.ParentColumns.Count == 0 ||
                    compositeFk.ChildColumns.Count != compositeFk.ParentColumns.Count ||
                    !TryResolveInGroupTable(members, tablesByName, compositeFk.ParentTable, out var compositeParent) ||
                    IsSelf(table, compositeParent.Object))
                {
                    continue;
                }

                // An edge's child and parent column lists are position-aligned, as declared on the
                // composite FK.
                edges.Add(new Edge(table.Object, [.. compositeFk.ChildColumns], compositeParent.Object, [.. compositeFk.ParentColumns]));
                foreach (var childColumn in compositeFk.ChildColumns)
                {
                    coveredByComposite.Add(childColumn);
                }
            }

            // Single-column FKs need a parent table and a referenced column, and must resolve to
            // another group member.
            foreach (var fk in table.ForeignKeys)
            {
                if (coveredByComposite.Contains(fk.Column) || fk.ParentTable.Length == 0 || fk.ReferencedColumn.Length == 0 ||
                    !TryResolveInGroupTable(members, tablesByName, fk.ParentTable, out var parent) ||
                    IsSelf(table, parent.Object))
                {
                    continue;
                }

                edges.Add(new Edge(table.Object, [fk.Column], parent.Object, [fk.ReferencedColumn]));
            }
        }

        // two FKs from one child to the same parent are not a chain
        for (var left = 0; left < edges.Count; left++)
        {
            for (var right = left + 1; right < edges.Count; right++)
            {
                // Every pair is compared, so edges A->B on (x) and A->B on (y) drop the group
                // whatever order they were collected in.
                if (!IsSameTable(edges[left].Child, edges[right].Child) || !IsSameTable(edges[left].Parent, edges[right].Parent))
                {
                    continue;
                }

                return new Resolution(null,
                    $"correlated_groups: group '{groupId}' table '{edges[left].Child}' has two foreign keys to in-group table '{edges[left].Parent}' ({Columns(edges[left].ChildColumns)} / {Columns(edges[right].ChildColumns)}); dropped. To bind it, drop '{edges[left].Child}' or '{edges[left].Parent}' from the group, or split it into one group per foreign key.");
            }
        }

        // Each member maps to the edges where it is the child, and a root maps to an empty list.
        // Every member key is present, which TopologicalOrder and ReachesAnchor rely on when
        // indexing.
        var parentsOf = members.Keys.ToDictionary(t => t, t => edges.Where(e => IsSameTable(e.Child, t)).ToList(), StringComparer.OrdinalIgnoreCase);
        // A null order means an FK cycle; cycle then holds the tables to report.
        var order = TopologicalOrder(members.Keys, parentsOf, out var cycle);
        if (order is null)
        {
            return new Resolution(null, $"correlated_groups: group '{groupId}' has an in-group FK cycle through {string.Join(" -> ", cycle.Select(t => "'" + t + "'"))}; dropped. To bind it, drop one of these tables from the group.");
        }

        // An acyclic graph has at least one table with no in-group parent, and exactly one is
        // required so that all tables share a single anchor.
        var roots = members.Keys.Where(t => parentsOf[t].Count == 0).ToList();
        if (roots.Count != 1)
        {
            return new Resolution(null, $"correlated_groups: group '{groupId}' has {roots.Count} FK roots (star / no common ancestor); dropped.");
        }

        var anchor = roots[0];
        foreach (var table in members.Keys)
        {
            // Walks parent edges breadth-first from each table.
            if (!ReachesAnchor(table, anchor, parentsOf))
            {
                return new Resolution(null, $"correlated_groups: group '{groupId}' table '{table}' does not reach the anchor (disconnected); dropped.");
            }
        }

        // Depth is the longest parent path from the anchor. Tables are visited in parent-first
        // order, so every parent's depth already exists when its child is reached.
        var depth = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        var chainEdge = new Dictionary<string, Edge>(StringComparer.OrdinalIgnoreCase); // the chain (FQN) FK of each non-root
        var rootLink = new Dictionary<string, List<Edge>>(StringComparer.OrdinalIgnoreCase); // the other (non-chain) links of each table
        foreach (var table in order)
        {
            var incoming = parentsOf[table];
            // With anchor A at 0, B under A gets 1, and C under both A and B gets max(0, 1) + 1 =
            // 2.
            depth[table] = incoming.Count == 0 ? 0 : incoming.Max(e => depth[e.Parent]) + 1;
            if (incoming.Count == 0)
            {
                continue;
            }

            // The chain edge points at the deepest parent, with ties broken by ordinal parent
            // name. For C above, C->B is the chain edge and C->A becomes a closing link.
            var chain = incoming.OrderByDescending(e => depth[e.Parent]).ThenBy(e => e.Parent, StringComparer.Ordinal).First();
            chainEdge[table] = chain;
            // Edges to the chain parent are excluded; duplicates to one parent were already
            // rejected, so these are links to other parents.
            var others = incoming.Where(e => !IsSameTable(e.Parent, chain.Parent)).OrderBy(e => e.Parent, StringComparer.Ordinal).ToList();
            if (others.Count > 0)
            {
                rootLink[table] = others;
            }
        }

        // Maps each qualified tuple column to its position in a sample tuple; a repeated name
        // keeps its last slot. Lookups below build 'Table.column' from the entry's own table
        // spelling.
        var slotByQualified = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        for (var slot = 0; slot < group.TupleColumns.Count; slot++)
        {
            slotByQualified[group.TupleColumns[slot]] = slot;
        }

        // every chain FK into one parent must reference the same key column set
        var anchorKey = new Dictionary<string, IReadOnlyList<string>>(StringComparer.OrdinalIgnoreCase);
        // Selects only chain edges. Every edge's child has a parent, so chainEdge holds an entry
        // for it.
        foreach (var edge in edges.Where(e => IsSameTable(chainEdge[e.Child].Parent, e.Parent)))
        {
            // B chained to A on (id) and C chained to A on (code) drop the group, while (ID) and
            // (id) compare as equal sets.
            if (anchorKey.TryGetValue(edge.Parent, out var existingKey) && !new HashSet<string>(existingKey, StringComparer.OrdinalIgnoreCase).SetEquals(edge.ParentColumns))
            {
                return new Resolution(null, $"correlated_groups: group '{groupId}' has an ambiguous anchor key (table '{edge.Parent}' referenced by differing key columns); dropped.");
            }

            anchorKey[edge.Parent] = edge.ParentColumns;
        }

        // each non-chain link names its parent's key column set, emitted as an extra parent key list
        var extraParents = new Dictionary<string, List<IReadOnlyList<string>>>(StringComparer.OrdinalIgnoreCase);
        // Closing edges grouped by the parent they point at, used later to reject contributed
        // columns that are the referenced key.
        var closingOn = new Dictionary<string, List<Edge>>(StringComparer.OrdinalIgnoreCase);
        foreach (var closing in rootLink.Values.SelectMany(list => list))
        {
            if (!closingOn.TryGetValue(closing.Parent, out var list))
            {
                closingOn[closing.Parent] = list = [];
            }

            list.Add(closing);

            if (!extraParents.TryGetValue(closing.Parent, out var keys))
            {
                extraParents[closing.Parent] = keys = [];
            }

            // Key sets are deduplicated as case-insensitive sets, so (a, b) and (B, A) are kept
            // once.
            if (!keys.Any(k => SameColumnSet(k, closing.ParentColumns)))
            {
                keys.Add(closing.ParentColumns);
            }
        }

        // a closing edge must be re-pointable: not part of a unique key and sharing no column with another in-group link
        foreach (var (table, list) in rootLink)
        {
            var groupState = members[table];
            var chain = chainEdge[table];

            // The arm is the columns the table uses for its chain link, plus the key its own chain
            // children reference when it is a chain parent. A closing edge may not touch any of
            // them.
            var arm = new HashSet<string>(chain.ChildColumns, StringComparer.OrdinalIgnoreCase);
            if (anchorKey.TryGetValue(table, out var keyForArm))
            {
                arm.UnionWith(keyForArm);
            }

            foreach (var closing in list)
            {
                // A unique-key column cannot take re-pointed values.
                if (closing.ChildColumns.Any(col => IsInUniqueKey(groupState, col)))
                {
                    return new Resolution(null,
                        $"correlated_groups: group '{groupId}' closing foreign key '{table}.({Columns(closing.ChildColumns)})' is part of a unique key of '{table}', so it cannot be re-pointed; dropped. To bind it, drop '{closing.Parent}' from the group or the key.");
                }

                var otherClosing = new HashSet<string>(arm, StringComparer.OrdinalIgnoreCase);
                // Adds child columns of closing links to other parents; links to this closing
                // edge's parent, including itself, are left out.
                otherClosing.UnionWith(list.Where(e => !IsSameTable(e.Parent, closing.Parent)).SelectMany(e => e.ChildColumns));
                var shared = closing.ChildColumns.FirstOrDefault(otherClosing.Contains);
                if (shared is not null)
                {
                    return new Resolution(null,
                        $"correlated_groups: group '{groupId}' closing foreign key '{table}.({Columns(closing.ChildColumns)})' shares column '{shared}' with another in-group link of '{table}', so re-pointing it would break that link; dropped. To bind it, drop '{closing.Parent}' from the group.");
                }
            }
        }

        // Bindings follow the order of group.Tables; an entry that did not become a member is
        // skipped here as well.
        var perTable = new List<TableBinding>(members.Count);
        foreach (var groupTable in group.Tables)
        {
            if (!TryResolveMember(groupTable, tablesByName, members, out var table))
            {
                continue;
            }

            // The anchor has no chain edge and gets a default Edge whose ChildColumns is null,
            // hence the fallback to an empty list.
            chainEdge.TryGetValue(table.Object, out var chain);
            // Columns that carry in-group linkage: the chain FK columns and, for a chain parent,
            // the key its children reference.
            var ownsByFk = new HashSet<string>(chain.ChildColumns ?? [], StringComparer.OrdinalIgnoreCase);
            if (anchorKey.TryGetValue(table.Object, out var anchorColumns))
            {
                ownsByFk.UnionWith(anchorColumns);
            }

            // Only columns with a tuple slot count; this lets a composite FK be checked for
            // complete contribution.
            var contributed = new HashSet<string>(
                groupTable.Columns.Where(c => slotByQualified.ContainsKey(groupTable.Table + "." + c)),
                StringComparer.OrdinalIgnoreCase);
            var hit = new List<ColumnPin>();
            foreach (var column in groupTable.Columns)
            {
                // Unique-key columns and columns without a slot are skipped without a pin or a
                // value check.
                if (IsInUniqueKey(table, column) || !slotByQualified.TryGetValue(groupTable.Table + "." + column, out var index))
                {
                    continue;
                }

                // FirstOrDefault on a struct yields a default Edge with a null Parent, so the
                // pattern tells a real match from no match.
                if (rootLink.TryGetValue(table.Object, out var tableLinks) &&
                    tableLinks.FirstOrDefault(e => e.ChildColumns.Contains(column, StringComparer.OrdinalIgnoreCase)) is { Parent: not null } closing)
                {
                    return new Resolution(null,
                        $"correlated_groups: group '{groupId}' contributed column '{groupTable.Table}.{column}' is the closing foreign key ({Columns(closing.ChildColumns)}) to in-group table '{closing.Parent}', which the binder re-points; dropped. Remove '{column}' from the group's '{groupTable.Table}' columns.");
                }

                // Same default-struct test, this time on Child, for closing links that point at
                // this table.
                if (closingOn.TryGetValue(table.Object, out var closingEdges) && closingEdges.FirstOrDefault(e => e.ParentColumns.Contains(column, StringComparer.OrdinalIgnoreCase)) is { Child: not null } rootClosing)
                {
                    return new Resolution(null,
                        $"correlated_groups: group '{groupId}' contributed column '{groupTable.Table}.{column}' is the key in-group table '{rootClosing.Child}' references through its closing foreign key ({Columns(rootClosing.ChildColumns)}); dropped. Remove '{column}' from the group's '{groupTable.Table}' columns.");
                }

                var isForeignKeyChild = table.IsForeignKeyChildColumn(column);
                // A contributed FK column that links the group's own tables would conflict with
                // the binder's linking values.
                if (isForeignKeyChild && ownsByFk.Contains(column))
                {
                    return new Resolution(null,
                        $"correlated_groups: group '{groupId}' contributed column '{groupTable.Table}.{column}' is the foreign key linking the group's own tables; dropped.");
                }
                // A composite FK (a, b) with only a in the tuple drops the group; both columns
                // must be contributed together.
                if (isForeignKeyChild && table.ForeignKeyGroups.FirstOrDefault(g => g.ChildColumns.Contains(column, StringComparer.OrdinalIgnoreCase) && !g.ChildColumns.All(contributed.Contains)) is { } partialGroup)
                {
                    return new Resolution(null,
                        $"correlated_groups: group '{groupId}' contributed column '{groupTable.Table}.{column}' is only part of the composite foreign key ({string.Join(", ", partialGroup.ChildColumns)}); dropped.");
                }

                // A column the table state cannot find gets no pin and no value checks.
                var columnState = table.FindColumn(column);
                if (columnState is not null)
                {
                    var hint = CheckHintFolder.Fold(columnState.Check, column); // computed once per column, not per tuple
                    foreach (var tuple in group.SampleTuples)
                    {
                        // A tuple too short for this slot is not checked for this column.
                        if (index >= tuple.Count) continue;
                        var value = tuple[index];
                        var effectiveEnum = columnState.EffectiveEnum; // case-sensitive gate
                        // A null or empty enum places no limit. Otherwise the value must match an
                        // entry exactly, with case taken into account.
                        if (effectiveEnum is { Count: > 0 } && !effectiveEnum.Contains(value, StringComparer.Ordinal))
                        {
                            return new Resolution(null, $"correlated_groups: group '{groupId}' tuple value '{value}' for '{groupTable.Table}.{column}' is not in its enum; dropped.");
                        }

                        if (!CheckHintFolder.Allows(hint, value))
                        {
                            return new Resolution(null, $"correlated_groups: group '{groupId}' tuple value '{value}' for '{groupTable.Table}.{column}' violates its CHECK; dropped.");
                        }
                    }

                    // The pin records the state's spelling of the column, its tuple slot and
                    // whether it is an FK child.
                    hit.Add(new ColumnPin(columnState.Name, index, isForeignKeyChild)); // state-resolved name
                }
            }

            var isAnchor = string.Equals(table.Object, anchor, StringComparison.OrdinalIgnoreCase);
            // anchorColumns is null unless this table is a chain parent, and then it becomes an
            // empty list.
            var parentKeyColumns = anchorColumns ?? Array.Empty<string>();
            var anchorInCols = parentKeyColumns;
            var closingChildren = rootLink.TryGetValue(table.Object, out var ownClosingLinks)
                ? ownClosingLinks.Select(e => new ClosingEdge(e.Parent, e.ChildColumns, e.ParentColumns)).ToArray()
                : Array.Empty<ClosingEdge>();
            var extraParentKeys = extraParents.TryGetValue(table.Object, out var extraParentList) ? extraParentList : [];

            if (isAnchor)
            {
                // The anchor has no chain parent, so its chain parent is null and its chain column
                // lists are empty.
                perTable.Add(new TableBinding(table.Object, hit, true, anchorInCols, null, [], [], parentKeyColumns, closingChildren, extraParentKeys));
            }
            else
            {
                var tableChainEdge = chainEdge[table.Object];
                // Every non-anchor member has an in-group parent because there is only one root,
                // so chainEdge holds it.
                perTable.Add(new TableBinding(table.Object, hit, false, [], tableChainEdge.Parent, tableChainEdge.ChildColumns, tableChainEdge.ParentColumns, parentKeyColumns, closingChildren, extraParentKeys));
            }
        }

        // The plan's seed is folded from the run seed and the group id, and it keeps the declared
        // sample tuples and the per-table bindings.
        var plan = new GroupBindingPlan(group.GroupId, Seeding.FoldGroupSeed(runSeed, group.GroupId), group.SampleTuples, anchor, perTable);
        return new Resolution(plan, null);
    }

    /// <summary>Finds the group member named by an FK parent reference, including object-name-shaped and table-only spellings.</summary>
    private static bool TryResolveInGroupTable(IReadOnlyDictionary<string, TestbedTableState> members, IReadOnlyDictionary<string, TestbedTableState> tablesByName, string name, [NotNullWhen(true)] out TestbedTableState? table)
    {
        // The first tier matches the name directly against member keys.
        if (members.TryGetValue(name, out table))
        {
            return true;
        }

        // The second tier resolves the name through the workspace index, then checks the resulting
        // object name against the members.
        if (tablesByName.TryGetValue(name, out var resolved) && members.TryGetValue(resolved.Object, out table))
        {
            return true;
        }

        // A table-only suffix match is accepted only when it names exactly one group member.
        var suffixMatches = members.Values
            .Where(candidate => candidate.Object.EndsWith("." + name, StringComparison.OrdinalIgnoreCase))
            .ToArray();
        // 'orders' matches 'sales.orders' only when no other member also ends in '.orders'.
        if (suffixMatches.Length == 1)
        {
            table = suffixMatches[0];
            return true;
        }

        table = null;
        return false;
    }

    /// <summary>
    /// Resolves only through the workspace index, with no suffix fallback, matching how members
    /// were collected in Resolve.
    /// </summary>
    private static bool TryResolveMember(CorrelatedGroupTableState groupTable, IReadOnlyDictionary<string, TestbedTableState> tablesByName, IReadOnlyDictionary<string, TestbedTableState> members, [NotNullWhen(true)] out TestbedTableState? member)
    {
        if (!string.IsNullOrEmpty(groupTable.Table) && tablesByName.TryGetValue(groupTable.Table, out var resolved) && members.TryGetValue(resolved.Object, out member))
        {
            return true;
        }

        member = null;
        return false;
    }

    private static bool IsSelf(TestbedTableState table, string parentTable) => string.Equals(table.Object, parentTable, StringComparison.OrdinalIgnoreCase);

    private static bool IsSameTable(string left, string right) => string.Equals(left, right, StringComparison.OrdinalIgnoreCase);

    private static string Columns(IReadOnlyList<string> columns) => string.Join(", ", columns);

    /// <summary>
    /// Whether two key column sets are the same set (case-insensitive). Two declared FKs that reach one parent by
    /// different key sets are two anchor keys; the seeder resolves each per-column from its own parent column, so they reconcile.
    /// </summary>
    private static bool SameColumnSet(IReadOnlyList<string> left, IReadOnlyList<string> right) =>
        new HashSet<string>(left, StringComparer.OrdinalIgnoreCase).SetEquals(right);

    /// <summary>
    /// A column counts when it is in the primary key, carries a unique or inferred-unique flag, or
    /// appears in any unique index, including a multi-column one.
    /// </summary>
    private static bool IsInUniqueKey(TestbedTableState table, string column) =>
        table.PrimaryKey.Contains(column, StringComparer.OrdinalIgnoreCase)
        || table.FindColumn(column) is { Unique: true } or { InferredUnique: true }
        || table.Indexes.Any(index => index.IsUnique && index.Columns.Contains(column, StringComparer.OrdinalIgnoreCase));

    /// <summary>
    /// The seen set stops revisits. Edges only point at members, so every dequeued table has an
    /// entry in parentsOf.
    /// </summary>
    private static bool ReachesAnchor(string table, string anchor, IReadOnlyDictionary<string, List<Edge>> parentsOf)
    {
        HashSet<string> seen = new(StringComparer.OrdinalIgnoreCase) { table };
        var queue = new Queue<string>([table]);
        while (queue.TryDequeue(out var current))
        {
            if (IsSameTable(current, anchor))
            {
                return true;
            }

            foreach (var edge in parentsOf[current])
            {
                // A parent reached by two paths is queued only once.
                if (seen.Add(edge.Parent))
                {
                    queue.Enqueue(edge.Parent);
                }
            }
        }

        return false;
    }

    /// <summary>Ordinal-sorted parent-first order, or null when an FK cycle blocks it; <paramref name="cycle"/> is then one blocking cycle, starting and ending at its ordinally least table.</summary>
    private static List<string>? TopologicalOrder(IEnumerable<string> tables, IReadOnlyDictionary<string, List<Edge>> parentsOf, out IReadOnlyList<string> cycle)
    {
        // Works in rounds. Each round places every remaining table whose parents are all placed,
        // in ordinal order, and a round that places nothing ends the loop.
        var remaining = tables.OrderBy(t => t, StringComparer.Ordinal).ToList();
        var placed = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        var order = new List<string>(remaining.Count);
        var progressed = true;
        while (remaining.Count > 0 && progressed)
        {
            // Tables are matched against the whole placed set, so a table can become ready in the
            // same round as its parent only in a later round.
            var ready = remaining.Where(t => parentsOf[t].All(e => placed.Contains(e.Parent))).ToList();
            progressed = ready.Count > 0;
            foreach (var table in ready)
            {
                order.Add(table);
                placed.Add(table);
            }

            // Removes every table placed so far, which includes those placed this round.
            remaining.RemoveAll(placed.Contains);
        }

        cycle = [];
        if (remaining.Count == 0)
        {
            return order;
        }

        // Each stuck table has at least one unplaced parent, or it would have been ready, so the
        // First call below always finds one.
        var stuck = new HashSet<string>(remaining, StringComparer.OrdinalIgnoreCase);
        var path = new List<string>();
        var current = remaining[0];
        while (!path.Contains(current, StringComparer.OrdinalIgnoreCase))
        {
            path.Add(current);
            // Follows the ordinally least stuck parent until a table repeats.
            current = parentsOf[current].Select(e => e.Parent).Where(stuck.Contains).OrderBy(t => t, StringComparer.Ordinal).First();
        }

        // The loop runs from the first occurrence of the repeated table to the end of the path.
        var loop = path.Skip(path.FindIndex(t => IsSameTable(t, current))).ToList();
        var start = loop.IndexOf(loop.OrderBy(t => t, StringComparer.Ordinal).First());
        // Rotates the loop to start at its ordinally least table and repeats that table at the
        // end, so loop [C, A, B] becomes [A, B, C, A].
        List<string> ordered = [.. loop.Skip(start), .. loop.Take(start), loop[start]];
        cycle = ordered;
        return null;
    }

    /// <summary>
    /// Resolve sets exactly one of Plan and Diagnostic.
    /// </summary>
    internal readonly record struct Resolution(GroupBindingPlan? Plan, string? Diagnostic);

    /// <summary>
    /// Child columns reference parent columns position by position; one column pair for a single
    /// FK, several for a composite.
    /// </summary>
    private readonly record struct Edge(
        string Child,
        IReadOnlyList<string> ChildColumns,
        string Parent,
        IReadOnlyList<string> ParentColumns);
}
