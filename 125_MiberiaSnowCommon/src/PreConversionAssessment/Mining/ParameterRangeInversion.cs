using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment.Testbed;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

/// <summary>
/// Inverts a test's narrowing conversions: for every value node that CONVERTS a value into a
/// numeric type too narrow to hold the set its operand can reach, emits one record carrying
/// the names that operand reads and the narrowing target's exact range; a date constructor
/// whose year is a parameter's year shifted by a constant emits the latest year it can take.
/// Read-only over an immutable tree.
/// </summary>
public static class ParameterRangeInversion
{
    /// <summary>Guard reason for a narrowing site whose arguments name a type the mapping table does not describe - the record is emitted bare.</summary>
    public const string UndescribedTargetTypeReason = "undescribed_target_type";

    /// <summary>The function name of the SQL explicit cast.</summary>
    private const string CastFunctionName = "cast";

    /// <summary>The function name of the SQL CONVERT intrinsic.</summary>
    private const string ConvertFunctionName = "convert";

    /// <summary>The datediff function name, matched to locate the span argument of a conversion.</summary>
    private const string DateDiffFunctionName = "datediff";

    /// <summary>The date constructor function name, matched to locate a shifted-year construction.</summary>
    private const string DateFromPartsFunctionName = "datefromparts";

    /// <summary>The year function name, matched to locate the shifted year a constructed year is built from.</summary>
    private const string YearPartName = "year";

    /// <summary>Inverts every narrowing branch under one expression tree, yielding one record per narrowing node found.</summary>
    public static IEnumerable<ParameterRangeRecord> Invert(
        ValueNode? root,
        string rendered,
        ILanguageMappings mappings,
        System.Func<string, (string Minimum, string Maximum)?> resolveNameDomain)
    {
        // Nodes are popped last-in-first-out, so records come out parent-first but siblings come
        // out in reverse order, not source order.
        var pending = new System.Collections.Generic.Stack<ValueNode>();
        if (root != null)
        {
            pending.Push(root);
        }

        while (pending.Count > 0)
        {
            var node = pending.Pop();
            var record = InvertSite(node, rendered, mappings, resolveNameDomain);
            if (record != null)
            {
                yield return record;
            }

            if (node.Args != null)
            {
                foreach (var argument in node.Args)
                {
                    if (argument != null)
                    {
                        pending.Push(argument);
                    }
                }
            }
        }
    }

    /// <summary>One node's inversion - the narrowing conversion this branch performs on its operand, or the shifted-year constructor.</summary>
    private static ParameterRangeRecord? InvertSite(
        ValueNode node,
        string rendered,
        ILanguageMappings mappings,
        System.Func<string, (string Minimum, string Maximum)?> resolveNameDomain)
    {
        // A datefromparts node is never a cast or convert call, so checking it first loses
        // nothing.
        var dateConstructor = InvertDateConstructor(node, rendered, mappings);
        if (dateConstructor != null)
        {
            return dateConstructor;
        }

        if (!IsConversion(node))
        {
            return null;
        }

        var arguments = node.Args?.ToList();
        // A conversion needs at least a type argument and an operand.
        if (arguments == null || arguments.Count < 2)
        {
            return null;
        }

        // Type and operand are picked by kind, not by position, so cast(x AS T) and convert(T, x)
        // both resolve.
        var typeName = arguments.FirstOrDefault(argument => argument != null && IsType(argument))?.Type;
        var narrowed = arguments.FirstOrDefault(argument => argument != null && !IsType(argument));
        if (string.IsNullOrEmpty(typeName) || narrowed == null)
        {
            return null;
        }

        var names = ReadNames(narrowed);
        if (names.Count == 0)
        {
            return null;
        }

        var targetRange = TestbedTargetType.Resolve(typeName, mappings);
        if (targetRange == null)
        {
            // An unknown target type still emits a record, with no range and a guard reason, and
            // skips the reach check.
            return new ParameterRangeRecord(names, null, null, null, typeName, rendered, null, UndescribedTargetTypeReason);
        }

        // A datediff unit takes precedence over a parameter's catalog maximum when the reach is
        // derived.
        var spanUnit = SpanUnit(narrowed);
        var reachable = ReachableMagnitude(narrowed, names, spanUnit, mappings, resolveNameDomain);
        // Only the target maximum is compared; the minimum plays no part in deciding narrowing.
        if (!Narrows(targetRange.Value.Item2, reachable))
        {
            return null;
        }

        return new ParameterRangeRecord(
            names,
            "numeric",
            targetRange.Value.Item1,
            targetRange.Value.Item2,
            typeName,
            rendered,
            spanUnit,
            null);
    }

    /// <summary>True when a bounded reachable magnitude exceeds the target's exact maximum - the narrowing the record exists to describe.</summary>
    private static bool Narrows(string targetHigh, decimal? reachable)
    {
        // The reach must be strictly greater than the target maximum; equal does not narrow. An
        // unparsable target maximum emits no record.
        return reachable.HasValue && decimal.TryParse(targetHigh, NumberStyles.Number, CultureInfo.InvariantCulture, out var target) && target < reachable.Value;
    }

    /// <summary>The magnitude the narrowed operand can reach - a counted unit extreme or one parameter's catalog maximum; null when no reach is derivable.</summary>
    private static decimal? ReachableMagnitude(
        ValueNode narrowed,
        IReadOnlyList<string> names,
        string? unit,
        ILanguageMappings mappings,
        System.Func<string, (string Minimum, string Maximum)?> resolveNameDomain)
    {
        if (!string.IsNullOrEmpty(unit))
        {
            return DateSpanExtreme(unit!, mappings);
        }

        // A catalog maximum is used only when the narrowed operand is itself a single parameter.
        // Arithmetic over parameters yields null here.
        if (names.Count == 1 && string.Equals(narrowed.Kind, "parameter", System.StringComparison.Ordinal))
        {
            var domain = resolveNameDomain(names[0]);
            return domain.HasValue && decimal.TryParse(domain.Value.Maximum, NumberStyles.Number, CultureInfo.InvariantCulture, out var parameterHigh)
                ? parameterHigh
                : null;
        }

        return null;
    }

    /// <summary>The largest count of one calendar unit between the mapping table's representable date bounds; null for a unit with no known grammar.</summary>
    private static decimal? DateSpanExtreme(string unit, ILanguageMappings mappings)
    {
        // Without parsable datetime bounds, no span extreme can be derived and the site emits no
        // record.
        if (mappings.RepresentableDomain(SqlType.Datetime, null, null) is not (var minimum, var maximum)
            || !System.DateTime.TryParse(minimum, CultureInfo.InvariantCulture, DateTimeStyles.None, out var low)
            || !System.DateTime.TryParse(maximum, CultureInfo.InvariantCulture, DateTimeStyles.None, out var high))
        {
            return null;
        }

        var days = (decimal)(high - low).TotalDays;
        // Year-based units count whole calendar years only. For bounds 1753-01-01..9999-12-31 that
        // is 8246 years, 32984 quarters and 98952 months. Week counts stay fractional. Units such
        // as second have no entry and give null.
        return unit.Trim().ToUpperInvariant() switch
        {
            "YEAR" or "YYYY" or "YY" => high.Year - low.Year,
            "QQ" or "QUARTER" or "Q" => (high.Year - low.Year) * 4,
            "MM" or "MONTH" or "M" => (high.Year - low.Year) * 12,
            "WEEK" or "WK" or "WW" => days / 7m,
            "DY" or "DD" or "DAY" or "DAYOFYEAR" or "D" => days,
            "HOUR" or "HH" => days * 24m,
            "MI" or "MINUTE" or "N" => days * 24m * 60m,
            _ => null,
        };
    }

    /// <summary>A date constructor whose year part is a parameter's year shifted by a positive constant - the record carries the latest year the parameter may take so the shifted year stays inside the representable maximum; null for a constructor with any other shape.</summary>
    private static ParameterRangeRecord? InvertDateConstructor(ValueNode node, string rendered, ILanguageMappings mappings)
    {
        if (!string.Equals(node.Kind, "fn", System.StringComparison.Ordinal)
            || !Named(node, DateFromPartsFunctionName))
        {
            return null;
        }

        if (node.Args?.FirstOrDefault() is not { } yearPart
            || mappings.RepresentableDomain(SqlType.Datetime, null, null) is not (_, var maximum)
            || !System.DateTime.TryParse(maximum, CultureInfo.InvariantCulture, DateTimeStyles.None, out var high))
        {
            return null;
        }

        // Only a positive shift can push the year past the maximum, so zero or negative offsets
        // emit nothing.
        if (!TryReadShiftedYear(yearPart, out var parameter, out var offset)
            || offset <= 0)
        {
            return null;
        }

        // With a maximum year of 9999 and an offset of 5, the record caps the parameter at
        // 9994-12-31.
        var firstYear = high.Year - offset;
        // An offset at or above the maximum year would leave no valid year, so no record is
        // emitted.
        return firstYear < 1
            ? null
            : new ParameterRangeRecord(
                new[] { parameter },
                "date",
                null,
                $"{firstYear.ToString("0000", CultureInfo.InvariantCulture)}-12-31",
                SqlType.Datetime.ToString().ToUpperInvariant(),
                rendered,
                null,
                null);
    }

    /// <summary>True when one year-part operand is year(@name) plus an integer literal - yielding the parameter read and the constant offset.</summary>
    private static bool TryReadShiftedYear(ValueNode part, out string parameter, out int offset)
    {
        parameter = null!;
        offset = 0;
        if (!string.Equals(part.Kind, "operator", System.StringComparison.Ordinal)
            || !string.Equals(part.Fn?.Trim(), "+", System.StringComparison.Ordinal)
            || part.Args?.ToList() is not { Count: 2 } shift)
        {
            return false;
        }

        // The two operands may appear in either order, as year(@p)+5 or 5+year(@p).
        var yearOf = shift.FirstOrDefault(IsYearOfName);
        var constant = shift.FirstOrDefault(operand => string.Equals(operand?.Kind, "literal", System.StringComparison.Ordinal));
        if (yearOf == null
            || constant == null
            || !int.TryParse(constant.Literal, NumberStyles.Integer, CultureInfo.InvariantCulture, out offset))
        {
            return false;
        }

        // This is null when the year call carries no parameter; the following check turns that
        // into false.
        parameter = yearOf.Args?.FirstOrDefault()?.Parameter!;
        return !string.IsNullOrEmpty(parameter);
    }

    /// <summary>True when one operand reads a parameter inside year(@name) - the shifted operand of the constructor's year argument.</summary>
    private static bool IsYearOfName(ValueNode? operand)
    {
        return operand != null
               && string.Equals(operand.Kind, "fn", System.StringComparison.Ordinal)
               && Named(operand, YearPartName)
               && operand.Args?.FirstOrDefault()?.Parameter is { Length: > 0 };
    }

    /// <summary>The distinct test-parameter names one narrowed operand's tree reads, first-seen order, or an empty list when the tree reads none.</summary>
    public static IReadOnlyList<string> NamesRead(ValueNode? node)
    {
        return node == null ? System.Array.Empty<string>() : ReadNames(node);
    }

    /// <summary>The counted calendar unit of the first date-span call found in one operand's tree that carries a unit in its first argument; null when the operand's value is unit-free.</summary>
    public static string? CountedUnit(ValueNode? node)
    {
        var pending = new System.Collections.Generic.Stack<ValueNode>();
        if (node != null)
        {
            pending.Push(node);
        }

        while (pending.Count > 0)
        {
            // The search goes depth-first in stack order, so with several datediff calls the one
            // returned is the first popped, not the leftmost.
            var current = pending.Pop();
            var span = SpanUnit(current);
            if (!string.IsNullOrEmpty(span))
            {
                return span;
            }

            if (current.Args != null)
            {
                foreach (var argument in current.Args)
                {
                    if (argument != null)
                    {
                        pending.Push(argument);
                    }
                }
            }
        }

        return null;
    }

    /// <summary>The product of every read name's catalog maximum for an operand that carries no counted unit; the largest decimal when the product overflows, null when a name has no positive resolvable maximum.</summary>
    public static string? JointReach(ValueNode? node, IReadOnlyList<string> names, System.Func<string, (string Minimum, string Maximum)?> resolveNameDomain)
    {
        if (node == null || names.Count == 0)
        {
            return null;
        }

        // An operand with a counted unit is measured by its span, not by parameter maxima, so it
        // has no joint reach here.
        var unit = CountedUnit(node);
        if (!string.IsNullOrEmpty(unit))
        {
            return null;
        }

        decimal joint = decimal.One;
        foreach (var name in names)
        {
            var domain = resolveNameDomain(name);
            // A missing, unparsable or non-positive maximum makes the product meaningless, so the
            // whole reach is null.
            if (domain == null || !decimal.TryParse(domain.Value.Maximum, NumberStyles.Number, CultureInfo.InvariantCulture, out var magnitude) || magnitude <= decimal.Zero)
            {
                return null;
            }

            try
            {
                // Maxima of 100 and 255 give 25500. Decimal multiplication throws on overflow
                // instead of wrapping, and that case is clamped below.
                joint *= magnitude;
            }
            catch (System.OverflowException)
            {
                return decimal.MaxValue.ToString(CultureInfo.InvariantCulture);
            }
        }

        return joint.ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>True when one value node is a conversion call - the cast or CONVERT intrinsic.</summary>
    private static bool IsConversion(ValueNode node)
    {
        return string.Equals(node.Kind, "fn", System.StringComparison.Ordinal)
               && (Named(node, CastFunctionName) || Named(node, ConvertFunctionName));
    }

    /// <summary>True when one value node is the named function, compared without regard to case.</summary>
    private static bool Named(ValueNode node, string name)
    {
        return string.Equals(node.Fn, name, System.StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>True when one argument node carries a bare type name - a routing value rather than an expression to narrow.</summary>
    private static bool IsType(ValueNode node)
    {
        return string.Equals(node.Kind, "type", System.StringComparison.Ordinal);
    }

    /// <summary>The unit a datediff call carries in its first argument - null when the node is not a datediff call or the argument carries none.</summary>
    private static string? SpanUnit(ValueNode narrowed)
    {
        if (!string.Equals(narrowed.Kind, "fn", System.StringComparison.Ordinal) || !Named(narrowed, DateDiffFunctionName))
        {
            return null;
        }

        var unit = narrowed.Args?.FirstOrDefault();
        return unit?.Text ?? unit?.Literal ?? unit?.Parameter;
    }

    /// <summary>
    /// The distinct test-parameter names one expression tree reads, first-seen order.
    /// </summary>
    private static IReadOnlyList<string> ReadNames(ValueNode node)
    {
        var result = new System.Collections.Generic.List<string>();
        // Name matching ignores case, so @P and @p count once and the first spelling seen is the
        // one kept.
        var seen = new System.Collections.Generic.HashSet<string>(System.StringComparer.OrdinalIgnoreCase);
        Collect(node, result, seen);
        return result;
    }

    /// <summary>Depth-first, declaration-order collection of every test-parameter name one subtree reads, once per name.</summary>
    private static void Collect(ValueNode node, System.Collections.Generic.List<string> names, System.Collections.Generic.HashSet<string> seen)
    {
        // Args may hold null entries, and recursion passes them straight through.
        if (node == null)
        {
            return;
        }

        var parameter = node.Parameter;
        if (!string.IsNullOrEmpty(parameter) && seen.Add(parameter!))
        {
            names.Add(parameter!);
        }

        if (node.Args == null)
        {
            return;
        }

        foreach (var operand in node.Args)
        {
            Collect(operand, names, seen);
        }
    }
}
