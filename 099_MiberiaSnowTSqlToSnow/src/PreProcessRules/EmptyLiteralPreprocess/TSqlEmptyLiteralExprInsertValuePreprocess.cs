/*
 * Marks empty-string literals in INSERT ... VALUES rows with the data type of the column they
 * fill. The insert target's name is taken from a table name, a table variable or a table-valued
 * function call. Each listed column is then typed through the symbol resolver. Each row's values
 * are paired with those types by position, and only '' literals with a known type are decorated.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;

using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow;
using Miberia.Snow.TSqlToSnow.Utilities;

using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules.EmptyLiteralPreprocess
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlEmptyLiteralExprInsertValuePreprocess : BaseSearchAstDelegate<TSqlInsertIntoBodyStatement, TSqlPreProcessContext>
    {
        protected override void Visit(TSqlInsertIntoBodyStatement node, TSqlPreProcessContext ctx)
        {
            var insertionTarget = node.InsertionTarget;
            string tableName;
            switch (insertionTarget)
            {
                case SqlInsertionTargetName name:
                    tableName = name.InsertionTarget.GetName(NameFormat.Original);
                    break;
                case TSqlInsertionTargetVariable variable:
                    // For a variable target the @ is trimmed, so @rows becomes rows. If the cast
                    // fails, the null-conditional leaves tableName null, and the check below
                    // rejects it.
                    tableName = (variable.AtNameExpr as TSqlAtNameExpr)?.GetName(NameFormat.Original).Trim('@');
                    break;
                case TSqlInsertionTargetTableValuedFunctionCall function:
                    tableName = function.TableValued.Name.GetName(NameFormat.Original);
                    break;
                default:
                    tableName = string.Empty;
                    break;
            }

            // Unknown target kinds and unresolved variable names end here with no decoration.
            if (string.IsNullOrEmpty(tableName))
            {
                return;
            }

            var targetTableName = TSqlDotNameUtilities.CreateNewTableName(tableName);
            // Without an explicit column list no types are produced, so nothing is decorated even
            // if the values contain ''.
            var columnSqlSymbolTypes = GetColumnsDataTypes(node.ColumnList.Value, ctx.SymbolResolver, targetTableName).ToList();
            foreach (var rowSqlExprs in GetInsertRows(node))
            {
                // Zip stops at the shorter sequence. With three listed columns and a four-value
                // row, only the first three values are checked.
                foreach (var item in columnSqlSymbolTypes.Zip(rowSqlExprs, (type, value) => (type, value)))
                {
                    if(item.value is not SqlLiteralExpr literalExpr ) {
                        continue;
                    }
                    // Literal.Text includes the quotes, so only the two-character literal ''
                    // matches; a literal holding a space does not. A column whose type resolved to
                    // null is skipped.
                    if (item.type is not null && literalExpr.Literal.Text.Equals("''"))
                {
                    TSqlDecorations.SetIsDataTypeEmptyString(item.value, ctx.ItemInstance, item.type);
                    }
                }
            }
        }

        /// <summary>
        /// Builds a table.column name for each listed column and asks TSqlTypeSolver for its type
        /// lazily. One entry is yielded per column, possibly null, which keeps positions aligned
        /// with the row values.
        /// </summary>
        private IEnumerable<SqlSymbolType> GetColumnsDataTypes(SqlParenthesizedExpr columns, IAnsiSymbolResolver symbolResolver, SqlName tableName)
        {
            if (columns == null)
            {
                yield break;
            }

            foreach (var column in columns.Expr)
            {
                // Extract column name
                var columnName = CommonUtils.GetExprName(column, false);
                var sqlDotName = SqlEmit.Instance.DotName(
                    tableName,
                    SqlEmit.Instance.SimpleName(TSqlEmit.Instance.Ident(columnName)));


                var sqlSymbol = TSqlTypeSolver.Instance.GetTypeByName(sqlDotName, resolver => symbolResolver.GetSymbol(resolver));
                yield return sqlSymbol;
            }
        }

        /// <summary>
        /// Only the VALUES form yields rows; other insert bodies give none. Row entries that are
        /// not parenthesized lists are skipped.
        /// </summary>
        private IEnumerable<IEnumerable<SqlExpr>> GetInsertRows(TSqlInsertIntoBodyStatement insertBodyStatement)
        {
            if (insertBodyStatement.InsertBody.Value is not TSqlInsertIntoValues tSqlInsertValues)
            {
                yield break;
            }

            foreach (var rowList in tSqlInsertValues.RowList)
            {
                if(rowList is SqlParenthesizedExpr parenthesizedExpr)
                {
                    yield return parenthesizedExpr.Expr;
                }
            }
        }
    }
}
