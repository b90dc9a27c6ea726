/*
 * Replaces a DEFAULT keyword with the expression that a decoration on the current item records for
 * it; a DEFAULT with no such decoration is left as it is.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.BQ.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.BQToSnow;

[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQDefaultExprInArrayInsertReplacer : SingleReplaceAstDelegate<SqlDefaultKeywordExpr, SqlExpr, BQToSnowContext>
{
    protected override bool IsApplicable(SqlDefaultKeywordExpr node, BQToSnowContext context)
    {
        // NewNode repeats this lookup, so both must read the same ItemInstance.
        return BQDecorations.GetDecorationChangeDefaultToExpressionValue(node, context.ItemInstance) is not null;
    }

    protected override SqlExpr NewNode(SqlDefaultKeywordExpr node, BQToSnowContext ctx)
    {
        return BQDecorations.GetDecorationChangeDefaultToExpressionValue(node, ctx.ItemInstance);
    }
}
