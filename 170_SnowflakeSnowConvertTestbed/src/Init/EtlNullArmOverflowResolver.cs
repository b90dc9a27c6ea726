namespace Snowflake.SnowConvert.Testbed.Init;

using State;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

/// <summary>
/// Resolves the NULL arm of an ETL transform that writes a constant wider than the column it is written to.
///
/// <para>The resolver looks for derived character columns defined as <c>IIF(test, constant, other)</c>, where
/// the constant is longer than the column's declared width and the test is a NULL-or-blank test (possibly an
/// OR chain of them) on source columns. A generated NULL or blank in a tested column would make the transform
/// write the constant and truncate.</para>
///
/// <para>It changes only the generated data: every tested source column that is nullable gets a null fraction
/// of zero, so the constant's arm is never taken. It never edits the expression, a width or a declaration.</para>
///
/// <para>A tested column that does not resolve to a single table, is itself ETL-computed or is a foreign-key
/// child is not changed; the derived column is reported in the diagnostics instead, and none of its tested
/// columns is changed.</para>
/// </summary>
internal sealed class EtlNullArmOverflowResolver
{
    private const string Conditional = "iif";
    private static readonly string[] Disjunctions = ["||", "or"];
    private static readonly string[] NullTests = ["isnull"];
    private static readonly string[] LengthFunctions = ["len", "length"];
    private static readonly string[] TrimFunctions = ["trim", "ltrim", "rtrim"];
    private static readonly string[] Equalities = ["==", "="];

    public IReadOnlyList<TestbedTableState> Apply(
        IReadOnlyList<TestbedTableState> tables,
        IReadOnlyList<TestbedConstraintSourceState> procedures,
        ICollection<string> diagnostics)
    {
        var definitions = procedures
            .SelectMany(procedure => procedure.DerivedColumnDefinitions ?? [])
            .ToList();
        if (definitions.Count == 0)
        {
            return tables;
        }

        var attribution = new EtlColumnAttribution(tables);
        var keptNonNull = new Dictionary<int, HashSet<string>>();

        foreach (var definition in definitions)
        {
            var arm = ReadOverflowingNullArm(definition);
            if (arm is null)
            {
                continue;
            }

            KeepTestedInputs(definition, arm, attribution, keptNonNull, diagnostics);
        }

        // When nothing was marked, the input list itself is returned, not a copy.
        return keptNonNull.Count == 0 ? tables : KeepNonNull(tables, keptNonNull);
    }

    private static NullArm? ReadOverflowingNullArm(DerivedColumnDefinitionState definition)
    {
        // A character column of positive width, defined by a three-argument IIF.
        if (definition.IsNumber
            || definition.Precision is not > 0
            || !CharacterType.Matches(definition.Type)
            || definition.ValueExpression is not { Op: "fn" } expression
            || !IsNamed(expression, Conditional)
            || expression.Args is not { Count: 3 } conditional)
        {
            return null;
        }

        // The arm taken when the test holds must be a literal longer than the column's width.
        int width = definition.Precision.Value;
        var condition = conditional[0];
        var whenNull = conditional[1];
        // The arm is only an overflow when the literal is strictly longer than the width; a
        // 10-character literal in a 10-wide column is left alone.
        if (whenNull is not { Op: "lit", Literal: { } literal } || literal.Length <= width)
        {
            return null;
        }

        var tested = new List<string>();
        return ReadNullOrBlankTests(condition, tested)
            ? new NullArm(literal, width, tested)
            : null;
    }

    /// <summary>
    /// Reads one NULL-or-blank test - possibly inside an OR chain - and records the column it tests.
    /// </summary>
    /// <remarks>
    /// Anything else - a range test, an equality between two columns - is not the null model, and
    /// every disjunct of an OR chain has to pass or the chain proves nothing about each of them.
    /// </remarks>
    private static bool ReadNullOrBlankTests(ExprState condition, List<string> tested)
    {
        // Both "||" and "or" spell a disjunction; an OR with no arguments is rejected, since All
        // over an empty list would otherwise accept it.
        if (condition.Op == "fn"
            && IsNamedAny(condition, Disjunctions))
        {
            // Any disjunct that is not a NULL or blank test fails the whole chain, even after
            // earlier disjuncts have already added columns to the tested list.
            return condition.Args is { Count: > 0 } disjuncts
                && disjuncts.All(disjunct => ReadNullOrBlankTests(disjunct, tested));
        }

        // A node is tried as a null test first and then as a blank test; either one yields the
        // column behind any TRIM calls.
        if ((ReadNullTest(condition) ?? ReadBlankTest(condition)) is { } column)
        {
            tested.Add(column);
            return true;
        }

        return false;
    }

    private static string? ReadNullTest(ExprState node)
    {
        return node is { Op: "fn" } fn
               && IsNamedAny(fn, NullTests)
               && fn.Args is { Count: 1 } args
                   ? TrimmedColumn(args[0])
                   : null;
    }

    private static string? ReadBlankTest(ExprState node)
    {
        if (node is not { Op: "fn" })
        {
            return null;
        }

        return IsNamedAny(node, Equalities) && node.Args is { Count: 2 } equality
            ? BlankTestColumn(equality[0], equality[1]) ?? BlankTestColumn(equality[1], equality[0])
            : null;
    }

    /// <summary>
    /// The column of a LEN(TRIM(col)) = 0 or col = '' blank test, either operand order.
    /// </summary>
    private static string? BlankTestColumn(ExprState subject, ExprState literal)
    {
        if (literal is not { Op: "lit", Literal: { } value })
        {
            return null;
        }

        // An empty literal makes this a col = '' test, so the subject must be the column itself,
        // optionally trimmed, with no LEN around it.
        if (value.Length == 0)
        {
            return TrimmedColumn(subject);
        }

        // A "0" literal only counts when it is compared with LEN or LENGTH of a single argument,
        // as in LEN(TRIM(col)) = 0.
        if (value != "0"
            || subject is not { Op: "fn" } fn
            || !IsNamedAny(fn, LengthFunctions)
            || fn.Args is not { Count: 1 } args)
        {
            return null;
        }

        return TrimmedColumn(args[0]);
    }

    /// <summary>
    /// The column behind any stack of TRIM/LTRIM/RTRIM calls.
    /// </summary>
    private static string? TrimmedColumn(ExprState node)
    {
        var current = node;
        // Nested trims are unwrapped to any depth, so RTRIM(LTRIM(col)) resolves to col.
        while (current is { Op: "fn" } fn && IsNamedAny(fn, TrimFunctions) && fn.Args is { Count: 1 } args)
        {
            current = args[0];
        }

        // A column reference with an empty name is treated as not a column.
        return current is { Op: "col", Column: { Length: > 0 } column } ? column : null;
    }

    private static void KeepTestedInputs(
        DerivedColumnDefinitionState definition,
        NullArm arm,
        EtlColumnAttribution attribution,
        Dictionary<int, HashSet<string>> kept,
        ICollection<string> diagnostics)
    {
        // === EVERY TESTED COLUMN IS RESOLVED BEFORE ONE IS KEPT ===
        // If any tested column cannot be resolved, none is changed and the derived column is reported.
        var resolved = new List<(int Table, ColumnState Column)>();
        // Duplicate tested names, compared with the attribution's column-name comparer, are
        // resolved only once, so a chain such as ISNULL(a) OR a = '' yields a single entry.
        foreach (var tested in arm.TestedColumns.Distinct(EtlColumnAttribution.ColumnNames))
        {
            if (!TryResolve(definition, tested, attribution, out var input, out var reason))
            {
                // The first column that fails to resolve ends this definition and nothing from it
                // is kept, so a derived column is either fully protected or reported.
                diagnostics.Add(LeftNullable(definition, arm, tested, reason!));
                return;
            }

            resolved.Add(input);
        }

        // Columns that are already non-nullable cannot produce a NULL, so only the nullable ones
        // are marked.
        foreach (var (table, column) in resolved.Where(input => input.Column.Nullable))
        {
            if (!kept.TryGetValue(table, out var columns))
            {
                columns = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                kept[table] = columns;
            }

            columns.Add(column.Name);
        }
    }

    private static bool TryResolve(
        DerivedColumnDefinitionState definition,
        string tested,
        EtlColumnAttribution attribution,
        out (int Table, ColumnState Column) input,
        [NotNullWhen(false)] out string? reason)
    {
        input = default;

        // The table qualifier comes from the first input row whose column matches the tested name;
        // when no row matches, the qualifier is null.
        var qualifier = definition.Inputs
            .FirstOrDefault(row => EtlColumnAttribution.ColumnNames.Equals(row.Column, tested))?.Table;

        var declaring = attribution.TablesDeclaring(qualifier, tested);
        // Zero matching tables and several matching tables both count as unresolved, because the
        // null fraction cannot be set on an ambiguous column.
        if (declaring.Count != 1)
        {
            reason = "it resolves to no single mined table";
            return false;
        }

        var index = declaring[0];
        var table = attribution.Tables[index];
        var column = attribution.AttributedColumn(index, tested);
        // An ETL-computed column is checked before the foreign-key-child test, so a column that is
        // both gets the ETL-computed reason.
        reason = column.IsEtlComputed
                ? $"'{table.Object}.{column.Name}' is itself ETL-computed, so its value is written by another " +
                  "transform rather than drawn"
                : table.IsForeignKeyChildColumn(column.Name)
                    ? $"'{table.Object}.{column.Name}' is a foreign-key child, whose nulls come from the key rather " +
                      "than from its own draw"
                    : null;
        if (reason is not null)
        {
            return false;
        }

        input = (index, column);
        return true;
    }

    /// <summary>
    /// Stops the resolved columns from generating nulls, on copies of the tables that declare them.
    /// </summary>
    private static IReadOnlyList<TestbedTableState> KeepNonNull(
        IReadOnlyList<TestbedTableState> tables,
        IReadOnlyDictionary<int, HashSet<string>> kept)
    {
        var copy = new List<TestbedTableState>(tables.Count);
        for (var index = 0; index < tables.Count; index++)
        {
            // Tables without marked columns are added to the copy as the same instances; only the
            // marked ones are rebuilt through with-expressions.
            if (!kept.TryGetValue(index, out var columns))
            {
                copy.Add(tables[index]);
                continue;
            }

            // The marked names are matched ignoring case, because the sets are built with
            // OrdinalIgnoreCase.
            copy.Add(tables[index] with
            {
                Columns = tables[index].Columns
                    .Select(column => columns.Contains(column.Name)
                        ? column with { NullFraction = 0d }
                        : column)
                    .ToList(),
            });
        }

        return copy;
    }

    private static bool IsNamed(ExprState node, string name) =>
        string.Equals(node.Fn, name, StringComparison.OrdinalIgnoreCase);

    private static bool IsNamedAny(ExprState node, string[] names) =>
        names.Any(name => IsNamed(node, name));

    private static string LeftNullable(
        DerivedColumnDefinitionState definition,
        NullArm arm,
        string tested,
        string reason)
    {
        // With no table name, the diagnostic names only the derived column.
        var target = definition.Table is { Length: > 0 } table ? table + "." + definition.Name : definition.Name;
        return $"Derived column '{target}' writes '{arm.Literal}' ({arm.Literal.Length} characters) into a " +
               $"{arm.Width}-character output when '{tested}' is NULL or blank, but '{tested}' was left nullable: " +
               $"{reason}. A generated NULL will make the transform truncate.";
    }

    private sealed record NullArm(string Literal, int Width, IReadOnlyList<string> TestedColumns);
}
