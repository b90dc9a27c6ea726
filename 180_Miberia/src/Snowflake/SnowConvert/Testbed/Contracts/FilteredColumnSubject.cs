namespace Snowflake.SnowConvert.Testbed.Contracts;

/// <summary>
/// Unwraps case-insensitivity wrappings (<c>UPPER</c>/<c>LOWER</c>)
/// around a predicate subject to reach the column underneath (<c>LOWER(name)</c>
/// collapses to <c>name</c>), so rules recognise a case-folded column as the column
/// the operation applies to. Anything that isn't a column after unwrapping is
/// returned unchanged. Pairs with <see cref="NullCoalescingSubject"/> when a
/// <c>COALESCE</c> sits under the fold (<c>UPPER(COALESCE(name, ''))</c>).
/// </summary>
public static class FilteredColumnSubject
{
    /// <summary>
    /// Caps how many nested UPPER/LOWER layers are peeled; a subject folded more deeply than this
    /// keeps its remaining wrappers.
    /// </summary>
    private const int MaxDepth = 4;

    /// <summary>Returns the column under case-insensitivity wrappers, or the subject itself.</summary>
    public static IPredicateOperand Unwrap(IPredicateOperand expression)
    {
        var current = expression;
        for (var depth = 0; depth < MaxDepth; depth++)
        {
            // Null means the current operand is not a one-argument case-folding call, which ends
            // the peeling.
            var folded = CaseFoldedArgument(current);
            if (folded == null)
            {
                break;
            }
            current = folded;
        }
        // The coalesce unwrap runs only after the case folds are peeled, so UPPER(COALESCE(name,
        // '')) reaches name, while COALESCE(UPPER(name), '') stays unchanged.
        var coalesced = NullCoalescingSubject.Unwrap(current);
        // The original subject is returned unless the unwrapping changed it and reached a named
        // operand, so a case-folded expression that isn't a column is never half-unwrapped.
        return ReferenceEquals(coalesced, expression) || coalesced?.GetInnerOperand() is not INamedOperand
            ? expression
            : coalesced;
    }

    /// <summary>The single argument of a case-insensitivity call, or null when the operand is not one.</summary>
    private static IPredicateOperand CaseFoldedArgument(IPredicateOperand operand)
    {
        if (operand?.GetInnerOperand() is not IArgumentListOperand call || !call.IsCaseFolding)
        {
            return null;
        }

        // The arguments are counted rather than indexed because only an enumeration is available;
        // a fold with zero or several arguments is not treated as a wrapper.
        IPredicateOperand only = null;
        var count = 0;
        foreach (var argument in call.GetListArguments())
        {
            only = argument;
            count++;
        }
        return count == 1 ? only : null;
    }
}
