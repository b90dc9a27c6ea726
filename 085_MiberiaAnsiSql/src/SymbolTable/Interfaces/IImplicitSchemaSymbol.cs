namespace Miberia.AnsiSql.SymbolTable.Interfaces;

/// <summary>
/// Methods for classes that require a explicit schema before they are defined.
/// </summary>
public interface IImplicitSchemaSymbol
{
  /// <summary>
  /// If false, the object should only be accessed through an explicit schema.
  /// </summary>
  bool IsSchemaImplicit { get; }

}
