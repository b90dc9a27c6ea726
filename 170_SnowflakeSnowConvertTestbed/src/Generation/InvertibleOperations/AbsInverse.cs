/*
 * Solves ABS(x) = target for a single-argument call with a non-negative numeric target, taking the
 * non-negative solution, the magnitude itself.
 */
using System.Globalization;
namespace Snowflake.SnowConvert.Testbed.Generation.InvertibleOperations;

internal sealed class AbsInverse : IInvertibleOperation
{
    public bool TryInvert(
        InversionRequest request,
        IInvertContext ctx,
        out string? childTarget)
    {
        var (_, args, _, target) = request;
        childTarget = null;
        if (args.Count != 1 || !decimal.TryParse(target, NumberStyles.Number, CultureInfo.InvariantCulture, out var magnitude) || magnitude < decimal.Zero)
        {
            return false;
        }

        // Reformatting normalizes the text, so a target of "1,000" comes back as "1000".
        childTarget = magnitude.ToString(CultureInfo.InvariantCulture);
        return true;
    }
}
