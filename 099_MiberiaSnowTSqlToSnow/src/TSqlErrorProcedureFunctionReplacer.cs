/*
 * Turns an ERROR_PROCEDURE() call made inside a procedure into a string literal holding that
 * procedure's name. It also attaches a partially-unsupported warning, so the output still flags
 * the substitution.
 */
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;
namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Replace ERROR_PROCEDURE Function
    /// </summary>
    [Export("TSql->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    [Export("Sy->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TSqlErrorProcedureFunctionReplacer : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, TSqlToSnowContext>
    {
        protected override object SelectionKey => TSqlFunctionNames.ErrorProcedure;

        public override PriorityLevel SCPriority => PriorityLevel.High;

        protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
        {
            // Outside a procedure there is no name to substitute, so the call is left for other
            // replacers. ERROR_PROCEDURE is also a selection key of the unsupported-function
            // marker.
            return context.CurrentProcedureName is not null;
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            // GetName is reached only after IsApplicable has ruled out a null
            // CurrentProcedureName.
            var result = Sql.LiteralExpr(ctx.CurrentProcedureName.GetName());
            EwiProcessor.AddEwiDecoration(result, ctx, IssueName.PartiallyUnsupportedFunction, default, "ERROR PROCEDURE NAME");
            return result;
        }
    }
}
