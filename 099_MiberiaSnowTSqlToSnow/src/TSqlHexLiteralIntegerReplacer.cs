using System.ComponentModel.Composition;
using System.Globalization;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Replaces a T-SQL hexadecimal integer literal with its decimal value at the width
/// recorded for it, keeping the original literal text as a comment after it.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlHexLiteralIntegerReplacer : TSqlSingleReplaceAstDelegate<SqlLiteralExpr, SqlExpr, TSqlToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Low;

    protected override bool IsApplicable(SqlLiteralExpr node, TSqlToSnowContext context)
        => TSqlHexIntegerLiteral.IsHexLiteral(node) && GetWidth(node, context) != 0;

    protected override SqlExpr NewNode(SqlLiteralExpr node, TSqlToSnowContext ctx)
    {
        // The width is needed because the same hex digits give different signed values at
        // different widths, so a value with its top bit set at that width comes out negative.
        var value = TSqlHexIntegerLiteral.Fold(node, GetWidth(node, ctx));
        if (value >= 0)
        {
            return IntegerLiteral(value.ToString(CultureInfo.InvariantCulture))
                .AddCommentInPosition(CommentPos.AddAfter, node.Literal.Text, ctx);
        }

        // A negative value is written as the negation of its magnitude. The
        // magnitude of long.MinValue does not fit a long, hence the unsigned result.
        var magnitude = (ulong)(-(value + 1L) + 1L);
        return Sql.Negate(IntegerLiteral(magnitude.ToString(CultureInfo.InvariantCulture)))
            .AddCommentInPosition(CommentPos.AddAfter, node.Literal.Text, ctx);
    }

    private static SqlLiteralExpr IntegerLiteral(string digits) => Sql.LiteralExpr(Sql.Literal(digits, LiteralKind.Number));

    /// <summary>
    /// The width recorded on the original node takes precedence over the one
    /// recorded on the node being replaced.
    /// </summary>
    private static int GetWidth(SqlLiteralExpr node, TSqlToSnowContext context)
    {
        if (context.OriginalNode is SqlLiteralExpr original)
        {
            // A recorded width of zero counts as absent and falls through to the node being
            // replaced.
            var recorded = TSqlDecorations.GetHexLiteralIntegerWidth(original, context.ItemInstance);
            if (recorded != 0)
            {
                return recorded;
            }
        }

        return TSqlDecorations.GetHexLiteralIntegerWidth(node, context.ItemInstance);
    }
}
