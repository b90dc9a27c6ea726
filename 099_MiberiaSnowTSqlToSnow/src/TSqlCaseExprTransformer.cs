/*
 * Sends CASE expressions through a utility that places the expression into a SELECT. The context's
 * HasScalarValue flag is cleared once the children have been visited.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;
using Miberia.Snow.TSqlToSnow.Utilities;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow;

[Export("TSql->Javascript", typeof(IExtensibleAstDelegate))]
public class TSqlCaseExprTransformer:
    TSqlBaseTransformer<SqlCaseExpr, TSqlToJSContext>
{
    protected override void Transform(SqlCaseExpr node, IBuilderSlot target, TSqlToJSContext ctx)
    {
        TSqlExprIntoSelectUtilities.Instance.PutExpressionIntoSelect(node, target, ctx);
    }

    protected override void AfterChildren(SqlCaseExpr node, TSqlToJSContext ctx)
    {
        // This runs after the children, so any HasScalarValue they set is cleared before later
        // nodes are visited.
        ctx.HasScalarValue = false;
    }
}
