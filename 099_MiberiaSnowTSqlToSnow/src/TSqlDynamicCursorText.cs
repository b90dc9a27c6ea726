using Miberia.AnsiSql.AST;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>Shared Snowflake expressions for dynamic cursor queries.</summary>
public static class TSqlDynamicCursorText
{
  /// <summary>
  /// Wraps the name in a host parameter reference so the emitted query reads the variable's runtime
  /// value rather than a column.
  /// </summary>
  private static SqlEmit Sql => SqlEmit.Instance;
  /// <summary>Host parameter reference to the variable that holds the dynamic query text.</summary>
  /// <param name="textName">Variable containing the dynamic query.</param>
  public static SqlExpr Reference(string textName) =>
    Sql.HostParameterName(Sql.SingleNameExpr(textName));
}
