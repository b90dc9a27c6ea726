using System.ComponentModel.Composition;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Handles PERIOD_LDIFF / PERIOD_RDIFF via the UDF path. Fires only when
/// <see cref="T12ToSnowReplacerContext.UsePeriodDatatype"/> is false and the left
/// operand is a bare identifier. The call is rewritten as PERIOD_LDIFF_UDF /
/// PERIOD_RDIFF_UDF with a period warning, keeping the comments of the right operand.
/// </summary>
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdPeriodDiffFunctionExprReplacer : TdSingleReplaceAstDelegate<TdPeriodDiffFunctionExpr, SqlFunctionExpr, T12ToSnowReplacerContext>
{
    protected override bool IsApplicable(TdPeriodDiffFunctionExpr node, T12ToSnowReplacerContext context)
    {
        // Only a bare identifier on the left is handled; other left operands with the flag off are
        // left untouched by this replacer.
        return !context.UsePeriodDatatype
            && node.LeftPeriodVariableExpr is SqlSingleNameExpr;
    }

    protected override SqlFunctionExpr NewNode(TdPeriodDiffFunctionExpr node, T12ToSnowReplacerContext ctx)
    {
        SqlSingleNameExpr periodColumn = (SqlSingleNameExpr)node.LeftPeriodVariableExpr;
        // The name comes from the keyword text, so LDIFF gives PERIOD_LDIFF_UDF and RDIFF gives
        // PERIOD_RDIFF_UDF.
        string udfName = "PERIOD_" + node.Keyword.Keyword.Text.ToUpper() + "_UDF";

        SqlExpr right = node.RightPeriodVariableExpr;
        // Comments are cut from the right operand before it is reused as an argument and
        // reattached to the new call, so they are not emitted inside the argument list.
        Dictionary<CommentPos, List<IComment>> savedComments =
            CommentUtils.CutNodeComments(ref right, EmbeddedCommentsBehavior.All);

        var args = new List<SqlArgumentBase>
        {
            Sql.Argument(periodColumn),
            Sql.Argument(right)
        };

        SqlFunctionExpr udfCall = PeriodConversionUtils.GenerateUDFWithPeriodWarning(ctx, udfName, Sql.ArgumentList(args));
        return NodeCommentsUtils.AddOriginalComments(udfCall, savedComments);
    }
}
