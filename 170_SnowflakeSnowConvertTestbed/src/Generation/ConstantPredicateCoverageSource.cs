/*
 * Turns every mined procedure predicate into extra generation plans for the table it names, so
 * that some rows hit the constant each predicate tests. The constructor walks each constraint
 * source once and files LIKE predicates and literal equality tests into two case-insensitive maps
 * keyed by the predicate's table. ForTable reads both maps by the table's Object key and resolves
 * each mined column by normalized name. For each constant it realizes, it adds a satisfying plan,
 * and for non-unique columns an opposite plan. Constants that cannot be placed produce warning
 * strings instead of plans, and processing goes on.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Snowflake.SnowConvert.Testbed.Emit;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// Adapts the mined literal equality tests and LIKE patterns of the procedures — the
/// constants a procedure compares its FROM table against, which the client's data rarely
/// satisfies — into additional branch-targeting plans, so a few rows reach the arm holding
/// each constant even though the generated rows almost never do. The predicates are indexed
/// by the target table's stored key, so each batch can be matched back to its source.
/// </summary>
internal sealed class ConstantPredicateCoverageSource
{
    /// <summary>
    /// The LIKE dialect passed to NarrowDemand and NegateDemand, but only for pattern plans.
    /// Equality narrowing never receives it.
    /// </summary>
    private readonly LikeSyntax _likeSyntax;

    /// <summary>
    /// Shared suffix for warnings raised when a constant gets no matching plan. The suffix below
    /// covers the case where the opposite plan is missing.
    /// </summary>
    private const string PresentWitnessUnreachable =
        "no present witness was emitted, so the arm comparing against it is unreachable.";

    private const string AbsentWitnessMissing =
        "the absent side of the comparison has no witness.";

    /// <summary>
    /// One mined equality test. Literals can hold several values, and each one later gets its own
    /// matching plan.
    /// </summary>
    private sealed record LiteralBinding(
        string Column,
        IReadOnlyList<string> Literals);

    private sealed record PatternBinding(string Column, string Pattern);

    /// <summary>
    /// Keyed by the mined predicate's Table, ignoring case. ForTable looks entries up by
    /// TestbedTableState.Object, so the two must name the table the same way apart from case.
    /// </summary>
    private readonly Dictionary<string, List<LiteralBinding>> _bindingsByTableKey =
        new(StringComparer.OrdinalIgnoreCase);

    private readonly Dictionary<string, List<PatternBinding>> _patternsByTableKey =
        new(StringComparer.OrdinalIgnoreCase);


    public ConstantPredicateCoverageSource(TestbedState state, LikeSyntax? likeSyntax = null)
    {
        // A null argument falls back to the standard LIKE syntax.
        _likeSyntax = likeSyntax ?? LikeSyntax.Standard;

        foreach (ITestbedConstraintSource source in
                 state.GetObjects().OfType<ITestbedConstraintSource>())
        {
            foreach (ProcedurePredicateState predicate in source.Predicates)
            {
                // The LIKE test runs first, so a predicate recognized as LIKE is filed only as a
                // pattern, even if it also reports being a literal equality test.
                if (TryGetLikePattern(
                        predicate,
                        out string? likeTable,
                        out string? pattern))
                {
                    // A table's list is created the first time one of its predicates is seen.
                    // Later predicates for that table append to the same list.
                    if (!_patternsByTableKey.TryGetValue(likeTable, out List<PatternBinding>? patterns))
                    {
                        patterns = [];
                        _patternsByTableKey[likeTable] = patterns;
                    }

                    // Only the pattern that TryGetLikePattern extracts is stored, which is the
                    // first literal value.
                    patterns.Add(new PatternBinding(predicate.Column, pattern));
                }
                else if (predicate.IsLiteralEqualityTest)
                {
                    if (!_bindingsByTableKey.TryGetValue(predicate.Table, out List<LiteralBinding>? bindings))
                    {
                        bindings = [];
                        _bindingsByTableKey[predicate.Table] = bindings;
                    }

                    bindings.Add(new LiteralBinding(predicate.Column, predicate.LiteralValues));
                }
            }
        }
    }

    /// <summary>
    /// The additional witness plans for a table — one match batch (and, when the column is
    /// not unique, one non-match batch) per distinct constant — plus a note for every
    /// constant that could not be realized.
    /// </summary>
    public (IReadOnlyList<BranchColumnPlan> Plans, IReadOnlyList<string> Warnings) ForTable(
        TestbedTableState table, int rowCount, int baseSeed)
    {
        // A zero or negative row count yields no plans and no warnings, even when predicates exist
        // for the table.
        if (rowCount <= 0)
        {
            return (Array.Empty<BranchColumnPlan>(), Array.Empty<string>());
        }

        IReadOnlyList<LiteralBinding> bindings =
            _bindingsByTableKey.TryGetValue(table.Object, out List<LiteralBinding>? tableBindings)
                ? tableBindings
                : [];
        IReadOnlyList<PatternBinding> patterns =
            _patternsByTableKey.TryGetValue(table.Object, out List<PatternBinding>? tablePatterns)
                ? tablePatterns
                : [];

        // Tables with no mined predicates return early, before the column index is built.
        if (bindings.Count == 0 && patterns.Count == 0)
        {
            return (Array.Empty<BranchColumnPlan>(), Array.Empty<string>());
        }

        var warnings = new List<string>();
        Dictionary<string, int> columnsByName =
            new(StringComparer.OrdinalIgnoreCase);

        // Maps each normalized column name to its position. If two columns normalize to the same
        // name, TryAdd keeps the first one.
        for (var index = 0; index < table.Columns.Count; index++)
        {
            columnsByName.TryAdd(
                IdentifierNormalizer.NormalizeForComparison(table.Columns[index].Name),
                index);
        }

        var plans = new List<BranchColumnPlan>();

        // Batch size per plan is a tenth of rowCount, rounded, with a floor of one. For example,
        // 100 rows gives 10, and 3 rows gives 0.3, which rounds to 0 and is raised to 1.
        int present = Math.Max(
            1,
            (int)Math.Round(0.1 * rowCount));

        foreach (LiteralBinding binding in bindings)
        {
            // A mined column the table does not declare drops the whole binding, so none of its
            // literals get plans and the opposite plan is skipped too.
            if (!columnsByName.TryGetValue(
                    IdentifierNormalizer.NormalizeForComparison(binding.Column),
                    out int columnIndex))
            {
                warnings.Add(
                    $"{table.Object}: mined predicate literal(s) " +
                    $"{Quote(binding.Literals)} reference column " +
                    $"'{binding.Column}', which this table does not declare; no witness row was emitted.");
                continue;
            }

            ColumnState column = table.Columns[columnIndex];

            var matched = new List<string>();
            foreach (string literal in binding.Literals)
            {
                // The seed key includes the literal, so each literal's demand is built from its
                // own seed input.
                int matchSeed = Seeding.SeedFor(
                    baseSeed,
                    table.Object,
                    column.Name + "#pred=" + literal);
                ValueDemand matchDemand = ColumnDemandBuilder.Build(
                    table,
                    column,
                    present,
                    matchSeed);
                // A literal longer than the demand's width budget cannot be stored, so it is
                // skipped. A null budget skips this check.
                int? width = ColumnDemandBuilder.WidthBudget(matchDemand);

                if (width is { } maxWidth && literal.Length > maxWidth)
                {
                    warnings.Add(
                        $"{table.Object}.{column.Name}: mined predicate literal '{literal}' is {literal.Length} " +
                        $"characters but only {maxWidth} fit the weighed key width; {PresentWitnessUnreachable}");
                    continue;
                }

                // A null result from narrowing means the literal falls outside the column's
                // domain, so that literal gets no plan.
                ValueDemand? narrowed = BranchAtomBinder.NarrowDemand(
                    matchDemand,
                    "=",
                    new[] { literal },
                    Array.Empty<string>());

                if (narrowed is null)
                {
                    warnings.Add(
                        $"{table.Object}.{column.Name}: mined predicate literal '{literal}' lies outside the " +
                        $"column's effective domain (enum, range, or type); {PresentWitnessUnreachable}");
                    continue;
                }

                // Only literals that produced a plan are recorded. The opposite plan excludes just
                // these.
                matched.Add(literal);

                // Every plan from this source shares the table key Object + "#predicate". The
                // label string is display text, and OwnAtom supplies the predicate atom the plan
                // claims.
                plans.Add(
                    new BranchColumnPlan(
                        columnIndex,
                        table.Object + "#predicate",
                        $"{column.Name} = '{literal}'",
                        Array.Empty<BranchBoundaryValue>(),
                        narrowed,
                        BranchArm.Satisfying,
                        CreditMechanism.LiteralInversion,
                        null,
                        null,
                        BranchColumnPlan.OwnAtom(column.Name, "=", [literal])));
            }

            // Unique columns, and bindings where no literal was placed, get no opposite plan.
            if (matched.Count == 0 || column.Unique)
            {
                continue;
            }

            int absentSeed = Seeding.SeedFor(
                baseSeed,
                table.Object,
                column.Name + "#pred-absent");

            // One opposite plan covers all matched literals of the binding. For example, with A
            // and B matched, the plan's atom is NOT IN [A, B], built from a seed keyed on the
            // column alone.
            ValueDemand? absentDemand = BranchAtomBinder.NegateDemand(
                ColumnDemandBuilder.Build(table, column, present, absentSeed),
                "=",
                matched,
                Array.Empty<string>());

            if (absentDemand is null)
            {
                warnings.Add(
                    $"{table.Object}.{column.Name}: the column's domain offers no value outside {Quote(matched)}, " +
                    $"so {AbsentWitnessMissing}");
                continue;
            }

            // The label names the value only when there is a single one, for example "col <> 'A'".
            // Otherwise it uses "col NOT IN (...)".
            string notLabel = matched.Count == 1
                ? $"{column.Name} <> '{matched[0]}'"
                : $"{column.Name} NOT IN (...)";

            plans.Add(
                new BranchColumnPlan(
                    columnIndex,
                    table.Object + "#predicate",
                    notLabel,
                    Array.Empty<BranchBoundaryValue>(),
                    absentDemand,
                    BranchArm.Satisfying,
                    CreditMechanism.LiteralInversion,
                    null,
                    null,
                    BranchColumnPlan.OwnAtom(column.Name, "NOT IN", matched)));
        }

        // Pattern plans are appended after every equality plan, so within the returned list
        // equality plans come first.
        foreach (PatternBinding binding in patterns)
        {
            if (!columnsByName.TryGetValue(
                    IdentifierNormalizer.NormalizeForComparison(binding.Column),
                    out int columnIndex))
            {
                warnings.Add(
                    $"{table.Object}: mined LIKE '{binding.Pattern}' references column '{binding.Column}', which this " +
                    "table does not declare; no witness row was emitted.");
                continue;
            }

            // AddPatternPlans appends its plans and warnings directly into the shared lists.
            AddPatternPlans(table, columnIndex, binding.Pattern, present, baseSeed, plans, warnings);
        }

        return (plans, warnings);
    }

    /// <summary>
    /// One mined LIKE pattern as one matching witness batch and, when the column is not
    /// unique, one non-matching batch — the same pair an equality constant gets.
    /// </summary>
    private void AddPatternPlans(
        TestbedTableState table, int columnIndex, string pattern, int present,
        int baseSeed, List<BranchColumnPlan> plans, List<string> warnings)
    {
        ColumnState column = table.Columns[columnIndex];
        // Uses the same table key as equality plans, so both kinds of plan group under one source.
        string tableKey = table.Object + "#predicate";

        int matchSeed = Seeding.SeedFor(
            baseSeed, table.Object, column.Name + "#pred-like=" + pattern);

        ValueDemand matchDemand = ColumnDemandBuilder.Build(
            table, column, present, matchSeed);

        // A LIKE on a non-numeric, non-string column kind is not modelled. It gets a warning and
        // no plans at all.
        if (matchDemand.Kind != ValueKind.String)
        {
            warnings.Add(
                $"{table.Object}.{column.Name}: mined LIKE '{pattern}' is over a non-string column, " +
                "which the generator does not model, so it gets no witness row.");
            return;
        }

        // Unlike equality narrowing, this call receives the configured LIKE syntax, which decides
        // how the pattern is read.
        ValueDemand? narrowed = BranchAtomBinder.NarrowDemand(
            matchDemand, "LIKE", [pattern], Array.Empty<string>(), _likeSyntax);

        if (narrowed is null)
        {
            warnings.Add(
                $"{table.Object}.{column.Name}: mined LIKE '{pattern}' matches no value of the column's effective " +
                $"domain (enum, or width); {PresentWitnessUnreachable}");
            return;
        }

        // This atom is built once and reused. It is the matching plan's atom and also the operand
        // of the "not" node in the opposite plan.
        ExprState ownedAtom = BranchColumnPlan.OwnAtom(column.Name, "LIKE", [pattern]);

        plans.Add(
            new BranchColumnPlan(
                columnIndex,
                tableKey,
                $"{column.Name} LIKE '{pattern}'",
                Array.Empty<BranchBoundaryValue>(),
                narrowed,
                BranchArm.Satisfying,
                CreditMechanism.LiteralInversion,
                null,
                null,
                ownedAtom));

        // Unique columns get only the matching plan.
        if (column.Unique)
        {
            return;
        }

        // The opposite seed key includes the pattern, so two patterns on the same column get
        // different seed inputs.
        int absentSeed = Seeding.SeedFor(
            baseSeed, table.Object, column.Name + "#pred-like-absent=" + pattern);

        ValueDemand? absentDemand = BranchAtomBinder.NegateDemand(
            ColumnDemandBuilder.Build(table, column, present, absentSeed),
            "LIKE",
            [pattern],
            Array.Empty<string>(),
            _likeSyntax);

        if (absentDemand is null)
        {
            warnings.Add(
                $"{table.Object}.{column.Name}: every value of the column's domain matches LIKE '{pattern}', so " +
                AbsentWitnessMissing);
            return;
        }

        // The opposite plan's atom wraps the LIKE atom in a "not" node rather than using a
        // separate NOT LIKE operator.
        plans.Add(
            new BranchColumnPlan(
                columnIndex,
                tableKey,
                $"{column.Name} NOT LIKE '{pattern}'",
                Array.Empty<BranchBoundaryValue>(),
                absentDemand,
                BranchArm.Satisfying,
                CreditMechanism.LiteralInversion,
                null,
                null,
                new ExprState
                {
                    Op = "not",
                    Args = [ownedAtom],
                }));
    }

    /// <summary>
    /// Destructures the cached mining result into the LIKE predicate's table and pattern.
    /// </summary>
    private static bool TryGetLikePattern(
        ProcedurePredicateState? predicate,
        [NotNullWhen(true)] out string? table,
        [NotNullWhen(true)] out string? pattern)
    {
        // The predicate must name a non-empty table and have a non-null first literal, and its
        // operator must normalize to "LIKE". Any later literals are ignored, and a null predicate
        // fails the match.
        if (predicate is { Table: { Length: > 0 } mined, LiteralValues: [{ } value, ..] } &&
            PredicateOperators.Normalize(predicate.Operator) == "LIKE")
        {
            table = mined;
            pattern = value;
            return true;
        }

        // On failure both outputs are null, which matches the NotNullWhen(true) contract.
        table = null;
        pattern = null;
        return false;
    }

    /// <summary>
    /// Produces display text for warnings, for example the list a, b becomes 'a', 'b'.
    /// </summary>
    private static string Quote(IReadOnlyList<string> literals) =>
        string.Join(", ", literals.Select(literal => $"'{literal}'"));
}
