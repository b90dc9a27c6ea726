using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation.ScalarFunctions;

/// <summary>
/// <c>CAST(expr AS type)</c> and the comma form <c>CONVERT(expr, type)</c>: the value, coerced to
/// the type the query names.
/// </summary>
///
/// <remarks>
/// The comma form carries the type bare, so the host assembler writes it as a <c>type</c> node.
/// </remarks>
///
/// <seealso href="https://docs.snowflake.com/en/sql-reference/functions/cast" />
/// <seealso href="https://docs.snowflake.com/en/sql-reference/functions/convert" />
internal sealed class CastFunction : IScalarFunction
{
    public IReadOnlyList<string> Names { get; } = ["CAST", "CONVERT"];

    public bool TryApply(string fn, IReadOnlyList<ExprState> args, IScalarEvalContext ctx, out string? result)
    {
        result = null;

        // The first type node is the target type; every other argument is a candidate value, and
        // only the first of those is used.
        ExprState? typeName = null;
        ExprState? value = null;
        foreach (var arg in args)
        {
            if (arg.Op == "type" && typeName is null)
            {
                typeName = arg;
            }
            else
            {
                value ??= arg;
            }
        }

        // Evaluation failure fails the call, while a successfully evaluated NULL is a success with
        // a null result.
        if (value is null || !ctx.TryValue(value, out var raw))
        {
            return false;
        }

        // NULL casts to NULL, whatever the target type.
        if (raw is null)
        {
            return true;
        }

        // A coercion that cannot parse the value fails the call rather than passing the raw text
        // through.
        result = Coerce(raw, typeName?.TypeName);
        return result is not null;
    }

    private static string? Coerce(string value, string? typeName)
    {
        // Matching is by substring, so DATETIME and TIMESTAMP take the date path and BIGINT or
        // SMALLINT the integer path, and the order of checks decides overlaps; any time part is
        // dropped from the output.
        var type = (typeName ?? string.Empty).Trim().ToUpperInvariant();
        if (type.Contains("DATE") || type.Contains("TIME"))
        {
            // A time alone names no date, so it fails the cast rather than taking today's date.
            return DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.NoCurrentDateDefault, out var date)
                   && (date.Date != default || DateOnly.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out _))
                ? date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)
                : null;
        }

        if (type.Contains("INT"))
        {
            return long.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var integer)
                ? integer.ToString(CultureInfo.InvariantCulture)
                : null;
        }

        // Every numeric type, FLOAT included, parses as decimal, so a value beyond decimal's range
        // or in exponent notation fails the cast.
        if (type.Contains("DECIMAL") || type.Contains("NUMERIC") || type.Contains("FLOAT") || type.Contains("REAL") || type.Contains("NUMBER"))
        {
            return decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out var number)
                ? number.ToString(CultureInfo.InvariantCulture)
                : null;
        }

        // Text, and every other type: the value keeps the spelling it was generated in.
        return value;
    }
}
