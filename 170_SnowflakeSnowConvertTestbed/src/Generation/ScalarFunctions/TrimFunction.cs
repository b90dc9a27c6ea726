using System;
using System.Collections.Generic;
using Snowflake.SnowConvert.Testbed.State;

#pragma warning disable IDE0060 // fn keeps the uniform applier signature.

namespace Snowflake.SnowConvert.Testbed.Generation.ScalarFunctions;

/// <summary>
/// <c>TRIM</c>, <c>LTRIM</c> and <c>RTRIM</c> of a string literal.
/// </summary>
/// <remarks>
/// Only the one-argument shape is folded, and it removes spaces.
/// </remarks>
internal sealed class TrimFunction : IScalarFunction
{
    public IReadOnlyList<string> Names { get; } = ["TRIM", "LTRIM", "RTRIM"];

    public bool TryApply(string fn, IReadOnlyList<ExprState> args, IScalarEvalContext ctx, out string result)
    {
        result = null!;
        // Only one-argument calls fold; a call that also names the characters to strip stays
        // opaque.
        if (args.Count != 1 || !ctx.TryString(args[0], out var source))
        {
            return false;
        }

        // The one-argument trims strip only spaces, and any name other
        // than LTRIM or RTRIM trims both ends.
        result = fn switch
        {
            "LTRIM" => source.TrimStart(' '),
            "RTRIM" => source.TrimEnd(' '),
            _ => source.Trim(' '),
        };
        return true;
    }
}
