// Replaces Zenletia.Common.AST.PrecedenceVerifier<TExpr, TOperator> of the maker's framework (not in the
// first commit): the check an emitter runs on each operand before it builds an operator node, wrapping
// (nesting) an operand that binds more loosely than the operator so the tree prints back as it reads.
// Written from its caller (109 JSPrecedenceVerifier / JSEmit: Check(ref operand, op, isLeft)).
namespace Zenletia.Common.AST;

/// <summary>
/// Puts an operand in parentheses (through <see cref="Nest"/>) when it binds more loosely than the
/// operator it is given to, or as tightly but on the side the operator does not group from.
/// </summary>
public abstract class PrecedenceVerifier<TExpr, TOperator>
    where TExpr : class
    where TOperator : class
{
    /// <summary>The binding strength of an expression (higher binds tighter).</summary>
    protected abstract void GetPrecedence(TExpr expr, out int precedence);

    /// <summary>
    /// The binding strength of the expression an operator builds, on the scale of
    /// <see cref="GetPrecedence(TExpr, out int)"/>, and whether it groups right to left;
    /// false when the operator puts no constraint on its operands.
    /// </summary>
    protected abstract bool GetPrecedence(TOperator op, out int precedence, out bool rightToLeft);

    /// <summary>The expression wrapped in parentheses.</summary>
    protected abstract TExpr Nest(TExpr expr);

    /// <summary>
    /// Checks one operand of <paramref name="op"/>: <paramref name="isLeft"/> tells whether it stands
    /// on the operator's left. The operand is replaced by its nested form when it would otherwise
    /// regroup: it binds more loosely than the operator, or equally on the side the operator does not
    /// group from (the right of a left-to-right operator, the left of a right-to-left one).
    /// </summary>
    public void Check(ref TExpr operand, TOperator op, bool isLeft)
    {
        if (operand == null || op == null || !GetPrecedence(op, out int opPrecedence, out bool rightToLeft))
            return;
        GetPrecedence(operand, out int precedence);
        if (precedence < opPrecedence || (precedence == opPrecedence && isLeft == rightToLeft))
            operand = Nest(operand);
    }
}
