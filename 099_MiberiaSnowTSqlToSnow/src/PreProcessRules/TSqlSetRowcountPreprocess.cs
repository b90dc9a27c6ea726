/*
 * Runs the shared simple-SET preprocessing for ROWCOUNT unless the statement is already marked for
 * removal or already carries a rowcount snapshot variable or row-counter decoration, in which case
 * the base processing is skipped.
 */
using System.ComponentModel.Composition;

using Zenletia.Common.Tools.Composition;

using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

using static Miberia.Snow.Common.Decorations;
using static Miberia.Snow.TSqlToSnow.TSqlDecorations;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
	[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
	public class TSqlSetRowcountPreprocess : TSqlSimpleSetStatementPreprocess
	{
		protected override string Option => "ROWCOUNT";

		protected override void Visit(TSqlSimpleSetStatement node, TSqlPreProcessContext ctx)
		{
			if (node.GetShouldNodeBeRemoved(ctx.ItemInstance))
			{
				return;
			}

			if (node.GetRowcountSnapshotVariable(ctx.ItemInstance) is not null
				|| node.GetRowcountRowCounter(ctx.ItemInstance) is not null)
			{
				return;
			}

			base.Visit(node, ctx);
		}
	}
}
