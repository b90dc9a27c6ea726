/*
 * Sends every parenthesized SQL expression bound for JavaScript to the shared
 * ParenthesizedExprTransformer, which writes the result into the target slot.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("TSql->Javascript", typeof(IExtensibleAstDelegate))]
    public class TSqlParenthesizedExprTransformer : TSqlBaseTransformer<SqlParenthesizedExpr, TSqlToJSContext>
    {
        protected override bool IsApplicable(SqlParenthesizedExpr delegator, TSqlToJSContext context)
        {
            // There is no filter: every parenthesized expression is accepted.
            return true;
        }

        protected override void Transform(SqlParenthesizedExpr node, IBuilderSlot target, TSqlToJSContext ctx)
        {
            ParenthesizedExprTransformer.Transform(node, target, ctx);
        }
    }
}
