/*
 * Builds a deterministic merge plan from the contract facts held in an enrichment working state.
 * Plan hands every fact to a per-call Run, whose Classify step resolves lineage and drops each
 * fact into one bucket per target kind or reports it. The Merge steps then turn each bucket into
 * directives, skips or reports. The buckets and an allowed-values map are shared across these
 * steps. MergeAllValueSets must run before MergeSomeValueSets, because the latter bounds its
 * values by what the former put into that map.
 */
#nullable enable

using Snowflake.SnowConvert.Testbed.Emit;
using Snowflake.SnowConvert.Testbed.Generation;
using Snowflake.SnowConvert.Testbed.Spec.Models;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Spec.Enrichment;

/// <summary>
/// Turns accepted <see cref="ContractFactState"/> entries into grounded directives.
///
/// Each fact is first mapped through its lineage to the base table and column(s) it applies to.
/// Depending on its kind and rows, a fact then becomes an inferred enum (or narrows the column's
/// declared enum), a must_include, a zero null fraction, an fk chain or a temporal alignment.
/// Everything that cannot be mapped is reported instead of being guessed.
///
/// Facts are sorted before they are read, and directives and reports are sorted before they are
/// returned, so the plan does not depend on the order the facts arrive in.
/// </summary>
internal static class ContractFactMerger
{
    /// <summary>
    /// Confidence written into every fk chain entry that MergeJoinKeys emits.
    /// </summary>
    private const double VerifiedConfidence = 1d;

    /// <summary>
    /// Tie-break rank for directives on the same table and column; a type missing from this list
    /// gets index -1 from Array.IndexOf and so sorts ahead of all listed types.
    /// </summary>
    private static readonly string[] TypeOrder =
    [
        ColumnEnrichmentTypes.InferredEnum,
        ColumnEnrichmentTypes.NullFractionOverride,
        ColumnEnrichmentTypes.MustInclude,
        GraphLevelEnrichmentTypes.FkChains,
        GraphLevelEnrichmentTypes.TemporalAlignment,
    ];

    /// <summary>
    /// A null fact list is treated as empty, which yields a plan with no directives, reports, skips
    /// or allowed sets.
    /// </summary>
    internal static ContractFactMergePlan Plan(EnrichmentWorkingState state)
    {
        var facts = (state.ContractFacts ?? []).OrderBy(SortKey, StringComparer.Ordinal).ToArray();
        var run = new Run(state, facts);

        // Non-derivation facts go first so that UsedAsLineage is complete before any derivation is
        // checked against it.
        foreach (var fact in facts.Where(f => f.Kind != ContractFactKinds.Derivation))
        {
            run.Classify(fact);
        }

        // Derivations are classified last, and only those that no other fact used as lineage.
        foreach (var fact in facts.Where(f => f.Kind == ContractFactKinds.Derivation))
        {
            if (!run.UsedAsLineage.Contains(fact))
            {
                run.Classify(fact);
            }
        }

        // Only MergeSomeValueSets depends on an earlier step: it reads the allowed sets that
        // MergeAllValueSets stored, so these two must keep this order.
        run.MergeAllValueSets();
        run.MergeNotNull();
        run.MergeJoinKeys();
        run.MergeTemporalOrder();
        run.MergeSomeValueSets();

        // A directive with no column sorts as an empty string, ahead of every named column on the
        // same table.
        var directives = run.Directives
            .OrderBy(d => d.Table, StringComparer.Ordinal)
            .ThenBy(d => d.Column ?? string.Empty, StringComparer.Ordinal)
            .ThenBy(d => Array.IndexOf(TypeOrder, d.Type))
            .ThenBy(d => d.Describe(), StringComparer.Ordinal)
            .ToArray();
        var reports = run.Reports.OrderBy(r => r.Object, StringComparer.Ordinal)
            .ThenBy(r => r.Table, StringComparer.Ordinal)
            .ThenBy(r => string.Join(',', r.Columns), StringComparer.Ordinal)
            .ThenBy(r => r.Kind, StringComparer.Ordinal)
            .ThenBy(r => r.SourceEvidence, StringComparer.Ordinal)
            .ThenBy(r => r.Reason, StringComparer.Ordinal)
            .ToArray();

        // Skips are passed through in the order the merge steps added them, while Allowed comes
        // back already sorted by its getter.
        return new ContractFactMergePlan(directives, reports, run.Skips, run.Allowed);
    }

    /// <summary>
    /// The form a value is compared in: coerced to the column's value kind and stringified, or the
    /// value as written when it does not coerce.
    /// </summary>
    internal static string CanonicalKey(ColumnState column, string value)
    {
        // Two spellings that coerce to the same typed value share one key; if Stringify returns
        // null for a coerced value, the raw text is used instead.
        return ValueKindExtensions.TryCoerce(ColumnDemandBuilder.Classify(column), value, out object? typed)
            ? ValueStringifier.Stringify(typed) ?? value
            : value;
    }

    /// <summary>
    /// Whether two object names denote the same object: equal ignoring case, or equal once both are
    /// normalized to their name key.
    /// </summary>
    internal static bool IsSameObject(string authored, string stated)
    {
        // The cheap case-insensitive comparison runs first, and both names are normalized only
        // when it fails.
        return string.Equals(authored, stated, StringComparison.OrdinalIgnoreCase)
            || IdentifierNormalizer.NameKey(authored) == IdentifierNormalizer.NameKey(stated);
    }

    /// <summary>
    /// Fields are joined with the unit separator so that neighbouring fields cannot run together
    /// into an equal key; absent rows and other values sort as empty strings.
    /// </summary>
    private static string SortKey(ContractFactState fact)
    {
        return string.Join(
            '\u001f',
            fact.Object,
            fact.Table,
            string.Join(',', fact.Columns),
            fact.Kind,
            fact.Rows ?? string.Empty,
            string.Join(',', fact.Values),
            fact.Other ?? string.Empty,
            string.Join(';', fact.Evidence.Select(span => $"{span.File}:{span.Line}:{span.Quote}")));
    }

    /// <summary>A fact after its lineage is resolved, plus whether rows was authored at all.</summary>
    private sealed record Mapped(
        ContractFactState Fact,
        string Table,
        IReadOnlyList<string> Columns,
        string Rows,
        bool RowsUnstated,
        IReadOnlyList<ContractFactRef> Sources)
    {
        /// <summary>
        /// Reads the first column, so it needs a non-empty list; every use in Run comes after a
        /// check that the fact names exactly one column.
        /// </summary>
        internal string Column => Columns[0];
    }

    /// <summary>
    /// Holds all the working state of one Plan call: the buckets filled by Classify and the outputs
    /// the merge steps append to.
    /// </summary>
    private sealed class Run
    {
        private readonly EnrichmentWorkingState _state;

        /// <summary>
        /// The full sorted fact list, passed to the base column mapper so a fact's lineage can be
        /// resolved against the other facts.
        /// </summary>
        private readonly IReadOnlyList<ContractFactState> _allFacts;

        private readonly List<Mapped> _allValueSets;

        private readonly List<Mapped> _someValueSets;

        private readonly List<Mapped> _notNull;

        private readonly List<Mapped> _joinKeys;

        private readonly List<Mapped> _temporal;

        /// <summary>
        /// Allowed values per table and column, written by the all-rows merge (declared-enum
        /// narrowing or inferred enum) and read by MergeSomeValueSets to filter must_include
        /// values.
        /// </summary>
        private readonly Dictionary<(string Table, string Column), ContractFactAllowedValues> _allowed;

        public Run(EnrichmentWorkingState state, IReadOnlyList<ContractFactState> allFacts)
        {
            _state = state;
            _allFacts = allFacts;
            _allValueSets = [];
            _someValueSets = [];
            _notNull = [];
            _joinKeys = [];
            _temporal = [];
            _allowed = [];
            Directives = [];
            Reports = [];
            Skips = [];
            UsedAsLineage = [];
        }

        public List<ContractFactDirective> Directives { get; }

        public List<ContractFactReport> Reports { get; }

        public List<ContractFactSkip> Skips { get; }

        /// <summary>
        /// Facts that some classified fact's mapping listed as lineage; Plan skips such derivations
        /// so they are not classified a second time on their own.
        /// </summary>
        public HashSet<ContractFactState> UsedAsLineage { get; }

        /// <summary>
        /// Builds a fresh list on each read, ordered by table and then column.
        /// </summary>
        public IReadOnlyList<ContractFactAllowedValues> Allowed
        {
            get
            {
                var values = new List<ContractFactAllowedValues>();
                values.AddRange(_allowed.Values.OrderBy(a => a.Table, StringComparer.Ordinal).ThenBy(a => a.Column, StringComparer.Ordinal));
                return values;
            }
        }

        /// <summary>
        /// Maps the fact to its base table first, and only then looks up the rule for its kind; a
        /// fact with no base table is reported before its kind is checked.
        /// </summary>
        public void Classify(ContractFactState fact)
        {
            var mapping = ContractFactBaseColumnMapper.Map(_state, fact, _allFacts);
            var table = mapping.Table;
            if (table is null)
            {
                Report(fact, mapping.Reason ?? $"no base table was found for '{fact.Table}'");
                return;
            }

            // Lineage is recorded before the rule lookup, so even a fact later reported for having
            // no rule still marks its lineage facts as used.
            foreach (var lineageEntry in mapping.Lineage)
            {
                UsedAsLineage.Add(lineageEntry);
            }

            if (!ContractFactDirectiveRegistry.ByKind.TryGetValue(fact.Kind, out var rule))
            {
                Report(fact, $"kind '{fact.Kind}' has no rule");
                return;
            }

            var effectiveRows = ContractFactDirectiveRegistry.EffectiveRows(fact.Rows);
            // The sources list the fact itself first, followed by each lineage fact it was mapped
            // through.
            var mapped = new Mapped(
                fact,
                table,
                mapping.Columns,
                effectiveRows,
                RowsUnstated: fact.Rows is null,
                [ContractFactRef.Of(fact), .. mapping.Lineage.Select(ContractFactRef.Of)]);
            // Only effective rows equal to All select the rule's all-rows mapping; every other
            // value selects the some-rows mapping.
            var target = effectiveRows == ContractFactRows.All ? rule.All : rule.Some;
            switch (target)
            {
                case ContractFactMapping.InferredEnum:
                    _allValueSets.Add(mapped);
                    break;
                case ContractFactMapping.MustInclude:
                    _someValueSets.Add(mapped);
                    break;
                case ContractFactMapping.NullFractionZero:
                    _notNull.Add(mapped);
                    break;
                case ContractFactMapping.FkChain:
                    _joinKeys.Add(mapped);
                    break;
                case ContractFactMapping.TemporalAlignment:
                    _temporal.Add(mapped);
                    break;
                case ContractFactMapping.Report:
                    // When rows was never authored, the reason says so, so the report shows why
                    // the some-rows rule applied.
                    Report(fact, mapped.RowsUnstated ? $"{rule.PendingReason} (rows unstated, read as some)" : rule.PendingReason);
                    break;
                default:
                    // A mapping value with no bucket throws instead of letting the fact vanish
                    // from both directives and reports.
                    throw new System.Diagnostics.UnreachableException(
                        $"contract fact mapping {target} has no merge step");
            }
        }

        public void MergeAllValueSets()
        {
            // A column that declares an enum of its own, not one inferred from the contract, confines
            // the all-rows facts to that declared set. Otherwise the intersection of the all-rows facts
            // becomes an inferred enum. When that intersection is empty, the facts stated about the
            // table itself decide, and when those share no value either, every fact is reported.
            foreach (var group in GroupByColumn(_allValueSets, requireValues: true))
            {
                var facts = group.ToArray();
                var column = ColumnOf(facts[0]);

                if (column.Enum is { } declared && !column.EnumInferred)
                {
                    AllowWithinDeclaredEnum(facts, column, declared);
                    continue;
                }

                // One canonical-key-to-spelling map per fact; keys are compared, and spellings are
                // kept only for output.
                var valueMaps = facts.Select(f => ValuesByKey(column, f.Fact.Values)).ToArray();
                var keep = Intersect(valueMaps);
                var objects = string.Join(", ", facts.Select(f => f.Fact.Object).Distinct(StringComparer.Ordinal));

                if (keep.Count > 0)
                {
                    AddEnum(facts, facts, column, valueMaps, keep);
                    continue;
                }

                // Facts whose stated object is the base table itself. For example, if table X says
                // {A,B} and view V says {C} about the same column, the full intersection is empty.
                // The X facts alone give {A,B}, which becomes the enum, and V's fact is reported
                // as overruled.
                var objectRestricted = facts.Where(f => IsSameObject(f.Fact.Object, f.Table)).ToArray();
                // The empty check keeps Intersect from being called with no sets, since it reads
                // the first one.
                var objectKeep = objectRestricted.Length == 0 ? [] : Intersect([.. objectRestricted.Select(f => ValuesByKey(column, f.Fact.Values))]);
                if (objectKeep.Count > 0)
                {
                    AddEnum(objectRestricted, objectRestricted, column, [.. objectRestricted.Select(f => ValuesByKey(column, f.Fact.Values))], objectKeep);
                    foreach (var overruled in facts.Except(objectRestricted))
                    {
                        Report(overruled.Fact, $"overruled by the table's declared definition ({string.Join(", ", objectRestricted.Select(f => f.Fact.Object))})");
                    }

                    continue;
                }

                foreach (var report in facts)
                {
                    Report(report.Fact, $"no common value among the all-rows facts on {report.Table}.{report.Column} ({objects}); at least one is wrong");
                }
            }
        }

        /// <summary>
        /// Narrows a declared enum without emitting a directive: it only stores the allowed set
        /// used later to filter must_include values. For example, with declared {A,B,C} and facts
        /// {A,B,X} and {B,C}, both facts overlap, and keep becomes {A,B,C}∩{A,B,X}∩{B,C} = {B}.
        /// </summary>
        private void AllowWithinDeclaredEnum(Mapped[] facts, ColumnState column, IReadOnlyList<string> declaredEnum)
        {
            var declared = new HashSet<string>(ValuesByKey(column, declaredEnum).Keys);

            // A fact that shares no value with the declared enum cannot narrow it and is reported.
            var overlapping = new List<Mapped>();
            foreach (var fact in facts)
            {
                if (ValuesByKey(column, fact.Fact.Values).Keys.Any(declared.Contains))
                {
                    overlapping.Add(fact);
                }
                else
                {
                    Report(fact.Fact, $"none of its values is in the declared enum of {fact.Table}.{column.Name}");
                }
            }

            // Starting from the declared keys means a fact value outside the declared enum can
            // never enter the allowed set.
            var keep = new HashSet<string>(declared);
            foreach (var fact in overlapping)
            {
                keep.IntersectWith(ValuesByKey(column, fact.Fact.Values).Keys);
            }

            if (keep.Count > 0)
            {
                _allowed[(facts[0].Table, column.Name)] = new ContractFactAllowedValues(
                    facts[0].Table,
                    column.Name,
                    keep,
                    $"the column's declared enum and {string.Join(", ", overlapping.Select(f => f.Fact.Object).Distinct(StringComparer.Ordinal))}");
                return;
            }

            foreach (var fact in overlapping)
            {
                Report(fact.Fact, $"no value is common to the declared enum of {fact.Table}.{column.Name} and the all-rows facts; at least one is wrong");
            }
        }

        /// <summary>
        /// Every key in keep comes from an intersection that starts with the first set, so looking
        /// it up in sets[0] cannot miss.
        /// </summary>
        private void AddEnum(Mapped[] sources, Mapped[] about, ColumnState column, Dictionary<string, string>[] sets, HashSet<string> keep)
        {
            // Each kept value is written as the first fact spelled it, in ordinal order.
            var values = keep.Select(key => sets[0][key]).OrderBy(v => v, StringComparer.Ordinal).ToArray();
            Directives.Add(new ColumnEnrichmentDirective(
                ColumnEnrichmentTypes.InferredEnum,
                new ColumnEnrichmentEntry(about[0].Table, column.Name, values, null, null, null),
                SourcesOf(sources)));

            // The allowed set is the same intersection the enum above is grounded on.
            _allowed[(about[0].Table, column.Name)] = new ContractFactAllowedValues(
                about[0].Table,
                column.Name,
                keep,
                string.Join(", ", sources.Select(f => f.Fact.Object).Distinct(StringComparer.Ordinal)));
        }

        public void MergeNotNull()
        {
            // A fact with no column is reported and takes no part in the grouping below.
            foreach (var report in _notNull.Where(f => f.Columns.Count == 0))
            {
                Report(report.Fact, "a not_null fact names no column");
            }

            // A fact naming several columns contributes one entry per column, and the grouping on
            // table and column ignores case, so several facts on one column yield one directive.
            foreach (var group in _notNull.Where(f => f.Columns.Count > 0)
                .SelectMany(f => f.Columns.Select(c => (Column: c, Fact: f)))
                .GroupBy(
                    x => (x.Fact.Table, x.Column),
                    x => x.Fact,
                    new ColumnKeyComparer()))
            {
                var facts = group.ToArray();
                var tableState = _state[IndexOf(group.Key.Table)];
                var column = ColumnIn(tableState, group.Key.Column);
                // Primary key membership is matched ignoring case, against the column name as the
                // state spells it.
                if (tableState.PrimaryKey.Contains(column.Name, StringComparer.OrdinalIgnoreCase) || !column.Nullable)
                {
                    // Key and non-nullable columns are already non-null, so this fact changes nothing.
                    Skips.Add(new ContractFactSkip(tableState.Object, column.Name, "already non-null by declaration", SourcesOf(facts)));
                    continue;
                }

                // The null fraction is set to 0, and the directive cites every fact grouped on
                // this column.
                Directives.Add(new ColumnEnrichmentDirective(
                    ColumnEnrichmentTypes.NullFractionOverride,
                    new ColumnEnrichmentEntry(tableState.Object, column.Name, null, null, 0, null),
                    SourcesOf(facts)));
            }
        }

        public void MergeJoinKeys()
        {
            // Each pair records which side is the child and which is the parent, as decided below
            // from the key columns.
            var pairs = new List<(Mapped Fact, string ChildTable, string ChildColumn, string ParentTable, string ParentColumn)>();
            foreach (var fact in _joinKeys)
            {
                // Other must name the joined column, which is split below into its table and
                // column.
                if (fact.Columns.Count != 1 || fact.Fact.Other is null)
                {
                    Report(fact.Fact, "a join_key fact needs exactly one column and the column it joins to");
                    continue;
                }

                var (joinedTable, joinedColumn) = IdentifierNormalizer.SplitTableAndColumn(fact.Fact.Other);
                if (!_state.TryGetTableIndex(joinedTable, out var joinedIndex))
                {
                    Report(fact.Fact, $"the joined table '{joinedTable}' is not in state");
                    continue;
                }

                var factTable = _state[joinedIndex];
                var ownTable = _state[IndexOf(fact.Table)];
                // The joined side is checked first, so when both columns are keys the fact's own
                // column is taken as the child.
                if (factTable.ReferenceableKeyColumns().Contains(joinedColumn))
                {
                    // The joined column is a key of the joined table, so this fact's column is the child.
                    pairs.Add((fact, ownTable.Object, fact.Column, factTable.Object, joinedColumn));
                    continue;
                }

                // Otherwise the fact's own column is the key, and the roles reverse: the joined
                // column becomes the child.
                if (ownTable.ReferenceableKeyColumns().Contains(fact.Column))
                {
                    pairs.Add((fact, factTable.Object, joinedColumn, ownTable.Object, fact.Column));
                    continue;
                }

                Report(fact.Fact, "both sides are non-key columns; a join over a non-key column needs correlated_groups, which is blocked");
            }

            // Pairs are grouped by child column ignoring case, so facts that agree on the same
            // link merge into one fk chain.
            foreach (var group in pairs.GroupBy(p => (p.ChildTable, p.ChildColumn), new ColumnKeyComparer()))
            {
                // Parents are compared ignoring case, so differently cased spellings of one parent
                // do not count as a conflict.
                var parents = group.Select(p => $"{p.ParentTable}.{p.ParentColumn}").Distinct(StringComparer.OrdinalIgnoreCase).ToList();
                if (parents.Count > 1)
                {
                    foreach (var fact in group.Select(p => p.Fact).Distinct())
                    {
                        Report(fact.Fact, $"{group.Key.Item1}.{group.Key.Item2} is joined to different parents ({string.Join(", ", parents)}); at least one fact is wrong");
                    }

                    continue;
                }

                // When every pair names one parent, the first pair supplies the spelling, and the
                // entry cites the sources of all facts in the group.
                var pair = group.First();
                Directives.Add(new FkChainDirective(
                    new FkChainEntry(pair.ChildTable, pair.ChildColumn, pair.ParentTable, pair.ParentColumn, 1, VerifiedConfidence, null),
                    SourcesOf(group.Select(p => p.Fact))));
            }
        }

        public void MergeTemporalOrder()
        {
            // A fact with any other number of columns is reported and left out of the grouping
            // below.
            foreach (var fact in _temporal.Where(f => f.Columns.Count != 2))
            {
                Report(fact.Fact, "a temporal_order fact names exactly two columns, the earlier then the later");
            }

            // Grouping by the unordered pair puts (a,b) and (b,a) on the same table in one group.
            // For example, facts ordering created then shipped and shipped then created disagree
            // on the first column, so all of them are reported.
            foreach (var group in _temporal.Where(f => f.Columns.Count == 2).GroupBy(UnorderedPairKey, StringComparer.OrdinalIgnoreCase))
            {
                var first = group.First();
                if (group.Any(f => !string.Equals(f.Columns[0], first.Columns[0], StringComparison.OrdinalIgnoreCase)))
                {
                    // Both orders cannot be the contract. Which one it is, is not established here,
                    // so neither may be emitted.
                    foreach (var fact in group)
                    {
                        Report(fact.Fact, $"temporal_order facts on {first.Table} order {first.Columns[0]} and {first.Columns[1]} both ways; at least one is wrong");
                    }

                    continue;
                }

                Directives.Add(new TemporalAlignmentDirective(
                    new TemporalAlignmentEntry(first.Table, first.Columns[0], first.Columns[1], null),
                    SourcesOf(group)));
            }
        }

        /// <summary>
        /// Sorting the two columns ignoring case makes the key independent of the order the fact
        /// wrote them in.
        /// </summary>
        private static string UnorderedPairKey(Mapped fact)
        {
            return fact.Table + '\u001f' + string.Join('\u001f', fact.Columns.Order(StringComparer.OrdinalIgnoreCase));
        }

        public void MergeSomeValueSets()
        {
            foreach (var group in GroupByColumn(_someValueSets, requireValues: true))
            {
                var column = ColumnOf(group.First());

                // The column's all-rows set, or failing that its declared enum, bounds what any of its
                // rows can hold, so values outside it are reported and left out.
                _allowed.TryGetValue(group.Key, out var allowed);
                // A declared enum is used as the bound only when the all-rows merge stored nothing
                // for this column.
                if (allowed is null && column.Enum is { } declared && !column.EnumInferred)
                {
                    allowed = new ContractFactAllowedValues(
                        group.First().Table,
                        column.Name,
                        new HashSet<string>(ValuesByKey(column, declared).Keys),
                        "the column's declared enum");
                }

                var values = new Dictionary<string, string>(StringComparer.Ordinal);
                var emitted = new List<Mapped>();
                foreach (var fact in group)
                {
                    IReadOnlyList<string> kept = fact.Fact.Values;
                    if (allowed is not null)
                    {
                        // Values are checked by canonical key, so a differently written value that
                        // coerces into the allowed set is kept.
                        var outside = fact.Fact.Values.Where(v => !allowed.Keys.Contains(CanonicalKey(column, v))).ToArray();
                        if (outside.Length != 0)
                        {
                            Report(fact.Fact, $"value(s) {string.Join(", ", outside.Select(v => $"'{v}'"))} are outside the all-rows set on {fact.Table}.{fact.Column} stated by {allowed.Objects}");
                            // Removal uses the raw spellings, which are exactly the values
                            // collected as outside above.
                            kept = [.. fact.Fact.Values.Except(outside)];
                        }
                    }

                    // A fact with no values left is dropped from the sources. For example, with
                    // allowed {A,B}, facts {A,Z} and {Z} both report Z, but only the first is
                    // cited for must_include [A].
                    if (kept.Count != 0)
                    {
                        emitted.Add(fact);
                        foreach (var value in kept)
                        {
                            // Across facts, the first spelling seen for each canonical key is the
                            // one written out.
                            values.TryAdd(CanonicalKey(column, value), value);
                        }
                    }
                }

                // No directive is added when every value of every fact fell outside the bound.
                if (values.Count > 0)
                {
                    Directives.Add(new ColumnEnrichmentDirective(
                        ColumnEnrichmentTypes.MustInclude,
                        new ColumnEnrichmentEntry(group.First().Table, column.Name, null, [.. values.Values.OrderBy(v => v, StringComparer.Ordinal)], null, null),
                        SourcesOf(emitted)));
                }
            }

            ReportCoLocatedGroups();
        }

        /// <summary>
        /// Groups single-column some-rows facts by object, table and the file and line of their
        /// first evidence span. A group that touches more than one column gets a single report on
        /// its first fact. Facts enter this check whether or not they reached a must_include
        /// directive.
        /// </summary>
        private void ReportCoLocatedGroups()
        {
            foreach (var group in _someValueSets.Where(f => f.Fact.Evidence.Count > 0 && f.Columns.Count == 1)
                .GroupBy(f => $"{f.Fact.Object}\u001f{f.Table}\u001f{f.Fact.Evidence[0].File}:{f.Fact.Evidence[0].Line}", StringComparer.Ordinal))
            {
                var facts = group.ToArray();
                if (facts.Select(f => f.Column).Distinct(StringComparer.OrdinalIgnoreCase).Count() > 1)
                {
                    Report(facts[0].Fact, "the facts of this query on different columns are not placed on the same rows; that waits for the row-scoped join");
                }
            }
        }

        /// <summary>
        /// Facts that fail the shape check are reported here and so never reach the merge step's
        /// grouping. With requireValues false, only the column count is checked.
        /// </summary>
        private IEnumerable<IGrouping<(string Table, string Column), Mapped>> GroupByColumn(List<Mapped> facts, bool requireValues)
        {
            var accepted = new List<Mapped>();
            foreach (var fact in facts)
            {
                if (fact.Columns.Count != 1 || (requireValues && fact.Fact.Values.Count == 0))
                {
                    Report(fact.Fact, "a value_set fact needs exactly one column and at least one value");
                    continue;
                }

                accepted.Add(fact);
            }

            // Grouping ignores case, so the group key carries the casing of the first fact in each
            // group.
            return accepted.GroupBy(f => (f.Table, f.Column), new ColumnKeyComparer());
        }

        /// <summary>
        /// Throws InvalidOperationException instead of reporting when the mapped table or column is
        /// absent from state.
        /// </summary>
        private ColumnState ColumnOf(Mapped fact) => ColumnIn(_state[IndexOf(fact.Table)], fact.Column);

        private static ColumnState ColumnIn(TestbedTableState table, string column)
        {
            return table.FindColumn(column) ?? throw new InvalidOperationException($"{table.Object}.{column}");
        }

        private int IndexOf(string table)
        {
            return _state.TryGetTableIndex(table, out var index) ? index : throw new InvalidOperationException(table);
        }

        /// <summary>
        /// When two values share a canonical key, the first spelling is kept and later ones are
        /// dropped.
        /// </summary>
        private static Dictionary<string, string> ValuesByKey(ColumnState column, IReadOnlyList<string> values)
        {
            var map = new Dictionary<string, string>(StringComparer.Ordinal);
            foreach (var value in values)
            {
                map.TryAdd(CanonicalKey(column, value), value);
            }

            return map;
        }

        /// <summary>
        /// Needs at least one set, and the keys are compared ordinally; every caller passes the
        /// maps of a non-empty group.
        /// </summary>
        private static HashSet<string> Intersect(IReadOnlyList<Dictionary<string, string>> sets)
        {
            var keep = new HashSet<string>(sets[0].Keys, StringComparer.Ordinal);
            foreach (var set in sets.Skip(1))
            {
                keep.IntersectWith(set.Keys);
            }

            return keep;
        }

        /// <summary>
        /// Duplicate sources from overlapping lineages collapse by their rendered text, then are
        /// ordered by object and that text so the output does not depend on fact order.
        /// </summary>
        private static IReadOnlyList<ContractFactRef> SourcesOf(IEnumerable<Mapped> facts)
        {
            var refs = new List<ContractFactRef>();
            refs.AddRange(facts.SelectMany(f => f.Sources).DistinctBy(s => s.Render(), StringComparer.Ordinal).OrderBy(s => s.Object, StringComparer.Ordinal).ThenBy(s => s.Render(), StringComparer.Ordinal));
            return refs;
        }

        /// <summary>
        /// Each report copies the fact's identifying fields together with its rendered evidence
        /// spans, so a report can be traced back to its source text.
        /// </summary>
        private void Report(ContractFactState fact, string reason)
        {
            Reports.Add(new ContractFactReport(fact.Object, fact.Table, fact.Columns, fact.Kind, fact.Rows, reason, EnrichmentWorkingState.RenderSpans(fact)));
        }
    }

    /// <summary>
    /// Compares table and column names ignoring case, and hashes them the same way so that equal
    /// keys always get equal hash codes.
    /// </summary>
    private sealed class ColumnKeyComparer : IEqualityComparer<(string Table, string Column)>
    {
        public bool Equals((string Table, string Column) x, (string Table, string Column) y)
        {
            return x.Table.Equals(y.Table, StringComparison.OrdinalIgnoreCase) && x.Column.Equals(y.Column, StringComparison.OrdinalIgnoreCase);
        }

        public int GetHashCode((string Table, string Column) key)
        {
            return HashCode.Combine(StringComparer.OrdinalIgnoreCase.GetHashCode(key.Table), StringComparer.OrdinalIgnoreCase.GetHashCode(key.Column));
        }
    }
}
