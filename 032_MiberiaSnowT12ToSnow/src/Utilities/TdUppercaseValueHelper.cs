using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;
using System.Collections.Generic;

namespace Miberia.Snow.T12ToSnow.Utilities
{
    /// <summary>
    /// Decorates DML value expressions whose target columns are case-insensitive
    /// (NOT CASESPECIFIC) for uppercase normalization. Recognizes three shapes:
    /// (a) single values (INSERT...VALUES, UPDATE SET, positional FROM-values),
    /// (b) a FROM VALUES block paired to a base table's column list (multi-row
    /// INSERT) where each row sits behind its own SqlGenericValues wrapper, and
    /// (c) INSERT...SELECT, where the target columns paired to the query's output
    /// positions. In every shape the emitter wraps the decorated expression with
    /// UPPER at emission time.
    /// </summary>
    internal static class TdUppercaseValueHelper
    {
        /// <summary>
        /// Marks the target expression for uppercase normalization when the named
        /// table is known and the target column is uppercase-only.
        /// </summary>
        public static void MarkValueIfTargetUppercase(
            SqlExpr value, SqlExpr columnExpr, string tableName, T12PreProcessContext ctx)
        {
            // Without a table name or symbol resolver the column cannot be looked up, so nothing
            // is marked.
            if (string.IsNullOrEmpty(tableName) || ctx?.SymbolResolver == null)
                return;

            var columnName = TdToSnowTransformationUtilities.GetColumnName(columnExpr);
            if (string.IsNullOrEmpty(columnName))
                return;

            var column = TdToSnowTransformationUtilities.FindColumnInTable(
                ctx.SymbolResolver, tableName, columnName);
            // Only a column resolved as uppercase-only is marked; unknown columns are left as they
            // are.
            if (column?.IsUppercase == true)
                TdDecorations.MarkShouldWrapInUpper(value, ctx.ItemInstance);
        }

        /// <summary>
        /// Decorates positionally-paired value/column lists. Handles two callers:
        /// (a) a FROM VALUES block paired with a base table's column list
        /// (multi-row INSERT) where each row sits behind its own SqlGenericValues
        /// wrapper, and (b) INSERT...SELECT, where the target columns pair with the
        /// query's output positions. Both shapes share the same pairing rule ("When
        /// columns and values are positional, the nth value is assigned to the nth
        /// column"); nothing is marked unless both lists have the same length.
        /// </summary>
        public static void MarkValuesByPositionalColumns(
            IList<SqlExpr> values, IList<SqlExpr> columns, string tableName, T12PreProcessContext ctx)
        {
            // Mismatched lengths mean the pairing is not positional, so nothing is marked; empty
            // lists are skipped early.
            if (values.Count == 0 || values.Count != columns.Count)
                return;

            for (int i = 0; i < values.Count; i++)
                MarkValueIfTargetUppercase(values[i], columns[i], tableName, ctx);
        }

        /// <summary>
        /// Decorates an "X = Y" UPDATE SET assignment eagerly in preprocess, when
        /// the target column name is statically in scope. Detects both SqlEql
        /// (standard AST binary equals) and TdEql (dialect-specific) shapes.
        /// </summary>
        public static void MarkAssignmentIfTargetUppercase(SqlExpr assignmentExpr, string tableName, T12PreProcessContext ctx)
        {
            // Any other assignment shape leaves both operands null and marks nothing.
            SqlExpr leftOperand = null;
            SqlExpr rightOperand = null;

            if (assignmentExpr is SqlEql sqlEql)
            {
                leftOperand = sqlEql.Left;
                rightOperand = sqlEql.Right;
            }
            else if (assignmentExpr is TdEql tdEql)
            {
                leftOperand = tdEql.Left;
                rightOperand = tdEql.Right;
            }

            // The left side must be a plain column name; the right side is the value that gets
            // marked.
            if (leftOperand is SqlExprName && rightOperand != null)
                MarkValueIfTargetUppercase(rightOperand, leftOperand, tableName, ctx);
        }
    }
}
