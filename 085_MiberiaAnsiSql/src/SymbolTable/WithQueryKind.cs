namespace Miberia.AnsiSql.SymbolTable;

/// <summary>
/// The kind of query that defines the body of a WITH clause.
/// </summary>
public enum WithQueryKind
{
  /// <summary>
  /// Default marks a WITH body that is none of the four statement kinds.
  /// </summary>
  Select,
  Delete,
  Update,
  Insert,
  Default,
  // SELECT ... INTO (099 TSqlTableOrQueryFactorReplacer tells it from a plain SELECT); no loader of this version sets it.
  SelectInto
}
