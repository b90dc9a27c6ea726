namespace Snowflake.SnowConvert.Testbed.Contracts;

/// <summary>
/// Whether an operand reduces, by inner-operand unwrapping alone, to a
/// literal — bare (<c>'id'</c>) or under a sign (<c>-5</c>) — and no
/// further.
/// </summary>
public static class LiteralReduction
{
    /// <summary>True when <paramref name="operand"/> reduces, by operand unwrapping alone, to a literal.</summary>
    public static bool ReducesToLiteral(IPredicateOperand operand)
    {
        // Only one sign layer is accepted. A literal under a double sign, or under any other
        // wrapper, does not count.
        var inner = operand?.GetInnerOperand();
        if (inner is ILiteralOperand)
        {
            return true;
        }
        return inner is ISignedLiteralOperand signed
            && signed.GetSignedOperand()?.GetInnerOperand() is ILiteralOperand;
    }
}
