/*
 * Solves DATEADD(part, number, date) for its date argument. It folds the part and number to
 * constants, parses the target as a date, shifts it back by the number of parts, and emits the
 * result as yyyy-MM-dd text. Other argument positions and other arities are not inverted. The
 * shifted-back date is kept only when shifting it forward again lands exactly on the target, so a
 * shift that does not invert cleanly fails instead of yielding a wrong date.
 */
using System.Globalization;
using Snowflake.SnowConvert.Testbed.Generation.ScalarFunctions;
using Snowflake.SnowConvert.Testbed.State;
namespace Snowflake.SnowConvert.Testbed.Generation.InvertibleOperations;

internal sealed class DateAddInverse : IInvertibleOperation
{
    private const int ArgumentCount = 3;
    private const int PartArgument = 0;
    private const int NumberArgument = 1;
    private const int DateArgument = 2;

    private readonly DatePartArithmetic _arithmetic = new();

    public bool TryInvert(
        InversionRequest request,
        IInvertContext ctx,
        out string? childTarget)
    {
        var (_, args, argIndex, target) = request;
        childTarget = null;

        if (args.Count != ArgumentCount || argIndex != DateArgument)
        {
            return false;
        }

        if (!TryFoldShift(args, ctx, out var part, out var number))
        {
            return false;
        }

        if (!DateOnly.TryParse(target, CultureInfo.InvariantCulture, DateTimeStyles.None, out var shifted))
        {
            return false;
        }

        if (!TryShiftBack(part, number, shifted, out var original))
        {
            return false;
        }

        childTarget = original.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        return true;
    }

    /// <summary>
    /// The number must be a plain integer in the invariant culture, so "2.5" fails. The part text
    /// is passed on exactly as folded.
    /// </summary>
    private static bool TryFoldShift(
        IReadOnlyList<ExprState> args,
        IInvertContext ctx,
        out string part,
        out int number)
    {
        part = string.Empty;
        number = 0;

        if (!ctx.TryFoldConstant(args[PartArgument], out var partText) || partText is null)
        {
            return false;
        }

        if (!ctx.TryFoldConstant(args[NumberArgument], out var numberText) || numberText is null)
        {
            return false;
        }

        if (!int.TryParse(numberText, NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
        {
            return false;
        }

        part = partText;
        return true;
    }

    private bool TryShiftBack(string part, int number, DateOnly shifted, out DateOnly original)
    {
        if (!_arithmetic.TryShift(part, -number, shifted, out original))
        {
            return false;
        }

        // Example: with number 3, the target is shifted by -3 and then by +3. If that does not
        // return the target, the request fails.
        return _arithmetic.TryShift(part, number, original, out var reapplied) && reapplied == shifted;
    }
}
