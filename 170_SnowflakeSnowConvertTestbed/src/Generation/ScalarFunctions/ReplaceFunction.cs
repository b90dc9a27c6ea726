/*
 * Folds a three-argument REPLACE call into its result text when every argument reads as a string.
 * Each occurrence of the needle is substituted, with ordinal, case-sensitive matching.
 */
using System;
using System.Collections.Generic;
using Snowflake.SnowConvert.Testbed.State;

#pragma warning disable IDE0060

namespace Snowflake.SnowConvert.Testbed.Generation.ScalarFunctions;

/// <summary>Snowflake <c>REPLACE</c>: substring substitution, case-sensitive.</summary>
/// <remarks>
/// A call with an empty needle is declined and stays opaque.
/// </remarks>
internal sealed class ReplaceFunction : IScalarFunction
{
    public IReadOnlyList<string> Names { get; } = ["REPLACE"];

    public bool TryApply(string fn, IReadOnlyList<ExprState> args, IScalarEvalContext ctx, out string result)
    {
        result = null!;
        // An empty needle is declined here rather than passed on, because String.Replace throws
        // for an empty search string.
        if (args.Count != 3
            || !ctx.TryString(args[0], out var source)
            || !ctx.TryString(args[1], out var needle)
            || !ctx.TryString(args[2], out var replacement)
            || needle.Length == 0)
        {
            return false;
        }

        result = source.Replace(needle, replacement, StringComparison.Ordinal);
        return true;
    }
}
