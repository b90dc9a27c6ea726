/*
 * Rewrites a Sybase message statement as a SYSTEM$LOG_INFO function call node that takes the
 * message arguments. The inherited replacer calls these overrides, and the rewrite applies only
 * when the statement sits inside a procedural object and the output is Snowflake Scripting.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Sybase.Sql.Ast;
using Miberia.Sybase.SymbolTable;

namespace Miberia.Snow.SyToSnow.Rules
{
	/// <summary>
	/// Replaces a <see cref="Miberia.Sybase.Sql.Ast.SyMessageStatement"/> inside a procedural object
	/// with a call to SYSTEM$LOG_INFO that receives the message arguments.
	/// </summary>
	[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class SyToSSMessageStatementReplacer : SyBaseMessageStatementReplacer<SqlFunctionExpr>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Normal;

        protected override bool IsApplicable(SyMessageStatement node, SyToSnowContext context)
        {
            // A null context gives false before either flag is read.
            return context != null
                && context.ShouldMigrateToSnowScript
                && context.IsInsideProceduralObject;
        }

        protected override SqlFunctionExpr NewNode(SyMessageStatement node, SyToSnowContext ctx)
        {
            // The inherited helper builds the argument list from the statement's expressions, and
            // nothing else from the statement is used.
            SqlArgumentList messageArguments = GetMessageArguments(node.Expressions);
            return Sql.FunctionExpr(Sql.SingleNameExpr("SYSTEM$LOG_INFO"), messageArguments);
        }
    }
}
