using System.Collections.Generic;
using Miberia.Common.SymbolTable.Interfaces;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.AnsiSql.SymbolTable;

/// <summary>
/// Foreign key constraint of a table: the child columns and the parent table
/// and columns they reference.
/// </summary>
public sealed class SqlTableForeignKeyInfo(
    string constraintId,
    IReadOnlyList<string> childColumns,
    string parentTable,
    IReadOnlyList<string> parentColumns)
{
    /// <summary>
    /// Identifier of the constraint.
    /// </summary>
    public string ConstraintId { get; } = constraintId;

    /// <summary>
    /// Child columns of the constraint.
    /// </summary>
    public IReadOnlyList<string> ChildColumns { get; } = childColumns;

    /// <summary>
    /// Name of the referenced parent table.
    /// </summary>
    public string ParentTable { get; } = parentTable;

    /// <summary>
    /// Referenced parent columns, matching <see cref="ChildColumns"/>.
    /// </summary>
    public IReadOnlyList<string> ParentColumns { get; } = parentColumns;
}
