using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;
namespace Miberia.Snow.TSqlToSnow
{
    [Export("TSql->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TSqlErrorSeverityWithoutErrorFunctionReplacer : TSqlErrorSeverityFunctionReplacer
    {
        /*
          The current approach is to replace the ERROR_SEVERITY function with 
            a literal NULL expression without comment, except when the function is inside an error context
        */
        public override PriorityLevel SCPriority
            => PriorityLevel.SuperHigh;

        /// <summary>
        /// Same selection as the base class, narrowed to calls outside any error scope; these
        /// outrank the base by priority.
        /// </summary>
        protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
        {
            // The scope is read from the original node for the same reason as in the catch-scope
            // replacer.
            SqlFunctionExpr? orignalNode = context.OriginalNode as SqlFunctionExpr ?? node;
            return base.IsApplicable(node, context)
                && TSqlDecorations.GetErrorSeverityScope(orignalNode, context.ItemInstance) == TSqlErrorSeverityScope.NoError;
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            // No decoration here: outside an error context NULL matches what the source would
            // return.
            return Sql.LiteralExpr(Sql.Literal("NULL", LiteralKind.Decimal));
        }
    }
}
