/*
 * Finds INSERT ... VALUES statements into a named table that have an explicit column list. It
 * works out which listed columns resolve to the XML type. Each value at those positions that is
 * not already XML is marked as a target for implicit XML conversion. A statement with no named
 * target, body, column list or XML column is skipped before any row is read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TSqlXmlImplicitConversionInsertPreprocess : BaseSearchAstDelegate<TSqlInsertIntoBodyStatement, TSqlPreProcessContext>
    {
        protected override void Visit(TSqlInsertIntoBodyStatement node, TSqlPreProcessContext ctx)
        {
            if (node.InsertionTarget is not SqlInsertionTargetName targetName
                || !node.InsertBody.HasValue)
            {
                return;
            }

            var tableName = targetName.InsertionTarget.GetName();
            if (string.IsNullOrEmpty(tableName))
            {
                return;
            }

            if (!node.ColumnList.HasValue)
            {
                return;
            }

            // Positions are indexes into the column list and are matched to value indexes in each
            // row. For example, with the list (a, x, b) where only x is XML, the set is {1}, so
            // the second value of every row is checked.
            var columnPositions = CollectXmlColumnPositions(node.ColumnList.Value, tableName, ctx);
            if (columnPositions.Count == 0)
            {
                return;
            }

            if (node.InsertBody.Value is not TSqlInsertIntoValues insertValues)
            {
                return;
            }

            // Rows that are not parenthesized expression lists are passed over. A row with fewer
            // values than columns is only checked up to its own length.
            foreach (var rawRow in insertValues.RowList)
            {
                if (rawRow is not SqlParenthesizedExpr parenthesizedRow)
                {
                    continue;
                }

                for (var i = 0; i < parenthesizedRow.Expr.Count; i++)
                {
                    var valueExpr = parenthesizedRow.Expr[i];
                    if (columnPositions.Contains(i) && !TSqlXmlImplicitConversion.IsAlreadyXml(valueExpr, ctx))
                    {
                        TSqlDecorations.SetXmlImplicitConversionTarget(valueExpr, ctx.ItemInstance);
                    }
                }
            }
        }

        private HashSet<int> CollectXmlColumnPositions(
            SqlParenthesizedExpr columnList,
            string tableName,
            TSqlPreProcessContext ctx)
        {
            var result = new HashSet<int>();

            // If the table name cannot be built into a name node, no column can be resolved; the
            // empty set then makes the caller return.
            var tableSqlName = TSqlDotNameUtilities.CreateNewTableName(tableName);
            if (tableSqlName == null)
            {
                return result;
            }

            for (var i = 0; i < columnList.Expr.Count; i++)
            {
                var columnName = CommonUtils.GetExprName(columnList.Expr[i]);
                if (string.IsNullOrEmpty(columnName))
                {
                    continue;
                }

                // Each column is resolved as table.column through the symbol resolver. A column
                // whose name cannot be read, that does not resolve, or that has another type is
                // left out of the set.
                var columnReference = SqlEmit.Instance.DotName(tableSqlName, SqlEmit.Instance.SimpleName(TSqlEmit.Instance.Ident(columnName)));
                var resolvedType = TSqlTypeSolver.Instance.GetTypeByName(columnReference, key => ctx.SymbolResolver.GetSymbol(key));
                if (resolvedType is not null && resolvedType == SqlType.Xml)
                {
                    result.Add(i);
                }
            }

            return result;
        }
    }
}
