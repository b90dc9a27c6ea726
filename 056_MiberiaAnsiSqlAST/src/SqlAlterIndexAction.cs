using Miberia.AnsiSql.AST.Interfaces;


namespace Miberia.AnsiSql.AST
{
  /// <summary>
  /// Represents an ALTER statement.
  /// <para> 
  /// Section 11.2, "Syntax" of [CBMTSTDSQLDBL92].
  /// </para>
  /// </summary>
  public abstract partial class SqlAlterIndexAction
    : SqlCompound, ISqlAlterStatementAction
  {
  }
}
