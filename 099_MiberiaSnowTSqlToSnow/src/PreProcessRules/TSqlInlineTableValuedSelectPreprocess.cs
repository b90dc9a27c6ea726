/*
 * Types the columns of select bodies that the function rule marked, keyed by 1-based position.
 * Those types are added to the enclosing function's FunctionColumns when that dictionary exists.
 * They are also used to try expanding star columns over VALUES.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
	[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
	public class TSqlInlineTableValuedSelectPreprocess : BaseSearchAstDelegate<TSqlSelectBody, TSqlPreProcessContext>
	{
		private readonly ITSqlXmlShreddedValueReadTyper shreddedValueReadTyper;

		[ImportingConstructor]
		public TSqlInlineTableValuedSelectPreprocess(ITSqlXmlShreddedValueReadTyper shreddedValueReadTyper)
		{
			this.shreddedValueReadTyper = shreddedValueReadTyper;
		}

		protected override void EnterNodeLogic(TSqlSelectBody node, TSqlPreProcessContext ctx)
		{
			if (node.GetIsTableValuedSelect(ctx.ItemInstance) || node.GetIsUnresolvedInlineFunctionSelect(ctx.ItemInstance))
			{
				ValidateColumnTypes(node, ctx);
			}
			base.EnterNodeLogic(node, ctx);
		}

		private void ValidateColumnTypes(TSqlSelectBody selectBody, TSqlPreProcessContext ctx)
		{
			// Row columns from table-valued parameters in FROM are combined with the resolver into
			// one lookup used for typing.
			var localSymbols = TSqlTableValuedParameterRowColumns.Collect(selectBody.FromClause, ctx);
			var getSymbol = TSqlTableValuedParameterRowColumns.SymbolLookup(localSymbols, ctx);
			var columns = selectBody.Columns;
			var itemTypes = new Dictionary<int, SqlSymbolType>();

			// Untyped columns still advance the index, so positions stay aligned with the select
			// list; the third column is always key 3.
			int index = 1;
			foreach (var column in columns)
			{
				var expression = column is SqlExprAlias alias ? alias.Expr : column;
				// The type solver is tried first, and the shredded-XML typer is used only when it
				// returns null.
				var columnType = TSqlTypeSolver.Instance.GetType(expression, getSymbol)
					?? shreddedValueReadTyper.TryGetDeclaredType(expression, selectBody);
				if (columnType is not null)
				{
					itemTypes.Add(index, columnType);
					// The first body to type a position wins; in a UNION the left branch's type
					// for position 1 is kept. For unresolved-shape functions FunctionColumns is
					// null and only itemTypes is filled.
					if (ctx.FunctionColumns != null && !ctx.FunctionColumns.ContainsKey(index))
					{
						ctx.FunctionColumns.Add(index, columnType);
					}
				}
				index++;
			}

			// The name check treats every name as known when there is no resolver.
			if (TSqlValuesStarColumnExpander.TryExpand(
				selectBody,
				item => itemTypes.GetValueOrDefault(item),
				cell => TSqlTypeSolver.Instance.GetType(cell, getSymbol),
				name => ctx.SymbolResolver == null || ctx.SymbolResolver.GetSymbol<ISymbol>(name) != null,
				out var names,
				out var types))
			{
				selectBody.SetExpandedFunctionColumns(names, types, ctx.ItemInstance);
			}
		}
	}
}
