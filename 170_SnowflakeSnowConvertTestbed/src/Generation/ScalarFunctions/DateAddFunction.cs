using System.Collections.Generic;
using System.Globalization;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation.ScalarFunctions;

/// <summary>
/// <c>DATEADD(part, value, date_or_time_expr)</c>, computed under Snowflake's semantics.
/// </summary>
///
/// <remarks>
/// <para>
/// Month, quarter, and year shifts clamp the day-of-month to the month's end, so
/// <c>DATEADD(month, 1, '2024-01-31')</c> is <c>2024-02-29</c> rather than stepping into March, and
/// <c>'2023-01-31'</c> lands on <c>2023-02-28</c>. The arithmetic lives in
/// <see cref="DatePartArithmetic"/> so every function that shifts a component shares the one model
/// of the calendar.
/// </para>
///
/// <para>
/// Only dates are computed here; the result is the shifted date.
/// </para>
/// </remarks>
///
/// <seealso href="https://docs.snowflake.com/en/sql-reference/functions/dateadd" />
internal sealed class DateAddFunction : IScalarFunction
{
    private readonly DatePartArithmetic _arithmetic = new();

    public IReadOnlyList<string> Names { get; } = ["DATEADD"];

    public bool TryApply(string fn, IReadOnlyList<ExprState> args, IScalarEvalContext ctx, out string? result)
    {
        result = null;
        // The checks run in order: the part must be a string, the amount an integer and the third
        // argument a date, and the shift itself must succeed; any failure leaves result null.
        if (args.Count != 3 || !ctx.TryString(args[0], out var part) || !ctx.TryInt(args[1], out var amount) || !ctx.TryDate(args[2], out var date)
            || !_arithmetic.TryShift(part!, amount, date, out var shifted))
        {
            return false;
        }

        // The output is always a bare date, even for a timestamp input.
        result = shifted.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        return true;
    }
}
