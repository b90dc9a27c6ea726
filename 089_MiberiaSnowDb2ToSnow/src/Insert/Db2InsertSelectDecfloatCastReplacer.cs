/*
 * Wraps a name reference in the projection of an INSERT ... SELECT in an explicit cast to the
 * Decimal type alias when its target column is DECFLOAT. IsApplicable rejects star references and
 * names under a qualified-name ancestor. It also rejects names inside a FROM clause, a WHERE
 * clause or an explicit cast. It then resolves the INSERT target table and finds the projection
 * item holding the name. That position is mapped to a column through the explicit column list or
 * the table's column order, and the column's type name must contain DECFLOAT. NewNode builds the
 * cast.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.DB2.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.Db2ToSnow.Insert
{
    /// <summary>
    /// Adds an explicit DECFLOAT cast when an INSERT ... SELECT copies unqualified projection
    /// references from a source table into a target DB2 DECFLOAT column.
    /// </summary>
    [Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
    public class Db2InsertSelectDecfloatCastReplacer : SingleReplaceAstDelegate<SqlExprName, SqlExpr, Db2ToSnowContext>
    {
        private const string DecfloatTypeName = "DECFLOAT";

        public override PriorityLevel SCPriority => (PriorityLevel)((int)PriorityLevel.BeforeNormal - 10); // ten steps below BeforeNormal

        protected override bool IsApplicable(SqlExprName node, Db2ToSnowContext context)
        {
            // A star reference, as in SELECT *, stands for several columns and has no single
            // position.
            if (node is SqlSingleNameExpr singleNameExpr && singleNameExpr.HasAsterisk)
            {
                return false;
            }

            // Bail out on qualified names: if any enclosing parent is a SqlQualifiedNameExpr,
            // this node is the tail of an expression such as COALESCE(...); either the root
            // qualified name (e.g. COALESCE(colB, 0)) or the leading node (e.g. colB in
            // COALESCE(colB, 0).value). Such expressions are handled by the INSERT path,
            // and wrapping a fragment with ::TYPE would produce invalid Snowflake SQL.
            if (context.GetParents().FirstOrDefault(context, static (_, parent) => parent is SqlQualifiedNameExpr) != null)
            {
                return false;
            }

            // One pass over the ancestors finds the INSERT and SELECT and also checks for FROM,
            // WHERE and cast ancestors.
            if (!TryGetInsertSelectContext(context, out SqlInsertStatement insertStatement, out SqlSelect select))
            {
                return false;
            }

            string tableName = GetTableName(insertStatement);
            if (string.IsNullOrEmpty(tableName))
            {
                return false;
            }

            ITableSymbol tableSymbol = context.GetSymbol<ITableSymbol>(tableName);
            if (tableSymbol is null)
            {
                return false;
            }

            // -1 means no projection item holds the name, for example when it sits in another
            // clause of the SELECT.
            int projectionItemIndex = GetProjectionItemIndex(node, select);
            if (projectionItemIndex == -1)
            {
                return false;
            }

            // The explicit list is null unless the insert body carries one, in which case values
            // map by position.
            return IsDecfloatColumn(tableSymbol, projectionItemIndex, GetExplicitColumnList(insertStatement));
        }

        protected override SqlExpr NewNode(SqlExprName node, Db2ToSnowContext ctx)
        {
            // The name itself becomes the cast operand, as with literals in the VALUES replacer.
            SqlSimpleDataType dataType = Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Decimal));

            return Sql.ExplicitCast(node, dataType);
        }

        private bool TryGetInsertSelectContext(Db2ToSnowContext context, out SqlInsertStatement insertStatement, out SqlSelect select)
        {
            insertStatement = null;
            select = null;

            bool hasFromClause = false;
            bool hasWhereClause = false;
            bool hasExplicitCast = false;

            // Unlike the VALUES replacer, there is no early exit, because an outer FROM, WHERE or
            // cast ancestor must still be seen.
            foreach (Compound parent in context.GetParents())
            {
                if (parent is SqlInsertStatement parentInsertStatement)
                {
                    insertStatement ??= parentInsertStatement;
                    // A parent matches at most one type, so continue just skips the remaining
                    // tests.
                    continue;
                }

                if (parent is SqlSelect parentSelect)
                {
                    select ??= parentSelect;
                    continue;
                }

                if (parent is SqlFromClause)
                {
                    hasFromClause = true;
                    continue;
                }

                if (parent is SqlWhereClause)
                {
                    hasWhereClause = true;
                    continue;
                }

                // A name already under a cast, such as colA::DECIMAL, is left alone. This also
                // keeps a wrapped name from being wrapped again if it is revisited.
                if (parent is SqlExplicitCast)
                {
                    hasExplicitCast = true;
                }
            }

            // For INSERT INTO T SELECT a FROM S WHERE b > 0, name a passes, while b has a WHERE
            // ancestor and S has a FROM ancestor.
            return insertStatement != null && select != null && !hasFromClause && !hasWhereClause && !hasExplicitCast;
        }

        private int GetProjectionItemIndex(SqlExprName node, SqlSelect select)
        {
            // These are the projection items, in order, and their positions line up with the
            // target columns.
            Sequence<SqlExpr, SqlComma> columns = select.SelectBody.Columns;

            // The first matching item wins; in SELECT x, y + z, name z maps to index 1.
            for (int i = 0; i < columns.Count; i++)
            {
                if (ProjectionItemContainsCastTarget(columns[i], node))
                {
                    return i;
                }
            }

            return -1;
        }

        private bool ProjectionItemContainsCastTarget(SqlExpr projectionItem, SqlExprName node)
        {
            // An alias is stripped, so SELECT colA AS c is tested through colA.
            SqlExpr expr = projectionItem is SqlExprAliasBase aliasExpr ? aliasExpr.Expr : projectionItem;

            // If the outer reference is a dotted name (e.g. SRC.COL), only the whole reference
            // is a cast target, since a raw a.b::TYPE cast on a part would bind as a.(b::TYPE).
            if (expr is SqlQualifiedNameExpr qualifiedExpr)
            {
                return qualifiedExpr == node;
            }

            // Any name nested in an unqualified item counts, so colB in colB + 1 maps to that
            // item's index.
            return CommonUtils.ContainsExpression(expr, node);
        }

        private string GetTableName(SqlInsertStatement insertStatement)
        {
            SqlInsertionTargetName insertTarget = (insertStatement.Body as SqlInsertIntoBody)?.InsertionTarget as SqlInsertionTargetName;
            return insertTarget?.InsertionTarget?.GetName();
        }

        private Sequence<SqlExpr, SqlComma> GetExplicitColumnList(SqlInsertStatement insertStatement)
        {
            // The column list is read from a Db2InsertIntoValues body. Any other body shape yields
            // null, and values then map by position.
            return (insertStatement.Body as SqlInsertIntoBody)?.InsertBody is { HasValue: true } bodyOption
                && bodyOption.Value is Db2InsertIntoValues insertIntoValues
                && insertIntoValues.ColumnList is { HasValue: true } columnListOption
                ? columnListOption.Value.ColumnList
                : null;
        }

        private bool IsDecfloatColumn(ITableSymbol tableSymbol, int columnIndex, Sequence<SqlExpr, SqlComma> explicitColumnList)
        {
            IColumnSymbol[] columns = tableSymbol.Symbols.OfType<IColumnSymbol>().ToArray();
            IColumnSymbol column = null;

            // The same mapping rules apply as in the VALUES replacer: names are matched
            // case-insensitively, and an index past the end of the explicit list returns false.
            if (explicitColumnList != null && explicitColumnList.Count > 0)
            {
                if (columnIndex >= explicitColumnList.Count)
                {
                    return false;
                }

                string targetColumnName = explicitColumnList[columnIndex].GetExpressionName();
                column = columns.FirstOrDefault(column => column.Name.Equals(targetColumnName, StringComparison.OrdinalIgnoreCase));
            }
            else if (columnIndex < columns.Length)
            {
                column = columns[columnIndex];
            }

            if (column?.Type is null)
            {
                return false;
            }

            // A null type name compares as null, which is false.
            return column.Type.Name?.IndexOf(DecfloatTypeName, StringComparison.OrdinalIgnoreCase) >= 0;
        }
    }
}
