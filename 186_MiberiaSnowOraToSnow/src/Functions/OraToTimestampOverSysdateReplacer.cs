/*
 * Replaces TO_TIMESTAMP(SYSDATE, format) with the current-date timestamp expression from
 * OraCompoundDateFormatUtils when the format reads the default date rendering. Both arguments are
 * discarded, and the original call is marked as transformed for assessment.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using ExceptionHandler = Zenletia.Common.Tools.ExceptionHandler;
using Miberia.Snow.Issues;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow.Functions
{
    [Export("Ora->Snow", typeof (IExtensibleAstDelegate))]
    public class OraToTimestampOverSysdateReplacer : OraSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, OraToSnowContext>
    {
        /// <summary>
        /// Runs before <see cref="OraToTimestampReplacer"/> so the more-specific
        /// <c>TO_TIMESTAMP(SYSDATE)</c> shape wins over the generic <c>TO_TIMESTAMP(format)</c> path.
        /// </summary>
        public override PriorityLevel SCPriority => PriorityLevel.Highest;

        protected override object SelectionKey => "TO_TIMESTAMP";

        protected override bool IsApplicable( SqlFunctionExpr node, OraToSnowContext context )
        {
            // Exactly two arguments are required, so a TO_TIMESTAMP over SYSDATE with no format is
            // left to other replacers.
            if ( node.ArgumentList.Arguments.Count != 2 || !OraCompoundDateFormatUtils.HasPlainValueArgument( node ) )
                return false;

            var sourceArg = node.GetArgumentAt( 0 );
            var sourceExpr = sourceArg?.GetExpression();

            // The check is on the parsed node type, so SYSDATE must appear directly; an expression
            // such as SYSDATE + 1 does not match.
            return sourceExpr is OraSysdateFunction
                && OraCompoundDateFormatUtils.ReadsDefaultDateRendering( node );
        }

        protected override SqlExpr NewNode( SqlFunctionExpr node, OraToSnowContext ctx )
        {
            if ( ctx.OriginalNode is SqlFunctionExpr originalNode )
            {
                AssessmentDecorations.SetMigrationStatus( originalNode, ctx.ItemInstance, FunctionMigrationStatus.Transformation );
            }

            // The result takes no input from the call, so neither SYSDATE nor the format is
            // carried into the new expression.
            return OraCompoundDateFormatUtils.BuildCurrentDateRenderingTimestamp();
        }
    }
}
