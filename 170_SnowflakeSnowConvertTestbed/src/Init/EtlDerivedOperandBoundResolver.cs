using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Snowflake.SnowConvert.Testbed.Generation;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Init;

/// <summary>
/// Gives an ETL-derived column's operands the range it implies.
///
/// A column computed INTO a narrow declared range out of wider operands — a surrogate key reading
/// <c>base_id * 10 + 0</c> into a nine-digit column — would otherwise be drawn over its operand's
/// entire declared range, and the transform would overflow its own target. Each operand of a linear
/// expression is bounded ABOVE so that the expression's result fits its target's declared precision;
/// the bound is recorded as <see cref="ColumnState.UseDerivedMagnitudeHigh" />.
///
/// <para>
/// An operand that is itself ETL-computed, that is a foreign-key child, or that resolves to no single
/// table leaves the whole expression unbounded, and the reason is reported as a diagnostic.
/// </para>
/// </summary>
internal static class EtlDerivedOperandBoundResolver
{
    /// <summary>
    /// Precisions above eighteen digits are not bounded, since a long holds every eighteen-digit
    /// value but not every nineteen-digit one.
    /// </summary>
    private const int MaxLongPrecision = 18;
    private const string Multiply = "*";
    private const string Add = "+";
    private const string Subtract = "-";

    internal static IReadOnlyList<TestbedTableState> Apply(
        IReadOnlyList<TestbedTableState> tables,
        IReadOnlyList<TestbedConstraintSourceState> procedures,
        ICollection<string> diagnostics)
    {
        var definitions = procedures
            .SelectMany(procedure => procedure.DerivedColumnDefinitions ?? Array.Empty<DerivedColumnDefinitionState>()).ToList();
        if (definitions.Count == 0)
        {
            return tables;
        }

        // index -> declared column -> bound, keyed on the column reference rather than its name.
        var bounds = new Dictionary<int, Dictionary<ColumnState, long>>();
        var attribution = new EtlColumnAttribution(tables);
        foreach (var definition in definitions)
        {
            ApplyOne(definition, attribution, bounds, diagnostics);
        }

        // When nothing was bounded the input list itself is returned, so callers see the same
        // reference.
        return bounds.Count == 0 ? tables : BoundOperands(tables, bounds);
    }

    private static void ApplyOne(DerivedColumnDefinitionState definition,
        EtlColumnAttribution attribution, Dictionary<int, Dictionary<ColumnState, long>> bounds,
        ICollection<string> diagnostics)
    {
        // Only a single linear node over column references and numeric literals qualifies; any
        // other shape is left unbounded without a diagnostic.
        var arithmetic = ReadArithmetic(definition.ValueExpression);
        if (arithmetic is null)
        {
            return;
        }

        // A non-numeric target, or one whose precision is missing or outside 1 to 18, has no
        // budget and is skipped silently.
        if (TargetMagnitude(definition) is not { } budget)
        {
            return;
        }

        if (Allocate(arithmetic, budget) is not { } allocated)
        {
            diagnostics?.Add(Unbounded(definition,
                "the target's precision leaves no representable range to allocate"));
            return;
        }

        // All-or-nothing: an expression's budget is one figure shared by its operands, so bounding a
        // subset would leave the SUM reachable through the unbounded remainder.
        var resolved = new List<(int Index, ColumnState Column, long Bound)>();
        // Repeated references to one column are bounded once, so a duplicate does not split the
        // budget a second time.
        foreach (var column in arithmetic.Columns.Distinct(StringComparer.OrdinalIgnoreCase))
        {
            // An operand with no recorded input gets a bare input naming only the column, which
            // resolves across every mined table.
            var input = definition.Inputs?.FirstOrDefault(i =>
                          string.Equals(i.Column, column, StringComparison.OrdinalIgnoreCase))
                      ?? new DerivedColumnInputState { Column = column };
            if (!TryBoundOperand(definition, input, allocated, attribution, diagnostics,
                    out var tableIndex, out var bound))
            {
                // One unresolvable operand abandons the whole expression before anything is
                // written to the shared bounds.
                return;
            }

            resolved.Add((tableIndex, attribution.AttributedColumn(tableIndex, input.Column), bound));
        }

        foreach (var (index, column, bound) in resolved)
        {
            if (!bounds.TryGetValue(index, out var byColumn))
            {
                byColumn = new Dictionary<ColumnState, long>(ReferenceEqualityComparer.Instance);
                bounds[index] = byColumn;
            }

            // When several expressions bound the same column, the tightest bound wins, so every
            // one of them still fits.
            byColumn[column] = byColumn.TryGetValue(column, out var existing)
                ? Math.Min(existing, bound)
                : bound;
        }
    }

    /// <summary>
    /// The greatest non-negative value the operand's range permits beneath its share of the target.
    /// </summary>
    private static bool TryBoundOperand(DerivedColumnDefinitionState definition,
        DerivedColumnInputState input, decimal allocated, EtlColumnAttribution attribution,
        ICollection<string> diagnostics, out int tableIndex, out long bound)
    {
        tableIndex = -1;
        bound = 0;
        var tables = attribution.Tables;
        if (!TryResolveOperandColumn(input, attribution, out tableIndex, out var column) || column is null)
        {
            diagnostics.Add(Unbounded(definition, $"operand '{input.Column}' resolves to no single mined table"));
            return false;
        }

        if (column.IsEtlComputed)
        {
            diagnostics.Add(Unbounded(definition,
                $"operand '{tables[tableIndex].Object}.{column.Name}' is itself ETL-computed, so its value is " +
                "written by another transform rather than drawn"));
            return false;
        }

        if (tables[tableIndex].IsForeignKeyChildColumn(column.Name))
        {
            diagnostics.Add(Unbounded(definition,
                $"operand '{tables[tableIndex].Object}.{column.Name}' is a foreign-key child, whose value is copied " +
                "from its parent rather than drawn"));
            return false;
        }

        // A missing scale counts as zero, so the column's units are whole numbers.
        var scale = column.Scale ?? 0;
        var scaled = ScaleToColumnUnits(allocated, scale);

        // For example, an allocated share of 0.4 into a column of scale 0 floors to 0, which
        // leaves no drawable value.
        if (scaled < 1)
        {
            diagnostics.Add(Unbounded(definition,
                "the allocated share of the target's range rounds below one unit of '" + column.Name + "'"));
            return false;
        }

        // The bound never exceeds what the column itself can hold; a column with no numeric domain
        // is capped only by long.MaxValue.
        var capacity = column.GetNumericDomain() is { } domain ? domain.High : long.MaxValue;
        bound = Math.Min(scaled, capacity);
        return true;
    }

    /// <summary>
    /// Resolves an operand to one declaring table when that resolution is KNOWN, and refuses a genuine
    /// tie — a bare reference more than one mined table declares.
    /// </summary>
    /// <remarks>
    /// When several tables declare the column, the derived-column record's own table, if it names
    /// one, narrows the candidates.
    /// </remarks>
    private static bool TryResolveOperandColumn(DerivedColumnInputState input, EtlColumnAttribution attribution,
        out int tableIndex, out ColumnState column)
    {
        tableIndex = -1;
        column = null;
        var candidates = attribution.DeclaringTableIndexes(input.Column);

        // The recorded table separates a same-batch-handed-off bare reference from a genuine multi-
        // table tie.
        if (candidates.Count > 1 && input.Table is { Length: > 0 } recorded)
        {
            candidates = attribution.TablesDeclaring(recorded, input.Column);
        }

        if (candidates.Count != 1)
        {
            return false;
        }

        tableIndex = candidates[0];
        column = attribution.AttributedColumn(tableIndex, input.Column); // exact: the candidate was filtered on it
        return true;
    }

    private static decimal? TargetMagnitude(DerivedColumnDefinitionState definition)
    {
        if (!definition.IsNumber || definition.Precision is not { } precision)
        {
            return null;
        }

        if (precision <= 0 || precision > MaxLongPrecision)
        {
            return null;
        }

        // For example, precision 9 and scale 2 give (10^9 - 1) / 100 = 9,999,999.99.
        return (Pow10(precision) - 1m) / Pow10(definition.Scale ?? 0);
    }

    /// <summary>
    /// Converts a target magnitude into the operand's column UNITS, rounding DOWN and saturating at
    /// <see cref="long.MaxValue" />.
    /// </summary>
    private static long ScaleToColumnUnits(decimal magnitude, int scale)
    {
        var factor = Pow10(scale);
        // The comparison is made before multiplying so that the product cannot overflow decimal.
        if (magnitude >= long.MaxValue / factor)
        {
            return long.MaxValue;
        }

        var units = Math.Floor(magnitude * factor);
        return units >= long.MaxValue ? long.MaxValue : (long)units;
    }

    private static decimal Pow10(int exponent)
    {
        var result = 1m;
        for (var i = 0; i < exponent; i++)
        {
            result *= 10m;
        }

        return result;
    }

    #region Expression reading

    /// <summary>
    /// Only linear arithmetic qualifies: its maximum is linear in the operand magnitudes, so the
    /// budget can be shared without enumerating the expression's whole value set.
    /// </summary>
    private static Arithmetic ReadArithmetic(ExprState expression)
    {
        var node = LookThroughCasts(expression);
        if (node is not { Op: "fn" })
        {
            return null;
        }

        var op = node.Fn;
        if (op is not (Multiply or Add or Subtract))
        {
            return null;
        }

        var columns = new List<string>();
        var literals = new List<decimal>();
        foreach (var argument in node.Args ?? Array.Empty<ExprState>())
        {
            var operand = LookThroughCasts(argument);
            if (operand is { Op: "col", Column: { Length: > 0 } column })
            {
                columns.Add(column);
            }
            else if (operand is { Op: "lit" } && decimal.TryParse(operand.Literal, NumberStyles.Number,
                         CultureInfo.InvariantCulture, out var literal))
            {
                // Only magnitudes matter for the upper bound, so a signed literal counts as its
                // absolute value.
                literal = Math.Abs(literal); // rendered literals can carry a source sign
                if (op == Multiply && literal == 0)
                {
                    return null; // product is zero whatever the operands hold; nothing to bound
                }

                literals.Add(literal);
            }
            else
            {
                return null;
            }
        }

        // An expression of literals alone has no operand to bound.
        return columns.Count == 0 ? null : new Arithmetic(op, columns, literals);
    }

    /// <summary>
    /// Function names that are conversions; the operand beneath them is what the expression reads.
    /// </summary>
    private static readonly string[] CastTokens = { "cast", "convert" };

    private static ExprState LookThroughCasts(ExprState node)
    {
        var current = node;
        // The walk stops after 16 nested conversions and returns whatever node it has reached.
        for (var depth = 0; current is not null && depth < 16; depth++)
        {
            if (current.Op != "cast" && current.Op != "convert" &&
                !(current.Op == "fn" && CastTokens.Contains(current.Fn, StringComparer.OrdinalIgnoreCase)))
            {
                return current;
            }

            // The operand is one argument, the TYPE the other; whichever sits in the operand position
            // is skipped, and a node with only a type argument is returned as it stands.
            var next = current.Args?.FirstOrDefault(a => a.Op != "type");
            if (next is null)
            {
                return current;
            }

            current = next;
        }

        return current;
    }

    /// <summary>
    /// Shares the budget: multiplication needs every operand's magnitude within its n-th root;
    /// addition and subtraction need the literals accounted for, then the rest among the operands.
    /// </summary>
    private static decimal? Allocate(Arithmetic arithmetic, decimal budget)
    {
        var remaining = budget;
        if (arithmetic.Operator == Multiply)
        {
            foreach (var literal in arithmetic.Literals)
            {
                // For example, base_id * 10 into a nine-digit column divides 999,999,999 by 10,
                // giving each operand 99,999,999.9 before the root.
                remaining /= literal;
            }

            return ProductRoot(remaining, arithmetic.Columns.Count);
        }

        foreach (var literal in arithmetic.Literals)
        {
            // For example, a + b + 5 into a budget of 99 leaves 94, or 47 for each operand;
            // subtraction takes the same shares, since a literal's sign is dropped.
            remaining -= literal;
        }

        // A non-positive remainder means the literals alone use up the target, and it is reported
        // as unallocatable.
        return remaining <= 0 ? null : remaining / arithmetic.Columns.Count;
    }

    /// <summary>
    /// The largest value whose <paramref name="n" />-fold product stays within <paramref name="value" />.
    ///
    /// The n-th root, nudged DOWN until the <paramref name="n" />-fold product is back under the target,
    /// so every operand bounded at the returned value keeps the product within it.
    /// </summary>
    private static decimal? ProductRoot(decimal value, int n)
    {
        if (value <= 0)
        {
            return null;
        }

        if (n <= 1)
        {
            return value;
        }

        // The double root is only a starting point; it can land slightly above the exact root,
        // which the loop below corrects.
        var estimate = Math.Pow((double)value, 1.0 / n);
        if (!double.IsFinite(estimate) || estimate <= 0)
        {
            return null;
        }

        var guess = (decimal)estimate;
        while (guess > 0 && DecimalPow(guess, n) > value)
        {
            // Each step lowers the guess by one part in a billion, so the result stays within that
            // margin of the largest fitting value.
            guess -= guess / 1_000_000_000m;
        }

        return guess <= 0 ? null : guess;
    }

    private static decimal DecimalPow(decimal biasless, int n)
    {
        var result = 1m;
        for (var i = 0; i < n; i++)
        {
            result *= biasless;
        }

        return result;
    }

    #endregion

    /// <summary>
    /// Names the dependent and its expression, qualified by its table where one is recorded.
    /// </summary>
    private static string Unbounded(DerivedColumnDefinitionState definition, string reason)
    {
        var subject = definition.Table is { Length: > 0 }
            ? definition.Table + "." + definition.Name
            : definition.Name;
        var expression = definition.Expression is { Length: > 0 }
            ? definition.Expression
            : string.Join(", ", (definition.Inputs ?? Enumerable.Empty<DerivedColumnInputState>()).Select(input => input.Column));
        return $"Derived column '{subject}' computes '{expression}' into a narrower declared range, but its operands " +
               $"were left unbounded: {reason}. Generated values may exceed what the expression's target can represent.";
    }

    /// <summary>
    /// Builds the replacement views, sharing every unbounded table and column BY REFERENCE.
    /// </summary>
    private static IReadOnlyList<TestbedTableState> BoundOperands(
        IReadOnlyList<TestbedTableState> tables, IReadOnlyDictionary<int, Dictionary<ColumnState, long>> bounds)
    {
        var updated = new List<TestbedTableState>(tables.Count);
        for (var index = 0; index < tables.Count; index++)
        {
            // Tables with no bound are reused by reference, not copied.
            if (!bounds.TryGetValue(index, out var byColumn))
            {
                updated.Add(tables[index]);
                continue;
            }

            // The bounded column is matched by reference, so a same-named column in another table
            // is never affected.
            updated.Add(tables[index] with
            {
                Columns = tables[index].Columns.Select(column
                    => byColumn.TryGetValue(column, out var bound)
                        ? column with { UseDerivedMagnitudeHigh = bound }
                        : column).ToList()
            });
        }

        return updated;
    }

    private sealed record Arithmetic(string Operator, IReadOnlyList<string> Columns, IReadOnlyList<decimal> Literals);
}
