/*
 * Converts a T-SQL ELSE IF branch into a Snowflake ELSEIF when Snowflake Scripting output is
 * requested.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.TSqlToSnow.Utils;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlToSSElseIfStatementReplacer : TSqlSingleReplaceAstDelegate<SqlElseIf, SfElseIf, TSqlToSnowContext>
    {
        public override Common.PriorityLevel SCPriority => Common.PriorityLevel.High;

        protected override bool IsApplicable(SqlElseIf node, TSqlToSnowContext context)
        {
            return context.ShouldMigrateToSnowScript;
        }

        protected override SfElseIf NewNode(SqlElseIf node, TSqlToSnowContext ctx)
        {
            // A THEN keyword is emitted, and the branch statements pass through GuardStatements,
            // which receives the context.
            return Sf.ElseIf(Sql.ElseIfStartDefinition(), node.ConditionalExpression,
                            then: true, TSqlSnowScriptBranchGuard.GuardStatements(node.Statements, ctx));
        }
    }
}
