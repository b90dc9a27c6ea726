using System.Globalization;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation.ScalarFunctions;

/// <summary>
/// Emulates <c>EOMONTH(date, offset)</c> — the date shifted by the number of
/// whole months (optional, default 0), carried to the last day of the
/// resulting month.
/// </summary>
internal sealed class EomonthFunction : IScalarFunction
{
    public IReadOnlyList<string> Names { get; } = new[] { "EOMONTH" };

    /// <summary>
    /// The last day of the shifted month, as an ISO date.
    /// </summary>
    public bool TryApply(string fn, IReadOnlyList<ExprState> args, IScalarEvalContext ctx, out string result)
    {
        // On a false return the result stays null.
        result = null;

        // Two things make the call inapplicable rather than SQL NULL: one or two arguments are
        // required, and the first must read as a date.
        if (args.Count is < 1 or > 2 || !ctx.TryDate(args[0], out var start))
        {
            return false;
        }

        // With no second argument the offset is 0, which gives the end of the start's own month.
        var offset = 0;
        if (args.Count is 2 && !ctx.TryInt(args[1], out offset))
        {
            return false;
        }

        // DateOnly.AddMonths clamps to the shifted month's last day.
        var shifted = start.AddMonths(offset);
        // For example, 2024-01-31 plus 1 month becomes 2024-02-29, which is also the last day, 29.
        var last = new DateOnly(shifted.Year, shifted.Month, DateTime.DaysInMonth(shifted.Year, shifted.Month));

        result = last.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        return true;
    }
}
