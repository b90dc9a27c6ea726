using Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common;

/// <summary>
/// Reusable predicates and builders over the ANSI SQL AST.
/// </summary>
public static class ExpressionUtils
{
    /// <summary>
    /// Snowflake resolves the data types of untyped/unknown argument values (NULL,
    /// implicitly typed literals) against the <i>other</i> arguments' types. A CASE
    /// whose every arm is untyped null has nothing to resolve against, so the
    /// enclosing call fails at compile time. Recognizes
    /// such a "typeless" expression: a null literal, possibly wrapped in a cast.
    /// </summary>
    public static bool IsNullExpression(this SqlExpr expr) => expr switch
    {
        SqlLiteralExpr { Literal.Kind: LiteralKind.Null } => true,
        SqlCastSpecification { CastOperand.Operand: { HasValue1: true } operand } => operand.Value1.IsNullExpression(),
        SqlCastSpecification => false,
        SqlExplicitCast cast => cast.Expr.IsNullExpression(),
        _ => false,
    };

    /// <summary>
    /// Unlike IsNullExpression, this matches only a bare null literal, not one wrapped in a cast.
    /// </summary>
    public static bool IsUntypedNullLiteral(this SqlExpr expr) =>
        expr is SqlLiteralExpr { Literal.Kind: LiteralKind.Null };

    /// <summary>
    /// A freshly emitted untyped NULL literal, safe to embed as a replacement in any
    /// node (each AST node needs its own token infrastructure, so the literal is never
    /// shared with an original node).
    /// </summary>
    public static SqlLiteralExpr UntypedNullLiteral() =>
        SqlEmit.Instance.LiteralExpr(
            SqlEmit.Instance.Literal("NULL", LiteralKind.Null));

    /// <summary>
    /// Whether the cast operand is an untyped NULL, so the cast carries no type
    /// information for the surrounding expression.
    /// </summary>
    public static bool IsCastOfUntypedNull(this SqlCastSpecification cast)
    {
        // When the operand does not hold Value1, the cast is not treated as a cast of null, even
        // if its other form is null.
        var operand = cast.CastOperand.Operand;
        return operand.HasValue1 && operand.Value1.IsUntypedNullLiteral();
    }
}
