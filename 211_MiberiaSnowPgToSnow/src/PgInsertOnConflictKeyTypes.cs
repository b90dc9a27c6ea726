/*
 * Decides whether every value proposed for the conflict-key columns of a PostgreSQL INSERT ... ON
 * CONFLICT keeps its exact value once stored in the target table's key column type. KeepValues
 * looks up each key column's declared type and gathers that position's values from either the
 * literal VALUES rows or the single SELECT column. It then checks each value with KeepsValue, and
 * numeric keys go through KeepsExactNumber and GetScale. For a SELECT source, a value's type is
 * first taken from the matching column of the one FROM table, then from the general type solver.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Globalization;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common;

namespace Miberia.Snow.PgToSnow
{
    /// <summary>
    /// Exported through MEF as IPgInsertOnConflictKeyTypes.
    /// </summary>
    [Export(typeof(IPgInsertOnConflictKeyTypes))]
    public class PgInsertOnConflictKeyTypes : IPgInsertOnConflictKeyTypes
    {
        /// <summary>
        /// Key types in this set or in DecimalTypes take the exact-number path. GetScale gives
        /// these types scale 0 unless a scale is declared, so a NUMBER with an explicit scale is
        /// treated by that scale.
        /// </summary>
        private static readonly HashSet<SqlType> IntegerTypes = new HashSet<SqlType>
        {
            SqlType.Number,
            SqlType.Smallint,
            SqlType.Integer,
            SqlType.Bigint,
            SqlType.Int,
            SqlType.Int8
        };

        private static readonly HashSet<SqlType> DecimalTypes = new HashSet<SqlType>
        {
            SqlType.Decimal,
            SqlType.Dec,
            SqlType.Numeric
        };

        /// <summary>
        /// When either side is string-like, a value is kept only if both the key type and the value
        /// type are in this set.
        /// </summary>
        private static readonly HashSet<SqlType> UnpaddedStringTypes = new HashSet<SqlType>
        {
            SqlType.NCharVarying,
            SqlType.String
        };

        /// <summary>
        /// Returns false as soon as any key column has no resolvable type, has no gatherable
        /// values, or has a value that fails KeepsValue. It returns true only when all positions
        /// pass.
        /// </summary>
        public bool KeepValues(
            PgInsertOnConflictShape shape,
            ITableSymbol table,
            IAnsiSymbolResolver resolver,
            AnsiTypeSolver typeSolver,
            IReadOnlyList<string> insertColumns,
            IReadOnlyList<int> keyPositions)
        {
            Func<SqlExpr, SqlSymbolType> typeOf = value =>
                typeSolver.GetType(
                    value,
                    key => resolver.GetSymbol(key),
                    null);

            // Replaces the default resolver so a bare or table-qualified column in the SELECT list
            // reports its declared column type. If that lookup yields null, it falls back to the
            // solver.
            if (shape.Query is SqlSelect select)
            {
                typeOf = value =>
                {
                    SqlSymbolType selectedType = GetSelectedColumnType(select, value, resolver);
                    if (selectedType != null)
                    {
                        return selectedType;
                    }

                    return typeSolver.GetType(
                        value,
                        key => resolver.GetSymbol(key),
                        null);
                };
            }

            foreach (int position in keyPositions)
            {
                IColumnSymbol keyColumn = table.GetSymbol(
                    resolver.KeyFactory.CreateKey(insertColumns[position])) as IColumnSymbol;

                SqlSymbolType keyType = keyColumn?.Type;
                // An unknown key column type cannot be proven to keep values, so the whole check
                // fails.
                if (keyType == null)
                {
                    return false;
                }

                IEnumerable<SqlExpr> proposedValues = GetProposedValues(shape, position);
                if (proposedValues == null || !proposedValues.All(value => KeepsValue(keyType, value, typeSolver, typeOf)))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Works only for a SELECT with exactly one FROM clause holding exactly one table factor
        /// that resolves to a table symbol. In every other case it returns null so the caller uses
        /// the type solver.
        /// </summary>
        private static SqlSymbolType GetSelectedColumnType(
            SqlSelect select,
            SqlExpr value,
            IAnsiSymbolResolver resolver)
        {
            List<SqlFromClause> fromClauses = select.SelectBody.SelectBodyClauses.OfType<SqlFromClause>().ToList();
            if (fromClauses.Count != 1 || fromClauses[0].Tables.Count != 1)
            {
                return null;
            }

            if (!(fromClauses[0].Tables[0] is SqlTableOrQueryFactor factor))
            {
                return null;
            }

            ITableSymbol table = resolver.GetSymbol<ITableSymbol>(factor.TableOrQuery);
            if (table == null)
            {
                return null;
            }

            string columnName = null;
            // Accepts `col` or `q.col`, where q must name the factor's alias, or the table itself
            // when there is no alias.
            if (value is SqlSingleNameExpr singleName)
            {
                columnName = singleName.GetName(NameFormat.Name);
            }
            else if (value is SqlQualifiedNameExpr qualifiedName &&
                     qualifiedName.Left is SqlSingleNameExpr qualifier &&
                     qualifiedName.Right is SqlSingleNameExpr columnReference &&
                     IsSameName(qualifier, factor.GetTableAlias() ?? factor.TableOrQuery, resolver))
            {
                columnName = columnReference.GetName(NameFormat.Name);
            }

            return columnName == null ? null : (table.GetSymbol(
                resolver.KeyFactory.CreateKey(columnName)) as IColumnSymbol)?.Type;
        }

        /// <summary>
        /// Both names are compared as keys built by the resolver's key factory, so the factory's
        /// name-matching rules decide equality.
        /// </summary>
        private static bool IsSameName(
            SqlSingleNameExpr qualifier,
            ISqlName tableReference,
            IAnsiSymbolResolver resolver)
        {
            return Equals(
                resolver.KeyFactory.CreateKey(qualifier.GetName(NameFormat.Simple)),
                resolver.KeyFactory.CreateKey(tableReference.GetName(NameFormat.Simple)));
        }

        /// <summary>
        /// VALUES rows take priority, yielding one expression per row at the key position. A SELECT
        /// yields its single column at that position only when the row arity is known and covers
        /// it. Null means no values could be gathered, which makes KeepValues fail.
        /// </summary>
        private static IEnumerable<SqlExpr> GetProposedValues(PgInsertOnConflictShape shape, int position)
        {
            if (shape.Rows != null)
            {
                return shape.Rows.Select(row => row[position]);
            }

            if (shape.Query is SqlSelect select &&
                select.SelectBody is SqlSelectBody selectBody &&
                shape.RowArity.HasValue &&
                position < shape.RowArity.Value)
            {
                return new[] { selectBody.Columns[position] };
            }

            return null;
        }

        private static bool KeepsValue(
            SqlSymbolType keyType,
            SqlExpr value,
            AnsiTypeSolver typeSolver,
            Func<SqlExpr, SqlSymbolType> typeOf)
        {
            // A NULL value is always accepted.
            if (ExpressionUtils.IsNullExpression(value))
            {
                return true;
            }

            if (IntegerTypes.Contains(keyType.Value) || DecimalTypes.Contains(keyType.Value))
            {
                return KeepsExactNumber(keyType, value, typeOf);
            }

            SqlSymbolType valueType = typeOf(value);
            if (valueType == null)
            {
                return false;
            }

            // Two non-string types must be the very same SqlType; for example, Integer against
            // Bigint already fails here.
            if (!typeSolver.IsStringAlikeType(keyType.Value) && !typeSolver.IsStringAlikeType(valueType.Value))
            {
                return valueType.Value == keyType.Value;
            }

            return UnpaddedStringTypes.Contains(keyType.Value) &&
                UnpaddedStringTypes.Contains(valueType.Value);
        }

        private static bool KeepsExactNumber(
            SqlSymbolType keyType,
            SqlExpr value,
            Func<SqlExpr, SqlSymbolType> typeOf)
        {
            // The key's scale bounds the fractional digits a value may carry. A null scale means
            // no bound is known.
            int? scale = GetScale(keyType);

            if (value is SqlLiteralExpr literal)
            {
                if (!decimal.TryParse(literal.Literal.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out decimal number))
                {
                    return false;
                }

                // Rounding to the key's scale must leave the number unchanged. With scale 0, "2.5"
                // rounds to 3 and fails, while "2.0" rounds to 2 and passes because decimal
                // equality ignores trailing zeros.
                return !scale.HasValue || decimal.Round(number, scale.Value, MidpointRounding.AwayFromZero) == number;
            }

            SqlSymbolType valueType = typeOf(value);
            if (valueType == null)
            {
                return false;
            }

            // An integer-typed value with no fractional digits fits any numeric key.
            if (IntegerTypes.Contains(valueType.Value) && GetScale(valueType) == 0)
            {
                return true;
            }

            if (!DecimalTypes.Contains(valueType.Value) && !IntegerTypes.Contains(valueType.Value))
            {
                return false;
            }

            // If the key scale is unbounded, any exact numeric value is accepted.
            if (!scale.HasValue)
            {
                return true;
            }

            int? valueScale = GetScale(valueType);
            // A value with an unknown scale fails. Otherwise NUMERIC(10,2) fits a NUMERIC(12,3)
            // key, because 2 is at most 3, but not a NUMERIC(12,1) key.
            return valueScale.HasValue && valueScale.Value <= scale.Value;
        }

        /// <summary>
        /// Returns 0 for integer types without a declared scale, the declared scale clamped at 0
        /// when present, and 0 for a precision-only size. For example, NUMERIC(10) gives 0, while a
        /// bare NUMERIC gives null.
        /// </summary>
        private static int? GetScale(SqlSymbolType type)
        {
            if (IntegerTypes.Contains(type.Value) && !(type.Size is SqlSymbolTypeSize declared && declared.HasScale))
            {
                return 0;
            }

            if (type.Size is SqlSymbolTypeSize size && size.HasScale)
            {
                return (int)Math.Max(size.Scale, 0);
            }

            if (type.Size is SqlSymbolTypeSize precisionOnly && precisionOnly.HasPrecision)
            {
                return 0;
            }

            return null;
        }
    }
}
