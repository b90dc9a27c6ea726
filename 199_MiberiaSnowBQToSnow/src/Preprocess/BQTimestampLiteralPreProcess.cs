/*
 * Marks the literal values that an INSERT ... VALUES statement writes into TIMESTAMP columns.
 * IsApplicable requires a named target and a VALUES source. EnterNodeLogic looks up the table's
 * TIMESTAMP columns along with their positions, then walks each row. With an explicit column list,
 * values are matched by the listed column names; without one, they are matched by the table's
 * symbol positions. Only SqlLiteralExpr values are decorated, and other expressions are left as
 * they are.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.BQToSnow.Preprocess
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class BQTimestampLiteralPreProcess : BaseSearchAstDelegate<SqlInsertStatement, BQToSnowPreProcessContext>
    {
        protected override bool IsApplicable(SqlInsertStatement node, BQToSnowPreProcessContext ctx)
        {
            return node.Body is SqlInsertIntoBody insertIntoBody && insertIntoBody.InsertionTarget is SqlInsertionTargetName
                && insertIntoBody.InsertBody.HasValue
                && insertIntoBody.InsertBody.Value is SqlInsertValuesConstructor;
        }

        protected override void EnterNodeLogic(SqlInsertStatement node, BQToSnowPreProcessContext ctx)
        {
            SqlInsertIntoBody insertIntoBody = node.Body as SqlInsertIntoBody;
            SqlInsertionTargetName table = (SqlInsertionTargetName)insertIntoBody.InsertionTarget;
            SqlInsertValuesConstructor values = (SqlInsertValuesConstructor)insertIntoBody.InsertBody.Value;

            string tableName = table.GetName().GetName(NameFormat.SimpleQualified);
            // Each entry pairs a TIMESTAMP column with its position among all of the table's
            // symbols; the path without a column list uses that position as the value's index in
            // each row.
            List<(int, IColumnSymbol)> timestampColumns = GetTimestampColumnSymbols(ctx.SymbolResolver.GetSymbol<ITableSymbol>(tableName));
            
            // A table symbol that cannot be resolved also yields an empty list and ends processing
            // here.
            if (!timestampColumns.Any())
            {
                return;
            }

            List<string> timestampColumnSymbols = timestampColumns.Select(tuple => tuple.Item2.Name).ToList();
            List<int> timestampColumnIndexes = timestampColumns.Select(tuple => tuple.Item1).ToList();
            var insertList = values.ColumnList;
            foreach (var tableExpr in values.TableValueConstructor)
            {
                // A row that is not parenthesized stops processing of that row and all later rows;
                // rows already handled keep their decorations.
                if (!(tableExpr is SqlParenthesizedExpr parenthesizedExpr))
                {
                    return;
                }

                if (insertList.HasValue)
                {
                    // A column list entry that is not a single name stops processing of the whole
                    // statement in the same way.
                    if (!InsertListMultipleTableElements(timestampColumnSymbols, insertList.Value, parenthesizedExpr, ctx))
                    {
                        return;
                    }
                }
                else
                {
                    InsertSingleTableElements(timestampColumnIndexes, parenthesizedExpr, ctx);
                }
            }
        }

        private static void InsertSingleTableElements(List<int> timestampColumnIndexes, SqlParenthesizedExpr parenthesizedExpr, BQToSnowPreProcessContext ctx)
        {
            foreach (var index in timestampColumnIndexes)
            {
                // Rows shorter than the table skip the positions they lack; for example, a row of
                // 2 values with a timestamp column at index 3 decorates nothing.
                if (index >= parenthesizedExpr.Expr.Count)
                {
                    continue;
                }

                if (parenthesizedExpr.Expr.ElementAt(index) is SqlLiteralExpr timestampValue)
                {
                    BQDecorations.SetDecorationTimestampLiteral(timestampValue, ctx.ItemInstance);
                }
            }
        }

        private static bool InsertListMultipleTableElements(List<string> timestampColumns, 
            SqlInsertColumnList insertList, 
            SqlParenthesizedExpr parenthesizedExpr,
            BQToSnowPreProcessContext ctx)
        {
            // Example: for columns (id, ts) where ts is a TIMESTAMP column, index 1 matches, so
            // the value at position 1 of the row is decorated if it is a literal.
            for (int index = 0; index < insertList.ColumnList.Count; index++)
            {
                SqlExpr column = insertList.ColumnList.ElementAt(index);
                if (!(column is SqlSingleNameExpr columnName))
                {
                    return false;
                }

                // Names are compared ignoring case, so TS in the column list matches a table
                // column named ts.
                if (timestampColumns.Any(timestampCol
                    => timestampCol.Equals(columnName.GetName(NameFormat.SimpleQualified), StringComparison.OrdinalIgnoreCase)))
                {
                    if (parenthesizedExpr.Expr.ElementAt(index) is SqlLiteralExpr timestampValue)
                    {
                        BQDecorations.SetDecorationTimestampLiteral(timestampValue, ctx.ItemInstance);
                    }
                }
            }
            return true;
        }

        private static List<(int, IColumnSymbol)> GetTimestampColumnSymbols(ITableSymbol tableSymbol)
        {
            var timestampSymbols = new List<(int, IColumnSymbol)>();
            if (tableSymbol == null)
            {
                return timestampSymbols;
            }

            // The index counts every symbol in the table, whether or not it is a column.
            for (int index = 0; index < tableSymbol.Symbols.Count(); index++)
            {
                if (tableSymbol.Symbols.ElementAt(index) is IColumnSymbol columnSymbol
                    && columnSymbol.Type == SqlType.Timestamp)
                {
                    timestampSymbols.Add((index, columnSymbol));
                }
            }
            return timestampSymbols;
        }
    }
}
