using System.ComponentModel.Composition;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.PgToSnow;

namespace Miberia.Snow.RSToSnow.DataTypes;

/// <summary>
/// Handles a VARCHAR(n) cast whose parenthesized operand is a quoted-VARCHAR
/// literal cast ('...'::"VARCHAR") holding more bytes than the declared
/// width. The converted operand is replaced by a width cut built by
/// RSVarcharWidthCutBuilder, so the truncation stays observable.
/// </summary>
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSNestedQuotedVarcharCastReplacer : SingleReplaceAstDelegate<SqlExplicitCast, SqlExpr, Miberia.Snow.PgToSnow.PgToSnowContext>
{
    /// <summary>
    /// The original node is preferred because by this point the operand may already be rewritten,
    /// and the quoted literal cast is only recognizable before that.
    /// </summary>
    protected override bool IsApplicable(SqlExplicitCast node, Miberia.Snow.PgToSnow.PgToSnowContext context)
        => TryGetOverWidthPremise(context.OriginalNode as SqlExplicitCast ?? node, out _, out _);

    protected override SqlExpr NewNode(SqlExplicitCast node, Miberia.Snow.PgToSnow.PgToSnowContext ctx)
    {
        var original = ctx.OriginalNode as SqlExplicitCast ?? node;
        if (!TryGetOverWidthPremise(original, out var width, out var literalText)
            || !TryGetConvertedOperand(node.Expr, out var operand))
            return node;

        // The literal and width decide which cut form is built, and the cut is applied to the
        // converted operand, not the raw literal.
        var cut = RSVarcharWidthCutBuilder.CreateCut(RSVarcharWidthCutBuilder.ClassifyLiteral(literalText, width), operand, width);
        // Only the operand changes; the outer VARCHAR(n) cast stays.
        return node.Copy(cut, null, ctx);
    }

    private static bool TryGetOverWidthPremise(SqlExplicitCast node, out int width, out string literalText)
    {
        width = 0;
        literalText = string.Empty;
        // A width that does not parse as an int means no match, as does VARCHAR without a size.
        if (node.DataType is not SqlSimpleDataType { TypeAlias: { Kind: (Keyword)SqlTypeAlias.Varchar }, DataTypeSize: { HasValue: true } size }
            || !int.TryParse(size.Value.TypePrecision.GetPrecisionValue(), out width)
            || node.Expr is not SqlParenthesizedExpr { Expr.Count: 1 } inner
            || inner.Expr.First is not SqlExplicitLiteralCast premise
            || premise.Expr is not SqlLiteralExpr literal
            || !RSQuotedVarcharType.IsVarchar(premise.Ident.Text))
            return false;
        literalText = literal.Literal.Text.RemoveQuotes();
        // The width is compared in UTF-8 bytes, not characters: 'é' is 1 character but 2 bytes, so
        // it exceeds VARCHAR(1).
        return Encoding.UTF8.GetByteCount(literalText) > width;
    }

    /// <summary>
    /// Accepts only a parenthesized operand whose sole member is an explicit
    /// cast, and yields that cast's operand.
    /// </summary>
    private static bool TryGetConvertedOperand(SqlExpr expression, out SqlExpr operand)
    {
        operand = expression;
        // If the shape does not match, the out value is the input expression, but the caller then
        // keeps the node unchanged.
        if (expression is not SqlParenthesizedExpr { Expr.Count: 1 } chain
            || chain.Expr.First is not SqlExplicitCast cast)
            return false;
        operand = cast.Expr;
        return true;
    }
}
