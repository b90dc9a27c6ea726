/*
 * Narrows the ERROR_SEVERITY replacement to calls whose recorded scope is a caught error, and
 * emits a fixed severity number instead of NULL, flagged as approximated.
 */
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Exported only for TSql-&gt;Snow, unlike its base, so Sy-&gt;Snow input keeps the base NULL
    /// replacement.
    /// </summary>
    [Export("TSql->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TSqlErrorSeverityInsideCatchFunctionReplacer : TSqlErrorSeverityFunctionReplacer
    {
        /*
          The current approach is to replace the ERROR_SEVERITY function with 
            a literal NULL expression, except when the function is inside a CATCH block.
         */
        const string CaughtErrorSeverity = "16";

        public override PriorityLevel SCPriority
            => PriorityLevel.SuperHigh;

        protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
        {
            // The scope decoration is read from the context's original node when that is a
            // function expression, falling back to the node being visited.
            SqlFunctionExpr? orignalNode = context.OriginalNode as SqlFunctionExpr ?? node;
            return base.IsApplicable(node, context)
                && TSqlDecorations.GetErrorSeverityScope(orignalNode, context.ItemInstance) == TSqlErrorSeverityScope.CaughtError;
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            // The literal is the same for every caught error, whatever severity was actually
            // raised, which is why the warning marks it as approximated.
            var result = Sql.LiteralExpr(Sql.Literal(CaughtErrorSeverity, LiteralKind.Number));
            EwiProcessor.AddEwiDecoration(result, ctx, IssueName.ErrorSeverityInsideCatchApproximated);
            return result;
        }
    }
}
