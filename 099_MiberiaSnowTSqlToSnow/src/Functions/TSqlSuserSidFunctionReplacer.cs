/*
 * Keeps T-SQL SUSER_SID calls unchanged for the TSql to Snow pipeline. Each kept call is marked as
 * pending migration and gets an unrecognized-function warning.
 */
using System;
using CommentPos = Zenletia.Common.AST.CommentPos;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.TSqlToSnow.Functions
{
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public sealed class TSqlSuserSidFunctionReplacer : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, TSqlToSnowContext>
    {
        protected override object SelectionKey => "SUSER_SID";

        /// <summary>
        /// A name that is not a single-name expression is rejected, and matching uses the source
        /// spelling without regard to case.
        /// </summary>
        protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
        {
            return node.Name is ISqlSingleNameExpr name &&
                   name.GetName(NameFormat.Source).Equals("SUSER_SID", StringComparison.OrdinalIgnoreCase);
        }

        // Snowflake has no equivalent of the login SID, so the call is kept and marked
        // as not functional with a warning.
        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            if (ctx.OriginalNode is SqlFunctionExpr originalNode)
            {
                AssessmentDecorations.SetMigrationStatus(originalNode, ctx.ItemInstance,
                    Assessment.FunctionMigrationStatus.Pending);
            }
            // The warning is attached to the node that is returned, so it stays with the kept
            // call.
            EwiProcessor.AddEwiDecoration(node, ctx, IssueName.UnrecognizedFunction,
                CommentPos.Below);
            return node;
        }
    }
}
