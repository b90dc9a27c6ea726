using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Distributes a create table <c>DEFAULT COLLATION</c> clause across the character
    /// typed columns that do not declare a collation of their own.
    /// </summary>
    /// <remarks>
    /// In Oracle the default collation applies to those columns. Pushing the specification into
    /// the columns that inherit it keeps that behavior on each column definition.
    /// </remarks>
    internal sealed class OraDefaultCollationDistribution
    {
        private readonly string specification;
        private readonly HashSet<string> inheritingColumns;

        private OraDefaultCollationDistribution(string specification, HashSet<string> inheritingColumns)
        {
            this.specification = specification;
            this.inheritingColumns = inheritingColumns;
        }

        /// <summary>
        /// Reads the table's <c>DEFAULT COLLATION</c> clause and the set of columns it applies
        /// to. Returns <c>null</c> when there is no clause, when it names something that does not
        /// classify as mapped, or when no column inherits it.
        /// </summary>
        internal static OraDefaultCollationDistribution Read(OraRelationalTable table)
        {
            // A stripped or unsupported default produces no distribution; only a mapped
            // specification is pushed onto columns.
            if (!OraCollationClauses.TryGetDefaultCollationName(table, out var collationName)
                || OraCollationMapper.Classify(collationName, out var specification)
                    != OraCollationKind.Mapped)
            {
                return null;
            }

            // The cast assumes that an OraRelationalTable is always a SqlTableElementList;
            // otherwise it throws.
            var inheritingColumns = ((SqlTableElementList)table).TableElements
                .OfType<SqlColumnDefinition>()
                .Where(Inherits)
                .Select(GetColumnKey)
                .ToHashSet(StringComparer.Ordinal);

            // Returning null when nothing inherits lets callers skip rewriting without checking
            // the set.
            return inheritingColumns.Any()
                ? new OraDefaultCollationDistribution(specification, inheritingColumns)
                : null;
        }

        /// <summary>
        /// True when the create table holds a relational table and the given collation name
        /// classifies as mapped.
        /// </summary>
        internal static bool IsDistributed(SqlCreateTable table, string collationName)
        {
            // This mirrors the conditions in Read except for the inheriting columns, so it can be
            // true even when Read returns null.
            return table.TableContentsSource.HasValue
                && table.TableContentsSource.Value is OraRelationalTable
                && OraCollationMapper.Classify(collationName, out _) == OraCollationKind.Mapped;
        }

        /// <summary>
        /// Weaves the collation into every remembered column inside the given element list. The
        /// list is rewritten in place.
        /// </summary>
        internal void DistributeOnto(IList<ISqlTableElement> elements, OraToSnowContext ctx)
        {
            for (var index = 0; index < elements.Count; index++)
            {
                if (elements[index] is SqlColumnDefinition column
                    && inheritingColumns.Contains(GetColumnKey(column)))
                {
                    // The element is replaced at the same index, which keeps the column order and
                    // any constraints between columns.
                    elements[index] = Collate(column, ctx);
                }
            }
        }

        /// <summary>
        /// The character types that take a collation in Oracle. The types that never do
        /// (<c>NUMBER</c>, <c>DATE</c>, <c>TIMESTAMP</c>, <c>INTERVAL</c>, <c>RAW</c>...) are
        /// excluded by omission.
        /// </summary>
        private static readonly HashSet<string> InheritingTypes = new(StringComparer.OrdinalIgnoreCase)
        {
            "VARCHAR2", "NVARCHAR2", "VARCHAR", "CHAR", "NCHAR",
            "CHARACTER", "CHAR VARYING", "CHARACTER VARYING", "NCHAR VARYING",
            "NATIONAL CHAR", "NATIONAL CHARACTER"
        };

        /// <summary>
        /// An explicit COLLATE of any kind, including a stripped one, blocks inheritance, so the
        /// column's own choice wins.
        /// </summary>
        private static bool Inherits(SqlColumnDefinition column)
        {
            return column.ColumnType.HasValue
                && InheritingTypes.Contains(column.ColumnType.Value.GetName(NameFormat.SimpleNoQuotes))
                && !column.ColumnOptions.OfType<OraCollate>().Any();
        }

        /// <summary>
        /// Column keys are compared ordinally on the name as written, so two spellings of the same
        /// name in different case are treated as different keys.
        /// </summary>
        private static string GetColumnKey(SqlColumnDefinition column) =>
            column.ColumnName.GetName();

        /// <summary>
        /// Inserts the string specification as the first column option, as an
        /// <c>OraCollate</c> node.
        /// </summary>
        private SqlColumnDefinition Collate(SqlColumnDefinition column, OraToSnowContext ctx)
        {
            var options = column.ColumnOptions.ToList();
            // The specification is emitted as a quoted string literal, for example 'es-ci'.
            options.Insert(0, OraEmit.Instance.Collate(
                SqlEmit.Instance.SimpleName("'" + specification + "'")));
            return column.Copy(columnOptions: Sequence.Create(options), trackerTokenSource: ctx);
        }
    }
}
