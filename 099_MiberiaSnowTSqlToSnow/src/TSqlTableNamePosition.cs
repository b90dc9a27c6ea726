/*
 * Decides by the parent node's type whether a name beneath it is a table name, with a smaller set
 * of parents counted as remote table positions.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Positions where a SQL Server table name can occur.
/// </summary>
public static class TSqlTableNamePosition
{
  public static bool HoldsTableName(ICompound parent)
  {
    if (parent is SqlTableFactor or SqlCreateTable or SqlCreateView
        or SqlReferencedTableAndColumns or SqlSequenceGeneratorDefinition
        or SqlAlterTableStatement or TSqlUpdateTargetName
        or SqlTruncateTableStatement or SqlInsertionTargetName
        or TSqlDelete or SqlDropTableStatement or TSqlBulkInsert
        or SqlMergeTargetName
        or ISqlPivotInItem or TSqlSwitchAlterTableAction)
    {
      return true;
    }

    return false;
  }

  public static bool HoldsRemoteTableName(ICompound parent)
  {
    // Only table factors and insert, update or delete targets count here; DDL, truncate, merge and
    // pivot positions do not.
    var result = parent is SqlTableFactor or SqlInsertionTargetName or TSqlUpdateTargetName or TSqlDelete;
    return result;
  }
}
