using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Databases.Abstractions.Models.Reports;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Init;

/// <summary>
/// Decides, per workload and per table, whether an ETL object of the source system fills or only
/// reads the table.
/// </summary>
/// <remarks>
/// Nothing here reads a name. The relation types the dependency analysis recorded on each access
/// say whether the access writes or reads the table. A load target is a table an ETL object writes
/// and nothing reads: generating rows for it would replace the workload with a fixture, so it is
/// generated with no rows and the workload under test fills it. A table that is both read and
/// written stays populated. When the registry holds no classified unit for an ETL procedure, the
/// table lists its constraint source state carries stand in for the unit's walk.
/// </remarks>
internal static class EtlLoadTargetResolver
{
    /// <summary>Names a diagnostic raised here as the one about ETL load targets, so an assertion on a fixture snapshot can select it.</summary>
    internal const string EtlLoadTargetDiagnosticPhrase = "ETL load target";

    /// <summary>The phrase the caveat of a scoped init carries in a load target's diagnostic.</summary>
    internal const string ScopedPassCaveatPhrase = "run a full 'scai testbed init'";

    /// <summary>
    /// Returns the tables with their ETL load flags set and the constraint sources with the
    /// references their units resolved; without any decision the tables are returned as they are.
    /// </summary>
    internal static (IReadOnlyList<TestbedTableState> Tables, IReadOnlyList<TestbedConstraintSourceState> Procedures) Apply(
        IReadOnlyList<TestbedTableState> tables,
        IReadOnlyList<TestbedConstraintSourceState> procedures,
        IReadOnlyList<CodeUnit> codeUnits,
        ICollection<string> diagnostics)
    {
        var resolved = Resolve(tables, procedures, codeUnits, diagnostics);
        return (resolved.Tables, resolved.Procedures);
    }

    /// <inheritdoc cref="Apply" />
    internal static EtlLoadTargetResult Resolve(
        IReadOnlyList<TestbedTableState> tables,
        IReadOnlyList<TestbedConstraintSourceState> procedures,
        IReadOnlyList<CodeUnit> codeUnits,
        ICollection<string> diagnostics)
    {
        var tableIndexById = IndexTablesByCodeUnitId(tables);
        var etlProceduresById = EtlProceduresById(procedures);
        var (decisions, unitReferences) = ClassifyEtlReferences(etlProceduresById, codeUnits, tableIndexById);
        // unitReferences holds every classified procedure unit, including those that are not ETL
        // procedures. Only units that match an ETL constraint source state get their lists written
        // back; the full set still goes into the result.
        var persisted = unitReferences
            .Where(entry => etlProceduresById.ContainsKey(entry.Key))
            .ToDictionary(entry => entry.Key, entry => entry.Value, StringComparer.Ordinal);
        // If no ETL procedure was classified from a unit, the input list is returned as it is
        // rather than copied.
        var effectiveProcedures = persisted.Count == 0
            ? procedures
            : PersistResolvedReferences(procedures, persisted);
        // With no table touched by any ETL reference there is nothing to report or mark, and the
        // input tables are returned unchanged. Persisted references still apply.
        if (decisions.Count == 0)
        {
            return new EtlLoadTargetResult(tables, effectiveProcedures, unitReferences);
        }

        // This must run before ReportDecisions and MarkTables. Otherwise a table an earlier
        // resolution found read would be reported and generated as an empty load target.
        KeepEarlierReads(tables, decisions);
        ReportDecisions(
            tables,
            decisions,
            SeesPartOfTheRegistry(tables, etlProceduresById, codeUnits),
            diagnostics);
        return new EtlLoadTargetResult(MarkTables(tables, decisions), effectiveProcedures, unitReferences);
    }

    /// <summary>
    /// Stops this resolution from erasing a read an earlier one established: a table already
    /// marked as read by ETL keeps that read whatever direction is decided here.
    /// </summary>
    private static void KeepEarlierReads(
        IReadOnlyList<TestbedTableState> tables,
        Dictionary<int, Direction> marked)
    {
        // The keys are copied first because the loop replaces values in the same dictionary it
        // enumerates. Writing through the live key collection would make the enumerator throw.
        foreach (var index in marked.Keys.ToList())
        {
            if (tables[index].ReadByEtl)
            {
                var direction = marked[index] with { Read = true };
                marked[index] = direction;
            }
        }
    }

    /// <summary>
    /// True when the registry cannot see the whole estate: a workload table names a code unit it
    /// never holds, or an ETL procedure names a code unit it never holds.
    /// </summary>
    private static bool SeesPartOfTheRegistry(
        IReadOnlyList<TestbedTableState> tables,
        IReadOnlyDictionary<string, TestbedConstraintSourceState> etlProceduresById,
        IReadOnlyList<CodeUnit> codeUnits)
    {
        var inScope = new HashSet<string>(
            codeUnits.Select(unit => unit.Id).OfType<string>().Where(id => id.Length > 0),
            StringComparer.Ordinal);
        // Tables with no code unit id never make the pass scoped. Every ETL procedure key is
        // non-empty, because EtlProceduresById filters out empty ids.
        return tables.Any(table => table.CodeUnitId is { Length: > 0 } id && !inScope.Contains(id))
            || etlProceduresById.Keys.Any(id => !inScope.Contains(id));
    }

    private static Dictionary<string, int> IndexTablesByCodeUnitId(IReadOnlyList<TestbedTableState> tables)
    {
        var index = new Dictionary<string, int>(StringComparer.Ordinal);
        for (var i = 0; i < tables.Count; i++)
        {
            if (tables[i].CodeUnitId is { Length: > 0 } id)
            {
                // If two tables name the same code unit, the first one wins. Decisions for that
                // unit land on that first table only.
                index.TryAdd(id, i);
            }
        }

        return index;
    }

    /// <summary>
    /// Classifies every dependency edge of the ETL procedures and of the procedure units by the
    /// relation type the codebase registry recorded, and adds the tables read through the units
    /// they depend on. Returns the per-table directions and, for each classified unit, the ids it
    /// writes and reads, which are what gets persisted.
    /// </summary>
    private static (Dictionary<int, Direction> Decisions, Dictionary<string, EtlUnitReferences> UnitReferences)
        ClassifyEtlReferences(
            IReadOnlyDictionary<string, TestbedConstraintSourceState> etlProceduresById,
            IReadOnlyList<CodeUnit> codeUnits,
            IReadOnlyDictionary<string, int> tableIndexById)
    {
        var decisions = new Dictionary<int, Direction>();
        var unitReferences = new Dictionary<string, EtlUnitReferences>(StringComparer.Ordinal);
        // This is a shortcut for when there is nothing to classify: no ETL procedure and no
        // procedure unit. CalleeReads is never built then.
        if (etlProceduresById.Count == 0
            && !codeUnits.Any(unit => unit.Kind is CodeUnitKind.FullProcedure))
        {
            return (decisions, unitReferences);
        }

        var calleeReads = new CalleeReads(codeUnits);
        var classifiedIds = new HashSet<string>(StringComparer.Ordinal);
        foreach (var unit in codeUnits)
        {
            if (unit.Id is not { Length: > 0 } unitId)
            {
                continue;
            }

            // An ETL procedure the definition state names, or any procedure unit.
            if (!etlProceduresById.ContainsKey(unitId) && unit.Kind is not CodeUnitKind.FullProcedure)
            {
                continue;
            }

            classifiedIds.Add(unitId);
            var writtenReferences = new List<string>();
            var readReferences = new List<string>();
            var referencedIds = new List<string>();
            foreach (var dependency in CollectDependencies(unit))
            {
                if (!TryClassify(dependency, out var referenced, out var direction))
                {
                    continue;
                }

                referencedIds.Add(referenced);
                if (direction.Read)
                {
                    readReferences.Add(referenced);
                }

                if (direction.Written)
                {
                    writtenReferences.Add(referenced);
                }

                Mark(decisions, tableIndexById, referenced, direction);
            }

            // Tables read through callees are added after the unit's own edges, and only when the
            // unit does not already read them directly, so each id appears in the read list once.
            // They are marked as reads, never writes: a callee's writes do not make the caller
            // fill a table.
            foreach (var readThrough in calleeReads.ReadThrough(referencedIds).Except(readReferences, StringComparer.Ordinal).ToList())
            {
                readReferences.Add(readThrough);
                Mark(decisions, tableIndexById, readThrough, ReadDirection);
            }

            unitReferences[unitId] = new EtlUnitReferences(writtenReferences, readReferences);
        }

        // An ETL procedure no unit was classified for falls back to the table lists its
        // constraint source state carries.
        foreach (var (id, procedure) in etlProceduresById)
        {
            // A procedure that had a unit uses that unit's edges only. Its stored lists are
            // ignored, even when the walk resolved fewer tables.
            if (classifiedIds.Contains(id))
            {
                continue;
            }

            // Null lists count as empty. The stored lists are taken as plain writes and reads,
            // with no relation types to weigh.
            foreach (var writtenTableId in procedure.WrittenTableIds ?? Array.Empty<string>())
            {
                Mark(decisions, tableIndexById, writtenTableId, WriteDirection);
            }

            foreach (var readTableId in procedure.ReadTableIds ?? Array.Empty<string>())
            {
                Mark(decisions, tableIndexById, readTableId, ReadDirection);
            }
        }

        return (decisions, unitReferences);
    }

    /// <summary>
    /// Reads one dependency edge's direction off the relation type the conversion's dependency
    /// analysis already recorded when it parsed that access.
    /// </summary>
    private static bool TryClassify(
        Snowflake.SnowConvert.CodeUnitRegistry.Dependency dependency,
        out string referenced,
        out Direction direction)
    {
        referenced = string.Empty;
        direction = default;
        // An edge with no id, or with only blank relation types, carries no direction and is
        // skipped entirely. It also cannot lead the callee walk anywhere.
        if (dependency.Id is not { Length: > 0 } id
            || dependency.RelationTypes is not { } relationTypes
            || !relationTypes.Any(relationType => !string.IsNullOrWhiteSpace(relationType)))
        {
            return false;
        }

        referenced = id;
        direction = ClassifyRelations(relationTypes);
        return true;
    }

    /// <summary>
    /// Folds an edge's recorded relation types into one direction. Unrecognized text counts as
    /// read on purpose, as does a write that is not append-only: a load written in a form the
    /// dependency analysis does not recognize must not be resolved by that same ignorance.
    /// </summary>
    private static Direction ClassifyRelations(IEnumerable<string> relationTypes)
    {
        var (reads, writes) = RelationTypeClassifier.Classify(relationTypes);
        // Blank and whitespace entries are neither recognized nor unrecognized. They are skipped
        // here, as TryClassify already requires at least one non-blank type on the edge.
        var unrecognized = relationTypes.Any(relationType =>
            !string.IsNullOrWhiteSpace(relationType) && !RelationTypeClassifier.IsRecognized(relationType));
        // This is true when at least one non-blank relation type on its own classifies as a write
        // and is not append-only. A single such type is enough to mark the edge as read as well.
        var everyTypeWrites = relationTypes.Any(relationType =>
            !string.IsNullOrWhiteSpace(relationType)
            && RelationTypeClassifier.Classify(new[] { relationType }).Item2
            && !RelationTypeClassifier.IsAppendOnlyWrite(relationType));
        // An edge counts as a read when it reads, carries any text the classifier does not
        // recognize, writes nothing, or carries a write that is not append-only. So an edge ends
        // up write-only only if every recognized type it carries is an append-only write; anything
        // else keeps the table populated.
        var read = reads || unrecognized || !writes || everyTypeWrites;
        return new Direction(read, writes);
    }

    private static readonly Direction ReadDirection = new(true, false);
    private static readonly Direction WriteDirection = new(false, true);

    /// <summary>Merges a direction into a table's decision. A decision only ever accumulates: a
    /// table one object fills is not taken away from it by another that reads it.</summary>
    private static void Mark(
        Dictionary<int, Direction> directions,
        IReadOnlyDictionary<string, int> tableIndexById,
        string referenced,
        Direction direction)
    {
        if (!tableIndexById.TryGetValue(referenced, out var index))
        {
            // The reference is not a table of the workload: nothing to mark.
            return;
        }

        var existing = directions.GetValueOrDefault(index);
        // Marking is an OR of the two flags, so the order in which units are walked does not
        // change the result. For example, a read then a write gives (true, true).
        directions[index] = new Direction(existing.Read || direction.Read, existing.Written || direction.Written);
    }

    /// <summary>The constraint source state of each ETL procedure of the source system, keyed by code unit id.</summary>
    private static Dictionary<string, TestbedConstraintSourceState> EtlProceduresById(
        IReadOnlyList<TestbedConstraintSourceState> procedures)
    {
        return procedures
            .Where(procedure => ((ITestbedObjectState)procedure).IsEtlConstraintSource && procedure.CodeUnitId is { Length: > 0 })
            .ToDictionary(
                procedure => procedure.CodeUnitId!,
                procedure => procedure,
                StringComparer.Ordinal);
    }

    /// <summary>
    /// Copies each constraint source state whose code unit was classified, with the written and
    /// read table ids the walk resolved for it; every other state keeps its lists.
    /// </summary>
    private static IReadOnlyList<TestbedConstraintSourceState> PersistResolvedReferences(
        IReadOnlyList<TestbedConstraintSourceState> procedures,
        IReadOnlyDictionary<string, EtlUnitReferences> resolved)
    {
        var adjusted = new List<TestbedConstraintSourceState>(procedures.Count);
        foreach (var procedure in procedures)
        {
            if (procedure.CodeUnitId is not { Length: > 0 } unitId
                || !resolved.TryGetValue(unitId, out var references))
            {
                adjusted.Add(procedure);
                continue;
            }

            adjusted.Add(procedure with
            {
                WrittenTableIds = references.Written,
                ReadTableIds = references.Read,
            });
        }

        return adjusted;
    }

    /// <summary>
    /// Collects the tables read through the units an ETL procedure depends on, following nested
    /// callees; each unit's hop is computed once and cached for the run.
    /// </summary>
    private sealed class CalleeReads
    {
        /// <summary>Object types whose units the walk follows into.</summary>
        private static readonly HashSet<ObjectType> FollowedTypes =
        [
            ObjectType.StoredProcedure,
            ObjectType.Function,
            ObjectType.InlineFunction,
            ObjectType.TableFunction,
            ObjectType.TableValuedFunction,
        ];
        private readonly Dictionary<string, CodeUnit> _followedById =
            new(StringComparer.Ordinal);
        private readonly Dictionary<string, Hop> _hopById = new(StringComparer.Ordinal);

        internal CalleeReads(IReadOnlyList<CodeUnit> codeUnits)
        {
            foreach (var unit in codeUnits)
            {
                // Procedure units are not followed as callees. They are classified in their own
                // right, and following them would attribute a procedure's reads to every procedure
                // that calls it.
                if (unit.Id is not { Length: > 0 } unitId || unit.Kind is CodeUnitKind.FullProcedure)
                {
                    continue;
                }

                // The source object type wins over the target. The target type is used only when
                // the unit has no source.
                if ((unit.Source?.ObjectType ?? unit.Target?.ObjectType) is { } objectType
                    && FollowedTypes.Contains(objectType))
                {
                    // TryAdd keeps the first unit for a duplicate id.
                    _followedById.TryAdd(unitId, unit);
                }
            }
        }

        internal IReadOnlyList<string> ReadThrough(IEnumerable<string> referencedIds)
        {
            var reads = new List<string>();
            if (_followedById.Count == 0)
            {
                return reads;
            }

            var seen = new HashSet<string>(StringComparer.Ordinal);
            // The walk starts only from ids that are followed units. References to tables or
            // unfollowed objects never enter the queue.
            var frontier = new Queue<string>(referencedIds.Where(_followedById.ContainsKey));
            while (frontier.TryDequeue(out var calleeId))
            {
                // The seen set stops call cycles from looping forever. A unit reached twice
                // contributes its reads once per ReadThrough call.
                if (!seen.Add(calleeId))
                {
                    continue;
                }

                var hop = HopOf(calleeId);
                reads.AddRange(hop.Reads);
                foreach (var nested in hop.Callees)
                {
                    frontier.Enqueue(nested);
                }
            }

            return reads;
        }

        /// <summary>
        /// One followed unit's contribution to the walk, computed once per unit: its outgoing
        /// dependencies are walked and cached but never persisted, so a read computed here
        /// affects only this analysis's load set.
        /// </summary>
        private Hop HopOf(string calleeId)
        {
            // Hops are cached across ReadThrough calls, so a callee shared by many procedures is
            // walked once. The cache holds for the lifetime of this CalleeReads instance.
            if (_hopById.TryGetValue(calleeId, out var cached))
            {
                return cached;
            }

            var hopReads = new List<string>();
            var hopCallees = new List<string>();
            foreach (var dependency in CollectDependencies(_followedById[calleeId]))
            {
                if (!TryClassify(dependency, out var referenced, out var direction))
                {
                    continue;
                }

                // A reference to a followed unit is treated as a call, whatever its direction, and
                // is walked rather than counted as a table read. Only non-unit references that
                // read are collected.
                if (_followedById.ContainsKey(referenced))
                {
                    hopCallees.Add(referenced);
                }
                else if (direction.Read)
                {
                    hopReads.Add(referenced);
                }
            }

            var hop = new Hop(hopReads, hopCallees);
            _hopById[calleeId] = hop;
            return hop;
        }

        /// <summary>The effect of one followed unit on the load set: the ids it reads, and the followed units it depends on.</summary>
        /// <param name="Reads">Ids the unit reads, in dependency order.</param>
        /// <param name="Callees">Followed unit ids the unit depends on, in dependency order.</param>
        private sealed record Hop(IReadOnlyList<string> Reads, IReadOnlyList<string> Callees);
    }

    /// <summary>
    /// The objects a unit's access flows through: the registry's own dependency list, and the same
    /// list inside each of its parts.
    /// </summary>
    private static IEnumerable<Snowflake.SnowConvert.CodeUnitRegistry.Dependency> CollectDependencies(CodeUnit unit)
    {
        if (unit.Dependencies?.DependsOn is { } unitDependencies)
        {
            foreach (var dependency in unitDependencies)
            {
                yield return dependency;
            }
        }

        if (unit.Parts is not { } parts)
        {
            yield break;
        }

        foreach (var part in parts)
        {
            if (part.Dependencies?.DependsOn is { } partDependencies)
            {
                foreach (var dependency in partDependencies)
                {
                    yield return dependency;
                }
            }
        }
    }

    /// <summary>
    /// Reports each table an ETL object writes: whether it stays populated, is generated from the
    /// answers its workload copies in, or is left empty as a load target, with the caveat of a
    /// scoped init.
    /// </summary>
    private static void ReportDecisions(
        IReadOnlyList<TestbedTableState> tables,
        IReadOnlyDictionary<int, Direction> marked,
        bool scopedPass,
        ICollection<string> diagnostics)
    {
        var scopedCaveat = scopedPass
            ? " This init was scoped, so an ETL package outside the scope that mined no testbed spec is not seen reading it; if one does, run a full 'scai testbed init' so the table is not generated empty."
            : string.Empty;
        // Diagnostics are emitted in table order so the output is stable whatever order the
        // dictionary holds.
        foreach (var (index, direction) in marked.OrderBy(entry => entry.Key))
        {
            // Only a table some ETL object writes gets a diagnostic.
            if (!direction.Written)
            {
                continue;
            }

            // A table that is written and not read, but has HTTP answer calls, is reported as
            // generated with rows. The scoped caveat is attached only to a true empty load target.
            diagnostics.Add(
                direction.Read
                    ? $"Table '{tables[index].Object}' is both read and written by an ETL object in this workload; it is still populated, and the manifest records its baseline_row_count so a delta assertion against what the workload loads stays possible."
                    : tables[index].HttpAnswerCalls is { Count: > 0 } answerCalls
                        ? $"Table '{tables[index].Object}' is written by this workload, which bulk-copies the answers to HTTP calls, or the files its Script Tasks read, into it ({string.Join(", ", answerCalls)}); it is generated with rows, since those rows are the answers and the files."
                        : $"Table '{tables[index].Object}' is an {EtlLoadTargetDiagnosticPhrase} (written by this workload, never read); it is generated with 0 rows so the workload under test is what fills it.{scopedCaveat}");
        }
    }

    /// <summary>Returns the tables with the load flags the given decisions set, copying only the tables decided.</summary>
    private static IReadOnlyList<TestbedTableState> MarkTables(
        IReadOnlyList<TestbedTableState> tables,
        IReadOnlyDictionary<int, Direction> marked)
    {
        var adjusted = new List<TestbedTableState>(tables.Count);
        for (var i = 0; i < tables.Count; i++)
        {
            // Undecided tables keep both flags as they were, including flags set by an earlier
            // resolution.
            if (!marked.TryGetValue(i, out var direction))
            {
                adjusted.Add(tables[i]);
                continue;
            }

            // The decision sets both flags; a read an earlier resolution recorded is already in it.
            adjusted.Add(tables[i] with { WrittenByEtl = direction.Written, ReadByEtl = direction.Read });
        }

        return adjusted;
    }

    /// <summary>The direction an ETL object's references imply for a table: read the rows, write them, or both.</summary>
    private readonly record struct Direction(bool Read, bool Written);
}
