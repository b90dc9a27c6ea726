/*
 * Places a SQL function expression into a SELECT for the JavaScript output through
 * TSqlExprIntoSelectUtilities.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.TSqlToSnow.Utilities;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("TSql->Javascript", typeof(IExtensibleAstDelegate))]
    public class TSqlFunctionExprTransformer : TSqlBaseTransformer<SqlFunctionExpr, TSqlToJSContext>
    {
        protected override void Transform(SqlFunctionExpr node, IBuilderSlot target, TSqlToJSContext ctx)
        {
            TSqlExprIntoSelectUtilities.Instance.PutExpressionIntoSelect(node, target, ctx);
        }

        protected override void AfterChildren(SqlFunctionExpr node, TSqlToJSContext ctx)
        {
            // Reset after each function expression; nothing in this class sets it to true.
            ctx.HasScalarValue = false;
        }
    }
}
