/*
 * Wraps a literal in an explicit cast to the Decimal type alias when it is written into a DECFLOAT
 * column by an INSERT ... VALUES. IsApplicable tests, in order: the literal's solved type is in
 * NumericTypes; its ancestors include a VALUES clause, an INSERT INTO ... VALUES node and an
 * INSERT statement; the target table resolves to a table symbol; and the target column's type name
 * contains DECFLOAT. The target column is found by position. The literal's index within its values
 * row is mapped by name through the explicit column list when one exists, otherwise through the
 * table's column symbols in order. NewNode then builds the cast.
 */
using System;
using System.Collections.Generic;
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
    /// Adds an explicit DECFLOAT cast to a literal when a DB2 INSERT ... VALUES writes it into a DECFLOAT column.
    /// This is needed for arithmetic expressions such as <c>32.0 - 39.0</c>, where DB2
    /// uses a DECFLOAT target but Snowflake can store the result as REAL and fall outside
    /// DB2's DECFLOAT exponent range. Explicit casts around string literals can also change
    /// Snowflake's DECFLOAT parsing differences; for example, <c>'1E+254'::DECFLOAT</c>
    /// returns NULL while <c>1E+254::DECFLOAT</c> preserves the literal value.
    /// </summary>
    [Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
    public class Db2InsertDecfloatCastReplacer : SingleReplaceAstDelegate<SqlLiteralExpr, SqlExpr, Db2ToSnowContext>
    {
        private const string DecfloatTypeName = "DECFLOAT";

        private static readonly HashSet<SqlType> NumericTypes = new HashSet<SqlType>
        {
            SqlType.Decimal,
            SqlType.Number,
            SqlType.Numeric,
            SqlType.Decimal,
            SqlType.DecFloat,
            SqlType.Double,
            SqlType.DoublePrecision,
            SqlType.Float,
            SqlType.Bigint,
            SqlType.Binary,
            SqlType.Integer,
            SqlType.Smallint,
            SqlType.Real,
            SqlType.Char,
            SqlType.Char,
            SqlType.Character,
            SqlType.NChar,
            SqlType.Number
        };

        /// <summary>
        /// Same priority as the INSERT ... SELECT replacer, which handles names rather than
        /// literals.
        /// </summary>
        public override PriorityLevel SCPriority => (PriorityLevel)((int)PriorityLevel.BeforeNormal - 10); // ten steps below BeforeNormal

        protected override void EnterNode(SqlLiteralExpr node, Db2ToSnowContext ctx)
        {
            ctx.Visitor.SkipChildren(false);
            base.EnterNode(node, ctx);
        }

        protected override bool IsApplicable(SqlLiteralExpr node, Db2ToSnowContext context)
        {
            // The type check needs no parent walk, so it runs first and rejects non-matching
            // literals cheaply.
            if (!IsNumericLiteral(node, context))
            {
                return false;
            }

            // All three ancestors are required, so a literal elsewhere, such as in an INSERT ...
            // SELECT, is never cast here.
            if (!TryGetInsertParents(context, out Db2ValuesClause valuesClause, out Db2InsertIntoValues insertIntoValues, out SqlInsertStatement insertStatement))
            {
                return false;
            }

            // GetTableName yields null unless the insert body and its target have the expected
            // shapes.
            string tableName = GetTableName(insertStatement);
            if (string.IsNullOrEmpty(tableName))
            {
                return false;
            }

            // If the symbol table has no entry for the target table, its column types are unknown
            // and no cast is added.
            ITableSymbol tableSymbol = context.GetSymbol<ITableSymbol>(tableName);
            if (tableSymbol is null)
            {
                return false;
            }

            // -1 means no row expression holds the literal.
            int columnIndex = GetLiteralColumnIndex(node, valuesClause);
            if (columnIndex == -1)
            {
                return false;
            }

            // When the column-list option is empty, null is passed and IsDecfloatColumn falls back
            // to the table's column order.
            Sequence<SqlExpr, SqlComma> explicitColumnList = insertIntoValues.ColumnList is { HasValue: true } columnListOption
                ? columnListOption.Value.ColumnList
                : null;
            return IsDecfloatColumn(tableSymbol, columnIndex, explicitColumnList);
        }

        private bool TryGetInsertParents(Db2ToSnowContext context, out Db2ValuesClause valuesClause, out Db2InsertIntoValues insertIntoValues, out SqlInsertStatement insertStatement)
        {
            valuesClause = null;
            insertIntoValues = null;
            insertStatement = null;

            // The ??= assignments keep the first match of each type in the order GetParents yields
            // them, so a later ancestor of the same type never overwrites it.
            foreach (Compound parent in context.GetParents())
            {
                if (parent is Db2ValuesClause parentValuesClause)
                {
                    valuesClause ??= parentValuesClause;
                }
                else if (parent is Db2InsertIntoValues parentInsertIntoValues)
                {
                    insertIntoValues ??= parentInsertIntoValues;
                }
                else if (parent is SqlInsertStatement parentInsertStatement)
                {
                    insertStatement ??= parentInsertStatement;
                }

                // Stops as soon as all three are found.
                if (valuesClause != null && insertIntoValues != null && insertStatement != null)
                {
                    return true;
                }
            }

            // Reached only when the ancestors run out; it reports whether all three were still
            // found.
            return valuesClause != null && insertIntoValues != null && insertStatement != null;
        }

        protected override SqlExpr NewNode(SqlLiteralExpr node, Db2ToSnowContext ctx)
        {
            // The cast type comes from the Decimal type alias keyword, with the original literal
            // as the operand.
            SqlSimpleDataType dataType = Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Decimal));

            return Sql.ExplicitCast(node, dataType);
        }

        private bool IsNumericLiteral(SqlLiteralExpr literal, Db2ToSnowContext context)
        {
            // Symbols are looked up through SymbolResolver; a null type counts as not numeric.
            SqlSymbolType literalType = context.TypeSolver.GetType(literal, key => context.SymbolResolver.GetSymbol(key));

            return literalType != null && NumericTypes.Contains(literalType.Value);
        }

        private int GetLiteralColumnIndex(SqlLiteralExpr literal, Db2ValuesClause valuesClause)
        {
            // Every row is searched, and the literal's position in the first row that holds it is
            // returned. For example, in VALUES (1, 32.0 - 39.0), literal 39.0 gives index 1,
            // provided ContainsExpression returns true for the enclosing expression.
            foreach (Db2ValuesRow row in valuesClause.ValuesRow)
            {
                for (int i = 0; i < row.Exprs.Count; i++)
                {
                    if (CommonUtils.ContainsExpression(row.Exprs[i], literal))
                    {
                        return i;
                    }
                }
            }

            return -1;
        }

        private string GetTableName(SqlInsertStatement insertStatement)
        {
            // Any other body or target type makes the chain yield null.
            SqlInsertionTargetName insertTarget = (insertStatement.Body as SqlInsertIntoBody)?.InsertionTarget as SqlInsertionTargetName;
            return insertTarget?.InsertionTarget?.GetName();
        }

        private bool IsDecfloatColumn(ITableSymbol tableSymbol, int valueIndex, Sequence<SqlExpr, SqlComma> explicitColumnList)
        {
            // The positional fallback uses the order in which Symbols yields the column symbols.
            IColumnSymbol[] columns = tableSymbol.Symbols.OfType<IColumnSymbol>().ToArray();
            IColumnSymbol column = null;

            // An empty explicit list is treated the same as no list.
            if (explicitColumnList != null && explicitColumnList.Count > 0)
            {
                // A value past the end of the named columns has no target, so no cast is added.
                if (valueIndex >= explicitColumnList.Count)
                {
                    return false;
                }

                string targetColumnName = explicitColumnList[valueIndex].GetExpressionName();
                // Names are matched case-insensitively. No match leaves column null, which returns
                // false below.
                column = columns.FirstOrDefault(column => column.Name.Equals(targetColumnName, StringComparison.OrdinalIgnoreCase));
            }
            else if (valueIndex < columns.Length)
            {
                column = columns[valueIndex];
            }

            if (column?.Type is null)
            {
                return false;
            }

            // This is a case-insensitive substring test, so "DECFLOAT(34)" matches. A null Name
            // makes the comparison null, which is false.
            return column.Type.Name?.IndexOf(DecfloatTypeName, StringComparison.OrdinalIgnoreCase) >= 0;
        }
    }
}
