using System.Collections.Generic;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation.ScalarFunctions;

/// <summary>
/// <c>COALESCE</c> and <c>ISNULL</c>: the first non-null argument, in the order written.
/// </summary>
///
/// <remarks>
/// <para>
/// An empty string does not count as NULL: it is returned like any other value, and a NULL the
/// suite intends is always written <c>&lt;null/&gt;</c>.
/// </para>
///
/// <para>
/// With every argument NULL the result is NULL.
/// </para>
/// </remarks>
internal sealed class CoalesceFunction : IScalarFunction
{
    public IReadOnlyList<string> Names { get; } = ["COALESCE", "ISNULL"];

    public bool TryApply(string fn, IReadOnlyList<ExprState> args, IScalarEvalContext ctx, out string? result)
    {
        result = null;
        // With no arguments the call fails rather than returning NULL.
        if (args.Count == 0)
        {
            return false;
        }

        foreach (var arg in args)
        {
            // An argument the host cannot evaluate, up to the first non-null one, fails the call.
            if (!ctx.TryValue(arg, out var value))
            {
                return false;
            }

            if (value is not null)
            {
                result = value;
                return true;
            }
        }

        // Reached only when every argument was NULL; success with a null result.
        return true;
    }
}
