/*
 * Handles the rows of INSERT ... VALUES when the context holds an array table symbol, and
 * decorates each DEFAULT keyword in a row with a replacement expression. First the positions of
 * DEFAULT in a row are collected. Each position is then mapped to a column symbol, through the
 * explicit column list or, if there is none, through the same position in the symbol's element
 * name list. The replacement is the column's own default. Otherwise it is an empty array literal
 * for array columns and NULL for other or unresolved columns.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.BQ.Sql.Ast;
using Miberia.BQ.SymbolTable;

namespace Miberia.Snow.BQToSnow.Preprocess
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class BQInsertIntoArrayValuesConstructorPreprocess : BaseSearchAstDelegate<SqlInsertValuesConstructor, BQToSnowPreProcessContext>
    {
        protected override bool IsApplicable(SqlInsertValuesConstructor node, BQToSnowPreProcessContext ctx)
        {
            return ctx.ArrayTableSymbol != null;
        }

        protected override void EnterNodeLogic(SqlInsertValuesConstructor node, BQToSnowPreProcessContext ctx)
        {
            // Every row is cast to SqlParenthesizedExpr, so a row of any other node kind throws a
            // cast exception.
            foreach (SqlParenthesizedExpr expression in node.TableValueConstructor)
            {
                var expressionList = ((SqlParenthesizedExpr)expression).Expr;
                DecorateDefaultKeywordExpressions(expressionList, node.ColumnList.Value, ctx);
            }
        }

        private void DecorateDefaultKeywordExpressions(IList<SqlExpr> expressions, SqlInsertColumnList columnList, BQToSnowPreProcessContext context)
        {
            // For example, the row (1, DEFAULT, 'a', DEFAULT) gives positions [1, 3]. Rows with no
            // DEFAULT return early.
            var indexes = GetDefaultExpressionsLocation(expressions);

            if (indexes.Count == 0)
                return;

            foreach (var index in indexes)
            {
                var columnSymbol = GetColumnSymbolForExpressionAtIndex(columnList, context, index);
                var defaultExprValue = GetDefaultValueExpr(columnSymbol);
                
                BQDecorations.SetDecorationChangeDefaultToExpressionValue(expressions[index], defaultExprValue, context.ItemInstance);
            }
        }

        private List<int> GetDefaultExpressionsLocation(IEnumerable<SqlExpr> expressions)
        {
            var defaultLocationIndexes = new List<int>();

            var currentIndex = 0;
            foreach (var expression in expressions)
            {
                if (expression is SqlDefaultKeywordExpr)
                    defaultLocationIndexes.Add(currentIndex);

                currentIndex += 1;
            }

            return defaultLocationIndexes;
        }

        private IColumnSymbol GetColumnSymbolForExpressionAtIndex(SqlInsertColumnList columnList, BQToSnowPreProcessContext ctx, int index)
        {
            if (columnList != null)
            {
                // A row position pairs with the column at the same position in the list, so the
                // i-th value maps to the i-th named column. A list shorter than the row throws on
                // the indexer.
                var columnName = columnList.ColumnList[index] as ISqlName;
                var columnKey = BqSymbolKeyFactory.Instance.CreateKey(columnName.GetName(NameFormat.SimpleQualified));
                return ctx.ArrayTableSymbol.GetSymbol(columnKey) as IColumnSymbol;
            }

            // With no column list, position i maps to the i-th entry of TypeElementNameList on the
            // array table symbol.
            var listOfColumns = ctx.ArrayTableSymbol.TypeElementNameList[index];
            var columnKeyByIndex = BqSymbolKeyFactory.Instance.CreateKey(listOfColumns);
            return ctx.ArrayTableSymbol.GetSymbol(columnKeyByIndex) as IColumnSymbol;
        }

        private SqlExpr GetDefaultValueExpr(IColumnSymbol columnSymbol)
        {
            // A column default, when present, takes precedence over the fallbacks below.
            if(columnSymbol?.DefaultExpressionValue != null)
                return columnSymbol.DefaultExpressionValue;
            
            // A null columnSymbol makes this comparison null != Array, which is true, so an
            // unresolved column gets NULL rather than an empty array.
            return columnSymbol?.Type.Value != SqlType.Array
                ? SqlEmit.Instance.LiteralExpr(SqlLiteral.Null)
                : BQEmit.Instance.ArrayLiteralExpr();
        }
    }
}
