using System.ComponentModel.Composition;

using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
	[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
	public class TSqlSetNotCountPreprocess : TSqlSimpleSetStatementPreprocess
	{
		protected override string Option => "NOCOUNT";

		/// <summary>
		/// In a procedure converted to Snowflake Scripting the statement is dropped, as a removed SET XACT_ABORT is.
		/// </summary>
		protected override void Visit(TSqlSimpleSetStatement node, TSqlPreProcessContext ctx)
		{
			if (ctx.ShouldMigrateToSnowScript && TSqlSimpleSetStatementUtils.IsOption(node, Option)
				&& ctx.GetParents().FirstOfType<SqlCreateProcedure>(ctx) != null)
			{
				Decorations.SetShouldBeRemoved(node, ctx.ItemInstance);
				return;
			}
			base.Visit(node, ctx);
		}
	}
}
