namespace Miberia.AnsiSql.SymbolTable.Interfaces;

/// <summary>
/// A symbol for a stored procedure.
/// </summary>
public interface IProcedureSymbol : IDdlSymbol, ISignatureSymbol
{
  /// <summary>
  /// Tells if the procedure body contains a COMMIT.
  /// </summary>
  bool ContainsCommit { get; }

  /// <summary>
  /// Tells if the procedure returns a result set.
  /// </summary>
  bool ProducesResultSet { get; }
}
