/*
 * Decides whether a column takes part in a foreign key, either through its own column constraints
 * or through a table-level constraint that lists it. For such a column not already declared NOT
 * NULL, it builds a copy whose NULL/NOT NULL options are replaced by a single NOT NULL.
 * TryAddNotNull follows the try pattern: it returns false with the original column when nothing
 * changes, and true with the new copy otherwise.
 */
using System;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;

namespace Miberia.Snow.AnsiToSnow.CreateTable;

/// <summary>
/// Shared helper for Snowflake Unistore (hybrid) tables.
/// Adds NOT NULL to a foreign-key column whose nullability is not already declared NOT NULL,
/// before it is emitted to Snowflake.
/// </summary>
public static class HybridTableForeignKeyNotNullHandler
{
    public const IssueName AddedNotNullIssue = IssueName._01115;

    public static bool IsForeignKeyColumn(
        SqlColumnDefinition column,
        SqlTableElementList tableElements)
    {
        if ((column.GetColumnConstraints() & SqlConstraintType.ForeignKey) != 0)
            return true;

        var columnName = column.ColumnName.GetName(NameFormat.Simple);

        // Table constraints are matched by simple name without regard to case, so a column named
        // CustId counts as a foreign key under FOREIGN KEY (custid).
        return tableElements.GetTableConstraintsByColumn()
            .Any(constraint => (constraint.Item1 & SqlConstraintType.ForeignKey) != 0
                && constraint.Item2.Any(name =>
                    string.Equals(name, columnName, StringComparison.OrdinalIgnoreCase)));
    }

    public static bool TryAddNotNull(
        SqlColumnDefinition column,
        SqlTableElementList tableElements,
        out SqlColumnDefinition result)
    {
        if (!IsForeignKeyColumn(column, tableElements))
        {
            result = column;
            return false;
        }

        var constraints = column.GetColumnConstraints();
        if ((constraints & SqlConstraintType.NotNull) != 0)
        {
            result = column;
            return false;
        }

        // Existing NULL or NOT NULL options are dropped first so the copy never carries NULL
        // alongside the added NOT NULL.
        var updatedOptions = column.ColumnOptions
            .Where(option => option is not SqlNullColumnConstraint)
            .ToList();

        updatedOptions.Add(SqlEmit.Instance.NullColumnConstraint(
            null,
            SqlEmit.Instance.NotKeyword(),
            default));

        result = column.Copy(
            null,
            null,
            (Sequence<ISqlColumnDefinitionOption>)updatedOptions);

        return true;
    }
}
