/*
 * Removes COLLATE options from column definitions that take part in a primary key, foreign key or
 * unique constraint, whether the constraint is declared on the column itself or at table level.
 * TryRemoveCollation first checks the column with IsIndexedColumn and returns a copy without
 * collations only when the column is indexed and has at least one collation.
 */
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.Issues;

namespace Miberia.Snow.AnsiToSnow.CreateTable;

public static class HybridTableCollationHandler
{
    public const IssueName RemovedCollationIssue = IssueName.CollationRemoved;

    /// <summary>
    /// The three constraint flags are combined into one mask, so a nonzero bitwise AND means at
    /// least one of them is present.
    /// </summary>
    private const SqlConstraintType IndexedConstraintTypes =
        SqlConstraintType.PrimaryKey | SqlConstraintType.ForeignKey | SqlConstraintType.Unique;

    public static bool IsIndexedColumn(SqlColumnDefinition column, SqlTableElementList tableElements)
    {
        // Check inline column constraints
        if ((column.GetEffectiveColumnConstraints() & IndexedConstraintTypes) != 0)
            return true;

        // Check table-level constraints referencing this column
        var columnName = column.ColumnName.GetName(NameFormat.Simple);
        // Each table constraint is a pair of type flags and column names; a name like "ID" matches
        // a column "id" because the comparison ignores case.
        return tableElements.GetEffectiveTableConstraintsByColumn()
            .Any(constraint => (constraint.Item1 & IndexedConstraintTypes) != 0
                               && constraint.Item2.Any(name => string.Equals(name, columnName,
                                   System.StringComparison.OrdinalIgnoreCase)));
    }

    public static bool TryRemoveCollation(
        SqlColumnDefinition column,
        SqlTableElementList tableElements,
        out SqlColumnDefinition result)
    {
        // If the column is not indexed or has no collation, the original instance is returned with
        // false.
        if (!IsIndexedColumn(column, tableElements) || !column.ColumnOptions.OfType<SqlCollate>().Any())
        {
            result = column;
            return false;
        }

        var filteredOptions = column.ColumnOptions
            .Where(option => option is not SqlCollate)
            .ToList();

        result = column.Copy(null, null, filteredOptions);
        return true;
    }
}
