using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Queries over the Oracle clauses that carry collation information: the column
    /// <c>COLLATE</c> options on create and add column, and the table and view <c>DEFAULT
    /// COLLATION</c>.
    /// </summary>
    internal static class OraCollationClauses
    {
        /// <summary>
        /// True when the create table declares any column whose <c>COLLATE</c> option
        /// <see cref="OraCollationMapper"/> strips.
        /// </summary>
        internal static bool DeclaresStrippedCollationColumn(SqlCreateTable table)
        {
            // Only a parsed element list is inspected; an AS SELECT table or a missing contents
            // source yields false rather than throwing.
            if (!table.TableContentsSource.HasValue
                || table.TableContentsSource.Value is not SqlTableElementList list)
            {
                return false;
            }

            // A column counts only if it also has a declared type, so a collation on an untyped
            // column never reports as stripped.
            return list.TableElements.OfType<SqlColumnDefinition>().Any(HasStrippedCollation);
        }

        /// <summary>
        /// True when the alter table adds any column whose <c>COLLATE</c> option
        /// <see cref="OraCollationMapper"/> strips.
        /// </summary>
        internal static bool DeclaresStrippedCollationColumn(OraAlterTableStatement statement)
        {
            // Only ADD column clauses are looked at; other column actions in the same ALTER TABLE
            // are ignored.
            return statement.AlterTableAction
                .OfType<OraColumnClausesActionSequence>()
                .SelectMany(actions => actions.Items.OfType<OraAddColumnClause>())
                .SelectMany(clause => clause.Columns.OfType<SqlColumnDefinition>())
                .Any(HasStrippedCollation);
        }

        /// <summary>
        /// Collation name of the table <c>DEFAULT COLLATION</c> clause, on a relational table or an
        /// <c>AS SELECT</c> create table, if there is one.
        /// </summary>
        internal static bool TryGetDefaultCollationName(SqlCreateTable table, out string collationName)
        {
            // The out value is empty whenever the method returns false, so callers must check the
            // result first.
            collationName = string.Empty;

            if (!table.TableContentsSource.HasValue
                || GetTableDefaultCollation(table.TableContentsSource.Value) is not { HasValue: true } clause)
            {
                return false;
            }

            // The name is returned raw, with quotes and sensitivity suffixes intact;
            // classification is left to OraCollationMapper.
            collationName = GetName(clause.Value.DefaultCollation);
            return true;
        }

        /// <summary>
        /// Collation name of a relational table <c>DEFAULT COLLATION</c> clause, if there is one.
        /// </summary>
        internal static bool TryGetDefaultCollationName(OraRelationalTable table, out string collationName)
        {
            collationName = string.Empty;

            if (!table.DefaultCollation.HasValue) {
                return false;
            }

            collationName = GetName(table.DefaultCollation.Value.DefaultCollation);
            return true;
        }

        /// <summary>
        /// Collation name of a create view <c>DEFAULT COLLATION</c> clause, if there is one.
        /// </summary>
        internal static bool TryGetDefaultCollationName(SqlCreateView view, out string collationName)
        {
            collationName = string.Empty;

            // A view with no specification clause and a specification without a collation both
            // return false.
            if (view.ViewSpecificationClause() is not { } specification || !specification.Collation.HasValue)
            {
                return false;
            }

            collationName = GetName(specification.Collation.Value);
            return true;
        }

        private static string GetName(OraDefaultCollationClause clause) =>
            clause.Collattion.CollationName.GetName();

        /// <summary>
        /// Only relational and AS SELECT tables can carry a table default collation; any other
        /// contents source gives an empty option.
        /// </summary>
        private static Option<OraRelationalTableDefaultCollation> GetTableDefaultCollation(
            ISqlTableContentsSource contents) => contents switch
        {
            OraRelationalTable relational => relational.DefaultCollation,
            OraAsSubqueryClause subquery => subquery.DefaultCollation,
            _ => Option.Empty
        };

        private static bool HasStrippedCollation(SqlColumnDefinition column)
        {
            // A column without a type is never reported, even when it carries a stripped COLLATE.
            return column.ColumnType.HasValue
                && column.ColumnOptions.OfType<OraCollate>().Any(IsStripped);
        }

        private static bool IsStripped(OraCollate node) =>
            OraCollationMapper.Classify(node.CollationName.GetName(), out _) == OraCollationKind.Strip;
    }
}
