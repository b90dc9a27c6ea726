/*
 * Turns mined ANTI correlations from the constraint sources into anti-join probe bindings on the
 * child tables, and leaves every other table field as it is. Enrich collects the ANTI candidates
 * and sorts them into a fixed order. It then resolves each one against the same WorkspaceTables
 * lookups and one shared ResolutionLedger, which gathers bindings, claimed child columns,
 * per-table refusal notes and reason tallies. Only after every candidate is resolved does the pass
 * log one summary warning and build new table records from the ledger. Order matters because
 * earlier candidates claim child columns, so a later conflicting candidate is refused.
 */
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Coordination
{
    /// <summary>
    /// Compile-time pass that bridges mined ANTI semi/anti-join correlations into anti-join probe bindings
    /// (<see cref="AntiJoinProbeBindingState"/>) on the anti-side child table.
    ///
    /// The probe-side parent table is never bound. Anything the pass cannot pair with certainty is left
    /// untouched and named in a diagnostic note on the affected table, tallied by reason code. The
    /// corpus-level outcome is emitted as one warning through the optional <see cref="IScaiLogger"/>.
    /// </summary>
    internal sealed class SemiAntiProbeResolver : ITableEnrichmentPass
    {
        /// <summary>
        /// Reason codes serve both as tally keys for the warning and as text inside the per-table
        /// notes. "malformed" covers an empty column list and a table correlated with itself.
        /// </summary>
        private const string ReasonMalformed = "malformed";
        /// <summary>
        /// Used when a named child table is not found by name, or when no table other than the
        /// parent declares the first child column.
        /// </summary>
        private const string ReasonChildUnattributed = "child_unattributed";
        private const string ReasonChildAmbiguous = "child_ambiguous";
        private const string ReasonParentUnresolved = "parent_unresolved";
        private const string ReasonParentKeyUnresolved = "parent_key_unresolved";
        /// <summary>
        /// Also used when the child lacks one of the mined columns, not only when a column is
        /// already taken.
        /// </summary>
        private const string ReasonColumnClaimed = "column_claimed";

        /// <summary>
        /// Null when no logger was given; WarnOnUnresolvedProbes then emits nothing.
        /// </summary>
        private readonly IScaiLogger _logger;

        public SemiAntiProbeResolver(IScaiLogger? logger = null)
        {
            _logger = logger;
        }

        /// <summary>
        /// Adapter for the pass interface; the tables and constraint sources are all this pass
        /// reads from the inputs.
        /// </summary>
        public IReadOnlyList<TestbedTableState> Enrich(TableEnrichmentInputs inputs)
            => Enrich(inputs.Tables, inputs.ConstraintSources);

        public IReadOnlyList<TestbedTableState> Enrich(
            IReadOnlyList<TestbedTableState> tables,
            IReadOnlyList<ITestbedConstraintSource> constraintSources)
        {
            var candidates = Collect(constraintSources);
            // With no ANTI joins, the input list instance is returned as is, with no indexing and
            // no logging.
            if (candidates.Count == 0)
            {
                return tables;
            }

            var workspace = WorkspaceTables.Index(tables);
            var ledger = new ResolutionLedger();
            // Sorting by source, then parent, then joined child columns makes the result
            // independent of source order. Because the first binding claims its child columns,
            // this order decides which of two conflicting probes wins. For example, if sources "A"
            // and "B" both probe column X on child T with different parents, A binds and B is
            // refused as column_claimed.
            foreach (var candidate in candidates
                         .OrderBy(c => c.SourceObject, System.StringComparer.Ordinal)
                         .ThenBy(c => c.Probe.ParentTable ?? c.Probe.Table, System.StringComparer.Ordinal)
                         .ThenBy(c => string.Join(",", c.Probe.ChildColumns ?? c.Probe.Columns),
                             System.StringComparer.Ordinal))
            {
                Resolve(candidate, workspace, ledger);
            }

            WarnOnUnresolvedProbes(ledger);
            return ApplyChanges(tables, ledger);
        }

        private static List<Candidate> Collect(IReadOnlyList<ITestbedConstraintSource> constraintSources)
        {
            var candidates = new List<Candidate>();
            foreach (var source in constraintSources)
            {
                foreach (var join in source.SemiAntiJoins)
                {
                    // Only ANTI joins are taken, matched case-insensitively; SEMI entries are
                    // ignored.
                    if (string.Equals(join.Kind, "ANTI", System.StringComparison.OrdinalIgnoreCase))
                    {
                        candidates.Add(new Candidate(source.Object, join));
                    }
                }
            }

            return candidates;
        }

        private static void Resolve(Candidate candidate, WorkspaceTables workspace, ResolutionLedger ledger)
        {
            var probe = candidate.Probe;
            var byName = workspace.ByName;
            // ParentTable is preferred, and Table is the fallback when it is null or empty.
            var parentName = FirstNonEmpty(probe.ParentTable, probe.Table);
            if (!byName.TryGetValue(parentName, out var parent))
            {
                // When the parent is missing but a named child exists, the refusal note goes on
                // that child. Otherwise the refusal is only tallied, and its source is listed in
                // the warning.
                if (!string.IsNullOrEmpty(probe.ChildTable) && byName.TryGetValue(probe.ChildTable, out var reportedChild))
                {
                    ledger.Refuse(candidate, reportedChild.Object, ReasonParentUnresolved);
                    return;
                }

                ledger.RefuseUnattributed(candidate, ReasonParentUnresolved);
                return;
            }

            // A refused child resolution carries its own reason code, and the note goes on the
            // parent.
            var childResolution = ResolveChild(probe, workspace, parent);
            if (childResolution.Child is not { } child)
            {
                ledger.Refuse(candidate, parent.Object, childResolution.Reason);
                return;
            }

            // ChildColumns wins over Columns; the sort, ResolveChild and the refusal notes use the
            // same fallback.
            var childColumns = probe.ChildColumns ?? probe.Columns;
            if (!TryResolveParentColumns(probe, parent, childColumns, out var parentColumns))
            {
                ledger.Refuse(candidate, parent.Object, ReasonParentKeyUnresolved);
                return;
            }

            var childColumnStates = new List<ColumnState>(childColumns.Count);
            foreach (var columnName in childColumns)
            {
                // The bound names are taken from the found ColumnState rather than from the mined
                // text. A missing column refuses the whole probe.
                var column = child.FindColumn(columnName);
                if (column is null)
                {
                    ledger.Refuse(candidate, child.Object, ReasonColumnClaimed);
                    return;
                }

                childColumnStates.Add(column);
            }

            // A duplicate is checked against both the table's existing bindings and bindings made
            // earlier in this run. It returns without a refusal, so it is neither tallied nor
            // noted.
            var resolvedChildColumns = childColumnStates.Select(c => c.Name).ToList();
            // A re-mine of the same correlation adds nothing.
            if ((child.ProbeAntiJoins ?? System.Array.Empty<AntiJoinProbeBindingState>())
                .Concat(ledger.BindingsByChild.TryGetValue(child.Object, out var bound)
                    ? bound
                    : Enumerable.Empty<AntiJoinProbeBindingState>())
                .Any(existing => IsSameBinding(existing, parent.Object, resolvedChildColumns, parentColumns)))
            {
                return;
            }

            // The claimed set is the ledger's live set for this child, seeded from its existing
            // bindings, so additions made below persist for later candidates.
            var claimed = ledger.ClaimedFor(child);
            foreach (var column in childColumnStates)
            {
                // Any key column, foreign-key child column, merge-key correlation child column or
                // already claimed column refuses the whole probe. Nothing has been claimed yet, so
                // a refusal leaves no partial claim.
                if (child.IsKeyColumn(column.Name) || child.IsForeignKeyChildColumn(column.Name)
                    || IsCorrelationChild(child, column.Name) || claimed.Contains(column.Name))
                {
                    ledger.Refuse(candidate, child.Object, ReasonColumnClaimed);
                    return;
                }
            }

            // MissFraction is the same constant 0.25 for every binding; NullAware is copied from
            // the probe.
            ledger.Bind(child.Object, new AntiJoinProbeBindingState
            {
                ParentTable = parent.Object,
                ChildColumns = resolvedChildColumns,
                ParentColumns = parentColumns,
                MissFraction = 0.25,
                NullAware = probe.NullAware
            });
            // Claims are added only after the binding, so a later candidate that reuses any of
            // these columns for a different binding is refused as column_claimed.
            foreach (var columnName in resolvedChildColumns)
            {
                claimed.Add(columnName);
            }
        }

        private static ChildResolution ResolveChild(
            ProcedureSemiAntiJoinState probe,
            WorkspaceTables workspace,
            TestbedTableState parent)
        {
            // On success the reason is empty; callers read it only when Child is null.
            TestbedTableState child;
            // A named child table must exist by name; there is no fallback to inferring it from
            // the columns.
            if (!string.IsNullOrEmpty(probe.ChildTable))
            {
                if (!workspace.ByName.TryGetValue(probe.ChildTable, out var reported))
                {
                    return ChildResolution.Refused(ReasonChildUnattributed);
                }

                child = reported;
            }
            else
            {
                var childColumns = probe.ChildColumns ?? probe.Columns;
                if (childColumns.Count == 0)
                {
                    return ChildResolution.Refused(ReasonMalformed);
                }

                // Inference uses only the first child column: the tables that declare it, minus
                // the parent, must be exactly one. For example, if CUST_ID is declared by ORDERS,
                // INVOICES and the parent CUSTOMERS, two owners remain and the result is
                // child_ambiguous.
                var owners = workspace.DeclaringColumn(childColumns[0])
                    .Where(t => !string.Equals(t.Object, parent.Object, System.StringComparison.OrdinalIgnoreCase))
                    .ToList();
                if (owners.Count == 0)
                {
                    return ChildResolution.Refused(ReasonChildUnattributed);
                }

                if (owners.Count > 1)
                {
                    return ChildResolution.Refused(ReasonChildAmbiguous);
                }

                child = owners[0];
            }

            if (string.Equals(child.Object, parent.Object, System.StringComparison.OrdinalIgnoreCase))
            {
                // The same table on both sides is a self-correlated EXISTS, not an anti-join lookup.
                return ChildResolution.Refused(ReasonMalformed);
            }

            // Only the named-child path can reach here with no columns, because the inferred path
            // checked this already.
            if ((probe.ChildColumns ?? probe.Columns).Count == 0)
            {
                return ChildResolution.Refused(ReasonMalformed);
            }

            return new ChildResolution(child, string.Empty);
        }

        /// <summary>
        /// Explicit parent columns only bind when their count equals the child count. The single-column
        /// form stays open only where it coincides with the parent's single-column PRIMARY KEY.
        /// </summary>
        private static bool TryResolveParentColumns(
            ProcedureSemiAntiJoinState probe,
            TestbedTableState parent,
            IReadOnlyList<string> childColumns,
            out IReadOnlyList<string> parentColumns)
        {
            // On any false return the out value stays this empty array.
            parentColumns = System.Array.Empty<string>();
            var reported = probe.ParentColumns;
            // Reported parent columns must match the child count one for one and each must exist
            // on the parent. The names come from the parent's own column states, in the reported
            // order.
            if (reported is { Count: > 0 })
            {
                if (reported.Count != childColumns.Count)
                {
                    return false;
                }

                var resolved = new List<string>(reported.Count);
                foreach (var columnName in reported)
                {
                    var column = parent.FindColumn(columnName);
                    if (column is null)
                    {
                        return false;
                    }

                    resolved.Add(column.Name);
                }

                parentColumns = resolved;
                return true;
            }

            // Without reported columns, only one child column paired with a single-column primary
            // key works. For example, child [CUST_ID] against primary key [ID] gives [ID], while
            // two child columns give false.
            if (childColumns.Count != 1 || parent.PrimaryKey.Count != 1)
            {
                return false;
            }

            var primaryKey = parent.FindColumn(parent.PrimaryKey[0]);
            if (primaryKey is null)
            {
                return false;
            }

            parentColumns = new[] { primaryKey.Name };
            return true;
        }

        private void WarnOnUnresolvedProbes(ResolutionLedger ledger)
        {
            var unresolvedByReason = ledger.UnresolvedByReason;
            // Duplicates skipped in Resolve never reach the tally, so a run whose only skips are
            // duplicates logs nothing.
            if (_logger is null || unresolvedByReason.Count == 0)
            {
                return;
            }

            // The total covers both attributed refusals and unattributed ones.
            var unresolvedTotal = unresolvedByReason.Values.Sum();
            // Ordinal key order keeps the text stable, for example "child_ambiguous=1,
            // parent_unresolved=2".
            var breakdown = string.Join(", ", unresolvedByReason
                .OrderBy(kv => kv.Key, System.StringComparer.Ordinal)
                .Select(kv => $"{kv.Key}={kv.Value}"));
            var message =
                $"Testbed compile: could not bridge {unresolvedTotal} mined anti-join probe(s) into a " +
                "generate-time binding; the matched and unmatched arms of those lookups are not both " +
                "arranged for, so a conversion defect in either arm would pass unnoticed.";
            var properties = new Dictionary<string, object?>
            {
                ["unresolvedProbeCount"] = unresolvedTotal,
                ["unresolvedByReason"] = breakdown
            };
            // Filled only by RefuseUnattributed; one entry is added per refusal, so a source can
            // appear more than once.
            if (ledger.UnresolvedSources.Count > 0)
            {
                properties["unresolvedSources"] = string.Join(", ",
                    ledger.UnresolvedSources.OrderBy(s => s, System.StringComparer.Ordinal));
            }

            _logger.Warn(message, properties);
        }

        private static IReadOnlyList<TestbedTableState> ApplyChanges(
            IReadOnlyList<TestbedTableState> tables,
            ResolutionLedger ledger)
        {
            var bindingsByChild = ledger.BindingsByChild;
            var notesByObject = ledger.NotesByObject;
            var result = new List<TestbedTableState>(tables.Count);
            // The output keeps the input's order and count. A table with no bindings and no new
            // notes is passed through as the same instance.
            result.AddRange(tables.Select(table =>
            {
                var current = table;
                if (bindingsByChild.TryGetValue(table.Object, out var bindings) && bindings.Count > 0)
                {
                    // The copy keeps the existing bindings first and appends this run's bindings
                    // after them.
                    current = current with
                    {
                        ProbeAntiJoins = [.. table.ProbeAntiJoins ?? System.Array.Empty<AntiJoinProbeBindingState>(), .. bindings]
                    };
                }

                if (notesByObject.TryGetValue(table.Object, out var notes))
                {
                    // Notes already in Diagnostics are dropped and identical notes are merged. For
                    // example, two identical refusals from one source give one line, and a second
                    // run over the same tables adds nothing for notes already present.
                    var fresh = notes
                        .Where(n => !current.Diagnostics.Contains(n, System.StringComparer.Ordinal))
                        .Distinct(System.StringComparer.Ordinal)
                        .ToList();
                    if (fresh.Count > 0)
                    {
                        current = current with { Diagnostics = [.. current.Diagnostics, .. fresh] };
                    }
                }

                return current;
            }));
            return result;
        }

        /// <summary>
        /// Null and empty are treated alike, which is why a blank ParentTable falls back to Table.
        /// </summary>
        private static string FirstNonEmpty(string? preferred, string fallback)
            => string.IsNullOrEmpty(preferred) ? fallback : preferred;

        /// <summary>
        /// True when the column is already a child column of any merge-key correlation on the
        /// table, compared case-insensitively.
        /// </summary>
        private static bool IsCorrelationChild(TestbedTableState table, string columnName)
            => table.MergeKeyCorrelations.Any(c => c.ChildColumns.Contains(columnName, System.StringComparer.OrdinalIgnoreCase));

        /// <summary>
        /// Column lists must match in order. NullAware and MissFraction are not compared, so a
        /// probe differing only in these counts as the same binding.
        /// </summary>
        private static bool IsSameBinding(
            AntiJoinProbeBindingState existing,
            string parentTable,
            IReadOnlyList<string> childColumns,
            IReadOnlyList<string> parentColumns)
            => string.Equals(existing.ParentTable, parentTable, System.StringComparison.OrdinalIgnoreCase)
               && existing.ChildColumns.SequenceEqual(childColumns, System.StringComparer.OrdinalIgnoreCase)
               && existing.ParentColumns.SequenceEqual(parentColumns, System.StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Table identity and per-column declaring-table lookup over the pass's input.
        /// </summary>
        private sealed class WorkspaceTables
        {
            /// <summary>
            /// Maps a column name, case-insensitively, to the tables that declare it, in the order
            /// byName.Values yields them.
            /// </summary>
            private readonly Dictionary<string, List<TestbedTableState>> _byColumn;

            private WorkspaceTables(
                IReadOnlyDictionary<string, TestbedTableState> byName,
                Dictionary<string, List<TestbedTableState>> byColumn)
            {
                ByName = byName;
                _byColumn = byColumn;
            }

            public IReadOnlyDictionary<string, TestbedTableState> ByName { get; }

            public static WorkspaceTables Index(IReadOnlyList<TestbedTableState> tables)
            {
                var byName = TableIdentityIndex.ByObjectName(tables);
                var byColumn = new Dictionary<string, List<TestbedTableState>>(System.StringComparer.OrdinalIgnoreCase);
                foreach (var table in byName.Values)
                {
                    foreach (var column in table.Columns)
                    {
                        if (!byColumn.TryGetValue(column.Name, out var owners))
                        {
                            owners = new List<TestbedTableState>();
                            byColumn[column.Name] = owners;
                        }

                        // Tables are scanned one at a time, so checking the last owner is enough
                        // to stop a table being listed twice when it declares the same name twice,
                        // for example ID and id.
                        if (owners.Count > 0 && ReferenceEquals(owners[^1], table))
                        {
                            continue;
                        }

                        owners.Add(table);
                    }
                }

                return new WorkspaceTables(byName, byColumn);
            }

            /// <summary>
            /// An unknown column gives an empty list, which ResolveChild turns into
            /// child_unattributed.
            /// </summary>
            public IReadOnlyList<TestbedTableState> DeclaringColumn(string columnName)
                => _byColumn.TryGetValue(columnName, out var owners)
                    ? owners
                    : new List<TestbedTableState>();
        }

        private readonly record struct Candidate(string SourceObject, ProcedureSemiAntiJoinState Probe);

        /// <summary>
        /// A null Child means refused, and Reason then holds the code.
        /// </summary>
        private readonly record struct ChildResolution(TestbedTableState? Child, string Reason)
        {
            public static ChildResolution Refused(string reason) => new(null, reason);
        }

        /// <summary>
        /// Per-corpus resolution decisions. A child claims each distinct bridged child column, so two
        /// mined correlations cannot bind the same column differently. Refusal notes are grouped by the
        /// table they concern, and each carries its own reason code.
        /// </summary>
        private sealed class ResolutionLedger
        {
            /// <summary>
            /// Holds the bindings made in this run, keyed by child object name; existing table
            /// bindings are not copied in here.
            /// </summary>
            private readonly Dictionary<string, List<AntiJoinProbeBindingState>> _bindingsByChild =
                new(System.StringComparer.OrdinalIgnoreCase);
            /// <summary>
            /// Filled lazily by ClaimedFor and seeded from each table's existing bindings.
            /// </summary>
            private readonly Dictionary<string, HashSet<string>> _claimedByChild =
                new(System.StringComparer.OrdinalIgnoreCase);
            private readonly Dictionary<string, List<string>> _notesByObject =
                new(System.StringComparer.OrdinalIgnoreCase);
            private readonly Dictionary<string, int> _unresolvedByReason = new(System.StringComparer.Ordinal);
            private readonly List<string> _unresolvedSources = new();

            public IReadOnlyDictionary<string, List<AntiJoinProbeBindingState>> BindingsByChild => _bindingsByChild;

            public IReadOnlyDictionary<string, List<string>> NotesByObject => _notesByObject;

            /// <summary>
            /// Probe refusals tallied by reason code.
            /// </summary>
            public IReadOnlyDictionary<string, int> UnresolvedByReason => _unresolvedByReason;

            /// <summary>
            /// Source object names behind refusals that could not be attributed to a profiled table.
            /// </summary>
            public IReadOnlyList<string> UnresolvedSources => _unresolvedSources;

            public void Bind(string childObject, AntiJoinProbeBindingState binding)
            {
                if (!_bindingsByChild.TryGetValue(childObject, out var bindings))
                {
                    bindings = new List<AntiJoinProbeBindingState>();
                    _bindingsByChild[childObject] = bindings;
                }

                bindings.Add(binding);
            }

            /// <summary>
            /// The first call for a table seeds the set from its current ProbeAntiJoins. Later
            /// calls return that same mutable set, so the caller's additions are the claims that
            /// later candidates see.
            /// </summary>
            public HashSet<string> ClaimedFor(TestbedTableState table)
            {
                if (!_claimedByChild.TryGetValue(table.Object, out var claimed))
                {
                    claimed = new HashSet<string>(System.StringComparer.OrdinalIgnoreCase);
                    foreach (var existing in table.ProbeAntiJoins ?? System.Array.Empty<AntiJoinProbeBindingState>())
                    {
                        foreach (var column in existing.ChildColumns)
                        {
                            claimed.Add(column);
                        }
                    }

                    _claimedByChild[table.Object] = claimed;
                }

                return claimed;
            }

            public void Refuse(Candidate candidate, string subject, string reason)
            {
                // The tally is counted per refusal, not per distinct note, so it can be higher
                // than the number of notes after ApplyChanges merges identical ones.
                _unresolvedByReason[reason] = _unresolvedByReason.GetValueOrDefault(reason) + 1;
                var probe = candidate.Probe;
                // The note names the source, the mined columns and the parent name as mined, not
                // the resolved table, so it still reads sensibly when nothing was found.
                var columns = string.Join(", ", probe.ChildColumns ?? probe.Columns);
                var note =
                    $"Mined ANTI probe from '{candidate.SourceObject}' on column(s) [{columns}] against " +
                    $"'{FirstNonEmpty(probe.ParentTable, probe.Table)}' was not bridged ({reason}); " +
                    "that lookup's matched and unmatched arms are not both arranged for.";
                if (!_notesByObject.TryGetValue(subject, out var notes))
                {
                    notes = new List<string>();
                    _notesByObject[subject] = notes;
                }

                notes.Add(note);
            }

            /// <summary>
            /// With no table to carry a note, only the tally and the source name record the
            /// refusal.
            /// </summary>
            public void RefuseUnattributed(Candidate candidate, string reason)
            {
                _unresolvedByReason[reason] = _unresolvedByReason.GetValueOrDefault(reason) + 1;
                _unresolvedSources.Add(candidate.SourceObject);
            }
        }
    }
}
