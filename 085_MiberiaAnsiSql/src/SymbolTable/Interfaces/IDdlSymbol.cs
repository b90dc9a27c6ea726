using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Store;
using Miberia.Common.SymbolTable.Interfaces;
using System.Collections.Immutable;
using Miberia.Common.SymbolTable;

namespace Miberia.AnsiSql.SymbolTable.Interfaces;

/// <summary>
/// A symbol created by a DDL statement.
/// </summary>
public interface IDdlSymbol : ISqlQualifiedSymbol, IReferenceSymbol
{
  /// <summary>
  /// The name of the database where the definition was found.
  /// </summary>
  string DatabaseName { get; }

  /// <summary>
  /// Tells if the object was declared in a file without a valid create database.
  /// </summary>
  bool IsBuiltInElement { get; }

  /// <summary>
  /// The character that represents the quoted identifier of the system where the file is being parsed
  /// </summary>
  /// <remarks>
  /// Depending on the system, object, configuration or other factors the quoted identifier character can be different
  /// this is the way in which we define which character should be used for this factors
  /// </remarks>
  char? QuotedIdentifierCharacter { get; set; }

  /// <summary>
  /// Compares by schema, object and database name together.
  /// </summary>
  bool Equals(string schemaName, string objectName, string databaseName);
}
