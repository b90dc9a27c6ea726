using System;
using System.Collections.Generic;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation.ScalarFunctions;

/// <summary>
/// <c>CONCAT_WS(delim, a, b, …)</c>: the quirk is NULLs are skipped, not propagated.
/// </summary>
internal sealed class ConcatWsFunction : IScalarFunction
{
    public IReadOnlyList<string> Names { get; } = ["CONCAT_WS"];

    public bool TryApply(string fn, IReadOnlyList<ExprState> args, IScalarEvalContext ctx, out string? result)
    {
        result = null;
        // The separator must evaluate as a string; with no values after it the call is not
        // accepted.
        if (args.Count < 2 || !ctx.TryString(args[0], out var sep))
        {
            return false;
        }

        var parts = new List<string>();
        for (var i = 1; i < args.Count; i++)
        {
            if (!ctx.TryValue(args[i], out var value))
            {
                return false;
            }

            // NULLs are skipped (the CONCAT_WS quirk), not propagated.
            if (value is not null)
            {
                parts.Add(value);
            }
        }

        // With every value NULL the result is an empty string, not NULL.
        result = string.Join(sep!, parts);
        return true;
    }
}
