using System;
using System.Collections.Generic;
using Snowflake.SnowConvert.Testbed.State;

#pragma warning disable IDE0060 // fn keeps the uniform applier signature.

namespace Snowflake.SnowConvert.Testbed.Generation.ScalarFunctions;

/// <summary>
/// <c>SUBSTRING(text, start, length)</c>, where <c>start</c> counts from one.
/// </summary>
/// <remarks>
/// A non-positive <c>start</c> is folded, not declined: the characters between one
/// and <c>start + length - 1</c> are returned, so the count is reduced by however far
/// the start falls before the text.
/// </remarks>
internal sealed class SubstringFunction : IScalarFunction
{
    public IReadOnlyList<string> Names { get; } = ["SUBSTRING"];

    public bool TryApply(string fn, IReadOnlyList<ExprState> args, IScalarEvalContext ctx, out string result)
    {
        result = null!;
        if (args.Count != 3
            || !ctx.TryString(args[0], out var source)
            || !ctx.TryInt(args[1], out var start)
            || !ctx.TryInt(args[2], out var count)
            || count < 0)
        {
            return false;
        }

        // The one-based start becomes a zero-based index.
        var first = start - 1;
        if (first < 0)
        {
            // A start of -1 gives first = -2, so a count of 4 shrinks to 2 and SUBSTRING('abcdef',
            // -1, 4) gives 'ab'.
            count += first;
            first = 0;
        }

        // A start past the end, or a count used up before the text begins, gives the empty text
        // instead of an out-of-range slice.
        result = first >= source.Length || count <= 0
            ? string.Empty
            : source.Substring(first, Math.Min(count, source.Length - first));
        return true;
    }
}
