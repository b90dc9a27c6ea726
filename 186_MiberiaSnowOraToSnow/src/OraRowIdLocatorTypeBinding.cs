/*
 * Finds what a ROWID expression is bound to and tags that declaration with the locator table.
 * TryMark runs four independent checks against the expression's nearest ancestors: a comparison,
 * SELECT INTO, an UPDATE SET element and INSERT ... SELECT. Each finds the partner of the ROWID
 * value, either by the opposite operand or by matching positions between the select list and the
 * INTO targets or insert columns. The partner name is then resolved, in order, to a routine
 * parameter, a tracked variable, or a column in a CREATE TABLE found by OraRowIdCreateTableIndex.
 * The declaration is decorated through OraDecorations, or through RowIdLocator.MarkVariableLocator
 * for variables.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow
{
    public static class OraRowIdLocatorTypeBinding
    {
        /// <summary>
        /// All four markers run even after one succeeds, so a single ROWID can mark several
        /// declarations.
        /// </summary>
        public static void TryMark(SqlExpr rowIdExpr, OraPreprocessContext ctx, string locatorTable)
        {
            MarkComparisonBinding(rowIdExpr, ctx, locatorTable);
            MarkSelectIntoBinding(rowIdExpr, ctx, locatorTable);
            MarkUpdateSetBinding(rowIdExpr, ctx, locatorTable);
            MarkInsertColumnBinding(rowIdExpr, ctx, locatorTable);
        }

        private static void MarkComparisonBinding(SqlExpr rowIdExpr, OraPreprocessContext ctx, string locatorTable)
        {
            var comparison = ctx.GetParents().FirstOfType<SqlComparisonOperation>(ctx);
            if (comparison == null)
            {
                return;
            }

            var left = Unwrap(comparison.Left);
            var right = Unwrap(comparison.Right);
            // Picks the operand that is not the ROWID. For v_rid = t.ROWID the left side is chosen
            // and v_rid gets marked.
            var other = IsSameRowId(left, rowIdExpr) ? right : left;
            // When both sides are ROWID expressions there is nothing to bind. IsSameRowId treats
            // any two ROWID expressions as the same.
            if (IsSameRowId(other, rowIdExpr))
            {
                return;
            }

            MarkExprBinding(other, ctx, locatorTable);
        }

        private static void MarkSelectIntoBinding(SqlExpr rowIdExpr, OraPreprocessContext ctx, string locatorTable)
        {
            var selectBody = ctx.GetParents().FirstOfType<SqlSelectBody>(ctx);
            if (selectBody?.IntoClause == null)
            {
                return;
            }

            // Select items and INTO targets pair up by position. For SELECT a, ROWID INTO x, y the
            // ROWID index is 1, so y is marked. An index past the end of the INTO list is ignored.
            var rowIdIndex = IndexOfRowIdItem(selectBody, rowIdExpr);
            if (rowIdIndex < 0 || rowIdIndex >= selectBody.IntoClause.Arguments.Count)
            {
                return;
            }

            var arg = selectBody.IntoClause.Arguments[rowIdIndex];
            // A BULK COLLECT target is marked by its collection name. Other targets go through
            // their expression.
            if (arg is OraPlBulkCollectionItem bulk
                && bulk.Item.Value is ISqlName name)
            {
                MarkNamedDeclaration(name.GetName(NameFormat.Simple), ctx, locatorTable);
                return;
            }

            var expr = FunctionArgumentUtils.GetExpression(arg);
            if (expr != null)
            {
                MarkExprBinding(expr, ctx, locatorTable);
            }
        }

        private static void MarkUpdateSetBinding(SqlExpr rowIdExpr, OraPreprocessContext ctx, string locatorTable)
        {
            var setElement = ctx.GetParents().FirstOfType<SqlUpdateSetExprElement>(ctx);
            if (setElement?.Expr is not SqlBinaryOperation binary)
            {
                return;
            }

            // Only the SET x = ROWID direction counts, with ROWID on the right and x on the left.
            if (!IsSameRowId(Unwrap(binary.Right), rowIdExpr))
            {
                return;
            }

            MarkExprBinding(Unwrap(binary.Left), ctx, locatorTable);
        }

        private static void MarkInsertColumnBinding(SqlExpr rowIdExpr, OraPreprocessContext ctx, string locatorTable)
        {
            // The insert body comes from the nearest SqlInsertIntoBody, or else from the body of
            // the nearest insert statement.
            var insertBody = ctx.GetParents().FirstOfType<SqlInsertIntoBody>(ctx)
                ?? ctx.GetParents().FirstOfType<SqlInsertStatement>(ctx)?.Body as SqlInsertIntoBody;
            var selectBody = ctx.GetParents().FirstOfType<SqlSelectBody>(ctx);
            if (insertBody == null || selectBody == null)
            {
                return;
            }

            var columns = GetInsertColumns(insertBody);
            if (columns == null)
            {
                return;
            }

            // As with INTO, the select-list position of ROWID picks the insert column. For INSERT
            // INTO t (c1, c2) SELECT k, ROWID ... column c2 is marked in t's definition.
            var rowIdIndex = IndexOfRowIdItem(selectBody, rowIdExpr);
            if (rowIdIndex < 0 || rowIdIndex >= columns.Count)
            {
                return;
            }

            var columnName = GetSimpleName(Unwrap(columns[rowIdIndex]));
            var targetName = GetInsertTargetName(insertBody);
            if (columnName == null || targetName == null)
            {
                return;
            }

            MarkColumn(columnName, targetName, locatorTable, ctx);
        }

        private static void MarkExprBinding(SqlExpr expr, OraPreprocessContext ctx, string locatorTable)
        {
            var name = GetSimpleName(Unwrap(expr));
            if (name == null)
            {
                return;
            }

            MarkNamedDeclaration(name, ctx, locatorTable);
        }

        /// <summary>
        /// Resolution order matters: a parameter of the enclosing routine wins over a tracked
        /// variable with the same name, and a column of the current owning table is the last
        /// fallback.
        /// </summary>
        private static void MarkNamedDeclaration(string name, OraPreprocessContext ctx, string locatorTable)
        {
            if (TryMarkParameter(name, ctx, locatorTable))
            {
                return;
            }

            if (TryMarkVariable(name, ctx, locatorTable))
            {
                return;
            }

            var owningTable = ctx.RowIdLocator.CurrentOwningTable;
            if (owningTable != null)
            {
                MarkColumn(name, CommonUtils.EmitSqlName(owningTable), locatorTable, ctx);
            }
        }

        private static bool TryMarkParameter(string name, OraPreprocessContext ctx, string locatorTable)
        {
            // Only the innermost function or procedure that has a parameter list is searched. If
            // it lacks the name, the result is false without looking at outer routines.
            foreach (var parent in ctx.GetParents())
            {
                Sequence<SqlParameterDeclaration, SqlComma> declarations = parent switch
                {
                    SqlCreateFunction function when function.ParameterList.HasValue =>
                        function.ParameterList.Value.ParametersDeclarionList,
                    SqlCreateProcedure procedure when procedure.ParameterList.HasValue =>
                        procedure.ParameterList.Value.ParametersDeclarionList,
                    _ => null
                };

                if (declarations == null)
                {
                    continue;
                }

                foreach (var declaration in declarations)
                {
                    if (!NamesEqual(declaration.GetParameterName(), name))
                    {
                        continue;
                    }

                    OraDecorations.SetRowIdLocatorTargetTable(
                        declaration,
                        ctx.ItemInstance,
                        locatorTable);
                    return true;
                }

                return false;
            }

            return false;
        }

        private static bool TryMarkVariable(string name, OraPreprocessContext ctx, string locatorTable)
        {
            if (!ctx.RowIdLocator.TryGetVariable(name, out var variable) || variable == null)
            {
                return false;
            }

            ctx.RowIdLocator.MarkVariableLocator(variable, locatorTable, ctx);
            return true;
        }

        private static void MarkColumn(string columnName, SqlName ownerTable, string locatorTable, OraPreprocessContext ctx)
        {
            // Only tables defined with an explicit element list are searched. The first column
            // whose name matches is marked.
            var table = OraRowIdCreateTableIndex.Find(ctx.ItemInstance, ownerTable);
            if (table?.TableContentsSource.Value is not SqlTableElementList elements)
            {
                return;
            }

            foreach (var element in elements.TableElements)
            {
                if (element is SqlColumnDefinition column
                    && NamesEqual(column.ColumnName.GetName(NameFormat.Simple), columnName))
                {
                    OraDecorations.SetRowIdLocatorTargetTable(column, ctx.ItemInstance, locatorTable);
                    return;
                }
            }
        }

        /// <summary>
        /// Uses the statement's column list first, then the column list of a VALUES constructor.
        /// Null means no explicit columns, and then nothing is marked.
        /// </summary>
        private static Sequence<SqlExpr, SqlComma> GetInsertColumns(SqlInsertIntoBody insertBody)
        {
            var columns = insertBody.GetInsertColumnList();
            if (columns != null)
            {
                return columns;
            }

            if (insertBody.InsertBody.HasValue
                && insertBody.InsertBody.Value is SqlInsertValuesConstructor constructor
                && constructor.ColumnList.HasValue)
            {
                return constructor.ColumnList.Value.ColumnList;
            }

            return null;
        }

        private static SqlName GetInsertTargetName(SqlInsertIntoBody insertBody)
        {
            return insertBody.InsertionTarget is SqlInsertionTargetName targetName
                ? targetName.InsertionTarget
                : null;
        }

        /// <summary>
        /// A match is an item whose unwrapped expression is the ROWID, or an item that is itself
        /// the same node. Returns -1 when no item matches.
        /// </summary>
        private static int IndexOfRowIdItem(SqlSelectBody selectBody, SqlExpr rowIdExpr)
        {
            for (var i = 0; i < selectBody.Columns.Count; i++)
            {
                if (IsSameRowId(OraRowIdTransformationUtils.UnwrapSelectItem(selectBody.Columns[i]), rowIdExpr)
                    || ReferenceEquals(selectBody.Columns[i], rowIdExpr))
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Apart from reference identity, any two ROWID expressions count as equal, so the first
        /// ROWID item in a list matches regardless of its qualifier.
        /// </summary>
        private static bool IsSameRowId(SqlExpr expr, SqlExpr rowIdExpr)
        {
            return ReferenceEquals(expr, rowIdExpr)
                || (OraRowIdTransformationUtils.IsRowIdExpr(expr)
                    && OraRowIdTransformationUtils.IsRowIdExpr(rowIdExpr));
        }

        private static SqlExpr Unwrap(SqlExpr expr)
        {
            return CommonUtils.GetSingleInnerExpr(expr) ?? expr;
        }

        /// <summary>
        /// For a member access only the member part is kept, so rec.col yields col.
        /// </summary>
        private static string GetSimpleName(SqlExpr expr)
        {
            return expr switch
            {
                SqlMemberAccessExpr member => member.Member.GetName(NameFormat.Simple),
                SqlQualifiedNameExpr qualified => qualified.GetName(NameFormat.Simple),
                SqlExprName exprName => exprName.GetName(NameFormat.Simple),
                _ => null
            };
        }

        /// <summary>
        /// Null on either side is never equal. Otherwise both names are compared case-insensitively
        /// once identifier delimiters are stripped.
        /// </summary>
        private static bool NamesEqual(string left, string right)
        {
            return left != null
                && right != null
                && string.Equals(
                    CommonUtils.StripIdentifierDelimiters(left),
                    CommonUtils.StripIdentifierDelimiters(right),
                    StringComparison.OrdinalIgnoreCase);
        }
    }
}
