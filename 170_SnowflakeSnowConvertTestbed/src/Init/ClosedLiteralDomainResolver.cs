/*
 * Decides, for each table column, whether the procedures' observed writes and comparisons pin its
 * values to a finite set, and stores that set, sorted, as the column's closed literal domain.
 * Apply first calls CollectUses once over all procedures. That pass gathers assignments, insert
 * targets, predicates, branch atoms, parameter bindings, joins and semi/anti joins into one
 * ColumnUses per column, keyed by table index and the attributed ColumnState instance. Close then
 * rejects disqualified columns and builds a domain from written literals or from compared literals
 * plus one filler. It keeps the domain only if every comparison is both satisfied and violated by
 * some member. Literals that fail column validation are reported through the shared diagnostics
 * collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.Testbed.Generation;
using Snowflake.SnowConvert.Testbed.Spec.Enrichment;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Init;

/// <summary>
/// Enumerates a string column domain the observed SQL fully pins down: the column is written only
/// with literals and used only by literal equality comparisons. The curator records comparison
/// literals as observations only, so a written-only domain reaches the fixture canonical stage as
/// an open string column. Closing it makes the fixture reproduce exactly the observed behavior.
/// Conservative by construction: any write with a non-literal expression, any comparison whose
/// arms the domain does not separate, or any opaque use (branch columns outside comparison atoms,
/// joins, value-less predicates, parameter bindings) leaves the column flexible.
/// </summary>
internal sealed class ClosedLiteralDomainResolver
{
    public IReadOnlyList<TestbedTableState> Apply(
        IReadOnlyList<TestbedTableState> tables,
        IReadOnlyList<TestbedConstraintSourceState> procedures,
        ICollection<string> diagnostics)
    {
        // Uses are collected across all tables up front because one procedure can write or compare
        // columns in several tables.
        var uses = CollectUses(tables, procedures);
        // Copy of the input, patched in place only for tables that change; the original list is
        // returned when nothing changes.
        var source = tables.ToArray();
        var changed = false;
        for (var tableIndex = 0; tableIndex < tables.Count; tableIndex++)
        {
            var table = tables[tableIndex];
            var columns = table.Columns.ToArray();
            var changedColumns = false;
            for (var columnIndex = 0; columnIndex < columns.Length; columnIndex++)
            {
                // A column no procedure mentions gets a null ColumnUses, which makes Close return
                // null, so any domain it already carried is cleared.
                uses.TryGetValue((tableIndex, columns[columnIndex]), out var column);
                var closed = Close(table, columns[columnIndex], column, diagnostics);
                // Both sides come out of Close sorted ordinally, so an ordinal sequence comparison
                // is enough to detect "unchanged".
                if (SameDomain(columns[columnIndex].ClosedLiteralDomain, closed))
                {
                    continue;
                }

                // The with-expression yields a new ColumnState record; the table is rebuilt below
                // only if at least one column differs.
                columns[columnIndex] = columns[columnIndex] with { ClosedLiteralDomain = closed };
                changedColumns = true;
            }

            if (!changedColumns)
            {
                continue;
            }

            source[tableIndex] = table with { Columns = columns };
            changed = true;
        }

        return changed ? source : tables;
    }

    private static Dictionary<(int Table, ColumnState Column), ColumnUses> CollectUses(
        IReadOnlyList<TestbedTableState> tables,
        IReadOnlyList<TestbedConstraintSourceState> procedures)
    {
        // Keys match by ColumnState reference, so every lookup must use the instance
        // EtlColumnAttribution returns, as UseAt does.
        var uses = new Dictionary<(int Table, ColumnState Column), ColumnUses>(new UseKeyComparer());
        var attribution = new EtlColumnAttribution(tables);
        ColumnUses UseAt(int tableIndex, string column)
        {
            var columnState = attribution.AttributedColumn(tableIndex, column);
            if (!uses.TryGetValue((tableIndex, columnState), out var use))
            {
                use = new ColumnUses();
                uses[(tableIndex, columnState)] = use;
            }

            return use;
        }

        void Write(string table, string column, string? literal)
        {
            // Only a write that resolves to one declaring table is attributed; a multi-candidate
            // resolution would discard the literal against columns it may not even target.
            var candidates = attribution.TablesDeclaring(table, column);
            foreach (var tableIndex in candidates)
            {
                var use = UseAt(tableIndex, column);
                // Example: a literal write whose table name resolves to two declaring tables marks
                // both as non-literal, so neither can close.
                if (literal is null || candidates.Count > 1)
                {
                    use.HasNonLiteralWrite = true;
                }
                else
                {
                    use.WrittenLiterals.Add(literal);
                }
            }
        }

        void Compare(
            IReadOnlyList<int> candidates,
            string column,
            string op,
            IReadOnlyList<string> literals,
            bool nullDefaulted)
        {
            if (literals.Count == 0)
            {
                // Value-less predicates (NULL tests) have no value demand of their own; treating
                // them as comparison facts would close a column whose only comparisons are NULL
                // tests and exclude its observed NULLs.
                return;
            }

            foreach (var tableIndex in candidates)
            {
                var use = UseAt(tableIndex, column);
                // The operator is normalized here so EnumWitnessable and BothArmsWitnessable can
                // match it as plain text such as "=" or "NOT IN".
                use.Comparisons.Add(new Comparison(PredicateOperators.Normalize(op), literals, nullDefaulted));
            }
        }

        void Opaque(string? table, IEnumerable<string>? columns)
        {
            foreach (var entry in columns ?? [])
            {
                foreach (var tableIndex in attribution.TablesDeclaring(table, entry))
                {
                    UseAt(tableIndex, entry).HasOpaqueUse = true;
                }
            }
        }

        foreach (var procedure in procedures)
        {
            foreach (var assignment in procedure.Assignments)
            {
                // A non-literal assignment passes null, which marks the column as having a
                // non-literal write.
                Write(assignment.Table, assignment.Column, assignment.IsLiteral ? assignment.Value : null);
            }

            foreach (var target in procedure.InsertTargets ?? [])
            {
                foreach (var column in target.Columns)
                {
                    // INSERT target columns never carry a literal here, so any column filled
                    // through an insert mapping stays open.
                    Write(target.TargetTable, column.TargetColumn, null);
                }
            }

            foreach (var predicate in procedure.Predicates)
            {
                var column = predicate.Column;
                // Predicates without literal values reach Compare with an empty list and are
                // ignored there; RecordOpaqueUses separately marks the non-NULL-test ones opaque.
                Compare(
                    attribution.TablesDeclaring(predicate.Table, column),
                    column,
                    predicate.Operator,
                    predicate.LiteralValues ?? [],
                    nullDefaulted: false);
            }

            foreach (var atom in procedure.Branches.SelectMany(BranchColumnAtom.Collect))
            {
                var column = atom.ColumnRef.Column;
                // Branch atoms may use qualified table names; only the last segment is used to
                // look up declaring tables.
                var candidates = attribution.TablesDeclaring(BranchAtomBinder.LastSegment(atom.ColumnRef.Table), column);
                Compare(candidates, column, atom.View.Operator, atom.View.Values, atom.NullDefault is not null);
            }

            // Parameter-driven comparisons are never null-defaulted, so the callback's last
            // argument is ignored and false is passed.
            RecordObservedParameterValues(
                procedure, attribution, (tableIndexes, column, op, values, _) => Compare(tableIndexes, column, op, values, false));

            // Opaque uses are recorded after the comparisons; a single opaque flag vetoes the
            // column in Close regardless of its comparisons.
            RecordOpaqueUses(procedure, Opaque);
        }

        return uses;
    }

    private static void RecordOpaqueUses(
        TestbedConstraintSourceState procedure,
        Action<string, IEnumerable<string>?> recordOpaqueUse)
    {
        foreach (var join in procedure.Joins)
        {
            recordOpaqueUse(join.LeftTable, join.LeftColumns);
            recordOpaqueUse(join.RightTable, join.RightColumns);
        }

        foreach (var predicate in procedure.SemiAntiJoins)
        {
            recordOpaqueUse(predicate.ChildTable ?? predicate.Table, predicate.ChildColumns ?? predicate.Columns);
            recordOpaqueUse(predicate.ParentTable ?? predicate.Table, predicate.ParentColumns);
        }

        foreach (var predicate in procedure.Predicates.Where(static predicate =>
                     predicate.LiteralValues is null or { Count: 0 } && !IsNullTest(predicate.Operator)))
        {
            recordOpaqueUse(predicate.Table, [predicate.Column]);
        }

        foreach (var group in procedure.ParameterBindings)
        {
            // The parameter name is matched after trimming and case-insensitively; any same-named
            // parameter with observed values counts.
            var observed = procedure.Parameters.Any(p =>
                string.Equals(p.Name.Trim(), group.Parameter.Trim(), StringComparison.OrdinalIgnoreCase)
                && p.ObservedValues is { Count: > 0 });

            // A directly bound column compares with the parameter's own operator; each such
            // binding is recorded as a comparison against the parameter's observed values. A
            // transformed binding is opaque to those equalities and stays an opaque use.
            foreach (var binding in group.Bindings.Where(binding => !observed || binding.Transform is not null))
            {
                recordOpaqueUse(binding.Table, [binding.Column]);
            }
        }

        foreach (var branch in procedure.Branches)
        {
            // Columns that appear in a comparison atom of this branch are already recorded as
            // comparisons; every other column the branch references is opaque.
            var accounted = new HashSet<BranchColumnRefState>(BranchColumnAtom.Collect(branch).Select(static atom => atom.ColumnRef));
            foreach (var column in branch.Columns.Where(column => !accounted.Contains(column)))
            {
                recordOpaqueUse(BranchAtomBinder.LastSegment(column.Table), [column.Column]);
            }
        }
    }

    private static bool IsNullTest(string op)
    {
        var normalized = PredicateOperators.Normalize(op);
        // Only these two normalized forms count as NULL tests; any other value-less predicate is
        // treated as an opaque use.
        return normalized is "IS NULL" or "IS NOT NULL";
    }

    private static void RecordObservedParameterValues(
        TestbedConstraintSourceState procedure,
        EtlColumnAttribution attribution,
        Action<IReadOnlyList<int>, string, string, IReadOnlyList<string>, bool> recordComparison)
    {
        foreach (var group in procedure.ParameterBindings)
        {
            var observedValues = procedure.Parameters.FirstOrDefault(p =>
                    string.Equals(p.Name.Trim(), group.Parameter.Trim(), StringComparison.OrdinalIgnoreCase))
                ?.ObservedValues;
            // A bound parameter with no observed values adds no comparison; RecordOpaqueUses marks
            // its bindings opaque instead.
            if (observedValues is not { Count: > 0 })
            {
                continue;
            }

            // A binding with a transform does not compare the column to the raw literal, so it
            // is left to the transform facts and keeps the column's other comparisons flexible.
            foreach (var binding in group.Bindings.Where(static binding => binding.Transform is null))
            {
                var column = binding.Column;
                var candidates = attribution.TablesDeclaring(binding.Table, column);
                foreach (var value in observedValues)
                {
                    // Each observed value becomes its own single-literal comparison, dequoted;
                    // e.g. values 'A' and 'B' bound with "=" give comparisons [A] and [B].
                    recordComparison(candidates, column, binding.Operator, [SqlStringLiteral.Dequote(value)], false);
                }
            }
        }
    }

    /// <summary>
    /// The sorted, closed domain, or null when the observations leave it open.
    /// </summary>
    private static IReadOnlyList<string>? Close(
        TestbedTableState table,
        ColumnState column,
        ColumnUses? uses,
        ICollection<string> diagnostics)
    {
        // A null uses means the column was never referenced, so there is no evidence to close it.
        if (uses is null
            || uses.HasNonLiteralWrite
            || uses.HasOpaqueUse
            || HasDeclaredDomain(column)
            || IsKeyOrSystemValued(table, column)
            || uses.Comparisons.Any(comparison => !EnumWitnessable(comparison)))
        {
            return null;
        }

        // Columns that are written build the domain from their writes (plus compared values);
        // read-only columns use ComparedOnlyDomain, which adds a filler.
        var domain = uses.WrittenLiterals.Count > 0
            ? WrittenDomain(table, column, uses, diagnostics)
            : ComparedOnlyDomain(table, column, uses);
        // The both-arms check runs on the finished domain, because adding literals can change
        // which comparisons gain a satisfying or violating member.
        if (domain is null
            || uses.Comparisons.Any(comparison => !BothArmsWitnessable(column, comparison, domain)))
        {
            return null;
        }

        // Ordinal sort gives a stable order, so SameDomain in Apply does not see a reordered
        // domain as a change.
        domain.Sort(StringComparer.Ordinal);
        return domain;
    }

    private static List<string>? WrittenDomain(
        TestbedTableState table,
        ColumnState column,
        ColumnUses uses,
        ICollection<string> diagnostics)
    {
        // The default value is prepended so rows that take the default still have a representable
        // value; Distinct keeps the first occurrence of duplicates.
        var candidates = column.DefaultValue is null
            ? uses.WrittenLiterals
            : uses.WrittenLiterals.Prepend(column.DefaultValue);
        var domain = new List<string>();
        foreach (var literal in candidates.Distinct(StringComparer.Ordinal))
        {
            // A literal the column cannot hold is dropped with a diagnostic rather than opening
            // the whole column.
            if (ColumnKindValidator.TryValidate(column, literal, out var reason))
            {
                domain.Add(literal);
            }
            else
            {
                diagnostics.Add(
                    $"'{table.Object}.{column.Name}' is written only with constants, but '{literal}' does not fit " +
                    $"the column ({reason?.TrimEnd('.')}); it is left out of the column's closed literal domain.");
            }
        }

        // Example: writes 'A' and 'B' plus a comparison = 'C' give [A, B, C], provided C validates
        // for the column.
        AddComparedLiterals(column, uses, domain);
        // An empty result, e.g. when every written literal failed validation, leaves the column
        // open.
        return domain.Count > 0 ? domain : null;
    }

    /// <summary>
    /// For a column the procedures only read: the observed comparison values form its closed
    /// domain, with one observed-unmatched literal added when the comparisons hold for every
    /// member alone — the group's refuser, without which the column's rows are value-uniform
    /// and a comparison's both-arms demand contributes nothing. Opaque uses (branch columns
    /// outside comparison atoms, joins, value-less predicates) disqualify the column entirely.
    /// </summary>
    private static List<string>? ComparedOnlyDomain(TestbedTableState table, ColumnState column, ColumnUses uses)
    {
        if (!column.IsString || uses.HasOpaqueUse)
        {
            return null;
        }

        var domain = new List<string>();
        AddComparedLiterals(column, uses, domain);
        if (domain.Count == 0)
        {
            return null;
        }

        // A candidate filler is accepted only if every comparison still has both a satisfying and
        // a violating member once it is added; Choose may find none.
        var filler = OtherLiteralPolicy.Choose(
            column,
            domain,
            table.TableChecks,
            candidate => uses.Comparisons.All(comparison => BothArmsWitnessable(column, comparison, [..domain, candidate])));
        if (filler is null)
        {
            return null;
        }

        domain.Add(filler);
        return domain;
    }

    /// <summary>
    /// Adds the comparison values that pass their own validation, in first-sighting order.
    /// Representability is not witnessability, so both-arms checking stays the caller's job.
    /// </summary>
    private static void AddComparedLiterals(ColumnState column, ColumnUses uses, List<string> domain)
    {
        foreach (
            var literal in uses.Comparisons.Where(static comparison => PredicateOperators.IsEqualityFamily(comparison.Operator))
                .SelectMany(static comparison => comparison.Literals)
                .Distinct(StringComparer.Ordinal))
        {
            // The Contains check keeps literals already added from writes or the default from
            // being duplicated.
            if (!domain.Contains(literal, StringComparer.Ordinal)
                && ColumnKindValidator.TryValidate(column, literal, out _))
            {
                domain.Add(literal);
            }
        }
    }

    private static bool EnumWitnessable(Comparison comparison)
    {
        // A null-defaulted atom or any operator outside this list, such as "<", blocks closing the
        // column.
        return !comparison.NullDefaulted
               && comparison.Operator is
                   "=" or "<>" or "!=" or "IN" or "NOT IN" or "LIKE";
    }

    private static bool BothArmsWitnessable(ColumnState column, Comparison comparison, IReadOnlyList<string> domain)
    {
        var kind = ColumnDemandBuilder.Classify(column);
        var caseInsensitive = column.CaseInsensitive == true;
        // Case folding applies only to case-insensitive string columns, and it is applied to the
        // comparison literals and to the domain values alike.
        Func<string, string> fold = caseInsensitive && kind == ValueKind.String
            ? static value => value.ToUpperInvariant()
            : static value => value;
        var literals = new List<string>();
        literals.AddRange(comparison.Literals.Select(fold));
        // The check must hold under both LIKE syntaxes. Example: domain [A, B] with "=" [A] gives
        // Satisfied for A and Violated for B, so it passes; domain [A] alone fails.
        return new[] { LikeSyntax.Standard, LikeSyntax.TransactSql }.All(syntax =>
        {
            var useSides = domain
                .Select(value => PredicateValueComparer.CompareAtom(
                    kind,
                    fold(value),
                    comparison.Operator,
                    literals,
                    new(syntax, caseInsensitive)))
                .ToArray();
            // Only Satisfied and Violated are looked for; other results from CompareAtom count
            // toward neither arm.
            return useSides.Contains(PredicateResult.Satisfied)
                   && useSides.Contains(PredicateResult.Violated);
        });
    }

    private static bool HasDeclaredDomain(ColumnState column) =>
        column.Enum is { Count: > 0 } || column.Check is not null;

    private static bool IsKeyOrSystemValued(TestbedTableState table, ColumnState column)
    {
        // Unique, keyed, identity, ETL-computed, primary-key, foreign-key child and uniquely
        // indexed columns are never closed.
        return column.Unique
               || column.InferredUnique
               || column.EtlKeyed
               || column.IsIdentity
               || column.IsEtlComputed
               || table.PrimaryKey.Contains(column.Name, StringComparer.OrdinalIgnoreCase)
               || table.IsForeignKeyChildColumn(column.Name)
               || table.Indexes.Any(index => index.IsUnique
                                             && index.Columns.Contains(column.Name, StringComparer.OrdinalIgnoreCase));
    }

    private static bool SameDomain(IReadOnlyList<string>? left, IReadOnlyList<string>? right)
    {
        // Null equals only null; a null on one side and a list on the other counts as a change.
        return left is null
            ? right is null
            : right is not null && left.SequenceEqual(right, StringComparer.Ordinal);
    }

    /// <summary>
    /// Operator holds the normalized form; NullDefaulted is true only for branch atoms that carry a
    /// null default.
    /// </summary>
    private sealed record Comparison(string Operator, IReadOnlyList<string> Literals, bool NullDefaulted);

    /// <summary>
    /// Mutable accumulator filled by CollectUses for one attributed column; any flag set to true
    /// disqualifies the column in Close.
    /// </summary>
    private sealed class ColumnUses
    {
        public List<string> WrittenLiterals { get; } = [];

        public List<Comparison> Comparisons { get; } = [];

        public bool HasNonLiteralWrite { get; set; }

        public bool HasOpaqueUse { get; set; }
    }

    private sealed class UseKeyComparer : IEqualityComparer<(int Table, ColumnState Column)>
    {
        public bool Equals((int Table, ColumnState Column) x, (int Table, ColumnState Column) y)
        {
            // Table index and ColumnState identity must both match; value-equal records from
            // different instances stay distinct keys.
            return x.Table == y.Table && ReferenceEquals(x.Column, y.Column);
        }

        public int GetHashCode((int Table, ColumnState Column) key)
        {
            // The hash uses reference identity for the column, which keeps it consistent with the
            // ReferenceEquals check in Equals.
            return HashCode.Combine(key.Table, ReferenceEqualityComparer.Instance.GetHashCode(key.Column));
        }
    }
}
