/*
 * Turns parsed UNIQUE and PRIMARY KEY declarations into PgUniqueKey values. Each written column
 * name is resolved against the table symbol, so keys hold the table's own spelling. A table
 * constraint yields at most one key, built from ResolveColumns, while a column definition yields
 * one single-column key per qualifying option, through ResolveColumn. An erroneous node, an
 * unresolvable column or a duplicate column yields null or nothing rather than a partial key.
 */
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.Snow.PgToSnow
{
    /// <summary>
    /// Convierte declaraciones de constraints UNIQUE en llaves únicas inmutables.
    /// </summary>
    public static class PgUniqueKeyDeclarations
    {
        /// <summary>
        /// Construye una llave única a partir de una constraint de tabla.
        /// </summary>
        public static PgUniqueKey FromTableConstraint(
            SqlTableConstraintDefinition definition,
            ITableSymbol table,
            IAnsiSymbolResolver resolver)
        {
            // Returns null for a node with errors, for a constraint that is not a
            // unique-constraint definition, or for a constraint type other than Unique or
            // PrimaryKey.
            if (definition.IsError ||
                definition.TableConstraint is not SqlUniqueConstraintDefinition constraint ||
                !IsUniqueKey(constraint.Unique.ConstraintType))
            {
                return null;
            }

            var columns = ResolveColumns(
                table,
                constraint.ColumnList.Select(
                    (global::Miberia.AnsiSql.AST.SqlColumnNameElement column) => column.ColumnName.GetName(NameFormat.SimpleQualified)),
                resolver);

            // An unresolved or repeated column makes the whole key null.
            return columns == null
                ? null
                : new PgUniqueKey(
                    GetConstraintName(definition.ConstraintNameDefinition, resolver),
                    columns);
        }

        /// <summary>
        /// Construye llaves únicas declaradas dentro de una definición de columna.
        /// </summary>
        public static IEnumerable<PgUniqueKey> FromColumnDefinition(
            SqlColumnDefinition column,
            ITableSymbol table,
            IAnsiSymbolResolver resolver)
        {
            if (column.IsError || column.ColumnOptions == null)
            {
                yield break;
            }

            var columnName = ResolveColumn(
                table,
                column.ColumnName.GetName(NameFormat.SimpleQualified),
                resolver);
            if (columnName == null)
            {
                yield break;
            }

            // Each unique option on the column yields its own key, so a column declared both
            // UNIQUE and PRIMARY KEY produces two keys over the same column.
            foreach (SqlUniqueColumnConstraint constraint in
                column.ColumnOptions.OfType<SqlUniqueColumnConstraint>())
            {
                if (constraint.IsError || !IsUniqueKey(constraint.Unique.ConstraintType))
                {
                    continue;
                }

                yield return new PgUniqueKey(
                    GetConstraintName(constraint.NameDefinition, resolver),
                    new[] { columnName });
            }
        }

        /// <summary>
        /// Resuelve un nombre de columna contra el símbolo exacto de la tabla.
        /// </summary>
        public static string ResolveColumn(
            ITableSymbol table,
            string columnName,
            IAnsiSymbolResolver resolver)
        {
            // Returns null when the factory gives no key or when the table symbol under that key
            // is not a column; otherwise it returns the symbol's Name instead of the written name.
            var key = resolver.KeyFactory.CreateKey(columnName);
            return key != null &&
                table.GetSymbol(key) is IColumnSymbol symbol
                    ? symbol.Name
                    : null;
        }

        /// <summary>
        /// Resuelve una lista no vacía de columnas, usando ordinal-case y sin duplicados.
        /// </summary>
        public static IReadOnlyList<string> ResolveColumns(
            ITableSymbol table,
            IEnumerable<string> columnNames,
            IAnsiSymbolResolver resolver)
        {
            var columns = new List<string>();
            foreach (string name in columnNames)
            {
                string resolved = ResolveColumn(table, name, resolver);
                // Resolved names are compared with default string equality, so (a, b, a) returns
                // null at the third name, and an empty list returns null at the end.
                if (resolved == null || columns.Contains(resolved))
                {
                    return null;
                }

                columns.Add(resolved);
            }

            return columns.Count == 0 ? null : columns;
        }

        /// <summary>
        /// Primary keys count as unique keys here.
        /// </summary>
        static bool IsUniqueKey(SqlConstraintType constraintType) =>
            constraintType == SqlConstraintType.Unique ||
            constraintType == SqlConstraintType.PrimaryKey;

        /// <summary>
        /// Returns null when no name was declared.
        /// </summary>
        static ISymbolKey GetConstraintName(
            global::Zenletia.Common.AST.Option<SqlConstraintNameDefinition> nameDefinition,
            IAnsiSymbolResolver resolver) =>
                nameDefinition.HasValue && nameDefinition.Value.Name != null
                    ? resolver.KeyFactory.CreateKey(
                        nameDefinition.Value.Name.GetName(NameFormat.SimpleQualified))
                    : null;
    }
}
