/*
 * Joins CONCAT arguments into one string, evaluating each through the host context in order; an
 * argument that cannot be evaluated fails the whole call.
 */
using System.Collections.Generic;
using System.Text;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation.ScalarFunctions;

/// <summary>
/// <c>CONCAT(a, b, …)</c>: the arguments joined in the order written, a NULL contributing nothing.
/// </summary>
internal sealed class ConcatFunction : IScalarFunction
{
    public IReadOnlyList<string> Names { get; } = ["CONCAT"];

    public bool TryApply(string fn, IReadOnlyList<ExprState> args, IScalarEvalContext ctx, out string? result)
    {
        result = null;
        if (args.Count == 0)
        {
            return false;
        }

        var sb = new StringBuilder();
        foreach (var arg in args)
        {
            if (!ctx.TryValue(arg, out var value))
            {
                return false;
            }

            // A NULL becomes an empty string instead of making the result NULL, so CONCAT('a',
            // NULL, 'b') yields 'ab'.
            sb.Append(value ?? string.Empty);
        }

        result = sb.ToString();
        return true;
    }
}
