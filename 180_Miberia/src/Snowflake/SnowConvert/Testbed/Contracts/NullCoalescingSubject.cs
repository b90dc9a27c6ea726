namespace Snowflake.SnowConvert.Testbed.Contracts;

/// <summary>
/// Unwraps null-coalescing wrappers around a predicate subject to reach
/// the column underneath, so rules recognise a default-wrapped column as the
/// column the filter applies to. Anything that isn't a column after unwrapping
/// is returned unchanged.
/// </summary>
public static class NullCoalescingSubject
{
    private const int MaxDepth = 4;

    /// <summary>
    /// Returns the column under null-coalescing calls whose remaining
    /// arguments are all literals, or the subject unchanged when no unwrap
    /// applies.
    /// </summary>
    public static IPredicateOperand Unwrap(IPredicateOperand expression)
    {
        // A small bounded loop, not recursion: past MaxDepth the residual subject
        // stands for itself.
        var current = expression;
        // Both MaxDepth and a null subject bound the walk; a null reached mid-unwrap returns the
        // original subject.
        for (var depth = 0; depth < MaxDepth; depth++)
        {
            if (current == null)
            {
                return expression;
            }
            if (current.GetInnerOperand() is not IArgumentListOperand call
                || !call.IsNullCoalescing)
            {
                break;
            }
            var coalesced = SubjectOfLiteralDefaults(call);
            if (coalesced == null)
            {
                break;
            }
            current = coalesced;
        }
        // As with FilteredColumnSubject, the unwrap is kept only when it reached a named operand;
        // otherwise the whole original subject stands.
        return ReferenceEquals(current, expression) || current.GetInnerOperand() is not INamedOperand
            ? expression
            : current;
    }

    /// <summary>The first argument of an all-but-one-literal coalesce, else null.</summary>
    private static IPredicateOperand SubjectOfLiteralDefaults(IArgumentListOperand call)
    {
        IPredicateOperand subject = null;
        var index = 0;
        // The first argument is the candidate subject, and every later argument must reduce to a
        // literal default. For example, COALESCE(name, '') gives name, while COALESCE(name, other)
        // gives null.
        foreach (var argument in call.GetListArguments())
        {
            if (index == 0)
            {
                subject = argument;
            }
            else if (!IsLiteral(argument))
            {
                return null;
            }
            index++;
        }
        // A coalesce with only one argument has no default, so it is not treated as a wrapper.
        return index >= 2 ? subject : null;
    }

    /// <summary>Whether an argument reduces to a literal.</summary>
    private static bool IsLiteral(IPredicateOperand argument) =>
        LiteralReduction.ReducesToLiteral(argument);
}
