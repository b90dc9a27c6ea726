using Miberia.AnsiSql.AST;

namespace Miberia.Snow.TSqlToSnow;

// Tracks ALTER TABLE statements and SELECT INTO targets in the TSQL AST
public interface ITSqlAlteredTableIndex
{
    // Records table alteration found through SqlAlterTableStatement
    void RegisterAlterTable(SqlAlterTableStatement node);

    // Records a table targeted by SELECT INTO
    void RegisterSelectIntoTable(SqlInto into);

    // Determines if a table has been altered
    bool IsAltered(string tableName);
}
