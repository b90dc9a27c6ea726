/*
 * Evaluates YEAR over one argument that the context can read as a date, producing its year as
 * invariant integer text. Other arities or unreadable arguments report failure.
 */
using System.Globalization;
using Snowflake.SnowConvert.Testbed.State;
namespace Snowflake.SnowConvert.Testbed.Generation.ScalarFunctions;

internal sealed class YearFunction : IScalarFunction
{
    public IReadOnlyList<string> Names { get; } = ["YEAR"];

    public bool TryApply(
        string fn,
        IReadOnlyList<ExprState> args,
        IScalarEvalContext ctx,
        out string? result)
    {
        result = null;

        if (args.Count != 1 || !ctx.TryDate(args[0], out var date))
        {
            return false;
        }

        result = date.Year.ToString(CultureInfo.InvariantCulture);
        return true;
    }
}
