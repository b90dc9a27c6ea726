using System;
using System.Globalization;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Spec.Validation;

/// <summary>A generated value's type family — reasoned about, not guessed (Bible §4 honesty). Unknown
/// never contradicts so the check stays reasoned and empty-default.</summary>
internal static class TypeCategory
{
    internal const string Integer = "integer";
    internal const string Number = "number";
    internal const string String = "string";
    internal const string Date = "date";
    internal const string Boolean = "boolean";
    internal const string Binary = "binary";
    internal const string Unknown = "unknown";

    /// <summary>The family of a column's declared type. Integers are numbers; nothing identifiable is
    /// unknown.</summary>
    internal static string Of(ColumnState c)
    {
        if (c.IsNumber || c.IsInteger)
        {
            // Integer and number share one family, so an integer key linked to a decimal key never
            // conflicts.
            return Number;
        }

        if (c.IsString)
        {
            return String;
        }

        if (c.IsDate)
        {
            return Date;
        }

        if (c.IsBoolean)
        {
            return Boolean;
        }

        // Covers binary and any type the column flags don't identify; Unknown never contradicts,
        // so unrecognised types raise no conflict.
        return Unknown;
    }

    /// <summary>Whether two columns' types are co-assignable — same family, or either side unknown.</summary>
    internal static bool Compatible(ColumnState a, ColumnState b)
    {
        var x = Of(a);
        var y = Of(b);
        // Either side unknown passes, so only two identified, differing families conflict; a
        // string key against a date key is reported.
        return x == Unknown || y == Unknown || x == y;
    }

    /// <summary>Whether a literal value is plausibly of the column's declared family — for inferred
    /// column rules (enum / must_include), which attach to one column rather than a pair. An unknown
    /// family or an identifier-shaped literal passes: inference proved it from real data.</summary>
    internal static bool ValueFits(ColumnState column, string value) => Of(column) switch
    {
        Number => NumericLiteral.IsNumeric(value),
        Date => DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out _),
        Boolean => BooleanLiteral.IsBoolean(value),
        _ => true
    };
}
