using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.Procedure
{
	/// <summary>
	/// Transformer that identifies the statements which belong to the body 
	/// of a function in transact-sql and wrap the statements within a common table expression block
	/// for each and every statement that can't be transformed.
	/// </summary>
	[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
	[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
	public class TSqlCommentOutFunctionBodyTransformer : TSqlBaseTransformer<SqlStat, TSqlFunctionToSqlContext>
	{
		private readonly string name = "FUNCTION STATEMENT";

		public override PriorityLevel SCPriority => PriorityLevel.Low;

		protected override bool IsApplicable(SqlStat delegator, TSqlFunctionToSqlContext context)
		{
			// T-SQL-specific statements are excluded; only general statements outside the kept
			// kinds are commented out.
			return delegator is not TSqlStat && this.MustBeCommented(delegator);
		}

		protected override void Transform(SqlStat node, IBuilderSlot target, TSqlFunctionToSqlContext ctx)
		{
			node.CommentOutFunctionNodeAsCte(target, IssueName.FunctionStatementCommentedOutAsCte, ctx, true, name);
		}

		private bool MustBeCommented(ISqlStatement node)
		{
			// SELECT, RETURN, local variable SET and compound blocks can be carried into the
			// converted function body; every other statement is commented out as a CTE block with
			// an EWI.
			return node is not (SqlSelect or SqlReturnStatement or TSqlSetLocalVariableStatement or SqlCompoundStat) ? true : false;
		}
	}
}
