/*
 * Sets context flags while inside INSERT ... VALUES and decorates the node when
 * IsInsertIntoValuesWithQueries is true.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.Script.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
	[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
	public class TSqlInsertIntoValuesPreprocess : BaseSearchAstDelegate<TSqlInsertIntoValues, TSqlPreProcessContext>
	{
		protected override void BeforeChildren(TSqlInsertIntoValues node, TSqlPreProcessContext ctx)
		{
			// Set before children so rules visiting the value rows can see they are inside INSERT
			// ... VALUES.
			ctx.IsInsideInsertIntoValues = true;
		}

		protected override void Visit(TSqlInsertIntoValues node, TSqlPreProcessContext ctx)
		{
			// This flag is not set in this class; it is only read here.
			if (ctx.IsInsertIntoValuesWithQueries)
			{
				TSqlDecorations.SetInsertIntoValuesQueries(node, ctx.ItemInstance);
			}
			base.Visit(node, ctx);
		}

		protected override void ExitNode(TSqlInsertIntoValues node, TSqlPreProcessContext ctx)
		{
			// Both flags are reset so the next statement starts clean.
			ctx.IsInsideInsertIntoValues = false;
			ctx.IsInsertIntoValuesWithQueries = false;
			base.ExitNode(node, ctx);
		}
	}
}
