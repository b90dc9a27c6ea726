/*
 * Groups table columns that ETL equality joins tie together into named key classes and key
 * universes, and counts every join it cannot align under a residual reason. Build resolves plain
 * joins to column pairs and merges them into a ClassUnion; joins with a computed endpoint go to
 * ComputedKeys instead. It then folds in the declared foreign keys of the indexed tables, resolves
 * value-derived proposals, and assembles universes from the endpoint tuples it has collected.
 * ClassUnion and Assemble each rely on UnionFind, whose roots are the ordinal-smallest key of each
 * set, so names and ordering do not depend on the order of unions.
 */
using Snowflake.SnowConvert.Testbed.Generation;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Coordination;

/// <summary>
/// Coordination-only graph over sampled and companion table columns whose distinct values can
/// align an ETL anti-join. It renders no IndexedValues statement and sets no generator state.
/// </summary>
internal sealed class EtlKeyUniverseBuilder
{
    /// <summary>
    /// Reason keys used in the residual map that Build returns; each failed join adds one to
    /// exactly one of these counts.
    /// </summary>
    internal const string ResidualUnresolvedEndpoint = "unresolved_endpoint";
    internal const string ResidualMissingColumn = "missing_column";
    internal const string ResidualMalformedKey = "malformed_key";
    internal const string ResidualComputedKey = "computed_key";
    internal const string ResidualTypeMismatch = "type_mismatch";
    internal const string ResidualDeclaredForeignKey = "declared_foreign_key";
    internal const string ResidualComputedKeyConflict = "computed_key_conflict";
    internal const string ResidualComputedKeyUntraced = "computed_key_untraced";

    /// <summary>
    /// Universe ids come out as KU_0001, KU_0002 and so on, and class names as K0001, K0002 and so
    /// on, through the D4 formatting in Assemble.
    /// </summary>
    private const string UniversePrefix = "KU_";
    private const string ClassPrefix = "K";

    public KeyUniverseBuildResult Build(
        IReadOnlyList<TestbedTableState> tables,
        IReadOnlyList<ITestbedConstraintSource> sources)
    {
        // Lookup is case-insensitive, and tables are visited in ordinal order, so when two names
        // differ only by case TryAdd keeps the ordinal-first one. Objects whose type is not TABLE
        // never become join endpoints.
        var byName = new Dictionary<string, TestbedTableState>(StringComparer.OrdinalIgnoreCase);
        foreach (var table in tables.OrderBy(t => t.Object, StringComparer.Ordinal))
        {
            if (string.Equals(table.ObjectType, "TABLE", StringComparison.OrdinalIgnoreCase))
            {
                byName.TryAdd(table.Object, table);
            }
        }

        var classes = new ClassUnion();
        // Ordinal sorting keeps the order of residual reasons in the result stable from run to
        // run.
        var residuals = new SortedDictionary<string, int>(StringComparer.Ordinal);
        // alignedShared holds endpoint tuples, each a list of columns from one table, for
        // Assemble; alignedDeclared holds one combined list per plain join, used later to check it
        // against foreign-key exclusions.
        var alignedShared = new List<IReadOnlyList<Node>>();
        var alignedDeclared = new List<IReadOnlyList<Node>>();
        // Pass-through computed keys are aligned as they are met; value-derived proposals
        // are collected and only resolved after every class has closed.
        var computed = new ComputedKeys();
        // Counts computed joins that TryAlign accepted, both pass-through unions and value-derived
        // proposals; proposals that later conflict are subtracted again after ResolveDerived.
        var deferredComputed = 0;

        // Ordinal order over sources decides which of two clashing joins commits first and fixes
        // the order of derived proposals, which ResolveDerived uses to pick the winner of a
        // duplicate target.
        foreach (var source in sources
                     .Where(s => SpecDefaults.IsKeyUniverseSource(s.ObjectType))
                     .OrderBy(s => s.Object, StringComparer.Ordinal))
        {
            foreach (var join in source.Joins)
            {
                // Anti joins contribute no equality edge; they are what the aligned values serve.
                if (join.IsAnti)
                {
                    continue;
                }

                // This check has to come before TryResolve, which would otherwise count every
                // computed join as computed_key without trying to align it.
                if (computed.IsComputedJoin(join))
                {
                    var reason = computed.TryAlign(join, byName, classes, alignedShared);
                    if (reason is null)
                    {
                        deferredComputed++;
                    }
                    else
                    {
                        Count(residuals, reason);
                    }

                    continue;
                }

                var failure = TryResolve(join, byName, out var left, out var right);
                // The union is tried only after resolution succeeds. It commits nothing when any
                // merged facet fails to load, so a rejected join leaves the classes exactly as
                // they were.
                if (failure is null && !classes.TryUnion(left.Zip(right)))
                {
                    failure = ResidualTypeMismatch;
                }

                if (failure is not null)
                {
                    Count(residuals, failure);
                    continue;
                }

                // The left and right lists each become a tuple, so the key columns of one table
                // are drawn together and link their classes into one universe.
                alignedShared.Add(left);
                alignedShared.Add(right);
                alignedDeclared.Add([.. left, .. right]);
            }
        }

        // Declared foreign keys of the sampled children fold into the classes they touch.
        // A key whose union would not load excludes its aligned child columns, and every
        // aligned join over an excluded column is reported instead of counted as satisfied.
        var foreignKeyExcluded = FoldDeclaredForeignKeys(byName, classes, alignedShared);
        // Example: one pass-through and one derived join give 2; three plain joins, one touching
        // an excluded column, add 2 for 4; one derived conflict then brings it to 3.
        var satisfiedNonShared = deferredComputed;
        foreach (var declared in alignedDeclared)
        {
            if (declared.Any(foreignKeyExcluded.Contains))
            {
                Count(residuals, ResidualDeclaredForeignKey);
            }
            else
            {
                satisfiedNonShared++;
            }
        }

        // Runs after the foreign-key fold so a proposal is checked against the final classes; any
        // target that was aligned meanwhile counts as a conflict.
        var derived = computed.ResolveDerived(classes, out var derivedConflicts);
        satisfiedNonShared -= derivedConflicts;
        for (var i = 0; i < derivedConflicts; i++)
        {
            Count(residuals, ResidualComputedKeyConflict);
        }

        var universes = Assemble(byName, classes, alignedShared, foreignKeyExcluded, computed);
        return new KeyUniverseBuildResult(universes, satisfiedNonShared, residuals, derived);
    }

    /// <summary>
    /// Resolves a plain equality join to its endpoint columns, pair by pair. Returns the
    /// failure reason when the join cannot be resolved.
    /// </summary>
    private static string? TryResolve(
        ProcedureJoinState join,
        IReadOnlyDictionary<string, TestbedTableState> byName,
        out List<Node> left,
        out List<Node> right)
    {
        // Both lists start empty so the out values are defined on every failure return. The checks
        // run from key shape to computed columns, tables and then columns, and the first one that
        // fails names the reason.
        left = [];
        right = [];
        if (join.LeftColumns.Count == 0 || join.LeftColumns.Count != join.RightColumns.Count)
        {
            return ResidualMalformedKey;
        }

        if (HasComputedKey(join.LeftColumnDefinitions) || HasComputedKey(join.RightColumnDefinitions))
        {
            return ResidualComputedKey;
        }

        if (string.IsNullOrEmpty(join.LeftTable) || string.IsNullOrEmpty(join.RightTable)
            || !byName.TryGetValue(join.LeftTable, out var leftTable)
            || !byName.TryGetValue(join.RightTable, out var rightTable))
        {
            return ResidualUnresolvedEndpoint;
        }

        // Pairs are positional: the i-th left column is equated with the i-th right column.
        for (var i = 0; i < join.LeftColumns.Count; i++)
        {
            var leftColumn = leftTable.FindColumn(join.LeftColumns[i]);
            var rightColumn = rightTable.FindColumn(join.RightColumns[i]);
            if (leftColumn is null || rightColumn is null)
            {
                return ResidualMissingColumn;
            }

            left.Add(new Node(leftTable, leftColumn));
            right.Add(new Node(rightTable, rightColumn));
        }

        return null;
    }

    /// <summary>
    /// Null definitions mean no computed key; the kind is compared without regard to case.
    /// </summary>
    private static bool HasComputedKey(IReadOnlyList<ProcedureColumnDefinitionState>? definitions)
        => definitions is not null
           && definitions.Any(d => string.Equals(
               d.Kind,
               "expression",
               StringComparison.OrdinalIgnoreCase));

    /// <summary>
    /// Applies declared foreign keys to the fixpoint. A key touching at least one aligned
    /// column is decided once: its pairs are unioned when the merged classes load, otherwise
    /// its aligned child columns are excluded. The pass repeats while any key is decided,
    /// since an earlier merge can bring a later key into the aligned columns.
    /// </summary>
    private static HashSet<Node> FoldDeclaredForeignKeys(
        IReadOnlyDictionary<string, TestbedTableState> byName,
        ClassUnion classes,
        List<IReadOnlyList<Node>> tuples)
    {
        // excluded collects aligned child columns whose foreign key could not merge; decided
        // records keys that must not be tried again.
        var excluded = new HashSet<Node>();
        var decided = new HashSet<string>(StringComparer.Ordinal);

        // Returns true only when it decides a key by union or exclusion. The outer loop uses this
        // to know whether another pass could reach more keys.
        bool FoldOne(string identity, TestbedTableState child, string parentName, IReadOnlyList<string> childColumns, IReadOnlyList<string> parentColumns)
        {
            // A missing parent table or a bad key shape returns false without deciding, so such a
            // key is rechecked on each pass and never changes anything.
            if (decided.Contains(identity)
                || childColumns.Count == 0
                || childColumns.Count != parentColumns.Count
                || !byName.TryGetValue(parentName, out var parent))
            {
                return false;
            }

            var left = new List<Node>(childColumns.Count);
            var right = new List<Node>(parentColumns.Count);
            for (var i = 0; i < childColumns.Count; i++)
            {
                var childColumn = child.FindColumn(childColumns[i]);
                var parentColumn = parent.FindColumn(parentColumns[i]);
                if (childColumn is null || parentColumn is null)
                {
                    // A missing column is permanent, so the key is marked decided and never tried
                    // again.
                    decided.Add(identity);
                    return false;
                }

                left.Add(new Node(child, childColumn));
                right.Add(new Node(parent, parentColumn));
            }

            // A key with no edge-aligned column is left undecided; a later pass may reach it.
            if (!left.Concat(right).Any(classes.Contains))
            {
                return false;
            }

            // A key is marked decided before the union is tried, so a key whose merge fails is not
            // retried in later passes.
            decided.Add(identity);
            if (classes.TryUnion(left.Zip(right)))
            {
                tuples.Add(left);
                tuples.Add(right);
            }
            else
            {
                // Only the child side is excluded, and only columns already in a class; parent
                // columns and unaligned child columns stay as they are.
                excluded.UnionWith(left.Where(classes.Contains));
            }

            return true;
        }

        // The loop ends because each true result adds a new identity to decided, and the number of
        // keys is finite.
        var changed = true;
        while (changed)
        {
            changed = false;
            foreach (var child in byName.Values)
            {
                for (var i = 0; i < child.ForeignKeyGroups.Count; i++)
                {
                    var group = child.ForeignKeyGroups[i];
                    // The G and F markers with the list index keep group keys and single-column
                    // keys of one table apart in decided.
                    changed |= FoldOne(child.Object + "\u001F" + 'G' + i, child, group.ParentTable, group.ChildColumns, group.ParentColumns);
                }

                for (var i = 0; i < child.ForeignKeys.Count; i++)
                {
                    var fk = child.ForeignKeys[i];
                    // A single-column foreign key is folded as a one-pair key.
                    changed |= FoldOne(child.Object + "\u001F" + 'F' + i, child, fk.ParentTable, [fk.Column], [fk.ReferencedColumn]);
                }
            }
        }

        return excluded;
    }

    private static IReadOnlyList<KeyUniverseState> Assemble(
        IReadOnlyDictionary<string, TestbedTableState> byName,
        ClassUnion classes,
        List<IReadOnlyList<Node>> tuples,
        HashSet<Node> excluded,
        ComputedKeys computed)
    {
        // Components of classes linked through the same endpoint columns are one universe.
        var universeOf = new UnionFind();
        // Example: a tuple ORDERS(CUST_ID, REGION) links the class of CUST_ID with the class of
        // REGION, so both classes land in one universe. A single-node tuple only registers its
        // class.
        foreach (var tuple in tuples)
        {
            var first = classes.Find(tuple[0].Key);
            universeOf.Find(first);
            foreach (var endpoint in tuple.Skip(1))
            {
                universeOf.Union(first, classes.Find(endpoint.Key));
            }
        }

        // The endpoints of one tuple that are not excluded are drawn together.
        var drawGroupOf = new UnionFind();
        foreach (var tuple in tuples)
        {
            // Excluded endpoints are dropped from draw grouping; a tuple with none left adds
            // nothing.
            IReadOnlyList<Node> visible = [.. tuple.Where(n => !excluded.Contains(n))];
            if (visible.Count == 0)
            {
                continue;
            }

            drawGroupOf.Find(visible[0].Key);
            foreach (var endpoint in visible.Skip(1))
            {
                drawGroupOf.Union(visible[0].Key, endpoint.Key);
            }
        }

        // Excluded columns leave every universe. Ordering by key makes every later grouping
        // deterministic.
        IReadOnlyList<Node> aligned = [.. classes.Nodes.Where(n => !excluded.Contains(n))
                                                 .OrderBy(n => n.Key, StringComparer.Ordinal)];
        // Per table, the names of all its aligned columns across every universe; this is the
        // column set handed to KeyUniverseIndex.UniqueKeysWithin.
        var eligible = aligned
                       .GroupBy(n => n.Table.Object, StringComparer.OrdinalIgnoreCase)
                       .ToDictionary(
                           g => g.Key,
                           g => new HashSet<string>(g.Select(n => n.Column.Name), StringComparer.OrdinalIgnoreCase),
                           StringComparer.OrdinalIgnoreCase);

        // Classes are numbered by their smallest member key. Example: classes whose smallest keys
        // sort A then B become K0001 and K0002.
        var classRoots = aligned
                         .GroupBy(n => classes.Find(n.Key), StringComparer.Ordinal)
                         .OrderBy(g => g.Select(n => n.Key).Min(StringComparer.Ordinal), StringComparer.Ordinal)
                         .Select((g, i) => (Root: g.Key, Name: ClassPrefix + (i + 1).ToString("D4")))
                         .ToDictionary(x => x.Root, x => x.Name, StringComparer.Ordinal);

        var universes = new List<KeyUniverseState>();
        // Universes are ordered by the smallest class name they contain, so K0001 always falls in
        // KU_0001.
        foreach (var universe in aligned
                     .GroupBy(n => universeOf.Find(classes.Find(n.Key)), StringComparer.Ordinal)
                     .OrderBy(g => g.Min(n => classRoots[classes.Find(n.Key)]), StringComparer.Ordinal))
        {
            // Literals and excluded values recorded by ComputedKeys are attached here to the class
            // built from the facet.
            var classesInUniverse = universe
                                    .Select(n => classes.Find(n.Key))
                                    .Distinct(StringComparer.Ordinal)
                                    .Select(root => classes.Facet(root).ToClassState(classRoots[root]) with
                                    {
                                        Literals = computed.LiteralsFor(root, classes),
                                        Excluded = computed.ExcludedFor(root, classes)
                                    })
                                    .OrderBy(c => c.Name, StringComparer.Ordinal)
                                    .ToArray();
            var members = new List<KeyUniverseMemberState>();
            // The group key is the table name as first seen, which the case-insensitive byName
            // lookup still matches.
            foreach (var table in universe.GroupBy(n => n.Table.Object, StringComparer.OrdinalIgnoreCase).OrderBy(g => g.Key, StringComparer.Ordinal))
            {
                var source = byName[table.Key];
                // Columns in one draw group are sorted by name, and ClassNames is parallel to
                // ChildColumns, position by position.
                var drawGroups = table
                                 .GroupBy(n => drawGroupOf.Find(n.Key), StringComparer.Ordinal)
                                 .Select(g => g.OrderBy(n => n.Column.Name, StringComparer.Ordinal).ToList())
                                 .OrderBy(g => g[0].Column.Name, StringComparer.Ordinal)
                                 .Select(g => new KeyUniverseDrawGroupState
                                 {
                                     ChildColumns = [.. g.Select(n => n.Column.Name)],
                                     ClassNames = [.. g.Select(n => classRoots[classes.Find(n.Key)])]
                                 })
                                 .ToArray();
                members.Add(new KeyUniverseMemberState
                {
                    Table = source.Object,
                    DrawGroups = drawGroups,
                    RequiresExactCoverage = KeyUniverseIndex.UniqueKeysWithin(source, eligible[table.Key])
                                                           .Any(key => key.Any(column => table.Any(n => string.Equals(n.Column.Name, column, StringComparison.OrdinalIgnoreCase))))
                });
            }

            // Ids are numbered in the order universes are added, which follows the ordering set
            // above.
            universes.Add(new KeyUniverseState
            {
                Id = UniversePrefix + (universes.Count + 1).ToString("D4"),
                Classes = classesInUniverse,
                Members = members,
                RequiresDistinctRows = members.Any(m => m.RequiresExactCoverage)
            });
        }

        return universes;
    }

    /// <summary>
    /// Starts a reason at 1 on first sight and otherwise adds one.
    /// </summary>
    private static void Count(IDictionary<string, int> counts, string reason)
        => counts[reason] = counts.TryGetValue(reason, out var count) ? count + 1 : 1;

    /// <summary>
    /// Union-find classes of endpoint columns related by committed equality edges, each
    /// class carrying the facet merged from its columns.
    /// </summary>
    private sealed class ClassUnion
    {
        /// <summary>
        /// Keys are Node.Key values; _facets is kept only under current class roots, and _nodes
        /// holds every column that ever committed.
        /// </summary>
        private readonly UnionFind _union = new();
        private readonly Dictionary<string, KeyClassFacet> _facets = new(StringComparer.Ordinal);
        private readonly Dictionary<string, Node> _nodes = new(StringComparer.Ordinal);

        public IEnumerable<Node> Nodes => _nodes.Values;

        public bool Contains(Node node)
            => _nodes.ContainsKey(node.Key);

        public string Find(string key)
            => _union.Find(key);

        public KeyClassFacet Facet(string root)
            => _facets[root];

        /// <summary>
        /// Commits all pairs atomically: the merge is first evaluated on scratch state, and
        /// nothing is committed unless every merged facet and every marked facet loads. With
        /// <paramref name="commit"/> false only the check runs.
        /// </summary>
        public bool TryUnion(IEnumerable<(Node Left, Node Right)> pairs, ClassMarks marks = default, bool commit = true)
        {
            // The pairs are enumerated twice, once on scratch state and once to commit, so they
            // are buffered first.
            var edges = pairs.ToList();
            // Evaluate the whole conversion on scratch state: transient roots and facets live
            // in a private overlay over committed state, so nothing commits unless every edge
            // and the marks load.
            var scratch = new UnionFind();
            var scratchFacet = new Dictionary<string, KeyClassFacet>(StringComparer.Ordinal);
            foreach (var (left, right) in edges)
            {
                // Scratch roots sit on top of committed roots, so a pair already joined by an
                // earlier commit resolves to the same root and needs no merge.
                var leftRoot = RootFacet(left, scratch, scratchFacet);
                var rightRoot = RootFacet(right, scratch, scratchFacet);
                if (!string.Equals(leftRoot, rightRoot, StringComparison.Ordinal))
                {
                    var joined = scratchFacet[leftRoot].Merge(scratchFacet[rightRoot]);
                    if (!joined.IsLoadable)
                    {
                        return false;
                    }

                    var root = scratch.Union(leftRoot, rightRoot);
                    scratchFacet[root] = joined;
                }
            }

            // Marks are checked only when some are set, against the fully merged scratch class of
            // each edge, so a mark that would break any touched class rejects the whole call.
            if (marks.Any && edges.Any(pair => !scratchFacet[RootFacet(pair.Left, scratch, scratchFacet)].Marked(marks).IsLoadable))
            {
                return false;
            }

            // With commit false, the check has passed and nothing has been registered or changed.
            if (!commit)
            {
                return true;
            }

            // The committed merges follow the same pairs in the same order that the scratch pass
            // already showed to load.
            foreach (var (left, right) in edges)
            {
                Register(left);
                Register(right);
                var leftRoot = _union.Find(left.Key);
                var rightRoot = _union.Find(right.Key);
                if (!string.Equals(leftRoot, rightRoot, StringComparison.Ordinal))
                {
                    var joined = _facets[leftRoot].Merge(_facets[rightRoot]);
                    _facets[_union.Union(leftRoot, rightRoot)] = joined;
                }

                var committedRoot = _union.Find(left.Key);
                // The marks go on the class root after each edge, so every class the call touches
                // carries them.
                _facets[committedRoot] = _facets[committedRoot].Marked(marks);
            }

            return true;
        }

        private string RootFacet(Node node, UnionFind scratch, Dictionary<string, KeyClassFacet> scratchFacet)
        {
            // A column not yet registered acts as its own committed root with a fresh facet from
            // its column.
            var committedRoot = _nodes.ContainsKey(node.Key) ? _union.Find(node.Key) : node.Key;
            var root = scratch.Find(committedRoot);
            if (!scratchFacet.ContainsKey(root))
            {
                scratchFacet[root] = _facets.TryGetValue(committedRoot, out var facet)
                    ? facet
                    : KeyClassFacet.Of(node.Column);
            }

            return root;
        }

        /// <summary>
        /// Only the first sight of a node creates its singleton class and initial facet; later
        /// calls leave its merged state alone.
        /// </summary>
        private void Register(Node node)
        {
            if (_nodes.TryAdd(node.Key, node))
            {
                _union.Find(node.Key);
                _facets[node.Key] = KeyClassFacet.Of(node.Column);
            }
        }
    }

    /// <summary>
    /// Computed-key alignments: literals and rejected values recorded on reference endpoints,
    /// and value-derived key proposals resolved after every class has closed.
    /// </summary>
    private sealed class ComputedKeys
    {
        /// <summary>
        /// Literals and rejected values are keyed by the reference endpoint and are read per class
        /// through Collect when universes are assembled.
        /// </summary>
        private readonly Dictionary<Node, List<string>> _literals = new();
        private readonly Dictionary<Node, List<string>> _excluded = new();
        /// <summary>
        /// Each proposal keeps the reference column it would fill, the one table its expression
        /// reads, and the expression itself.
        /// </summary>
        private readonly List<(Node Target, string Table, ExprState Source)> _derived = new();

        public bool IsComputedJoin(ProcedureJoinState join)
            => HasComputedKey(join.LeftColumnDefinitions) || HasComputedKey(join.RightColumnDefinitions);

        /// <summary>
        /// Aligns a single-column join with exactly one computed endpoint. A pass-through
        /// expression unions its carrier columns with the plain endpoint; otherwise an evaluable
        /// expression reading one other table becomes a value-derived proposal. Returns the
        /// residual reason when the join cannot be applied.
        /// </summary>
        public string? TryAlign(
            ProcedureJoinState join,
            IReadOnlyDictionary<string, TestbedTableState> byName,
            ClassUnion classes,
            List<IReadOnlyList<Node>> tuples)
        {
            // Only single-column joins are handled; wider computed keys count as computed_key.
            if (join.LeftColumns.Count != 1 || join.RightColumns.Count != 1)
            {
                return ResidualComputedKey;
            }

            var leftDefinition = ComputedDefinition(join.LeftColumnDefinitions, join.LeftColumns[0]);
            var rightDefinition = ComputedDefinition(join.RightColumnDefinitions, join.RightColumns[0]);
            // Exactly one side must be computed; both computed or, after the lookup by column
            // name, neither, counts as computed_key.
            if ((leftDefinition is null) == (rightDefinition is null))
            {
                return ResidualComputedKey;
            }

            // When the left endpoint is computed, the right endpoint is the reference, and the
            // other way round.
            var outbound = leftDefinition is not null;
            var reference = outbound ? join.RightTable : join.LeftTable;
            var referenceColumn = outbound ? join.RightColumns[0] : join.LeftColumns[0];
            var expression = leftDefinition?.ValueExpression ?? rightDefinition?.ValueExpression;
            if (expression is null)
            {
                return ResidualComputedKey;
            }

            if (string.IsNullOrEmpty(reference) || !byName.TryGetValue(reference, out var referenceTable))
            {
                return ResidualUnresolvedEndpoint;
            }

            if (referenceTable.FindColumn(referenceColumn) is not { } referenceEndpoint)
            {
                return ResidualMissingColumn;
            }

            var referenceNode = new Node(referenceTable, referenceEndpoint);
            var shape = EtlKeyExpression.Analyze(expression);
            // A pass-through expression with no carriers skips this branch and is tried as a
            // value-derived proposal.
            if (shape.IsPassThrough && shape.Carriers.Count > 0)
            {
                var members = new List<Node>(shape.Carriers.Count);
                foreach (var qualified in shape.Carriers)
                {
                    if (ResolveQualified(qualified, byName) is not { } node)
                    {
                        return ResidualMissingColumn;
                    }

                    members.Add(node);
                }

                // Each carrier column is equated with the reference column, so all carriers and
                // the reference end in one class.
                var edges = members.Select(c => (Left: c, Right: referenceNode)).ToList();
                var marks = new ClassMarks(
                    shape.TrimsCarriers,
                    shape.Literals.Any(EtlKeyExpression.HasEdgeWhitespace));
                if (classes.TryUnion(edges, marks))
                {
                    foreach (var member in members)
                    {
                        // Each carrier and the reference become single-node tuples, so each is its
                        // own draw group.
                        tuples.Add([member]);
                    }

                    tuples.Add([referenceNode]);
                    Add(_literals, referenceNode, shape.Literals);
                    Add(_excluded, referenceNode, shape.Rejected);
                    return null;
                }

                // When only the marks blocked the union, because the same edges load without them,
                // the join falls through to the value-derived path; otherwise the facets
                // themselves clash.
                if (!marks.Any || !classes.TryUnion(edges, ClassMarks.None, commit: false))
                {
                    return ResidualTypeMismatch;
                }
            }

            if (!shape.IsEvaluable)
            {
                return ResidualComputedKeyUntraced;
            }

            // The table part of each read column is the text before its last dot.
            var carrierTables = shape.ReadColumns.Select(c => c[..c.LastIndexOf('.')]).Distinct(StringComparer.OrdinalIgnoreCase).ToArray();
            // A proposal must read exactly one known table other than the reference table, and
            // every column it reads must resolve; anything else counts as computed_key_conflict.
            if (carrierTables.Length != 1
                || !byName.TryGetValue(carrierTables[0], out var carrierTable)
                || shape.ReadColumns.Any(c => ResolveQualified(c, byName) is null)
                || string.Equals(carrierTable.Object, referenceNode.Table.Object, StringComparison.OrdinalIgnoreCase))
            {
                return ResidualComputedKeyConflict;
            }

            _derived.Add((referenceNode, carrierTable.Object, expression));
            return null;
        }

        /// <summary>
        /// Commits value-derived proposals after every class has closed. A proposal whose
        /// endpoint is already aligned in a class, or already taken by an earlier proposal,
        /// counts as a conflict instead.
        /// </summary>
        public IReadOnlyList<DerivedKeyState> ResolveDerived(ClassUnion classes, out int conflicts)
        {
            conflicts = 0;
            var resolved = new HashSet<Node>();
            var derived = new List<DerivedKeyState>();
            foreach (var (target, table, expression) in _derived)
            {
                // A target already in a class, or one claimed by an earlier proposal in source
                // order, is counted as a conflict and dropped.
                if (classes.Contains(target) || !resolved.Add(target))
                {
                    conflicts++;
                    continue;
                }

                derived.Add(new DerivedKeyState
                {
                    Table = target.Table.Object,
                    Column = target.Column.Name,
                    SourceTable = table,
                    Expression = expression
                });
            }

            // Output is ordered by table and then column, whatever the order of the proposals.
            return derived.OrderBy(d => d.Table, StringComparer.Ordinal).ThenBy(d => d.Column, StringComparer.Ordinal).ToArray();
        }

        /// <summary>
        /// Literals recorded on endpoints of the class, deduplicated and in ordinal order;
        /// null when there are none.
        /// </summary>
        public IReadOnlyList<string>? LiteralsFor(string root, ClassUnion classes)
            => Collect(_literals, root, classes);

        /// <summary>
        /// Rejected values recorded on endpoints of the class that are not also accepted
        /// literals; null when there are none.
        /// </summary>
        public IReadOnlyList<string>? ExcludedFor(string root, ClassUnion classes)
        {
            // Example: literals X and Y and rejected values Y and Z leave only Z as excluded.
            var accepted = LiteralsFor(root, classes) ?? Array.Empty<string>();
            var distinct = (Collect(_excluded, root, classes) ?? Array.Empty<string>()).Except(accepted, StringComparer.Ordinal).ToArray();
            return distinct.Length > 0 ? distinct : null;
        }

        private static IReadOnlyList<string>? Collect(Dictionary<Node, List<string>> byNode, string root, ClassUnion classes)
        {
            // Entries are matched by the current class root, so values recorded before later
            // merges still reach the merged class.
            var values = byNode
                         .Where(entry => string.Equals(
                             classes.Find(entry.Key.Key),
                             root,
                             StringComparison.Ordinal))
                         .SelectMany(entry => entry.Value)
                         .Distinct(StringComparer.Ordinal)
                         .OrderBy(v => v, StringComparer.Ordinal)
                         .ToArray();
            return values.Length > 0 ? values : null;
        }

        private static void Add(Dictionary<Node, List<string>> byNode, Node node, IReadOnlyList<string> values)
        {
            // Empty value lists add no entry, so a node with nothing recorded never shows up in
            // Collect.
            if (values.Count == 0)
            {
                return;
            }

            if (!byNode.TryGetValue(node, out var bucket))
            {
                bucket = new List<string>();
                byNode[node] = bucket;
            }

            bucket.AddRange(values);
        }

        /// <summary>
        /// Returns the first definition of kind expression whose name matches the column without
        /// regard to case, or null.
        /// </summary>
        private static ProcedureColumnDefinitionState? ComputedDefinition(
            IReadOnlyList<ProcedureColumnDefinitionState>? definitions,
            string column)
            => definitions?.FirstOrDefault(d =>
                string.Equals(d.Kind, "expression", StringComparison.OrdinalIgnoreCase)
                && string.Equals(d.Name, column, StringComparison.OrdinalIgnoreCase));

        private static Node? ResolveQualified(string qualified, IReadOnlyDictionary<string, TestbedTableState> byName)
        {
            // Splits at the last dot, so only the final segment is the column. A dot at the start
            // or no dot at all yields null.
            var dot = qualified.LastIndexOf('.');
            return dot > 0
                   && byName.TryGetValue(qualified[..dot], out var table)
                   && table.FindColumn(qualified[(dot + 1)..]) is { } column
                ? new Node(table, column)
                : null;
        }
    }

    private sealed class Node(TestbedTableState table, ColumnState column) : IEquatable<Node>
    {
        public TestbedTableState Table { get; } = table;

        public ColumnState Column { get; } = column;

        /// <summary>
        /// Table and column names are upper-cased around a separator character, so names that
        /// differ only by case form one node.
        /// </summary>
        public string Key { get; } = $"{table.Object.ToUpperInvariant()}\u001F{column.Name.ToUpperInvariant()}";

        /// <summary>
        /// Equality and hashing both use Key alone, so two Node objects over the same column are
        /// interchangeable in sets and dictionaries.
        /// </summary>
        public bool Equals(Node? other)
            => other != null && string.Equals(Key, other.Key, StringComparison.Ordinal);

        public override bool Equals(object? obj)
            => Equals(obj as Node);

        public override int GetHashCode()
            => StringComparer.Ordinal.GetHashCode(Key);
    }

    private sealed class UnionFind
    {
        private readonly Dictionary<string, string> _parent = new(StringComparer.Ordinal);

        /// <summary>
        /// Unknown keys become their own singleton on first Find. Each lookup points the key
        /// straight at its root, which shortens later chains.
        /// </summary>
        public string Find(string key)
        {
            if (!_parent.TryGetValue(key, out var parent))
            {
                _parent[key] = key;
                return key;
            }

            if (string.Equals(parent, key, StringComparison.Ordinal))
            {
                return key;
            }

            var root = Find(parent);
            _parent[key] = root;
            return root;
        }

        public string Union(string a, string b)
        {
            var rootA = Find(a);
            var rootB = Find(b);
            if (string.Equals(rootA, rootB, StringComparison.Ordinal))
            {
                return rootA;
            }

            // The ordinal-smaller root becomes the parent, so each set's root is always its
            // ordinal-smallest key. Example: merging sets rooted at B and A gives root A, in
            // either call order.
            var (parent, child) = string.CompareOrdinal(rootA, rootB) < 0
                ? (rootA, rootB)
                : (rootB, rootA);
            _parent[child] = parent;
            return parent;
        }
    }
}
