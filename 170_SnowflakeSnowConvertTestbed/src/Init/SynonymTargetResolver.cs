/*
 * Rewrites procedure constraint-source states so that table references made through a synonym name
 * the mined table the synonym resolves to, and adds one diagnostic for each synonym that was
 * referenced. Apply first builds a map from each synonym's normalized name to its resolved target
 * by following SYNONYM-typed dependencies across code units. It then passes every procedure
 * through one SynonymReferences instance. That instance walks each state shape with copy-on-write
 * mapping, so unchanged nodes and lists come back as the same instances and change is detected by
 * reference equality. While walking, it tallies which procedures referenced which synonym, and
 * Report turns that tally into diagnostics, so Report must run after every Rewrite.
 */
using System.Diagnostics.CodeAnalysis;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Testbed.Emit;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Init;

/// <summary>
/// Rewires the procedures that reference a synonym so they reference the table the
/// synonym stands for.
/// </summary>
internal sealed class SynonymTargetResolver
{
    // The relation type that marks a dependency as the target a synonym stands for.
    internal const string SynonymRelationType = "SYNONYM";

    // The fixed phrases the diagnostic is assembled from.
    internal const string RedirectedPhrase = "now name the table it stands for";
    /// <summary>
    /// Appears only in the unresolved diagnostic; RedirectedPhrase appears only in the resolved
    /// one.
    /// </summary>
    internal const string UnresolvedPhrase = "which no mined table carries";
    /// <summary>
    /// Used in place of the reached object's name when Named is null, which Follow produces when a
    /// chain has no further synonym dependency or loops back on itself.
    /// </summary>
    internal const string UnrecordedTarget = "an object the registry does not record";

    /// <summary>
    /// Redirects synonym-qualified references to their tables.
    /// Returns <paramref name="procedures"/> itself when no synonym is referenced (or
    /// none resolves to a mined table).
    /// </summary>
    public IReadOnlyList<TestbedConstraintSourceState> Apply(
        IReadOnlyList<TestbedTableState> tables,
        IReadOnlyList<TestbedConstraintSourceState> procedures,
        IReadOnlyList<Snowflake.SnowConvert.CodeUnitRegistry.CodeUnit> codeUnits,
        ICollection<string> diagnostics)
    {
        // Keys are normalized synonym names; an empty map means no code unit is a synonym or every
        // synonym was skipped, so nothing can be redirected.
        var targets = SynonymTargets(tables, codeUnits);
        if (targets.Count == 0)
        {
            // Returning the same list lets callers see by reference that nothing changed; no
            // diagnostics are added on this path.
            return procedures;
        }

        // One instance serves every procedure, so its lookup cache and its synonym-to-procedure
        // tally span the whole run.
        var references = new SynonymReferences(targets);
        TestbedConstraintSourceState[]? rewired = null;
        for (var index = 0; index < procedures.Count; index++)
        {
            var rewritten = references.Rewrite(procedures[index]);
            if (!ReferenceEquals(rewritten, procedures[index]))
            {
                // The input list is copied only at the first changed procedure; unchanged entries
                // keep their instances, and later changes overwrite slots in the same copy.
                rewired ??= procedures.ToArray();
                rewired[index] = rewritten;
            }
        }

        // Reporting comes after all rewrites because the tally is complete only then; synonyms
        // that resolve to no table are reported too, even though no procedure changed for them.
        references.Report(diagnostics);
        return rewired ?? procedures;
    }

    /// <summary>
    /// Each synonym, mapped to the table it stands for, followed through any chain of
    /// synonyms.
    /// </summary>
    /// <remarks>
    /// A synonym whose chain does not reach a mined table still maps, with a null target,
    /// so the rewiring can say what it reaches instead of silently leaving the reference
    /// as mined.
    /// </remarks>
    private static Dictionary<string, SynonymTarget> SynonymTargets(
        IReadOnlyList<TestbedTableState> tables,
        IReadOnlyList<Snowflake.SnowConvert.CodeUnitRegistry.CodeUnit> codeUnits)
    {
        // Ordinal comparison over keys produced by IdentifierNormalizer.NameKey, so which
        // spellings count as equal is whatever NameKey folds together.
        var targets = new Dictionary<string, SynonymTarget>(StringComparer.Ordinal);
        if (!codeUnits.Any(IsSynonym))
        {
            return targets;
        }

        // The first code unit wins for a duplicate Id; units with a null or empty Id can never be
        // reached as a dependency target.
        var unitsById = new Dictionary<string, Snowflake.SnowConvert.CodeUnitRegistry.CodeUnit>(StringComparer.Ordinal);
        foreach (var unit in codeUnits)
        {
            if (unit.Id is { Length: > 0 })
            {
                unitsById.TryAdd(unit.Id, unit);
            }
        }

        // tablesById lets Follow recognize a dependency id as a mined table, and tableNames lets a
        // real table shadow a synonym of the same name.
        var tablesById = new Dictionary<string, string>(StringComparer.Ordinal);
        var tableNames = new HashSet<string>(StringComparer.Ordinal);
        foreach (var table in tables)
        {
            tableNames.Add(IdentifierNormalizer.NameKey(table.Object));
            if (table.CodeUnitId is { Length: > 0 } id)
            {
                tablesById.TryAdd(id, table.Object);
            }
        }

        foreach (var synonym in codeUnits.Where(IsSynonym))
        {
            // Skips synonyms with no canonical name and those whose name already names a mined
            // table, which leaves such references alone. Also skips later synonyms whose
            // normalized name is already mapped, so the first in codeUnits order wins.
            if (synonym.Source?.CanonicalName is not { Length: > 0 } name
                || tableNames.Contains(IdentifierNormalizer.NameKey(name))
                || targets.ContainsKey(IdentifierNormalizer.NameKey(name)))
            {
                continue;
            }

            // The key is normalized, while the target keeps the canonical spelling for use in the
            // diagnostic.
            targets[IdentifierNormalizer.NameKey(name)] = Follow(synonym, name, unitsById, tablesById);
        }

        return targets;
    }

    /// <summary>
    /// Follows the first SYNONYM dependency of each unit until it reaches a mined table's code unit
    /// id; for example, synonym A depending on synonym B, which depends on table unit t1 with
    /// Object T, yields (A, T, T). A dependency on an unknown id or a non-synonym unit yields a
    /// null Table, with Named set to that unit's canonical name or the raw id.
    /// </summary>
    private static SynonymTarget Follow(
        Snowflake.SnowConvert.CodeUnitRegistry.CodeUnit synonym,
        string name,
        IReadOnlyDictionary<string, Snowflake.SnowConvert.CodeUnitRegistry.CodeUnit> unitsById,
        IReadOnlyDictionary<string, string> tablesById)
    {
        // Guards against cycles: seen.Add returns false on a repeated id, which ends the loop.
        var seen = new HashSet<string>(StringComparer.Ordinal);
        var current = synonym;
        while (TargetId(current) is { } targetId && seen.Add(targetId))
        {
            if (tablesById.TryGetValue(targetId, out var table))
            {
                return new SynonymTarget(name, table, table);
            }

            if (!unitsById.TryGetValue(targetId, out var next) || !IsSynonym(next))
            {
                // next is null when the id is not a known code unit, so the raw id is reported
                // instead.
                return new SynonymTarget(name, null, next?.Source?.CanonicalName ?? targetId);
            }

            current = next;
        }

        // Reached when a unit has no SYNONYM dependency or the chain loops back, leaving both
        // Table and Named null.
        return new SynonymTarget(name, null, null);
    }

    /// <summary>
    /// Takes the first dependency with a non-empty Id whose relation types include SYNONYM in any
    /// letter case; a missing Dependencies or DependsOn yields null.
    /// </summary>
    private static string? TargetId(CodeUnit unit) =>
        unit.Dependencies?.DependsOn?
            .FirstOrDefault(dependency =>
                dependency.Id is { Length: > 0 }
                && (dependency.RelationTypes?.Contains(SynonymRelationType, StringComparer.OrdinalIgnoreCase) ?? false))?.Id;

    private static bool IsSynonym(Snowflake.SnowConvert.CodeUnitRegistry.CodeUnit unit) =>
        unit.Source?.ObjectType == ObjectType.Synonym;

    /// <summary>
    /// One synonym and what it stands for. <see cref="Table"/> is null when the chain
    /// does not reach a mined table, and <see cref="Named"/> then says what it reaches.
    /// </summary>
    private sealed record SynonymTarget(string Synonym, string? Table, string? Named);

    /// <summary>
    /// Walks the procedure state shapes mapping qualified synonym references to the table
    /// they name. Immutable records throughout, so a rewrite copies exactly the nodes on
    /// the path to a redirected reference and nothing else; collections are materialized
    /// once, and a rewrite that changes nothing returns the node untouched.
    /// </summary>
    private sealed class SynonymReferences
    {
        /// <summary>
        /// Normalized synonym name to target, exactly as built by SynonymTargets.
        /// </summary>
        private readonly IReadOnlyDictionary<string, SynonymTarget> _targets;
        /// <summary>
        /// Caches the lookup per raw reference string, storing misses as null, so repeated
        /// references skip NameKey and the map lookup.
        /// </summary>
        private readonly Dictionary<string, SynonymTarget?> _byReference = new(StringComparer.Ordinal);
        /// <summary>
        /// Maps each synonym target to the procedure objects that referenced it; the SortedSet
        /// keeps names unique and ordinal-ordered so the diagnostics are stable.
        /// </summary>
        private readonly Dictionary<SynonymTarget, SortedSet<string>> _referencedBy = [];
        /// <summary>
        /// The procedure being rewritten; Rewrite sets it before any Redirect so that references
        /// are credited to the right procedure.
        /// </summary>
        private string _source = string.Empty;

        public SynonymReferences(IReadOnlyDictionary<string, SynonymTarget> targets) =>
            _targets = targets;

        public TestbedConstraintSourceState Rewrite(TestbedConstraintSourceState source)
        {
            _source = source.Object;
            var branches = Map(source.Branches, Branch);
            var joins = Map(source.Joins, Join);
            var semiAntiJoins = Map(source.SemiAntiJoins, SemiAntiJoin);
            var predicates = Map(source.Predicates, Predicate);
            var assignments = Map(source.Assignments, Assignment);
            var parameterBindings = Map(source.ParameterBindings, BindingGroup);
            var insertTargets = MapOptional(source.InsertTargets, InsertTarget);
            var definitions = MapOptional(source.DerivedColumnDefinitions, DerivedColumnDefinition);
            var keyUsages = MapOptional(source.KeyUsages, KeyUsage);
            // Every Map returns its input when nothing inside changed, so if all references are
            // equal the procedure itself is returned untouched.
            return ReferenceEquals(branches, source.Branches)
                && ReferenceEquals(joins, source.Joins)
                && ReferenceEquals(semiAntiJoins, source.SemiAntiJoins)
                && ReferenceEquals(predicates, source.Predicates)
                && ReferenceEquals(assignments, source.Assignments)
                && ReferenceEquals(parameterBindings, source.ParameterBindings)
                && ReferenceEquals(insertTargets, source.InsertTargets)
                && ReferenceEquals(definitions, source.DerivedColumnDefinitions)
                && ReferenceEquals(keyUsages, source.KeyUsages)
                ? source
                : source with
                {
                    Branches = branches,
                    Joins = joins,
                    SemiAntiJoins = semiAntiJoins,
                    Predicates = predicates,
                    Assignments = assignments,
                    ParameterBindings = parameterBindings,
                    InsertTargets = insertTargets,
                    DerivedColumnDefinitions = definitions,
                    KeyUsages = keyUsages,
                };
        }

        public void Report(ICollection<string> diagnostics)
        {
            // Ordered by synonym name so diagnostics come out in the same order regardless of
            // dictionary order.
            foreach (var (target, procedures) in _referencedBy
                .OrderBy(entry => entry.Key.Synonym, StringComparer.Ordinal))
            {
                // The count is of distinct procedure objects; for example, procedures P1 and Q
                // give "2 object(s) (P1, Q)".
                var through = $"{procedures.Count} object(s) ({string.Join(", ", procedures)})";
                // A non-null Table means the references were redirected; otherwise the chain ended
                // elsewhere, and Named, or the fixed phrase when Named is null, says where.
                diagnostics.Add(target.Table is { } table
                    ? $"Synonym {target.Synonym}: the references {through} make through it {RedirectedPhrase}, " +
                      $"{table}."
                    : $"Synonym {target.Synonym} stands for {target.Named ?? UnrecordedTarget}, " +
                      $"{UnresolvedPhrase}; the references {through} make through it are left as mined, so no " +
                      $"rows are generated for them.");
            }
        }

        /// <summary>
        /// Redirects each column's own table and walks the branch predicate expression; only the
        /// changed parts cause a copy.
        /// </summary>
        private ProcedureBranchState Branch(ProcedureBranchState branch)
        {
            var columns = Map(
                branch.Columns,
                column => Redirect(column.Table) is { } table ? column with { Table = table } : column);
            var predicate = Expr(branch.Predicate);
            return ReferenceEquals(columns, branch.Columns) && ReferenceEquals(predicate, branch.Predicate)
                ? branch
                : branch with { Columns = columns, Predicate = predicate };
        }

        /// <summary>
        /// Either side alone may be a synonym reference; a null from Redirect keeps that side as it
        /// was.
        /// </summary>
        private ProcedureJoinState Join(ProcedureJoinState join)
        {
            var left = Redirect(join.LeftTable);
            var right = Redirect(join.RightTable);
            return left is null && right is null
                ? join
                : join with { LeftTable = left ?? join.LeftTable, RightTable = right ?? join.RightTable };
        }

        private ProcedureSemiAntiJoinState SemiAntiJoin(ProcedureSemiAntiJoinState semiAnti)
        {
            var table = Redirect(semiAnti.Table);
            var child = Redirect(semiAnti.ChildTable);
            var parent = Redirect(semiAnti.ParentTable);
            return table is null && child is null && parent is null
                ? semiAnti
                : semiAnti with
                {
                    Table = table ?? semiAnti.Table,
                    ChildTable = child ?? semiAnti.ChildTable,
                    ParentTable = parent ?? semiAnti.ParentTable,
                };
        }

        /// <summary>
        /// The table and the value expression are rewritten independently; Expr returns the same
        /// instance when the expression holds no synonym reference.
        /// </summary>
        private ProcedurePredicateState Predicate(ProcedurePredicateState predicate)
        {
            var table = Redirect(predicate.Table);
            var value = Expr(predicate.Value);
            return table is null && ReferenceEquals(value, predicate.Value)
                ? predicate
                : predicate with { Table = table ?? predicate.Table, Value = value! };
        }

        private ProcedureAssignmentState Assignment(ProcedureAssignmentState assignment)
        {
            var table = Redirect(assignment.Table);
            return table is null ? assignment : assignment with { Table = table };
        }

        /// <summary>
        /// Rewrites each binding's table and transform expression; the group is copied only when
        /// some binding changed.
        /// </summary>
        private ProcedureParameterBindingState BindingGroup(ProcedureParameterBindingState group)
        {
            var bindings = Map(
                group.Bindings,
                binding =>
                {
                    var table = Redirect(binding.Table);
                    var transform = Expr(binding.Transform);
                    return table is null && ReferenceEquals(transform, binding.Transform)
                        ? binding
                        : binding with { Table = table ?? binding.Table, Transform = transform! };
                });
            return ReferenceEquals(bindings, group.Bindings)
                ? group
                : group with { Bindings = bindings };
        }

        /// <summary>
        /// Both the insert target table and each column's source table can be synonym references.
        /// </summary>
        private InsertTargetState InsertTarget(InsertTargetState insertTarget)
        {
            var target = Redirect(insertTarget.TargetTable);
            var columns = Map(
                insertTarget.Columns,
                column => Redirect(column.SourceTable) is { } table ? column with { SourceTable = table } : column);
            return target is null && ReferenceEquals(columns, insertTarget.Columns)
                ? insertTarget
                : insertTarget with { TargetTable = target ?? insertTarget.TargetTable, Columns = columns };
        }

        /// <summary>
        /// The definition's table, each input's table and the value expression are redirected
        /// independently of one another.
        /// </summary>
        private DerivedColumnDefinitionState DerivedColumnDefinition(DerivedColumnDefinitionState definition)
        {
            var table = Redirect(definition.Table);
            var inputs = Map(
                definition.Inputs,
                input => Redirect(input.Table) is { } redirected ? input with { Table = redirected } : input);
            var expression = Expr(definition.ValueExpression);
            return table is null && ReferenceEquals(inputs, definition.Inputs) && ReferenceEquals(expression, definition.ValueExpression)
                ? definition
                : definition with
                {
                    Table = table ?? definition.Table,
                    Inputs = inputs,
                    ValueExpression = expression!,
                };
        }

        private KeyUsageState KeyUsage(KeyUsageState keyUsage)
        {
            var table = Redirect(keyUsage.Table);
            return table is null ? keyUsage : keyUsage with { Table = table };
        }

        /// <summary>
        /// Recurses through Args before handling the node itself, so a change deep in the tree
        /// copies each ancestor on the way up and nothing else.
        /// </summary>
        [return: NotNullIfNotNull(nameof(node))]
        private ExprState? Expr(ExprState? node)
        {
            if (node is null)
            {
                return null;
            }

            var args = node.Args is null ? null : Map(node.Args, Expr);
            // Only col nodes carry a table-qualified column name that may need rewriting.
            var column = node.Op == "col" ? QualifiedColumn(node.Column) : null;
            var table = Redirect(node.Table);
            // A null Args stays null, because ReferenceEquals(null, null) holds.
            return ReferenceEquals(args, node.Args) && column is null && table is null
                ? node
                : node with { Args = args, Column = column ?? node.Column, Table = table ?? node.Table };
        }

        /// <summary>
        /// When SplitLastPart yields a table part and a name, and the table part redirects, the
        /// column is rebuilt with the table swapped; for example, (S, ID) with S resolving to T
        /// gives T.ID. Otherwise the result is null, leaving the column as it was.
        /// </summary>
        private string? QualifiedColumn(string? column) =>
            column is not null
            && IdentifierNormalizer.SplitLastPart(column) is (var table, var name)
            && Redirect(table) is { } redirected
                ? $"{redirected}.{name}"
                : null;

        /// <summary>
        /// The table <paramref name="reference"/> for a synonym stands for, or null when
        /// the reference is not a synonym's (or no mined table resolves through it).
        /// </summary>
        private string? Redirect(string? reference)
        {
            // Null or empty references are neither looked up nor credited to the procedure.
            if (string.IsNullOrEmpty(reference))
            {
                return null;
            }

            // On a miss TryGetValue sets target to null, and that null is cached, so later calls
            // treat the reference as not a synonym.
            if (!_byReference.TryGetValue(reference, out var target))
            {
                _targets.TryGetValue(IdentifierNormalizer.NameKey(reference), out target);
                _byReference[reference] = target;
            }

            if (target is null)
            {
                return null;
            }

            // Credit is recorded even when target.Table is null, so Report can explain unresolved
            // synonyms.
            if (!_referencedBy.TryGetValue(target, out var procedures))
            {
                procedures = new SortedSet<string>(StringComparer.Ordinal);
                _referencedBy[target] = procedures;
            }

            procedures.Add(_source);
            // Null for an unresolved synonym, so callers keep the reference as mined.
            return target.Table;
        }

        /// <summary>
        /// Copy-on-write map: the list is copied to an array only at the first changed item, and
        /// the original instance is returned when no item changed, which every caller tests with
        /// ReferenceEquals.
        /// </summary>
        private static IReadOnlyList<T> Map<T>(IReadOnlyList<T> items, Func<T, T> rewrite)
            where T : class
        {
            T[]? rewritten = null;
            for (var index = 0; index < items.Count; index++)
            {
                var result = rewrite(items[index]);
                if (!ReferenceEquals(result, items[index]))
                {
                    rewritten ??= items.ToArray();
                    rewritten[index] = result;
                }
            }

            return rewritten ?? items;
        }

        /// <summary>
        /// Keeps a missing optional collection missing instead of turning it into an empty list.
        /// </summary>
        private static IReadOnlyList<T>? MapOptional<T>(IReadOnlyList<T>? items, Func<T, T> rewrite)
            where T : class =>
            items is null ? null : Map(items, rewrite);
    }
}
