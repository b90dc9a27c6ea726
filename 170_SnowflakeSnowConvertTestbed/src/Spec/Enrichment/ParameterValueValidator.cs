using System.Globalization;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Spec.Enrichment;

/// <summary>
/// Decides whether a concrete parameter value satisfies the parameter's declared
/// type, so a bound value is held to the same standard as spec values.
///
/// The check is a small mapping from the parameter's type category to a
/// parsing rule.
///
/// VARIANT and Unknown accept anything on purpose — a VARIANT can legitimately
/// carry any JSON shape, so rejecting scalars there would produce false
/// negatives rather than catching a wrong value.
/// </summary>
internal static class ParameterValueValidator
{
    /// <summary>
    /// Returns true when <paramref name="value"/> is acceptable for
    /// <paramref name="parameter"/>. When it is not, <paramref name="error"/>
    /// explains why in a form the caller can surface directly.
    /// </summary>
    internal static bool TryValidate(
        ProcedureParameterState parameter,
        string value,
        out string? error)
    {
        error = null;
        var name = parameter.Name.Trim();
        // A null category falls to the default arm and accepts any value.
        var category = parameter.TypeCategory?.Trim().ToLowerInvariant();
        switch (category)
        {
            case "integer":
                // Integers parse as 64-bit in the invariant culture, so "1,000" fails and a value
                // past long range fails here before facet checks.
                if (!long.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out _))
                {
                    return NotA("an integer", name, parameter, value, out error);
                }

                return FitsFacets(parameter, value, isInteger: true, out error);

            case "number":
                // NumberStyles.Float allows a leading sign, a decimal point and an exponent but
                // not thousands separators, so "1e3" passes and "1,000" does not.
                if (!decimal.TryParse(
                        value,
                        NumberStyles.Float,
                        CultureInfo.InvariantCulture,
                        out _))
                {
                    return NotA("a number", name, parameter, value, out error);
                }

                return FitsFacets(parameter, value, isInteger: false, out error);

            case "date":
                // Parsing only; time zone flags make an offset-less value read as UTC, and the
                // parsed value is discarded.
                if (!DateTime.TryParse(
                        value,
                        CultureInfo.InvariantCulture,
                        DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal,
                        out _))
                {
                    return NotA("a date", name, parameter, value, out error);
                }

                return true;

            case "boolean":
                if (!BooleanLiteral.IsBoolean(value))
                {
                    return NotA("a boolean", name, parameter, value, out error);
                }

                return true;

            case "string":
                // Only the declared width is enforceable: an unbounded string
                // has no limit to exceed, so NVARCHAR(MAX) accepts anything.
                var width = parameter.Precision;
                // A null, zero or negative precision means no limit. Length counts UTF-16 code
                // units, so a surrogate pair counts as two.
                if (width is > 0 && value.Length > width.Value)
                {
                    error =
                        $"value '{value}' is {value.Length} characters but '{name}' is declared {parameter.Type} " +
                        $"(max {width.Value}).";
                    return false;
                }

                return true;

            default:
                // variant / unknown: a bare value, a JSON fragment or an object,
                // depending on the consumer. Nothing to check.
                return true;
        }
    }

    /// <summary>
    /// Applies the declared column facets to a bound value by presenting the
    /// parameter as a numeric column to <see cref="ColumnFacetValidator"/>, the
    /// same check <see cref="PredicateFillValueValidator"/> runs over columns.
    /// </summary>
    private static bool FitsFacets(
        ProcedureParameterState parameter,
        string value,
        bool isInteger,
        out string? error)
    {
        // A throwaway column carries the parameter's facets so numeric range and precision rules
        // match those applied to real columns.
        var column = new ColumnState
        {
            Name = parameter.Name.Trim(),
            Type = parameter.Type,
            IsNumber = true,
            IsInteger = isInteger,
            Precision = parameter.Precision,
            Scale = parameter.Scale,
            IntegerLow = parameter.IntegerLow,
            IntegerHigh = parameter.IntegerHigh,
        };
        return new ColumnFacetValidator().FitsDeclaredFacets(column, value, out error);
    }

    private static bool NotA(
        string kind,
        string name,
        ProcedureParameterState parameter,
        string value,
        out string? error)
    {
        error = $"value '{value}' is not {kind}, but '{name}' is declared {parameter.Type}.";
        return false;
    }
}
