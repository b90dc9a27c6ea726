/*
 * Describes a table definition for the symbol table. It is a DDL object with member names that can
 * be referenced as a table and that requires an explicit schema. It exposes partitioning data,
 * CHECK constraints, primary key and primary index columns, and inline indexes with their names.
 * It also lists out-of-line and table-level foreign keys, plus flags telling whether columns were
 * altered or added.
 */
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Snowflake.SnowConvert.Testbed.Contracts;
using System.Collections.Generic;

namespace Miberia.AnsiSql.SymbolTable.Interfaces;

public interface ITableSymbol : IDdlSymbol, ISqlMemberNamesSymbol, ITableReferenceSymbol, IRequireExplicitSchema
{
    string PartitionColumn { get; }
    string PartitionRange { get; }
    PartitionRangeBounds PartitionBounds { get; }
    /// <summary>
    /// CHECK constraint expressions attached to the table.
    /// </summary>
    IReadOnlyList<string> TableChecks { get; }
    /// <summary>
    /// Structural decomposition of each CHECK constraint, parallel to
    /// <see cref="TableChecks"/>.
    /// </summary>
    IReadOnlyList<PredicateDecomposition> TableCheckDecompositions { get; }
    IReadOnlyList<string> PrimaryKeyColumns { get; }
    IReadOnlyList<PartitionDefinition> Partitions { get; }
    IReadOnlyList<SqlInlineIndexInfo> Indexes { get; }
    IReadOnlyList<string> IndexNames { get; }
    IReadOnlyList<SqlOutOfLineForeignKeyInfo> OutOfLineForeignKeys { get; }
    /// <summary>
    /// This flag and HasAddedColumns separate tables changed after creation from tables that came
    /// from a single definition.
    /// </summary>
    bool HasAlteredColumns { get; }
    bool HasAddedColumns { get; }
    IReadOnlyList<string> PrimaryIndexColumns { get; }
    /// <summary>
    /// This flag goes with PrimaryIndexColumns and tells whether that index is unique.
    /// </summary>
    bool IsUniquePrimaryIndex { get; }
    IReadOnlyList<SqlTableForeignKeyInfo> TableForeignKeys { get; }
}
