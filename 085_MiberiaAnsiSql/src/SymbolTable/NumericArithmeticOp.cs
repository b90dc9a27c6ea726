namespace Miberia.AnsiSql.SymbolTable;

/// <summary>
/// The binary arithmetic operators.
/// </summary>
public enum NumericArithmeticOp
{
  /// <summary>
  /// Order of operators is kept stable for any code that depends on it.
  /// </summary>
  Plus,
  Minus,
  Mult,
  Div
}
