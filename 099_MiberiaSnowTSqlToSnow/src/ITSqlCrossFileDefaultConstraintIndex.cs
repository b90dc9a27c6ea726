using System.Collections.Generic;

using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.Snow.TSqlToSnow;

// Records ALTER TABLE ... ADD CONSTRAINT <name> DEFAULT statements so a default
// constraint can be resolved from a file other than the one that declares it.
public interface ITSqlCrossFileDefaultConstraintIndex
{
    // Records the default constraint from an ALTER TABLE ... ADD CONSTRAINT statement.
    void RegisterAlterTable(SqlAlterTableStatement node, TSqlPreProcessContext ctx);

    // Returns the recorded default constraints of the given table that were
    // declared in files other than the given file.
    IReadOnlyList<TSqlCrossFileDefaultConstraint> GetDefaultsFromOtherFiles(
        ITableSymbol table,
        string fileName);
}
