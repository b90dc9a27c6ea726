using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.Snow.TSqlToSnow.Utilities
{
    /// <summary>
    /// Models whether a TOP query's ORDER BY sorts the same after conversion by checking that every sort
    /// key is an order-preserving single table column.
    /// </summary>
    /// <remarks>
    /// A rowcount cutoff is deterministic only when the ordering it selects on is reproduced the same way.
    /// Every admitted key resolves to exactly one column of the single table in the FROM clause, and that
    /// column's data type is one of a fixed set of types that sort by value. A computed key, a column with
    /// no resolved type, or a type outside the order-preserving set all recede to
    /// <see langword="false"/>, so an undecidable ordering is left unrewritten rather than guessed.
    /// </remarks>
    public static class TSqlTopOrderKeySupport
    {
        /// <summary>
        /// The single-column data types whose rowcount cutoff lands on the same set after conversion. A key
        /// held in any other type stays left unrewritten.
        /// </summary>
        private static readonly HashSet<string> OrderPreservingTypes = new(StringComparer.OrdinalIgnoreCase)
        {
            "BIGINT",
            "BIT",
            "DATE",
            "DATETIME",
            "DATETIME2",
            "DECIMAL",
            "FLOAT",
            "INT",
            "INTEGER",
            "MONEY",
            "NUMERIC",
            "REAL",
            "SMALLDATETIME",
            "SMALLINT",
            "TIME",
            "TINYINT"
        };

        /// <summary>
        /// Determines whether the given ORDER BY clause sorts the same after conversion, walking every sort
        /// key and requiring it to be a plain single table column whose data type is order-preserving.
        /// </summary>
        public static bool IsOrderReproducible(SqlOrderBy orderBy, SqlFromClause fromClause, IAnsiSymbolResolver resolver)
        {
            // Without an ORDER BY or a resolver the ordering cannot be checked, so it counts as
            // not reproducible.
            if (orderBy is null || resolver is null)
            {
                return false;
            }

            var tableSymbol = ResolveSingleTable(fromClause, resolver);
            if (tableSymbol is null)
            {
                return false;
            }

            // Every key must qualify; one unresolved key makes the whole ordering undecidable.
            return orderBy.Columns.All(column => IsOrderReproducibleKey(column, tableSymbol, resolver));
        }

        /// <summary>
        /// Resolves the relation a FROM clause scopes when it names exactly one table. Several relations,
        /// or a relation that is not a single table reference, recede to <see langword="null"/>.
        /// </summary>
        private static ITableSymbol ResolveSingleTable(SqlFromClause fromClause, IAnsiSymbolResolver resolver)
        {
            var tables = fromClause?.Tables;
            // A join or several tables would make a bare column name ambiguous, so only a single
            // relation is accepted.
            if (tables is null || tables.Count != 1)
            {
                return null;
            }

            // A derived table or other non-table relation has no base table whose column types
            // could be resolved.
            if (tables.First is not ISqlSingleTableReference { } reference ||
                reference.GetBaseTableName() is not { } tableName)
            {
                return null;
            }

            return TSqlTopRewriteUtils.ResolveTableSymbol(tableName, resolver);
        }

        /// <summary>
        /// Determines whether a single ORDER BY sort key is a plain single table column whose data type is
        /// one of the order-preserving types.
        /// </summary>
        /// <remarks>
        /// An expression key, a column that does not belong to the scoped table, and a column whose type is
        /// unresolved all recede to <see langword="false"/>.
        /// </remarks>
        private static bool IsOrderReproducibleKey(SqlOrderByValue column, ITableSymbol tableSymbol, IAnsiSymbolResolver resolver)
        {
            if (column is not SqlOrderDirection { Expr: ISqlSingleNameExpr keyName })
            {
                return false;
            }

            // The key is compared by its simple name only, matched without regard to case against
            // the declared column list.
            var columnName = keyName.GetName(NameFormat.SNOWFLAKE);
            var declaredColumn = System.Linq.Enumerable.FirstOrDefault(tableSymbol.TypeElementNameList, name => string.Equals(name, columnName, StringComparison.OrdinalIgnoreCase));
            if (declaredColumn is null)
            {
                return false;
            }

            // The symbol is looked up under the declared spelling of the column, not the spelling
            // used in the query.
            var columnSymbol = resolver.GetSymbol<IColumnSymbol>(tableSymbol.ObjectName + "." + declaredColumn);
            // A missing column symbol or type yields false, as does a type outside the set.
            return columnSymbol?.Type?.Name is { } columnType && OrderPreservingTypes.Contains(columnType);
        }
    }
}
