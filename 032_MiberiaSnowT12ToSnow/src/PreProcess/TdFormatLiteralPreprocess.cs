/*
 * Gives each string literal the datetime format and SQL type of the column it is compared with,
 * assigned to or inserted into, when such a format can be found. ResolveFormat walks the ancestors
 * from ctx.GetParents(), nearest first as the indexing assumes, and the first matching ancestor
 * picks the strategy: an operand of an operation, the left side of IN or BETWEEN, an INSERT value
 * list, or a MERGE INSERT. The DML strategies find the target table with FindDmlTableName and the
 * literal's position with FindValueIndex, then map that position to a column by name or by
 * ordinal. Each helper gets the index of the ancestor it started from, so every later search
 * begins above that ancestor in the same chain.
 */
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow.Utilities;

namespace Miberia.Snow.T12ToSnow.PreProcess
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TdFormatLiteralPreprocess : BaseSearchAstDelegate<SqlLiteralExpr, T12PreProcessContext>
    {
        protected override bool IsApplicable(SqlLiteralExpr node, T12PreProcessContext ctx)
        {
            return TdColumnFormatHelper.IsStringLiteral(node);
        }

        /// <summary>
        /// Nothing is recorded when no column format is resolved or when the filter rejects it as
        /// not transformable; otherwise the format and type are stored as a decoration on the
        /// literal.
        /// </summary>
        protected override void Visit(SqlLiteralExpr node, T12PreProcessContext ctx)
        {
            var formatInfo = TdColumnFormatHelper.FilterTransformableDatetimeFormat(
                ResolveFormat(node, ctx));
            if (formatInfo.HasValue)
            {
                TdDecorations.SetDateColumnFormat(node, ctx.ItemInstance,
                    (formatInfo.Value.FormatValue, formatInfo.Value.TypeValue));
            }
        }

        /// <summary>
        /// The first ancestor that matches a case ends the walk, even when its lookup returns null.
        /// Only an INSERT value list or MERGE INSERT whose first expression is an equality lets the
        /// walk go on to outer ancestors.
        /// </summary>
        private static (string format, SqlType sqlType)? ResolveFormat(
            SqlLiteralExpr node, T12PreProcessContext ctx)
        {
            var parents = ctx.GetParents();

            for (int i = 0; i < parents.Count; i++)
            {
                switch (parents[i])
                {
                    case SqlEvaluationOperation eval:
                        // The ancestor index is passed along so the operand on the path to the
                        // literal can be found at the index below it.
                        return ResolveFromEvaluation(node, eval, i, ctx);

                    case SqlInPredicate inPred:
                        // The format always comes from the left-hand expression, whichever item of
                        // the IN list holds the literal.
                        return TdColumnFormatHelper.ResolveFormatFromColumnExpression(
                            inPred.RowValuePredicand, ctx);

                    case SqlBetweenPredicate betweenPred:
                        return TdColumnFormatHelper.ResolveFormatFromColumnExpression(
                            betweenPred.LeftExpr, ctx);

                    // Values and named columns are paired by position.
                    case TdInsertColumnsValuesSequence dml:
                        return ResolveFromDmlValues(
                            node, dml.ValuesSequence.Expressions,
                            dml.ColumnNamesSequence.ColumnNames, i, ctx);

                    case TdInsertValuesSequence dmlValues:
                        if (IsAssignmentList(dmlValues.ValuesSequence.Expressions))
                        {
                            // Set-assignment literal — position mapping is unreliable.
                            // Continue upward: the enclosing TdMergeInsertStatement may
                            // carry a separate column list that maps correctly.
                            continue;
                        }
                        // Take the column list from an enclosing insert that
                        // names its columns, if any.
                        var containing = FindParent<TdInsertColumnsValuesSequence>(ctx, i);
                        // Stays null when no enclosing insert names its columns, which makes
                        // ResolveFromDmlValues fall back to mapping by ordinal.
                        var columns = containing?.ColumnNamesSequence.ColumnNames;
                        return ResolveFromDmlValues(
                            node, dmlValues.ValuesSequence.Expressions,
                            columns, i, ctx);

                    // A MERGE INSERT whose arguments are assignments matches no case, so the walk
                    // continues outward.
                    case TdMergeInsertStatement mergeInsert
                        when !IsAssignmentList(mergeInsert.Body.Arguments):
                        return ResolveFromMergeInsert(node, mergeInsert, i, ctx);
                }
            }
            return null;
        }

        private static (string format, SqlType sqlType)? ResolveFromEvaluation(
            SqlLiteralExpr node, SqlEvaluationOperation eval, int evalIndex,
            T12PreProcessContext ctx)
        {
            var parents = ctx.GetParents();
            // child is the node directly under the operation on the path to the literal. It is the
            // literal itself when the operation is the nearest parent: for "c = literal" child is
            // the literal, it is not Left, so the column is read from Left.
            var child = evalIndex > 0 ? parents[evalIndex - 1] : node;

            // The operand opposite the literal side is the column expression.
            var result = TdColumnFormatHelper.ResolveFormatFromColumnExpression(
                ReferenceEquals(child, eval.Left) ? eval.Right : eval.Left, ctx);
            // A format found on the opposite operand wins before the assignment fallback is tried.
            if (result.HasValue) return result;

            // For an assignment (literal on the right of '='), fall back on the
            // simple column name appearing as the left operand
            if (!(eval is SqlEql) || ReferenceEquals(child, eval.Left) || ReferenceEquals(node, eval.Left))
                return null;

            // A left operand with no simple column name text ends the lookup with null.
            string columnName = TdColumnFormatHelper.GetColumnNameText(eval.Left);
            if (string.IsNullOrEmpty(columnName))
                return null;

            // For example, in an UPDATE of table t that sets c to a literal, the search above the
            // operation finds t, and the format is looked up for column c of t.
            string tableName = FindDmlTableName(ctx, evalIndex);
            if (!string.IsNullOrEmpty(tableName))
                return TdColumnFormatHelper.ResolveFormatFromTableSymbol(
                    tableName, columnName, ctx);

            return null;
        }

        private static (string format, SqlType sqlType)? ResolveFromDmlValues(
            SqlLiteralExpr node,
            Sequence<SqlExpr, SqlComma> values,
            Sequence<SqlExpr, SqlComma> columns,
            int containerIndex, T12PreProcessContext ctx)
        {
            // Find the DML target table name (for DML, not a prefix)
            string tableName = FindDmlTableName(ctx, containerIndex);
            // Without a target table neither the column names nor the ordinals can be resolved.
            if (string.IsNullOrEmpty(tableName)) return null;

            // -1 means the literal is not in this value list, or is not reachable through the
            // ancestors below the container.
            int valueIndex = FindValueIndex(node, values, ctx, containerIndex);
            if (valueIndex < 0) return null;

            if (columns != null)
            {
                // More values than named columns: with columns (a, b), a literal in the third
                // value has index 2 and gets null.
                if (valueIndex >= columns.Count) return null;
                return ResolveByColumnName(tableName, columns[valueIndex], ctx);
            }

            // No explicit column list! Map by structural index
            return TdColumnFormatHelper.ResolveFormatByColumnIndex(
                tableName, valueIndex, ctx);
        }

        private static (string format, SqlType sqlType)? ResolveFromMergeInsert(
            SqlLiteralExpr node,
            TdMergeInsertStatement mergeInsert, int miIndex,
            T12PreProcessContext ctx)
        {
            string tableName = FindDmlTableName(ctx, miIndex);
            if (string.IsNullOrEmpty(tableName)) return null;

            int valueIndex = FindValueIndex(node, mergeInsert.Body.Arguments, ctx, miIndex);
            if (valueIndex < 0) return null;

            // Use explicit column list if present, otherwise map by structural index
            if (mergeInsert.Columns.HasValue)
            {
                var columns = mergeInsert.Columns.Value.ColumnList;
                // Same bounds rule as for INSERT: a value beyond the listed columns gets no
                // format.
                if (valueIndex >= columns.Count) return null;
                return ResolveByColumnName(tableName, columns[valueIndex], ctx);
            }

            return TdColumnFormatHelper.ResolveFormatByColumnIndex(
                tableName, valueIndex, ctx);
        }

        private static (string format, SqlType sqlType)? ResolveByColumnName(
            string tableName, SqlExpr columnExpr, T12PreProcessContext ctx)
        {
            string colName = TdColumnFormatHelper.GetColumnNameText(columnExpr);
            if (!string.IsNullOrEmpty(colName))
                return TdColumnFormatHelper.ResolveFormatFromTableSymbol(
                    tableName, colName, ctx);
            // Null when the column expression has no simple name text.
            return null;
        }

        // ==================== DML Helpers ====================

        /// <summary>
        /// Finds the DML target table name from the nearest UPDATE, MERGE or
        /// INSERT ancestor above <paramref name="startIndex"/> in the parent chain.
        /// </summary>
        private static string? FindDmlTableName(T12PreProcessContext ctx, int startIndex)
        {
            var parents = ctx.GetParents();
            // The search starts above startIndex, so the container itself is never checked. The
            // first UPDATE, MERGE or INSERT body found decides: a target that is not a plain name
            // yields null rather than a search further out.
            for (int i = startIndex + 1; i < parents.Count; i++)
            {
                switch (parents[i])
                {
                    case TdUpdateStatement:
                        // Only the first update target is examined.
                        if (((SqlUpdateStatement)parents[i]).TargetTable.First 
                            is not SqlUpdateTargetName target)
                            return null;
                        return target.NameTarget?.GetName();

                    case SqlMergeStatement:
                        if (((SqlMergeStatement)parents[i]).Target is not SqlMergeTargetName mergeTarget)
                            return null;
                        return mergeTarget.Name.GetName();

                    case SqlInsertIntoBody:
                        var insertBody = (SqlInsertIntoBody)parents[i];
                        return insertBody.InsertionTarget 
                            is SqlInsertionTargetName insertTarget ? insertTarget
                                .InsertionTarget?.GetName() : null;
                }
            }
            return null;
        }

        /// <summary>
        /// Finds the index of a SqlLiteralExpr within a list of SqlExpr values.
        /// </summary>
        private static int FindValueIndex(
            SqlLiteralExpr literal,
            Sequence<SqlExpr, SqlComma> values, T12PreProcessContext ctx,
            int containerIndex)
        {
            var parents = ctx.GetParents();
            // Values are checked in order and the first hit wins, either the literal itself or a
            // value that is one of the literal's ancestors below the container. For example, in
            // VALUES (1, f(literal)) the call f(...) appears among those ancestors, so the result
            // is 1.
            for (int i = 0; i < values.Count; i++)
            {
                if (ReferenceEquals(values[i], literal))
                    return i;

                for (int j = 0; j < containerIndex; j++)
                {
                    // If the value is a compound expression, that expression
                    // is a parent of the literal.
                    if (ReferenceEquals(values[i], parents[j]))
                        return i;
                }
            }
            // No value is the literal and none encloses it.
            return -1;
        }

        /// <summary>
        /// Gets the nearest parent of the specified type above the parent at
        /// <paramref name="startIndex"/>.
        /// </summary>
        private static T? FindParent<T>(T12PreProcessContext ctx, int startIndex) where T : class
        {
            var parents = ctx.GetParents();
            for (int i = startIndex + 1; i < parents.Count; i++)
            {
                // Returns the nearest match above startIndex, or null if the chain ends first.
                if (parents[i] is  T found)
                    return found;
            }
            return null;
        }

        private static bool IsAssignmentList(
            Sequence<SqlExpr, SqlComma> expressions)
        {
            // Only the first expression is checked, and an empty list never counts as an
            // assignment list.
            return expressions.Count > 0 && expressions[0] is SqlEql;
        }
    }
}
