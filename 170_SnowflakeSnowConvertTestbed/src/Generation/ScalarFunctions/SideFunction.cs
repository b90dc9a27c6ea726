/*
 * Folds a two-argument LEFT or RIGHT call into the leading or trailing characters of its string
 * argument, declining a negative or non-integer count.
 */
using System;
using System.Collections.Generic;
using Snowflake.SnowConvert.Testbed.State;

#pragma warning disable IDE0060 // fn keeps the uniform applier signature.

namespace Snowflake.SnowConvert.Testbed.Generation.ScalarFunctions;

/// <summary><c>LEFT</c> and <c>RIGHT</c> of a string literal.</summary>
internal sealed class SideFunction : IScalarFunction
{
    public IReadOnlyList<string> Names { get; } = ["LEFT", "RIGHT"];

    public bool TryApply(string fn, IReadOnlyList<ExprState> args, IScalarEvalContext ctx, out string result)
    {
        result = null!;
        if (args.Count != 2 || !ctx.TryString(args[0], out var source) || !ctx.TryInt(args[1], out var count) || count < 0)
        {
            return false;
        }

        // Capping at the length keeps both slices in bounds: LEFT('abc', 5) gives 'abc', and a
        // zero count gives the empty text.
        var length = Math.Min(count, source.Length);
        result = fn == "LEFT" ? source[..length] : source[^length..];
        return true;
    }
}
