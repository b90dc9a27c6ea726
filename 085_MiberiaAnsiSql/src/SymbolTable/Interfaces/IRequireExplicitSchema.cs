namespace Miberia.AnsiSql.SymbolTable.Interfaces;

/// <summary>
/// A symbol that may only be accessed through an explicit schema.
/// </summary>
public interface IRequireExplicitSchema
{
  /// <summary>
  /// If true, the object must be referenced with its schema.
  /// </summary>
  bool RequireExplicitSchema { get; }
}
