/*
 * Solves an n-ary addition for one argument: the child's target is the target total minus the sum
 * of every other argument, each folded to a decimal constant through the context.
 */
namespace Snowflake.SnowConvert.Testbed.Generation.InvertibleOperations;

internal sealed class AddInverse : IInvertibleOperation
{
    public bool TryInvert(
        InversionRequest request,
        IInvertContext ctx,
        out string? childTarget)
    {
        var (_, args, argIndex, target) = request;
        childTarget = null;

        if (args.Count < 2 || !decimal.TryParse(target, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out var total))
        {
            return false;
        }

        var others = decimal.Zero;
        // Example: target "10" with arguments x, 3 and 4 and argIndex 0 sums 3 + 4 = 7, giving the
        // child target "3".
        for (var i = 0; i < args.Count; i++)
        {
            if (i == argIndex)
            {
                continue;
            }

            if (!ctx.TryFoldConstant(args[i], out var folded)
                || folded is null
                || !decimal.TryParse(folded, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out var value))
            {
                // A single argument that is unfoldable or not numeric makes the whole inversion
                // fail.
                return false;
            }

            others += value;
        }

        childTarget = (total - others).ToString(null, System.Globalization.CultureInfo.InvariantCulture);
        return true;
    }
}
