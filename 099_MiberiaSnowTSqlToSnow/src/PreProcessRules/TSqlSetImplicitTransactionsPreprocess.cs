/*
 * Applies the shared simple-SET preprocessing to IMPLICIT_TRANSACTIONS only in its OFF form; ON,
 * or any other option, returns before the base logic runs.
 */
using System.ComponentModel.Composition;

using Zenletia.Common.Tools.Composition;

using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
	[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
	public class TSqlSetImplicitTransactionsPreprocess : TSqlSimpleSetStatementPreprocess
	{
		protected override string Option => "IMPLICIT_TRANSACTIONS";

		protected override void Visit(TSqlSimpleSetStatement node, TSqlPreProcessContext ctx)
		{
			if (!node.IsOption(Option) || !node.IsArgumentOff())
			{
				return;
			}

			base.Visit(node, ctx);
		}
	}
}
