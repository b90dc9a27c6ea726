using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.Assessment.Testbed;

/// <summary>
/// Renders literal expressions AstGenerator already folded to a single constant; everything else
/// returns null and stays source text.
/// </summary>
[Export(typeof(ITestbedLiteralText))]
public sealed class TestbedLiteralText : ITestbedLiteralText
{
    /// <inheritdoc />
    public string? Of(SqlExpr value)
    {
        // Only a sign applied to a literal is rendered; the sign is kept as text, so -5 renders as
        // "-" followed by the operand's own text.
        if (value is SqlUnaryExpr unary && unary is SqlNegate or SqlPositive)
        {
            var operand = unary.Expr?.GetExpr();
            // A sign on a sign, such as - -5, stays source text rather than being folded.
            if (operand is null or SqlUnaryExpr || Of(operand) is not { } constant) return null;
            return unary is SqlNegate ? "-" + constant : constant;
        }
        // NULL is a literal too, but yields null so it is never rendered as text.
        if (value is not ISqlLiteral literal || IsNull(value)) return null;
        return literal.GetLiteral(LiteralFormat.Raw);
    }

    /// <summary>Whether <paramref name="value"/> is <c>NULL</c>.</summary>
    private static bool IsNull(SqlExpr value)
        => value is SqlLiteralExpr { Literal.Kind: LiteralKind.Null };
}
