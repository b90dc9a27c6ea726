/*
 * Mines key-to-key correlations from equality joins recorded by constraint sources and appends
 * them to the child table's merge-key correlations. Enrich folds each usable join into one
 * LookupPair per unordered pair of tables. It then visits the pairs in name order twice: the first
 * pass admits only edges that land on the parent's whole primary key, and the second admits the
 * rest. For each pair, Orient builds both possible child-to-parent draws and Choose picks one,
 * using any authoritative orientation, the pass-one choice, bound counts and the load-order graph;
 * the chosen child's columns are then claimed so later pairs cannot reuse them. ApplyChanges
 * finally merges the mined correlations into copies of the tables, skipping any that overlap
 * columns a table already correlates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Coordination;

/// <summary>
/// Recovers the key correlation of key-equality JOINs: an inner or outer <c>ON = AND = ...</c>
/// whose columns pair up one to one.
/// </summary>
internal sealed class LookupKeyCorrelationMiner : ITableEnrichmentPass
{
    /// <summary>
    /// A join occurrence is orientable when its sides resolve to two distinct tables and
    /// it is neither anti nor empty.
    /// </summary>
    internal static LookupJoinSkip? SkipReasonOf(
        ProcedureJoinState join,
        IReadOnlyDictionary<string, TestbedTableState> byName)
    {
        // The checks run in a fixed order and only the first failing reason is returned, so a join
        // that is both anti and unpaired reports AntiJoin.
        if (join.IsAnti)
        {
            return LookupJoinSkip.AntiJoin;
        }

        // Zero columns or a count mismatch means the columns cannot be zipped by position; Admit
        // relies on this to index both lists with the same i.
        if (join.LeftColumns.Count == 0 || join.LeftColumns.Count != join.RightColumns.Count)
        {
            return LookupJoinSkip.UnpairedColumns;
        }

        // Passing this check also lets Collect index byName with both table names afterwards.
        if (string.IsNullOrEmpty(join.LeftTable) ||
            string.IsNullOrEmpty(join.RightTable) ||
            !byName.TryGetValue(join.LeftTable, out var left) ||
            !byName.TryGetValue(join.RightTable, out var right))
        {
            return LookupJoinSkip.UnresolvedEndpoint;
        }

        // Compares resolved object names, so two different join names that resolve to one object
        // still count as a self-join; null means the join is usable.
        return string.Equals(left.Object, right.Object, StringComparison.OrdinalIgnoreCase)
            ? LookupJoinSkip.SelfJoin
            : null;
    }

    /// <summary>
    /// Separates the two object names in a pair key.
    /// </summary>
    private const char TablePairSeparator = '\u0001';

    public IReadOnlyList<TestbedTableState> Enrich(TableEnrichmentInputs inputs) =>
        Enrich(inputs.Tables, inputs.ConstraintSources);

    public IReadOnlyList<TestbedTableState> Enrich(
        IReadOnlyList<TestbedTableState> tables,
        IReadOnlyList<ITestbedConstraintSource> constraintSources)
    {
        var byName = TableIdentityIndex.ByObjectName(tables);

        // Keyed case-insensitively by the sorted name pair, so a join of A to B and a join of B to
        // A land on the same LookupPair.
        var pairs = new Dictionary<string, LookupPair>(StringComparer.OrdinalIgnoreCase);
        foreach (var source in constraintSources)
        {
            // Joins from ETL sources pin the pair's orientation; joins from other sources only add
            // edges and a mined orientation.
            var measuring = source.IsEtlConstraintSource;
            foreach (var join in source.Joins)
            {
                Collect(join, measuring, byName, pairs);
            }
        }

        // Mined correlations, per child table.
        var correlationsByChild = new Dictionary<string, HashSet<MergeKeyCorrelationState>>(
            StringComparer.OrdinalIgnoreCase);

        // Which columns each table has already claimed as a child endpoint.
        var claimedByChild = new Dictionary<string, HashSet<string>>(StringComparer.OrdinalIgnoreCase);

        // Ordered so the claims are stable -- dictionary order is not.
        var orderedPairs = pairs.Values
            .OrderBy(pair => pair.First.Object, StringComparer.Ordinal)
            .ThenBy(pair => pair.Second.Object, StringComparer.Ordinal);
        // Records each chosen child-parent direction, so later pairs can avoid closing a
        // load-order cycle.
        var ordering = new CorrelationOrderGraph(tables);

        // Pass 1 binds only edges onto a whole primary key; pass 2 admits the rest.
        foreach (var primaryKeyOnly in new[] { true, false })
        {
            // orderedPairs is a deferred query, re-sorted in the same order on each pass. Pairs
            // bound in pass 1 are visited again in pass 2, where their claimed columns block
            // overlapping candidates but remaining edges can still bind.
            foreach (var pair in orderedPairs)
            {
                Orient(pair, primaryKeyOnly, correlationsByChild, claimedByChild, ordering);
            }
        }

        return ApplyChanges(tables, correlationsByChild);
    }

    private static void Collect(
        ProcedureJoinState join,
        bool orientationIsAuthoritative,
        IReadOnlyDictionary<string, TestbedTableState> byName,
        Dictionary<string, LookupPair> pairs)
    {
        // A skipped join contributes nothing, not even an orientation pin.
        if (SkipReasonOf(join, byName).HasValue)
        {
            return;
        }

        var left = byName[join.LeftTable];
        var right = byName[join.RightTable];
        // The table whose name sorts first case-insensitively becomes First. Example: a join of
        // Orders (left) to Customers gives leftIsFirst false, First Customers and the edge stored
        // as (right columns, left columns).
        var leftIsFirst = string.Compare(left.Object, right.Object, StringComparison.OrdinalIgnoreCase) <= 0;
        var first = leftIsFirst ? left : right;
        var second = leftIsFirst ? right : left;
        var key = first.Object + TablePairSeparator + second.Object;

        if (!pairs.TryGetValue(key, out var pair))
        {
            // The first join seen for a pair fixes MinedFirstDraws, which is true when that join's
            // left table is First, treating the left table as the child.
            pair = new LookupPair(first, second, leftIsFirst);
            pairs[key] = pair;
        }

        if (orientationIsAuthoritative)
        {
            // Only the first authoritative join decides, because PinOrientation ignores later
            // calls.
            pair.PinOrientation(leftIsFirst);
        }

        // Edges are stored in First/Second order whatever side was left, so Admit can flip both
        // lists with one flag; repeated joins add repeated edges.
        pair.Edges.Add(leftIsFirst
            ? (join.LeftColumns, join.RightColumns)
            : (join.RightColumns, join.LeftColumns));
    }

    private static void Orient(
        LookupPair pair,
        bool primaryKeyOnly,
        Dictionary<string, HashSet<MergeKeyCorrelationState>> correlationsByChild,
        Dictionary<string, HashSet<string>> claimedByChild,
        CorrelationOrderGraph ordering)
    {
        // A pair already correlated in either direction is left as it is.
        if (AlreadyCorrelated(pair.First, pair.Second) || AlreadyCorrelated(pair.Second, pair.First))
        {
            return;
        }

        // Each side is tried as child: Admit filters the edges, then Bind drops candidates
        // overlapping columns that child already claimed. Neither draw changes the claim sets;
        // only the chosen draw is committed below.
        var draws = new PairDraws(
            new DrawChoice(
                pair.First,
                pair.Second,
                Bind(Claimed(pair.First, claimedByChild), Admit(pair.FirstDrawsFrom(), pair, primaryKeyOnly))),
            new DrawChoice(
                pair.Second,
                pair.First,
                Bind(Claimed(pair.Second, claimedByChild), Admit(pair.SecondDrawsFrom(), pair, primaryKeyOnly))));

        var choice = Choose(pair, draws, ordering);
        // Empty when neither side binds anything, or when an authoritative orientation points at a
        // side that binds nothing.
        if (choice.Bound.Count == 0)
        {
            return;
        }

        if (!correlationsByChild.TryGetValue(choice.Child.Object, out var bucket))
        {
            bucket = new HashSet<MergeKeyCorrelationState>(MergeKeyCorrelationIdentityComparer.Instance);
            correlationsByChild[choice.Child.Object] = bucket;
        }

        if (primaryKeyOnly)
        {
            // Remembered only in pass 1, so Negotiate in pass 2 keeps the same direction while it
            // still binds.
            pair.PrimaryKeyFirstDraws = ReferenceEquals(choice.Child, pair.First);
        }

        ordering.Order(choice.Child, choice.Parent);

        // Updates the cached set that Bind copies from, so later pairs with this child cannot
        // reuse these columns.
        var claimed = Claimed(choice.Child, claimedByChild);
        foreach (var candidate in choice.Bound)
        {
            bucket.Add(candidate);
            foreach (var column in candidate.ChildColumns)
            {
                claimed.Add(column);
            }
        }
    }

    /// <summary>
    /// An authoritative orientation decides on its own. Otherwise the draws are negotiated
    /// and the result is swapped for the reverse draw only where that keeps the load order
    /// free of cycles.
    /// </summary>
    private static DrawChoice Choose(LookupPair pair, PairDraws draws, CorrelationOrderGraph ordering)
    {
        // The authoritative side wins even if its draw binds nothing; Orient then records nothing
        // for the pair.
        if (pair.OrientationIsAuthoritative && !pair.AuthoritativeFirstDraws)
        {
            return draws.Second;
        }

        if (pair.OrientationIsAuthoritative)
        {
            return draws.First;
        }

        var preferred = Negotiate(pair, draws);
        return PreferOrderable(preferred, draws.Other(preferred), ordering);
    }

    /// <summary>
    /// The reverse draw wins when it binds something and avoids closing a load-order cycle
    /// that the negotiated draw would close.
    /// </summary>
    private static DrawChoice PreferOrderable(DrawChoice negotiated, DrawChoice reverse, CorrelationOrderGraph ordering)
    {
        // If both draws would close a cycle, or the reverse binds nothing, the negotiated draw is
        // kept despite the cycle.
        if (reverse.Bound.Count > 0 &&
            !ordering.ClosesCycle(reverse.Child, reverse.Parent) &&
            ordering.ClosesCycle(negotiated.Child, negotiated.Parent))
        {
            return reverse;
        }

        return negotiated;
    }

    /// <summary>
    /// The orientation chosen in the primary-key pass is kept while its draw binds anything.
    /// Otherwise the draw that binds more wins, and a tie goes to the mined orientation.
    /// </summary>
    private static DrawChoice Negotiate(LookupPair pair, PairDraws draws)
    {
        if (pair.PrimaryKeyFirstDraws is { } primaryKeysFirst)
        {
            // Falls back to the other side when the preferred one binds nothing, even if the other
            // side binds nothing too; Orient then skips the pair.
            var preferred = primaryKeysFirst ? draws.First : draws.Second;
            return preferred.Bound.Count > 0 ? preferred : primaryKeysFirst ? draws.Second : draws.First;
        }

        var firstCount = draws.First.Bound.Count;
        var secondCount = draws.Second.Bound.Count;
        if (firstCount != secondCount)
        {
            // Example: First binds two correlations and Second one, so First becomes the child.
            return firstCount > secondCount ? draws.First : draws.Second;
        }

        // A tie, including both zero, follows the orientation of the first join seen.
        if (pair.MinedFirstDraws)
        {
            return draws.First;
        }

        return draws.Second;
    }

    /// <summary>
    /// Turns each edge of the pair into a candidate correlation from the orientation's child
    /// to its parent, provided every column resolves, is not a key of the child, can hold
    /// the parent's values and does not conflict with a declared foreign key.
    /// </summary>
    private static IReadOnlyList<MergeKeyCorrelationState> Admit(Orientation orientation, LookupPair pair, bool primaryKeyOnly)
    {
        var child = orientation.Child;
        var parent = orientation.Parent;
        var bound = new List<MergeKeyCorrelationState>();
        foreach (var edge in pair.Edges)
        {
            // ChildIsFirst selects which stored column list belongs to the child side.
            var childColumns = orientation.ChildIsFirst ? edge.FirstColumns : edge.SecondColumns;
            var parentColumns = orientation.ChildIsFirst ? edge.SecondColumns : edge.FirstColumns;

            var childColumnNames = new List<string>(childColumns.Count);
            var parentColumnNames = new List<string>(parentColumns.Count);
            var admit = true;

            var sawAnchor = false;
            var sawConstraint = false;
            var sawFree = false;
            // Both lists have the same length, guaranteed by SkipReasonOf, so i indexes them
            // together.
            for (var i = 0; i < childColumns.Count; i++)
            {
                var childColumn = child.FindColumn(childColumns[i]);
                var parentColumn = parent.FindColumn(parentColumns[i]);
                // One failing column rejects the whole edge, including a child column that is
                // itself a key of the child.
                if (childColumn is null ||
                    parentColumn is null ||
                    child.IsKeyColumn(childColumn.Name) ||
                    !BindingTypeCompatibility.CanHold(childColumn, parentColumn))
                {
                    admit = false;
                    break;
                }

                var role = RoleOf(child, childColumn.Name, parent, parentColumn.Name);
                if (role == ForeignKeyRole.Conflicting)
                {
                    admit = false;
                    break;
                }

                // Anchor and Diamond both count as constrained; Free marks a column the foreign
                // keys do not already explain.
                sawAnchor |= role == ForeignKeyRole.Anchor;
                sawConstraint |= role != ForeignKeyRole.Free;
                sawFree |= role == ForeignKeyRole.Free;

                childColumnNames.Add(childColumn.Name);
                parentColumnNames.Add(parentColumn.Name);
            }

            if (!admit)
            {
                continue;
            }

            // An edge made up only of foreign-key columns adds nothing.
            if (sawConstraint && !sawFree)
            {
                continue;
            }

            // Checked on the resolved parent column names gathered above.
            var wholeKey = parent.IsWholePrimaryKey(parentColumnNames);
            // Pass 1 keeps only edges that cover the parent's whole primary key.
            if (primaryKeyOnly && !wholeKey)
            {
                continue;
            }

            // Example: a whole-key edge on a non-authoritative pair gets 1.0; the same edge on an
            // ETL-pinned pair, or a partial-key edge without an anchor, gets 0.75.
            bound.Add(new MergeKeyCorrelationState
            {
                TargetTable = parent.Object,
                ChildColumns = childColumnNames,
                ParentColumns = parentColumnNames,

                // Whole-key and anchored edges match fully unless the orientation is authoritative.
                MatchFraction = (wholeKey || sawAnchor) && !pair.OrientationIsAuthoritative ? 1.0 : 3.0 / 4.0,
            });
        }

        return bound;
    }

    /// <summary>
    /// How a child column relates to the declared foreign keys of both endpoints.
    /// </summary>
    private static ForeignKeyRole RoleOf(
        TestbedTableState child,
        string childColumn,
        TestbedTableState parent,
        string parentColumn)
    {
        // Membership in any of the child's foreign-key groups conflicts, whatever that group
        // references.
        if (child.ForeignKeyGroups.Any(g => g.ChildColumns.Contains(childColumn, StringComparer.OrdinalIgnoreCase)))
        {
            return ForeignKeyRole.Conflicting;
        }

        // Uses the first single-column foreign key declared on this child column.
        var declared = child.ForeignKeys.FirstOrDefault(fk => string.Equals(fk.Column, childColumn, StringComparison.OrdinalIgnoreCase));
        if (declared is null)
        {
            return ForeignKeyRole.Free;
        }

        // An anchor is a child column declared to reference exactly this parent column.
        var references = string.Equals(declared.ParentTable, parent.Object, StringComparison.OrdinalIgnoreCase) &&
            string.Equals(declared.ReferencedColumn, parentColumn, StringComparison.OrdinalIgnoreCase);
        if (references)
        {
            return ForeignKeyRole.Anchor;
        }

        // Both endpoints must reference the same key for the edge to be a diamond.
        var sibling = parent.ForeignKeys.FirstOrDefault(fk =>
            string.Equals(fk.Column, parentColumn, StringComparison.OrdinalIgnoreCase));
        // Example: child.x referencing T.id and parent.y referencing T.id gives Diamond; parent.y
        // with no foreign key, or one referencing another column, gives Conflicting.
        if (sibling is null ||
            !string.Equals(sibling.ParentTable, declared.ParentTable, StringComparison.OrdinalIgnoreCase) ||
            !string.Equals(sibling.ReferencedColumn, declared.ReferencedColumn, StringComparison.OrdinalIgnoreCase))
        {
            return ForeignKeyRole.Conflicting;
        }

        return ForeignKeyRole.Diamond;
    }

    /// <summary>
    /// How one column of an edge relates to the foreign keys it touches.
    /// </summary>
    private enum ForeignKeyRole
    {
        Free,
        Anchor,
        Diamond,
        Conflicting,
    }

    /// <summary>
    /// Seeds the claim set lazily from the table's declared correlations, then caches it per object
    /// name for the rest of the run.
    /// </summary>
    private static HashSet<string> Claimed(TestbedTableState table, Dictionary<string, HashSet<string>> claimedByChild)
    {
        if (!claimedByChild.TryGetValue(table.Object, out var claimed))
        {
            claimed = ClaimedColumns(table);
            claimedByChild[table.Object] = claimed;
        }

        return claimed;
    }

    private static bool AlreadyCorrelated(TestbedTableState child, TestbedTableState parent) =>
        child.MergeKeyCorrelations.Any(c => string.Equals(c.TargetTable, parent.Object, StringComparison.OrdinalIgnoreCase));

    /// <summary>
    /// Builds a fresh set on each call, holding only the columns of the table's declared
    /// correlations.
    /// </summary>
    private static HashSet<string> ClaimedColumns(TestbedTableState table)
    {
        var claimed = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var candidate in table.MergeKeyCorrelations)
        {
            foreach (var column in candidate.ChildColumns)
            {
                claimed.Add(column);
            }
        }

        return claimed;
    }

    private static IReadOnlyList<MergeKeyCorrelationState> Bind(
        HashSet<string> claimed,
        IReadOnlyList<MergeKeyCorrelationState> candidates)
    {
        // Works on a copy so trying a draw leaves the shared claims untouched. Greedy in Ordered
        // order: candidates on columns (a) and (a, b) with one target keep (a), since "a" sorts
        // before "a,b", and drop (a, b).
        var bound = new HashSet<string>(claimed, StringComparer.OrdinalIgnoreCase);
        var admitted = new List<MergeKeyCorrelationState>();
        foreach (var candidate in Ordered(candidates))
        {
            if (candidate.ChildColumns.Any(bound.Contains))
            {
                continue;
            }

            foreach (var column in candidate.ChildColumns)
            {
                bound.Add(column);
            }

            admitted.Add(candidate);
        }

        return admitted;
    }

    private static IEnumerable<MergeKeyCorrelationState> Ordered(IEnumerable<MergeKeyCorrelationState> candidates)
    {
        // Sorting by target, then child and parent column lists, makes every greedy choice
        // deterministic regardless of set order.
        return candidates
            .OrderBy(c => c.TargetTable, StringComparer.OrdinalIgnoreCase)
            .ThenBy(c => string.Join(",", c.ChildColumns), StringComparer.OrdinalIgnoreCase)
            .ThenBy(c => string.Join(",", c.ParentColumns), StringComparer.OrdinalIgnoreCase);
    }

    private static IReadOnlyList<TestbedTableState> ApplyChanges(
        IReadOnlyList<TestbedTableState> tables,
        Dictionary<string, HashSet<MergeKeyCorrelationState>> correlationsByChild)
    {
        return tables.Select(table =>
        {
            // Tables without mined correlations are returned as the same instance.
            if (!correlationsByChild.TryGetValue(table.Object, out var mined) || mined.Count == 0)
            {
                return table;
            }

            // Dedupe against what the table declared itself: mined state must never
            // re-mine a declared correlation.
            var claimed = ClaimedColumns(table);
            // Repeats the greedy Ordered rule against the declared columns only, so a mined
            // correlation never overlaps one the table declared.
            var accepted = new List<MergeKeyCorrelationState>();
            foreach (var candidate in Ordered(mined))
            {
                if (candidate.ChildColumns.Any(claimed.Contains))
                {
                    continue;
                }

                foreach (var column in candidate.ChildColumns)
                {
                    claimed.Add(column);
                }

                accepted.Add(candidate);
            }

            // The output keeps input order and count; changed tables are copies with declared
            // correlations first and accepted mined ones after.
            return accepted.Count == 0
                ? table
                : table with
                {
                    MergeKeyCorrelations = [.. table.MergeKeyCorrelations, .. accepted],
                };
        }).ToList();
    }

    /// <summary>
    /// One per unordered table pair; accumulates edges and orientation state across both passes.
    /// </summary>
    private sealed class LookupPair
    {
        public LookupPair(TestbedTableState first, TestbedTableState second, bool minedFirstDraws)
        {
            First = first;
            Second = second;
            MinedFirstDraws = minedFirstDraws;
            Edges = new List<(IReadOnlyList<string> FirstColumns, IReadOnlyList<string> SecondColumns)>();
        }

        public TestbedTableState First { get; }

        public TestbedTableState Second { get; }

        public bool MinedFirstDraws { get; }

        public bool OrientationIsAuthoritative { get; private set; }

        public bool AuthoritativeFirstDraws { get; private set; }

        /// <summary>
        /// Null until a pass-1 draw binds; true when First was chosen as child.
        /// </summary>
        public bool? PrimaryKeyFirstDraws { get; set; }

        public List<(IReadOnlyList<string> FirstColumns, IReadOnlyList<string> SecondColumns)> Edges { get; }

        /// <summary>
        /// The first pin wins; later pins, even opposite ones, are ignored.
        /// </summary>
        public void PinOrientation(bool firstDraws)
        {
            if (OrientationIsAuthoritative)
            {
                return;
            }

            OrientationIsAuthoritative = true;
            AuthoritativeFirstDraws = firstDraws;
        }

        /// <summary>
        /// First as child drawing from Second, the orientation MinedFirstDraws and
        /// AuthoritativeFirstDraws refer to.
        /// </summary>
        public Orientation FirstDrawsFrom() => new(First, Second, true);

        public Orientation SecondDrawsFrom() => new(Second, First, false);
    }

    private readonly record struct Orientation(TestbedTableState Child, TestbedTableState Parent, bool ChildIsFirst);

    private readonly record struct DrawChoice(
        TestbedTableState Child,
        TestbedTableState Parent,
        IReadOnlyList<MergeKeyCorrelationState> Bound);

    private readonly record struct PairDraws(DrawChoice First, DrawChoice Second)
    {
        /// <summary>
        /// Matches by child reference, so the choice passed in must be one of this pair's two
        /// draws.
        /// </summary>
        public DrawChoice Other(DrawChoice choice) =>
            ReferenceEquals(choice.Child, First.Child) ? Second : First;
    }
}
