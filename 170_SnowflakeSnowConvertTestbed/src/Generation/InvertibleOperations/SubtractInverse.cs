/*
 * Solves subtraction for one argument. A single argument is treated as negation, and a
 * two-argument call folds the other operand to a decimal and rearranges a - b = target.
 */
using System.Globalization;
namespace Snowflake.SnowConvert.Testbed.Generation.InvertibleOperations;

internal sealed class SubtractInverse : IInvertibleOperation
{
    public bool TryInvert(
        InversionRequest request,
        IInvertContext ctx,
        out string? childTarget)
    {
        var (_, args, argIndex, target) = request;
        childTarget = null;

        if (!decimal.TryParse(target, NumberStyles.Number, CultureInfo.InvariantCulture, out var result))
        {
            return false;
        }

        if (args.Count == 1)
        {
            childTarget = (-result).ToString(CultureInfo.InvariantCulture);
            return true;
        }

        if (args.Count != 2)
        {
            return false;
        }

        if (!ctx.TryFoldConstant(args[1 - argIndex], out var foldedOther)
            || foldedOther is null
            || !decimal.TryParse(foldedOther, NumberStyles.Number, CultureInfo.InvariantCulture, out var other))
        {
            return false;
        }

        // For target 5 and other operand 8, solving the left operand gives 5 + 8 = 13, and solving
        // the right gives 8 - 5 = 3.
        var child = argIndex == 0 ? result + other : other - result;
        childTarget = child.ToString(CultureInfo.InvariantCulture);
        return true;
    }
}
