/*
 * Solves an n-ary product for one argument by dividing the target by the product of the other
 * arguments, each folded to a decimal constant. It fails when that product is zero or when the
 * division is inexact.
 */
using System.Globalization;
using System.Linq;
namespace Snowflake.SnowConvert.Testbed.Generation.InvertibleOperations;

internal sealed class MultiplyInverse : IInvertibleOperation
{
    public bool TryInvert(
        InversionRequest request,
        IInvertContext ctx,
        out string? childTarget)
    {
        var (_, args, argIndex, target) = request;
        childTarget = null;

        if (args.Count < 2 || !decimal.TryParse(target, NumberStyles.Number, CultureInfo.InvariantCulture, out var product))
        {
            return false;
        }

        var others = decimal.One;
        for (var i = 0; i < args.Count; i++)
        {
            if (i == argIndex)
            {
                continue;
            }

            if (!ctx.TryFoldConstant(args[i], out var folded)
                || folded is null
                || !decimal.TryParse(folded, NumberStyles.Number, CultureInfo.InvariantCulture, out var value))
            {
                return false;
            }

            others *= value;
        }

        if (others == decimal.Zero)
        {
            return false;
        }

        // Example: target 12 with others 3 and 2 gives 12 / 6 = 2. Target 10 with other 3 gives
        // 3.333..., whose product with 3 is not 10, so the inversion fails.
        var quotient = product / others;
        if (quotient * others != product)
        {
            return false;
        }

        childTarget = quotient.ToString(CultureInfo.InvariantCulture);
        return true;
    }
}
