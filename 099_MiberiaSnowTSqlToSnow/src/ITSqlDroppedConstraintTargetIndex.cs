using Miberia.AnsiSql.AST;

namespace Miberia.Snow.TSqlToSnow;

// Tracks user tables and their constraints so DROP CONSTRAINT statements
// can be checked against the constraints that are known to exist.
public interface ITSqlDroppedConstraintTargetIndex
{
    /// <summary>
    /// Create and alter registrations are what build up the known constraints per table; a table
    /// never registered has none.
    /// </summary>
    void RegisterCreateTable(SqlCreateTable node);

    void RegisterAlterTable(SqlAlterTableStatement node);

    // Gets the constraint names of the drop that are not known for the given table.
    bool TryGetMissingNames(
        ISqlName tableName,
        SqlDropTableConstraintDefinition drop,
        string defaultSchema,
        out string names);

    /// <summary>
    /// Case and qualification follow the same default-schema rule as TryGetMissingNames.
    /// </summary>
    bool IsListedInTableConstraints(
        string schemaName,
        string tableName,
        string constraintName,
        string defaultSchema);
}
