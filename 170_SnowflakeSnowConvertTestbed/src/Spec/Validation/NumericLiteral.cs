using System.Globalization;
using System.Numerics;

namespace Snowflake.SnowConvert.Testbed.Spec.Validation;

/// <summary>
/// Shared numeric-literal parsing for the validators that MUST agree on what counts as a
/// numeric value: NoGapChecker's numeric sequences and LeadLagChecker's ordering proof. Two
/// independent copies of this grammar would let one of them drift (a leading '+', an
/// invariant-culture decimal) while the other still accepted the same literal.
/// </summary>
internal static class NumericLiteral
{
    /// <summary>
    /// Float allows a leading sign, a decimal point and an exponent, but no thousands separators.
    /// Decimal parsing of values like "1e3" succeeds, while the BigInteger fallback accepts plain
    /// integers only.
    /// </summary>
    private const NumberStyles LiteralStyles = NumberStyles.Float;

    /// <summary>
    /// True when the literal parses numerically (culture-invariant, integer or decimal).
    /// decimal covers every ordinary declared constant; BigInteger keeps precision beyond
    /// its range (19+ digit IDs) numeric too.
    /// </summary>
    internal static bool IsNumeric(string value) =>
        decimal.TryParse(value, LiteralStyles, CultureInfo.InvariantCulture, out _)
        || BigInteger.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out _);

    /// <summary>
    /// Compares two numeric literals: decimal first, BigInteger fallback for >28-digit
    /// literals. Mixed or non-numeric values have no proven order.
    /// </summary>
    internal static bool TryCompare(string a, string b, out int comparison)
    {
        // Both values must parse as decimal for the decimal comparison to be used. For example,
        // "1.5" against "2" compares as -1.
        if (decimal.TryParse(a, LiteralStyles, CultureInfo.InvariantCulture, out var da)
            && decimal.TryParse(b, LiteralStyles, CultureInfo.InvariantCulture, out var db))
        {
            comparison = da.CompareTo(db);
            return true;
        }
        // This is reached when either value overflows decimal. Both must still be plain integers,
        // so a 30-digit integer compared with "1.5" has no proven order.
        if (BigInteger.TryParse(a, NumberStyles.Integer, CultureInfo.InvariantCulture, out var ia)
            && BigInteger.TryParse(b, NumberStyles.Integer, CultureInfo.InvariantCulture, out var ib))
        {
            comparison = ia.CompareTo(ib);
            return true;
        }
        // The comparison is set to 0 only to satisfy the out parameter. Callers must check the
        // returned flag and not read this 0 as equality.
        comparison = 0;
        return false;
    }
}
