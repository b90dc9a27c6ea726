/*
 * Converts a T-SQL ELSE branch into an ELSE for Snowflake Scripting output, keeping only its
 * statements.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.TSqlToSnow.Utils;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlToSSElseStatementReplacer : TSqlSingleReplaceAstDelegate<SqlElse, SqlElse, TSqlToSnowContext>
    {
        public override Common.PriorityLevel SCPriority => Common.PriorityLevel.High;

        protected override bool IsApplicable(SqlElse node, TSqlToSnowContext context)
        {
            return context.ShouldMigrateToSnowScript;
        }

        protected override SqlElse NewNode(SqlElse node, TSqlToSnowContext ctx)
        {
            // The statements pass through the same GuardStatements step used for ELSEIF branches.
            return Sql.Else(TSqlSnowScriptBranchGuard.GuardStatements(node.Statements, ctx));
        }
    }
}
