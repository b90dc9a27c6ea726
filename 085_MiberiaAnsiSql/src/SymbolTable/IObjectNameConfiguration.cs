using System.Collections.Generic;
using Miberia.AnsiSql.AST;

namespace Miberia.AnsiSql.SymbolTable;

/// <summary>
/// Describes how object names of a SQL language are qualified and read.
/// </summary>
public interface IObjectNameConfiguration
{
  /// <summary>
  /// Maximum number of name parts in a reference.
  /// </summary>
  int LanguageNamesLimitCount { get; }

  /// <summary>
  /// Maximum number of name parts in a definition.
  /// </summary>
  int DefinitionNamesLimitCount { get; }

  /// <summary>
  /// Tells if a whole qualified name may be enclosed in one pair of quotes.
  /// </summary>
  bool EnclosedQualifiedNamesAllowed { get; }

  /// <summary>
  /// The character used to quote identifiers.
  /// </summary>
  char QuotedIdentifiersCharacter { get; }

  /// <summary>
  /// Returns only the last name part, without schema or database.
  /// </summary>
  string GetObjectName(ISqlName node);

  /// <summary>
  /// Returns the schema part of the name.
  /// </summary>
  string GetSchemaName(ISqlName node);

  /// <summary>
  /// Returns the database part of the name.
  /// </summary>
  string GetDatabaseName(ISqlName node);

  /// <summary>
  /// Candidate lookup names; database and schema, when given, fill parts the node leaves out.
  /// </summary>
  IList<string> GetObjectNames(ISqlName node, string? database = null, string? schema = null, bool includeFullObjectName = false);

  /// <summary>
  /// Candidate lookup names that include the parameter types, so overloads differ.
  /// </summary>
  IList<string> GetObjectNames(ISqlName node, IEnumerable<ITypedParameter> parameters, string? database = null, string? schema = null);

  /// <summary>
  /// Names under which a definition with these parameters is registered.
  /// </summary>
  IList<string> GetDefinitionObjectNames(ISqlName node, IEnumerable<ITypedParameter> parameters, string? database = null, string? schema = null);

  /// <summary>
  /// Names used to find the object a statement targets.
  /// </summary>
  IList<string> GetTargetObjectNames(ISqlName node, IEnumerable<ITypedParameter> parameters);

  /// <summary>
  /// Number of parts in the name, compared against the limits above.
  /// </summary>
  int NameCount(ISqlName node);

  /// <summary>
  /// True when the whole qualified name sits inside one pair of quotes.
  /// </summary>
  bool IsEnclosedQualifiedName(ISqlName node);
}
