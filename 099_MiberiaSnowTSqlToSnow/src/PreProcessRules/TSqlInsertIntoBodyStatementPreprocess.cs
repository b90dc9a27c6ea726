/*
 * For INSERT INTO a resolved table from a SELECT subquery, marks literal select columns whose
 * target column has type Xml. Columns are matched by position, either against the explicit column
 * list or, without one, against the table's symbols in order. A count mismatch skips the
 * statement.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.Script.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
	[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
	public class TSqlInsertIntoBodyStatementPreprocess
	: BaseSearchAstDelegate<TSqlInsertIntoBodyStatement, TSqlPreProcessContext>
	{
		protected override void Visit(TSqlInsertIntoBodyStatement node, TSqlPreProcessContext ctx)
		{
			if (node.InsertBody.HasValue
				&& node.InsertBody.Value is SqlInsertValuesSubQuery subQuery
				&& HasTableReference(ctx, node.InsertionTarget, out var symbol)
				&& subQuery.QueryExpression is SqlSelect select)
			{
				// HasTableReference already required an ITableSymbol, so this cast does not yield
				// null here.
				var tableSymbol = symbol as ITableSymbol;
				if (node.ColumnList.HasValue)
				{
					// Positions only line up when counts match; 3 listed columns against 2
					// selected columns marks nothing.
					if (select.SelectBody.Columns.Count != node.ColumnList.Value.Expr.Count)
					{
						return;
					}
					for (int i = 0; i < node.ColumnList.Value.Expr.Count; i++)
					{
						var column = node.ColumnList.Value.Expr[i];
						// Only literal expressions are marked; a function call or column reference
						// feeding an Xml column is left alone.
						if (IsXmlType(column, tableSymbol) && select.SelectBody.Columns[i] is SqlLiteralExpr)
						{
							select.SelectBody.Columns[i].SetXmlValue(ctx.ItemInstance);
						}
					}
				}
				else
				{
					// Without a column list the table's own symbol order is used, and a symbol
					// that is not an IColumnSymbol just leaves its position unmarked.
					var columnSymbols = tableSymbol.Symbols.ToArray();
					if (select.SelectBody.Columns.Count != columnSymbols.Count())
					{
						return;
					}
					for (int i = 0; i < columnSymbols.Count(); i++)
					{
						if (columnSymbols[i] is IColumnSymbol columnSymbol
							&& columnSymbol.Type is { } type
							&& type.Name == "Xml"
							&& select.SelectBody.Columns[i] is SqlLiteralExpr)
						{
							select.SelectBody.Columns[i].SetXmlValue(ctx.ItemInstance);
						}
					}
				}
			}
		}

		private bool IsXmlType(SqlExpr column, ITableSymbol tableSymbol)
		{
			// Only single-part names are looked up; any other expression returns false.
			if (column is TSqlSingleNameExpr singleName)
			{
				var symbol = tableSymbol
					.GetSymbol(SqlSymbolKeyFactory.Instance.CreateKey(singleName.GetName(NameFormat.FriendlyName)));
				if (symbol is IColumnSymbol columnSymbol
					&& columnSymbol.Type is { } type)
				{
					return type.Name == "Xml";
				}
			}
			return false;
		}

		private bool HasTableReference(TSqlPreProcessContext ctx, SqlInsertionTarget target, out ISymbol symbol)
		{
			if (target is SqlInsertionTargetName targetNameClause)
			{
				var name = targetNameClause.InsertionTarget.GetName(NameFormat.FriendlyName);
				// With no resolver the symbol is null, so the statement is skipped.
				symbol = ctx.SymbolResolver?.GetSymbol(SqlSymbolKeyFactory.Instance.CreateKey(name));
				return symbol is ITableSymbol;
			}
			symbol = null;
			return false;
		}
	}
}
